/*
 * Pins down the behaviour of the static CommonFunction helpers through xUnit facts, each passing
 * fixed inputs and comparing the exact returned value. The facts cover amount-to-words conversion
 * on the Indian scale, the GST and email pattern checks, the numeric string checks, two-place
 * rounding, and the code-to-name lookups for payment types, invoice types, states and access
 * roles. No state is shared between facts, so they can run in any order.
 */
using GarnoNia;
using Xunit;

namespace GarnoNia.Tests
{
    /// <summary>The rules of CommonFunction that bills, invoices and forms rest on.</summary>
    public class CommonFunctionTests
    {
        [Fact]
        public void AmountInWordsCoversEveryPlaceOfTheIndianScale()
        {
            // Zero gives an empty string, and a single digit comes back with no trailing space
            // while larger amounts end in one. The comparison is exact, so any change in spacing
            // or spelling of the words fails these facts.
            Assert.Equal("", CommonFunction.ConvertMyDecimalword(0));
            Assert.Equal("Seven", CommonFunction.ConvertMyDecimalword(7));
            Assert.Equal("Ten ", CommonFunction.ConvertMyDecimalword(10));
            Assert.Equal("Fifteen ", CommonFunction.ConvertMyDecimalword(15));
            Assert.Equal("Fourty Five ", CommonFunction.ConvertMyDecimalword(45));
            Assert.Equal("One Hundred Five ", CommonFunction.ConvertMyDecimalword(105));
            Assert.Equal("One Thousand Fifteen ", CommonFunction.ConvertMyDecimalword(1015));
            Assert.Equal("Twenty One Thousand ", CommonFunction.ConvertMyDecimalword(21000));
            // The lakh place reads Lacs even for one, and places that are zero are dropped: 150000
            // is 1 lakh plus 50 thousand with no hundreds part.
            Assert.Equal("One Lacs Fifty Thousand ", CommonFunction.ConvertMyDecimalword(150000));
            // 123456789 splits as 12 crore, 34 lakh, 56 thousand, 7 hundred and 89, and the
            // expected text keeps two spaces before Crore.
            Assert.Equal("Twelve  Crore Thirty Four Lacs Fifty Six Thousand Seven Hundred Eighty Nine ",
                CommonFunction.ConvertMyDecimalword(123456789));
            // Arab is the place above crore: 1234567815 splits as 1 arab, 23 crore, 45 lakh, 67
            // thousand, 8 hundred and 15.
            Assert.Equal("One Arab Twenty Three Crore Fourty Five Lacs Sixty Seven Thousand Eight Hundred Fifteen ",
                CommonFunction.ConvertMyDecimalword(1234567815));
            // 2000000000 is the largest amount still written in words, here two arab with every
            // lower place zero.
            Assert.Equal("Two Arab ", CommonFunction.ConvertMyDecimalword(2000000000));
            // Amounts are rounded to whole rupees first (to even at the midpoint).
            Assert.Equal("Two", CommonFunction.ConvertMyDecimalword(2.5m));
        }

        [Fact]
        public void AmountInWordsFallsBackToDigitsAboveTwoBillion()
        {
            // One past the word limit, the amount comes back as its plain digits.
            Assert.Equal("2000000001", CommonFunction.ConvertMyDecimalword(2000000001));
        }

        [Fact]
        public void GstNumbersMustFollowTheFifteenCharacterPattern()
        {
            // The lower-case copy also passes, so letter case is ignored. Each failing case breaks
            // one rule: a zero in the thirteenth place, a letter other than Z in the fourteenth,
            // or only fourteen characters.
            Assert.True(CommonFunction.GSTIsValid("27AAPFU0939F1ZV"));
            Assert.True(CommonFunction.GSTIsValid("27aapfu0939f1zv"));
            Assert.False(CommonFunction.GSTIsValid("27AAPFU0939F0ZV"));
            Assert.False(CommonFunction.GSTIsValid("27AAPFU0939F1XV"));
            Assert.False(CommonFunction.GSTIsValid("27AAPFU0939F1Z"));
            // Empty and null inputs both give false instead of throwing.
            Assert.False(CommonFunction.GSTIsValid(""));
            Assert.False(CommonFunction.GSTIsValid(null));
        }

        [Fact]
        public void EmailAddressesNeedALocalPartAndADottedDomain()
        {
            // Dots are allowed inside the local part and the domain may have several labels. A
            // domain with no dot, a leading dot, two dots in a row, or null is refused.
            Assert.True(CommonFunction.EmailIsValid("sales.team@outlet.co.in"));
            Assert.False(CommonFunction.EmailIsValid("sales@outlet"));
            Assert.False(CommonFunction.EmailIsValid(".sales@outlet.com"));
            Assert.False(CommonFunction.EmailIsValid("sales..team@outlet.com"));
            Assert.False(CommonFunction.EmailIsValid(null));
        }

        [Fact]
        public void DecimalAndNumberChecksAllowOneSignAndDecimalsOnlyOnce()
        {
            // IsDecimal takes at most one leading minus and one decimal point, with digits
            // otherwise, and an empty string is not a number.
            Assert.True(CommonFunction.IsDecimal("12.50"));
            Assert.True(CommonFunction.IsDecimal("-3"));
            Assert.False(CommonFunction.IsDecimal("1.2.3"));
            Assert.False(CommonFunction.IsDecimal("--3"));
            Assert.False(CommonFunction.IsDecimal("12a"));
            Assert.False(CommonFunction.IsDecimal(""));

            // IsNumber accepts a signed whole number but refuses a decimal point, signs after the
            // first character as in 1-2-, and null.
            Assert.True(CommonFunction.IsNumber("-1"));
            Assert.False(CommonFunction.IsNumber("1.5"));
            Assert.False(CommonFunction.IsNumber("1-2-"));
            Assert.False(CommonFunction.IsNumber(null));
        }

        [Fact]
        public void RoundDecimalTruncatesToTwoPlacesTowardsMinusInfinity()
        {
            // The result is a string and is compared with the decimal's own ToString, so the
            // culture's separator does not matter. 12.349 drops to 12.34 instead of rounding up,
            // and -1.005 goes down to -1.01, away from zero.
            Assert.Equal(12.34m.ToString(), CommonFunction.RoundDecimal(12.349m));
            Assert.Equal((-1.01m).ToString(), CommonFunction.RoundDecimal(-1.005m));
        }

        [Fact]
        public void PaymentTypeCodesAndNamesConvertBothWays()
        {
            // Each listed code survives a trip to its name and back, so the two lookups agree for
            // these codes.
            foreach (short code in new short[] { 1, 6, 21, 22, 26 })
                Assert.Equal(code, CommonFunction.billPTypeStr(CommonFunction.billPType(code)));
            Assert.Equal(6, CommonFunction.billPTypeStr("Credit Card"));
            // Code 0 has its own name, Unpaid, while an unlisted name such as Gold and a null name
            // both give 1.
            Assert.Equal("Unpaid", CommonFunction.billPType(0));
            Assert.Equal(1, CommonFunction.billPTypeStr("Gold"));
            Assert.Equal(1, CommonFunction.billPTypeStr(null));
        }

        [Fact]
        public void InvoiceTypeNamesShareLabelsAndEchoUnknownCodes()
        {
            // Codes can share a label, as 18 and 29 both read Sale Return, and a code with no
            // label is echoed as its digits, as 99 is.
            Assert.Equal("Tax Invoice", CommonFunction.saleInvoiceType(8));
            Assert.Equal("Order", CommonFunction.saleInvoiceType(10));
            Assert.Equal("Draft", CommonFunction.saleInvoiceType(31));
            Assert.Equal("Sale Return", CommonFunction.saleInvoiceType(18));
            Assert.Equal("Sale Return", CommonFunction.saleInvoiceType(29));
            Assert.Equal("Estimate", CommonFunction.saleInvoiceType(34));
            Assert.Equal("99", CommonFunction.saleInvoiceType(99));
        }

        [Fact]
        public void StateCodesMatchExactNamesOnly()
        {
            // The lookup is case-sensitive: the lower-case name and null both give the string 0.
            // Codes keep their leading zero, as 07 does.
            Assert.Equal("27", CommonFunction.GetStateCode("Maharashtra"));
            Assert.Equal("07", CommonFunction.GetStateCode("Delhi"));
            Assert.Equal("0", CommonFunction.GetStateCode("maharashtra"));
            Assert.Equal("0", CommonFunction.GetStateCode(null));
        }

        [Fact]
        public void AccessRolesMatchWholeCommaSeparatedItems()
        {
            // Only an exact item between commas matches. A space after the comma or a longer role
            // containing the name does not match, and a null list gives false.
            Assert.True(CommonFunction.checkAccessRole("billing,admin", "admin"));
            Assert.False(CommonFunction.checkAccessRole("billing, admin", "admin"));
            Assert.False(CommonFunction.checkAccessRole("administrator", "admin"));
            Assert.False(CommonFunction.checkAccessRole(null, "admin"));
        }
    }
}
