/*
 * Holds an app version record: a decimal code and update type, plus a string name and URL.
 */
using System;

namespace WindowPosPL
{
    public class AppversionPL
    {
        public Decimal versionCode { get; set; }


        public Decimal updateType { get; set; }
        public String versionName { get; set; }
        public String AppUrl { get; set; }

    }
}
