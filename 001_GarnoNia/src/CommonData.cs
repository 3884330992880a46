namespace GarnoNia
{
    /// <summary>
    /// Codes the billing page stores as plain ints. WastageOn tells the pick-list popup what it is
    /// choosing for: labour-on (0) and wastage-on (1) of an order line, a payment line's mode or
    /// rate-on, and the bill type (4).
    /// </summary>
    public static class CommonData
    {
        /// <summary>Intra-state CGST plus SGST, or inter-state IGST.</summary>
        public enum PayType
        {
            CGST_SGST = 1,
            IGST = 2
        }

        public enum WastageOn
        {
            Labour = 0,
            Wastage = 1,
            PaymentMode = 2,
            RateOn = 3,
            selBillType = 4
        }
    }
}
