/*
 * Treats buyer address records as equal when their EmailID values match, so hashed collections
 * keep one record per email.
 */
using System.Collections.Generic;
using WindowPosPL;

namespace GarnoNia.Pages
{
    internal class ItemEqualityComparerN : IEqualityComparer<RefBuyerNCmpAdressCls>
    {
        public bool Equals(RefBuyerNCmpAdressCls x, RefBuyerNCmpAdressCls y)
        {
            return x.EmailID == y.EmailID;
        }

        public int GetHashCode(RefBuyerNCmpAdressCls obj)
        {
            // Hashes only EmailID, matching Equals, so equal records always share a hash code.
            return obj.EmailID.GetHashCode();
        }
    }
}
