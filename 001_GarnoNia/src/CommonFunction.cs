/*
 * Static helpers shared across the point-of-sale code: server address fields, format checks for
 * tax numbers, email addresses and numeric text, and lookups that turn stored codes into display
 * labels and back. ConvertMyDecimalword spells a rounded amount in words with Indian place names.
 * It draws its words from the three private tables for units, tens and teens. The two validation
 * regexes are built once in static field initializers, so every IsMatch call reuses them.
 * EncodeData is the only member that needs an instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using WindowPosPL;
using System.IO;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using System.Reflection;

namespace GarnoNia
{
    public class CommonFunction
    {
        /// <summary>
        /// Root of the server; BASE_URL below is the API path under it, and the upload and sync
        /// workers append endpoint names such as generateOrderJewellery to BASE_URL.
        /// </summary>
        public static string BASE = "https://pos-server.example/";
        public static string BASE_URL = "https://pos-server.example/WindowPOSApi/";
        /// <summary>
        /// Static field initializers run in textual order before any static member is used, so both
        /// this regex and ValidEmailRegex are ready before GSTIsValid or EmailIsValid runs.
        /// </summary>
        static Regex ValidGSTRegex = CreateValidGSTRegex();
        /// <summary>
        /// Defines the regular expression for GST format
        /// </summary>
        private static Regex CreateValidGSTRegex()
        {
            // Fifteen characters: two digits, five letters, four digits, one letter, then a digit
            // 1-9 or a letter, a literal Z, and one letter or digit. IgnoreCase lets lowercase
            // input match, including a lowercase z.
            string validGSNPattern = @"^[0-9]{2}[A-Z]{5}[0-9]{4}[A-Z]{1}[1-9A-Z]{1}Z[0-9A-Z]{1}$";
            return new Regex(validGSNPattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Percent-encodes a few characters that would break a form or query string, turns the
        /// literal tag &lt;/br&gt; into a newline, then strips any remaining angle brackets. The %
        /// replacement must come first so the % signs added by later replacements are not encoded
        /// again: "a&amp;b" becomes "a%26b", not "a%2526b". On null input the first Replace throws,
        /// the empty catch swallows it, and null is returned.
        /// </summary>
        public string EncodeData(string data)
        {
            try
            {
                data = data.Replace("%", "%25");
                data = data.Replace("&", "%26");
                data = data.Replace("+", "%2B");
                data = data.Replace("#", "%23");
                data = data.Replace("=", "%3D");
                data = data.Replace("^", "%5E");
                data = data.Replace("~", "%7E");
                data = data.Replace(" ", "%20");
                // Has to run before the < and > removals; otherwise the tag would be left behind
                // as /br instead of becoming a newline.
                data = data.Replace("</br>", "\n");
                data = data.Replace("<", "");
                data = data.Replace(">", "");
            }
            catch (Exception ex)
            {

            }
            return data;
        }
        /// <summary>
        /// Truncates to two decimals by scaling by 100 and flooring instead of rounding: 12.349
        /// gives 12.34. Floor moves toward negative infinity, so -1.234 gives -1.24. The text uses
        /// the current culture's format.
        /// </summary>
        public static string RoundDecimal(decimal n)
        {
            return (Math.Floor(n * 100) / 100).ToString();
        }

        /// <summary>
        /// Word for a single digit 1 to 9; 0 and any other value give an empty string.
        /// </summary>
        private static string getNumberString(int num)
        {
            string retStr = string.Empty;
            switch (num)
            {
                case 1:
                    retStr = "One";
                    break;
                case 2:
                    retStr = "Two";
                    break;
                case 3:
                    retStr = "Three";
                    break;
                case 4:
                    retStr = "Four";
                    break;
                case 5:
                    retStr = "Five";
                    break;
                case 6:
                    retStr = "Six";
                    break;
                case 7:
                    retStr = "Seven";
                    break;
                case 8:
                    retStr = "Eight";
                    break;
                case 9:
                    retStr = "Nine";
                    break;
                default:
                    break;
            }
            return retStr;
        }
        /// <summary>
        /// Tens word for a digit 2 to 9 (3 gives Thirty); 0, 1 and anything else give an empty
        /// string, because ten and the teens are spelled through getNumberStringteen and the "Ten"
        /// literal.
        /// </summary>
        private static string getNumberStringty(int num)
        {
            string retStr = string.Empty;
            switch (num)
            {
                case 2:
                    retStr = "Twenty";
                    break;
                case 3:
                    retStr = "Thirty";
                    break;
                case 4:
                    retStr = "Fourty";
                    break;
                case 5:
                    retStr = "Fifty";
                    break;
                case 6:
                    retStr = "Sixty";
                    break;
                case 7:
                    retStr = "Seventy";
                    break;
                case 8:
                    retStr = "Eighty";
                    break;
                case 9:
                    retStr = "Ninty";
                    break;
                default:
                    break;
            }
            return retStr;
        }
        /// <summary>
        /// Category label for 1 to 7; any other number gives an empty string.
        /// </summary>
        public static string getStampName(int num) {
            string retStr = string.Empty;
            switch (num)
            {
                case 1:
                    retStr = "Metals";
                    break;
                case 2:
                    retStr = "Stones";
                    break;
                case 3:
                    retStr = "Diamonds";
                    break;
                case 4:
                    retStr = "Others";
                    break;
                case 5:
                    retStr = "Metals Jewellery";
                    break;
                case 6:
                    retStr = "Diamonds Jewellery";
                    break;
                case 7:
                    retStr = "Stones Jewellery";
                    break;
                default:
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// Takes the units digit of a number from 11 to 19 and returns that teen's word, so 2 gives
        /// Twelve. A units digit of 0 has no entry here; callers write "Ten" themselves.
        /// </summary>
        private static string getNumberStringteen(int num)
        {
            string retStr = string.Empty;
            switch (num)
            {
                case 1:
                    retStr = "Eleven";
                    break;
                case 2:
                    retStr = "Twelve";
                    break;
                case 3:
                    retStr = "Thirteen";
                    break;
                case 4:
                    retStr = "Fourteen";
                    break;
                case 5:
                    retStr = "Fifteen";
                    break;
                case 6:
                    retStr = "Sixteen";
                    break;
                case 7:
                    retStr = "Seventeen";
                    break;
                case 8:
                    retStr = "Eighteen";
                    break;
                case 9:
                    retStr = "Ninteen";
                    break;
                default:
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// Spells an amount in words using Indian grouping (thousand, lakh, crore). Amounts above
        /// 2,000,000,000 come back as plain digits, which keeps the rest within int range after
        /// rounding. From ten up, the text ends with a trailing space, and an amount that rounds to
        /// zero gives an empty string.
        /// </summary>
        public static string ConvertMyDecimalword(decimal numberDec)
        {


            if (numberDec > 2000000000)
            {
                return  numberDec.ToString();
            }
            // Math.Round's default rounds halves to the even neighbour, so 10.5 becomes 10 and
            // 11.5 becomes 12. Negative results are below 10 and come back empty from
            // getNumberString.
            int number = (int)Math.Round(numberDec);
            if (number < 10)
            {
                return getNumberString(number);
            }
            int tens = 0;
            int zeros = 0;
            string retStr = string.Empty;
            // Indexed by a digit's power of ten. Only Hundred, Thousand, Lacs, Crore and Arab
            // (indices 2, 3, 5, 7, 9) are ever read, because each tens position is spelled with
            // the place name of the digit below it.
            string[] placeStr = new string[] {"Ones", "Ten", "Hundred", "Thousand", "Ten Thousand", "Lacs","Tenlacs","Crore","Tencrore","Arab"};      
            char[] chararr = number.ToString().ToCharArray();
            // After reversing, chararr[i] is the digit worth 10^i: for 1250000 the array holds
            // 0,0,0,0,5,2,1, so index 6 has the ten-lakh digit 1.
            Array.Reverse(chararr);            
            // Walks from the most significant digit down, writing one digit or a two-digit group
            // per pass. For any number of ten or more, every path ends in a break at i == 1 or
            // earlier, so i == 0 is never reached.
            for (int i = chararr.Length - 1; i >= 0; i--)
            {
                // Even indices above 2 (4, 6, 8) are tens of thousands, tens of lakhs and tens of
                // crores. They are read together with the digit at i-1. Index 9, the ten-digit
                // amounts up to the cap, is the Arab (a hundred crore), read alone like Thousand.
                if (i % 2 == 0 && i > 2)
                {
                    // Tens digit 2 to 9. If the digit below is zero, the tens word carries the
                    // place name itself, so 60,000 gives Sixty Thousand. Otherwise only the tens
                    // word is written and the next pass adds the lower digit with its place,
                    // giving Sixty Five Thousand for 65,000.
                    if (int.Parse(chararr[i].ToString()) > 1)
                    {
                        if (int.Parse(chararr[i - 1].ToString()) == 0)
                        {
                            retStr += getNumberStringty(int.Parse(chararr[i].ToString())) + " " + placeStr[i - 1] + " ";
                        }
                        else
                        {
                            retStr += getNumberStringty(int.Parse(chararr[i].ToString())) + " ";
                        }
                       
                    }
                    else if (int.Parse(chararr[i].ToString()) == 1)
                    {
                        if (int.Parse(chararr[i - 1].ToString()) == 0)
                        {
                            retStr += "Ten ";
                        }
                        else
                        {
                            retStr += getNumberStringteen(int.Parse(chararr[i - 1].ToString())) + " ";
                        }
                     
                        tens = 1;
                    }
                }
                else if (i == 1 || i == 0)
                {
                    if (int.Parse(chararr[i].ToString()) > 1)
                    {
                        // Reads the units digit straight from chararr[0], so 365 ends with Sixty
                        // Five. A zero units digit makes getNumberString return empty, so 360 ends
                        // with just Sixty.
                        retStr += getNumberStringty(int.Parse(chararr[i].ToString())) + " " + getNumberString(int.Parse(chararr[0].ToString())) + " ";
                        break;
                    }
                    else if (int.Parse(chararr[i].ToString()) == 1)
                    {
                        // Ten for a zero units digit, otherwise the teen word, so 312 ends with
                        // Twelve.
                        if (int.Parse(chararr[i - 1].ToString()) == 0)
                        {
                            retStr += "Ten ";
                            break;
                        }
                        else
                        {
                            retStr += getNumberStringteen(int.Parse(chararr[i - 1].ToString())) + " ";
                            break;
                        }
                        

                    }
                    else
                    {
                        // With a zero tens digit, a zero units digit adds nothing (300 gives Three
                        // Hundred); otherwise the units word stands alone (305 gives Three Hundred
                        // Five).
                        if (int.Parse(chararr[i - 1].ToString()) == 0)
                        {
                            break;
                        }
                        else
                        {
                            retStr += getNumberString(int.Parse(chararr[i - 1].ToString())) + " ";
                            break;
                        }
                     
                    }
                }
                else
                {
                    // The hundreds digit, or a Thousand, Lacs, Crore or Arab digit read on its own
                    // because no Ten or teen covered it.
                    if (tens == 0)
                    {
                        // Looks for any nonzero digit from this position down. If all of them are
                        // zero, nothing is left to spell and the loop stops. If only lower digits
                        // are nonzero, this zero digit is skipped with continue.
                        for (int j = i; j >= 0; j--)
                        {
                            if (int.Parse(chararr[j].ToString()) != 0)
                            {
                                zeros = 1;
                            }
                        }
                        if (zeros == 1 && int.Parse(chararr[i].ToString()) != 0)
                        {
                            // Digit word plus place name: Three Thousand for 3,000, Three Hundred
                            // for 345.
                            retStr += getNumberString(int.Parse(chararr[i].ToString())) + " " + placeStr[i] + " ";
                            zeros = 0;
                        }
                        else if (zeros == 0)
                        {
                            zeros = 0;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                        
                    }
                    else
                    {
                        // The tens pass already spelled this digit inside Ten or a teen, so only
                        // the place name is added and the flag is cleared for the next group.
                        retStr += " " + placeStr[i] + " ";
                        tens = 0;
                    }
                }

            }
            return retStr;
        }

        /// <summary>
        /// Indicates whether the specified GST number is valid.
        /// </summary>
        /// <param name="GST">The gst.</param>
        /// <returns>
        /// <c>true</c> if the specified gst is valid; otherwise, <c>false</c>.
        /// </returns>
        public static bool GSTIsValid(string GST)
        {
            bool isValid = false;

            // Null or empty returns false without running the regex; anything else must match the
            // whole pattern.
            if (!string.IsNullOrEmpty(GST))
            {
                isValid = ValidGSTRegex.IsMatch(GST);
            }

            return isValid;
        }

        /// <summary>
        /// Indicates whether the specified Email is valid.
        /// </summary>
        /// <param name="emailAddress">The email address.</param>
        /// <returns>
        /// <c>true</c> if the specified email address is valid; otherwise, <c>false</c>.
        /// </returns>
        public static bool EmailIsValid(string emailAddress)
        {
            bool isValid = false;

            // Null or empty is rejected before matching. The pattern is anchored, so any leading
            // or trailing space makes the input fail.
            if (!string.IsNullOrEmpty(emailAddress))
            {
                isValid = ValidEmailRegex.IsMatch(emailAddress);
            }

            return isValid;
        }

        /// <summary>
        /// Defines the regular expression for email format.
        /// </summary>
        private static Regex ValidEmailRegex = CreateValidEmailRegex();

        

        /// <summary>
        /// Defines the regular expression for email format
        /// </summary>
        /// <returns>Regular expression for email</returns>
        private static Regex CreateValidEmailRegex()
        {
            // The local part is either a double-quoted string, where only quotes, carriage returns
            // and backslashes need a backslash escape, or a run of letters, digits and the listed
            // symbols with no leading, trailing or doubled dot. The domain must start and end with
            // a letter or digit and finish with a dot and a letters-only suffix of at least two
            // characters. A one-character host name before that suffix fails.
            string validEmailPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
                    + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
                    + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";

            return new Regex(validEmailPattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// IsDecimal
        /// </summary>
        public static bool IsDecimal(string s)
        {
            // Accepts digits, at most one '.' and at most one '-'. The sign's position is not
            // checked; it is counted wherever it appears. Char.IsDigit also accepts non-ASCII
            // Unicode digits.
            if (string.IsNullOrEmpty(s))
                return false;

            int decCnt = 0;
            int signCount = 0;
            foreach (char c in s)
            {
                if (c == '-')
                {
                    signCount++;
                }
                else if (!Char.IsDigit(c))
                {
                    if (c != '.')
                    {
                        return (false);
                    }
                    else
                    {
                        if (c == '.')
                        {
                            decCnt++;
                        }
                    }
                    // Returns as soon as a second '.' appears, while the sign count is judged only
                    // after the whole string has been read.
                    if (decCnt > 1)
                    {
                        return (false);
                    }
                }
            }
            if (signCount > 1)
            {
                return false;
            }
            return (s.Length > 0 ? true : false);
        }

        /// <summary>
        /// Expects the exact "Name-code" label. Null and any unlisted or differently spelled label
        /// fall back to 91, so a missing value cannot be told apart from India.
        /// </summary>
        public static string GetCountryCode(string CountryName)
        {
            if (CountryName != null)
            {
                switch (CountryName)
                {
                    case "India-91":
                        return "91";//India
                    case "Australia-61":
                        return "61";//Australia
                    case "United Arab Emirates-971":
                        return "971";//United Arab Emirates
                    case "United Kingdom-44":
                        return "44";//United Kingdom
                    case "United States-1":
                        return "1";//United States
                    default:
                        return "91";
                }
            }
            else
            {
                return "91";
            }
        }

        /// <summary>
        /// Uses crore (10,000,000) and lakh (100,000) with strict greater-than, so exactly
        /// 10,000,000 shows as 100 lac. Rounding to two places uses Math.Round's halves-to-even
        /// default, and G29 drops trailing zeros: 12,345,678 gives 1.23 cr, 250,000 gives 2.5 lac,
        /// and 99,000 stays 99000. Negative values always fall through to plain text.
        /// </summary>
        public static string AmountToShort(decimal val)
        {
            if (val > 10000000)
            {
                return Math.Round((val / 10000000), 2).ToString("G29") + " cr";
            }
            else if (val > 100000)
            {
                return Math.Round((val / 100000), 2).ToString("G29") + " lac";
            }

            return val.ToString("G29");
        }
        /// <summary>
        /// Drops the first four characters when the code is longer than four, so ABCD123 gives 123.
        /// Null, empty or four-character-or-shorter codes come back unchanged.
        /// </summary>
        public static string getProdutCodeDigit(string BarCode)
        {
            string ProductCodeDigit = BarCode;
            if (!string.IsNullOrEmpty(BarCode) && BarCode.Length > 4)
            {
                ProductCodeDigit = BarCode.Remove(0, 4);
            }
            return ProductCodeDigit;
        }

        /// <summary>
        /// Parsed again with the current culture on every read. Day and month are both 1, so
        /// cultures that order them differently give the same value.
        /// </summary>
        public static DateTime checkDateTime
        {
            get
            {
                DateTime val = Convert.ToDateTime("1-1-2000");
                return val;
            }
        }
        /// <summary>
        /// Several codes share a label: 0, 3 and 8 are all Tax Invoice, 18 and 29 are Sale Return,
        /// and 20 and 27 are Stock Transfer. A label therefore cannot be mapped back to one code.
        /// Unlisted codes, such as 13, come back as their number in text.
        /// </summary>
        public static string saleInvoiceType(short val)
        {
            switch (val)
            {
                case 0:
                    return "Tax Invoice";
                case 8:
                    return "Tax Invoice";
                case 3:
                    return "Tax Invoice";
                case 1:
                    return "Proforma Invoice";
                case 5:
                    return "Proforma Invoice";
                case 2:
                    return "Payment Receipt";
                case 4:
                    return "TDS Receipt";
                case 6:
                    return "POS Receipt";
                case 7:
                    return "Advance Receipt";
                case 9:
                    return "Quotation";
                case 10:
                    return "Order";
                case 11:
                    return "Purchase Return (Debit Note)";
                case 12:
                    return "Reverse Receipt";
                case 18:
                    return "Sale Return";
                case 24:
                    return "Credit Note";
                case 20:
                    return "Stock Transfer";
                case 21:
                    return "Stock Audit";
                case 22:
                    return "Stock Transfer To Employee";
                case 25:
                    return "Journal Entry";
                case 26:
                    return "Contra Entry";
                case 27:
                    return "Stock Transfer";
                case 28:
                    return "Bounce Order";
                case 29:
                    return "Sale Return";
                case 30:
                    return "Sale Return Receipt";
                case 31:
                    return "Draft";
                case 34:
                    return "Estimate";
                case 35:
                    return "Invoice Without Delivery";
                default:
                    return val.ToString();
            }
        }

        /// <summary>
        /// Like IsDecimal but with no decimal point, so 12.5 fails. Digits plus at most one '-',
        /// anywhere in the string, pass.
        /// </summary>
        public static bool IsNumber(string s)
        {
            if (s == null || string.IsNullOrEmpty(s))
                return false;

            int signCount = 0;
            foreach (char c in s)
            {
                if (c == '-')
                {
                    signCount++;
                }
                else
                {
                    if (!Char.IsDigit(c))
                    {
                        return false;
                    }
                }

            }

            if (signCount > 1)
            {
                return false;
            }
            return (s.Length > 0 ? true : false);
        }

        /// <summary>
        /// Payment-mode label for a stored code; 0 and every unlisted code read as Unpaid.
        /// </summary>
        public static string billPType(short val)
        {
            switch (val)
            {
                case 1:
                    return "Cash";
                case 2:
                    return "Cheque";
                case 3:
                    return "NEFT";
                case 4:
                    return "IMPS";
                case 5:
                    return "UPI";
                case 6:
                    return "Card";
                case 7:
                    return "Net Banking";
                case 8:
                    return "ECS";
                case 9:
                    return "Debit Card";
                case 10:
                    return "NACH";
                case 11:
                    return "RTGS";
                case 12:
                    return "Same Bank";
                case 16:
                    return "Paypal";
                case 21:
                    return "Wallet";
                case 22:
                    return "Split";
                case 24:
                    return "Cash Return";
                case 25:
                    return "Card Void";
                case 26:
                    return "Bank";
                case 27:
                    return "Wallet Refund";
                case 28:
                    return "ICICI Pay";
                default:
                    return "Unpaid";
            }
        }

        /// <summary>
        /// Reverse of billPType, matched exactly and case-sensitively. Credit Card and Card both
        /// give 6, and null or unknown text gives 1. Unpaid therefore maps to 1, which billPType
        /// then shows as Cash.
        /// </summary>
        public static int billPTypeStr(string val)
        {
            if (val != null)
            {
                switch (val)
                {
                    case "Cash":
                        return 1;
                    case "Cheque":
                        return 2;
                    case "NEFT":
                        return 3;
                    case "IMPS":
                        return 4;
                    case "UPI":
                        return 5;
                    case "Credit Card": 
                        return 6;
                    case "Card":
                        return 6;
                    case "Net Banking":
                        return 7;
                    case "ECS":
                        return 8;
                    case "Debit Card":
                        return 9;
                    case "NACH":
                        return 10;
                    case "RTGS":
                        return 11;
                    case "Same Bank":
                        return 12;
                    case "Paypal":
                        return 16;
                    case "Wallet":
                        return 21;
                    case "Split":
                        return 22;
                    case "Cash Return":
                        return 24;
                    case "Card Void":
                        return 25;
                    case "Bank":
                        return 26;
                    case "Wallet Refund":
                        return 27;
                    case "ICICI Pay":
                        return 28;
                    default:
                        return 1;
                }
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Returns the code as two-digit text so the leading zero survives (Punjab gives 03). Names
        /// must match exactly; null or anything unlisted gives "0".
        /// </summary>
        public static string GetStateCode(string val)
        {
            if (val != null)
            {
                switch (val)
                {
                    case "Jammu and Kashmir":
                        return "01";
                    case "Himachal Pradesh":
                        return "02";
                    case "Punjab":
                        return "03";
                    case "Chandigarh":
                        return "04";
                    case "Uttarakhand":
                        return "05";
                    case "Haryana":
                        return "06";
                    case "Delhi":
                        return "07";
                    case "Rajasthan":
                        return "08";
                    case "Uttar Pradesh":
                        return "09";
                    case "Bihar":
                        return "10";
                    case "Sikkim":
                        return "11";
                    case "Arunachal Pradesh":
                        return "12";
                    case "Nagaland":
                        return "13";
                    case "Manipur":
                        return "14";
                    case "Mizoram":
                        return "15";
                    case "Tripura":
                        return "16";
                    case "Meghalaya":
                        return "17";
                    case "Assam":
                        return "18";
                    case "West Bengal":
                        return "19";
                    case "Jharkhand":
                        return "20";
                    case "Orissa":
                        return "21";
                    case "Chhattisgarh":
                        return "22";
                    case "Madhya Pradesh":
                        return "23";
                    case "Gujarat":
                        return "24";
                    case "Daman and Diu":
                        return "25";
                    case "Dadar and Nagar Haveli":
                        return "26";
                    case "Maharashtra":
                        return "27";
                    case "Andhra Pradesh":
                        return "28";
                    case "Karnataka":
                        return "29";
                    case "Goa":
                        return "30";
                    case "Lakshadweep":
                        return "31";
                    case "Kerala":
                        return "32";
                    case "Tamil Nadu":
                        return "33";
                    case "Pondicherry":
                        return "34";
                    case "Andaman and Nicobar Islands":
                        return "35";
                    case "Telangana":
                        return "36";
                    case "Andrapradesh":
                        return "37";
                }
            }
            return "0";
        }

      
        /// <summary>
        /// Splits the comma list and compares each entry exactly, without trimming. In "a, b" the
        /// second entry is " b", so role b does not match. A null or empty list gives false.
        /// </summary>
        public static bool checkAccessRole(string accessRoles, string role)
        {
            if (!string.IsNullOrEmpty(accessRoles))
            {
                string[] b = accessRoles.Split(',');
                foreach (string sss in b)
                {
                    if (sss == role)
                    {
                        return true;
                    }
                    
                }      
            }
            return false;
        }


        public static string GetAppVersion()
        {
            string version = null;
            try
            {
                version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string[] _version = version.Split('.');
                if (_version.Length > 0)
                {
                    version = _version[0] + "." + _version[1];
                }
            }
            catch (Exception ex)
            {
                version = "0.00";
            }
            return  "V" + version;
        }
        /// <summary>
        /// Returns the last segment of the URI's path: a link whose path ends in /img/logo.png
        /// gives logo.png. new Uri throws for null, relative or malformed text, and nothing here
        /// catches it.
        /// </summary>
        public static string getFilename(string hreflink)
        {
            Uri uri = new Uri(hreflink);
            return System.IO.Path.GetFileName(uri.LocalPath);
        }
    }
}
