// Stand-in for the POS server's data: the outlet, its users and staff, categories, products, stock
// tags, buyers and the bills the program uploads. Loaded from seed.json at start and kept in memory;
// field names are those the program reads (WindowPosPL), so records go out as they are stored.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace PosServer;

public class Deduction { public int sr, cmpID; public string taxName = "", hsnSac = ""; public decimal taxValue; public short valueType, isDefault, isBeforeTax; }

public class Outlet
{
    public int sr;
    public string outletName = "", fieldValueTxt = "", category = "", subCategory = "", shippingAddress = "", countryName = "",
        stateName = "", cityName = "", landmark = "", location = "", pincode = "", termsNConditions = "", OutletLogo = "",
        helpLineNo = "", billingEmailID = "";
    public bool isEditRate, isDayEnded;
    public DateTime DayEndDate;
    public List<Deduction> objOthChrg = new(), objDeduc = new();
    public DateTime TodayDate => DateTime.Now;
}

public class Person
{
    public int UserID, isNotWorking, isNarationAllowed;
    public string LoginID = "", Password = "", Name = "", Mobile = "", countryCode = "", designation = "", emailid = "",
        department = "", RoleText = "", accessRoles = "", allowPOSBillingNumbers = "", loginIps = "";
    public short RoleValue;
    public DateTime licenseExpiryDate;
    public bool isCreditSale, isShowMRPOn, isEditRateOn, isSalePersonSelf, isoverSelling, isSellLoosItemOn, isOTPOn, isOTCOn, isIPAddresLogin;
}

public class Category { public int sr, parentSr, CategoryType; public string ProductCategoryName = "", UM = "", HSN = ""; public decimal CGST, SGST, IGST; }

public class Product { public int ProductSr, categorySr, subCategorySr; public string ProductName = "", UnitType = "", ProductCode = "", HsnSac = "", MRP = "", ImgThumUrl = ""; public DateTime modified; }

public class Tag { public int sr, productID; public string tagNumber = "", narration = "", imgUrl = ""; public decimal buyRate, sellRate; public DateTime upDt; }

/// <summary>A buyer address with its key contact (one address, one contact; a contact can have several addresses).</summary>
public class Buyer
{
    public int sr, customerSr;
    public string outletName = "", category = "", subCategory = "", shipmentAddress = "", countryName = "", stateName = "",
        cityName = "", landmark = "", location = "", pincode = "", fieldValueTxt = "", CustName = "", CustMobCode = "",
        CustMobile = "", CustEmail = "", altEmailID = "";
    public DateTime modified;
}

// What a bill carries, as the program sends it (prodtJsn, prodtTaxJsn, allTaxJsn, billPayModJsn).
public class Wrap<T> { public List<T> json; }
public class Line
{
    public string sr, StampName, productName, productID, ProductCode, PC, GrWt, NetWt, unit, Tunch, qty, rat, hsnSac, narration,
        Labour, LabourOn, Fine, NetAmt, ttTxPer, ttTxAmt, amt, disAmt, disPer, stkRefRefSr, stkRefSr, ttQty, PromoAmt, PromoPer;
    public decimal DiamonWt, DiamonValue, StonWt, StoneValue;
    public JsonElement objBOM;
}
public class LineTax { public string productName, productID, hsnSac, taxName, taxPer, taxAmt, qty, netRate, disPer; }
public class BillTax { public string taxName, taxPer, taxAmt, taxType; }
public class Pay { public string name, amount, reference, pType; }

public class Bill
{
    public int sr, cBy, sBy, buyerSr, customerSr;
    public short billType, pType;
    public DateTime billDate;
    public string invoiceNumber, InVoiceNo, customerName, mobile, countryCode, email, keyCmpName, keyCmpAdress, keyCmpLocation,
        keyCmpCity, keyCmpState, keyCmpCountry, keyCmpPincode, gstNo, billRemarks, PaymentRemarks, DelAddress, DelCity, DelState, DelPincode;
    public decimal grossAmt, ttBilAmt, payAmt, taxPercent, taxAmt, othChargesAmt, paidAmt, tdsAmt, tdsPer, netAmt, raoundOffAmt;
    public List<Line> lines;
    public List<LineTax> lineTaxes;
    public List<BillTax> taxes;
    public List<(short pType, decimal amount, string name, string reference)> payments;
    public List<string> mailedTo = new();
}

public class Store
{
    public Outlet outlet;
    public List<Person> users = new(), staff = new();
    public List<Category> categories = new();
    public List<Product> products = new();
    public List<Tag> tags = new();
    public List<Buyer> buyers = new();
    public List<Bill> bills = new();
    readonly Dictionary<string, int> tokens = new();
    readonly Dictionary<short, int> billNumbers = new();

    public static readonly JsonSerializerOptions Json = new()
    {
        IncludeFields = true, PropertyNameCaseInsensitive = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
    };

    public static Store Load(string path)
    {
        var s = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Json);
        var now = DateTime.Now;
        // Seed rows carry no change time: they count as changed when the server starts.
        foreach (var p in s.products) if (p.modified == default) p.modified = now;
        foreach (var t in s.tags) if (t.upDt == default) t.upDt = now;
        foreach (var b in s.buyers) if (b.modified == default) b.modified = now;
        return s;
    }

    public IEnumerable<Person> People => users.Concat(staff);

    // ---- sign-in and tokens ----

    public object Login(string loginId, string password)
    {
        var u = users.FirstOrDefault(x => string.Equals(x.LoginID, loginId, StringComparison.OrdinalIgnoreCase) && x.Password == password && password != "");
        if (u == null) return new { LoginSuccess = false, LoginIntStatus = 0, LoginID = loginId ?? "" };
        var token = Guid.NewGuid().ToString("N");
        tokens[token] = u.UserID;
        return new
        {
            LoginSuccess = true, LoginIntStatus = 1, u.LoginID, Userid = u.UserID, u.Name, u.Mobile, CompanyName = outlet.outletName,
            SmsTokenKey = token, u.licenseExpiryDate, u.isIPAddresLogin, u.loginIps, u.isOTPOn, u.isOTCOn, u.accessRoles,
            u.isNarationAllowed, buyerCompanyShipmentTBSr = outlet.sr, u.isoverSelling, u.isCreditSale, u.isSellLoosItemOn,
            u.isShowMRPOn, DayEndStatus = outlet.isDayEnded, outlet.DayEndDate, u.isEditRateOn, u.isSalePersonSelf, u.allowPOSBillingNumbers,
        };
    }

    /// <summary>The signed-in user the request speaks for: the token must be one issued to that user
    /// (every token issued while the server runs stays valid). Without needToken a known user is enough.</summary>
    public Person User(string userId, string token, bool needToken = true)
    {
        var u = int.TryParse(userId, out var id) ? users.FirstOrDefault(x => x.UserID == id) : null;
        if (u == null || !needToken) return u;
        return token != null && tokens.TryGetValue(token, out var owner) && owner == id ? u : null;
    }

    // ---- sync ----

    const int SlackMinutes = 5;
    static DateTime? Since(string lastSync) =>
        DateTime.TryParseExact(lastSync ?? "", "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.AddMinutes(-SlackMinutes) : null;
    static bool Changed(DateTime modified, DateTime? since) => since == null || modified >= since;

    object ProductRow(Product p)
    {
        var c = categories.FirstOrDefault(x => x.sr == p.categorySr) ?? new Category();
        var sub = categories.FirstOrDefault(x => x.sr == p.subCategorySr);
        var hsn = p.HsnSac != "" ? p.HsnSac : c.HSN;
        var rates = new[] { ("CGST", c.CGST), ("SGST", c.SGST), ("IGST", c.IGST) }.Where(r => r.Item2 > 0);
        return new
        {
            p.ProductSr, ProdID = p.ProductSr, p.ProductName, Category = c.ProductCategoryName, p.categorySr,
            BrandSr = p.subCategorySr, BrandName = sub?.ProductCategoryName ?? "", ItemType = c.CategoryType, p.UnitType, p.ProductCode,
            HsnSac = hsn, Cgst = Num(c.CGST), Sgst = Num(c.SGST), Igst = Num(c.IGST), p.MRP, p.ImgThumUrl,
            availableStock = tags.Count(t => t.productID == p.ProductSr),
            objPrdTax = rates.Select(r => new { HsnSac = hsn, p.UnitType, productID = p.ProductSr.ToString(), taxName = r.Item1, taxPercent = r.Item2 }),
        };
    }

    object TagRow(Tag t) => new
    {
        t.sr, t.productID, t.tagNumber, strproductName = products.FirstOrDefault(p => p.ProductSr == t.productID)?.ProductName ?? "",
        keyCmpShipmentSr = outlet.sr, t.buyRate, t.sellRate, t.narration, t.imgUrl, t.upDt,
    };

    public object Employee(Person p) => new
    {
        p.UserID, p.Name, p.Mobile, p.LoginID, p.countryCode, p.designation, p.emailid, p.department, p.RoleValue, p.RoleText,
        companyName = outlet.outletName, CompanyID = outlet.sr, p.isNotWorking,
    };

    public (List<object> products, List<object> tags) Products(string lastSync)
    {
        var since = Since(lastSync);
        return (products.Where(p => Changed(p.modified, since)).Select(ProductRow).ToList(),
            tags.Where(t => Changed(t.upDt, since)).Select(TagRow).ToList());
    }

    public List<object> Employees() => People.Select(Employee).ToList();

    public (List<Buyer> addresses, List<object> contacts, List<object> refs) Buyers(string lastSync)
    {
        var since = Since(lastSync);
        var rows = buyers.Where(b => Changed(b.modified, since)).ToList();
        return (rows,
            rows.GroupBy(b => b.customerSr).Select(g => g.Last())
                .Select(b => (object)new { CUSTOMERTBSr = b.customerSr, Mobile = b.CustMobile, name = b.CustName, EmailID = b.CustEmail }).ToList(),
            rows.Select(b => (object)new { BuyerCompanyShipmentTBSr = b.sr, b.customerSr }).ToList());
    }

    public object Counts(string lastSync)
    {
        var since = Since(lastSync);
        return new
        {
            Product = products.Count, Employee = People.Count(), buyerCount = buyers.Count, availableStock = tags.Count,
            isSyncRequired = since == null || products.Any(p => p.modified >= since) || tags.Any(t => t.upDt >= since),
            LastSyncDate = lastSync ?? "",
        };
    }

    public object CategoryRow(Category c) => new
    {
        c.sr, c.ProductCategoryName, CatId = c.parentSr, SubcategoryOn = categories.Any(x => x.parentSr == c.sr),
        SubCatCount = categories.Count(x => x.parentSr == c.sr),
        prdCount = products.Count(p => p.categorySr == c.sr || p.subCategorySr == c.sr),
        c.HSN, c.CGST, c.SGST, c.IGST, c.CategoryType, c.UM,
    };

    static bool Has(string field, string txt) => (field ?? "").Contains(txt ?? "", StringComparison.OrdinalIgnoreCase);
    public IEnumerable<Person> FindPeople(string txt) => People.Where(p => Has(p.Name, txt) || Has(p.Mobile, txt) || Has(p.designation, txt));
    public IEnumerable<Buyer> FindBuyers(string txt) =>
        buyers.Where(b => Has(b.CustName, txt) || Has(b.CustMobile, txt) || Has(b.outletName, txt) || Has(b.shipmentAddress, txt));

    // ---- item and category forms ----

    public string AddProduct(string name, string categorySr, string subCategorySr, string unitType, string itemCode)
    {
        name = (name ?? "").Trim();
        if (name == "") return "Failed! Enter the item name";
        var cat = categories.FirstOrDefault(c => c.sr.ToString() == categorySr && c.parentSr == 0);
        if (cat == null) return "Failed! Category not found";
        int.TryParse(subCategorySr, out var sub);
        if (sub != 0 && !categories.Any(c => c.sr == sub && c.parentSr == cat.sr)) return "Failed! Sub category not found";
        if (products.Any(p => string.Equals(p.ProductName, name, StringComparison.OrdinalIgnoreCase)
            || (itemCode ?? "") != "" && string.Equals(p.ProductCode, itemCode, StringComparison.OrdinalIgnoreCase))) return "-1";
        var id = products.Select(p => p.ProductSr).DefaultIfEmpty(0).Max() + 1;
        products.Add(new Product { ProductSr = id, ProductName = name, categorySr = cat.sr, subCategorySr = sub, UnitType = unitType ?? "", ProductCode = itemCode ?? "", modified = DateTime.Now });
        return id.ToString();
    }

    public string AddCategory(string name, int parentSr, Category values)
    {
        name = (name ?? "").Trim();
        if (name == "") return "Failed! Enter the category name";
        if (parentSr != 0 && !categories.Any(c => c.sr == parentSr && c.parentSr == 0)) return "Failed! Category not found";
        if (categories.Any(c => c.parentSr == parentSr && string.Equals(c.ProductCategoryName, name, StringComparison.OrdinalIgnoreCase)))
            return parentSr == 0 ? "Failed! Category already exists" : "Failed! Sub category already exists";
        values.sr = categories.Select(c => c.sr).DefaultIfEmpty(0).Max() + 1;
        values.ProductCategoryName = name;
        values.parentSr = parentSr;
        categories.Add(values);
        return values.sr.ToString();
    }

    // ---- bills ----

    public static decimal Dec(string s) =>
        decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : 0;
    public static string Num(decimal d) => d.ToString("G29", CultureInfo.InvariantCulture);

    static List<T> List<T>(string json)
    {
        if (string.IsNullOrWhiteSpace(json)) return new List<T>();
        return JsonSerializer.Deserialize<Wrap<T>>(json, Json)?.json ?? new List<T>();
    }

    /// <summary>Stores one uploaded bill, keyed on (cBy, InVoiceNo); resolves or creates its buyer.</summary>
    public string Upload(Func<string, string> f)
    {
        var u = User(f("cBy"), f("tokenKey"));
        if (u == null) return "Failed! Invalid user or token.";
        var no = f("InVoiceNo");
        if (no == "") return "Failed! Invoice number missing.";
        if (bills.Any(b => b.cBy == u.UserID && b.InVoiceNo == no)) return "Failed! Invoice number already exists.";
        if (!short.TryParse(f("billType"), out var billType)) return "Failed! Bill type missing.";
        var b = new Bill
        {
            cBy = u.UserID, InVoiceNo = no, billType = billType, pType = short.TryParse(f("pType"), out var pt) ? pt : (short)0,
            sBy = int.TryParse(f("sBy"), out var sBy) ? sBy : 0,
            billDate = DateTime.TryParseExact(f("billDt"), "dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt) ? dt : DateTime.Now,
            customerName = f("customerName"), mobile = f("customerMobile"), countryCode = f("countryCode"), email = f("customerEmail"),
            keyCmpName = f("keyCmpName"), keyCmpAdress = f("keyCmpAdress"), keyCmpLocation = f("keyCmpLocation"), keyCmpCity = f("keyCmpCity"),
            keyCmpState = f("keyCmpState"), keyCmpCountry = f("keyCmpCountry"), keyCmpPincode = f("keyCmpPincode"), gstNo = f("gstNo"),
            billRemarks = f("billRemarks"), PaymentRemarks = f("PaymentRemarks"),
            DelAddress = f("DelAddress"), DelCity = f("DelCity"), DelState = f("DelState"), DelPincode = f("DelPincode"),
            grossAmt = Dec(f("grossAmt")), ttBilAmt = Dec(f("ttBilAmt")), payAmt = Dec(f("payAmt")), taxPercent = Dec(f("taxPercent")),
            taxAmt = Dec(f("taxAmt")), othChargesAmt = Dec(f("othChargesAmt")), paidAmt = Dec(f("paidAmt")), tdsAmt = Dec(f("tdsAmt")),
            tdsPer = Dec(f("tdsPer")), netAmt = Dec(f("netAmt")), raoundOffAmt = Dec(f("raoundOffAmt")),
        };
        List<Pay> modes;
        try
        {
            b.lines = List<Line>(f("prodtJsn"));
            b.lineTaxes = List<LineTax>(f("prodtTaxJsn"));
            b.taxes = List<BillTax>(f("allTaxJsn"));
            modes = List<Pay>(f("billPayModJsn"));
        }
        catch (JsonException) { return "Failed! Invalid bill data."; }
        // One receipt for the paid amount: split bills (pType 22) keep their parts, others take the
        // whole paid amount in their one mode (a cash line may come with no amount).
        b.payments = new();
        if (b.paidAmt > 0 && b.pType == 22)
            foreach (var m in modes) b.payments.Add((short.TryParse(m.pType, out var p) ? p : (short)0, Dec(m.amount), m.name ?? "", m.reference ?? ""));
        else if (b.paidAmt > 0)
        {
            var m = modes.FirstOrDefault(x => x.pType == b.pType.ToString());
            b.payments.Add((b.pType, b.paidAmt, m?.name ?? "", m?.reference ?? ""));
        }
        var buyer = ResolveBuyer(b, f("keyCmpShpSr"));
        b.buyerSr = buyer?.sr ?? 0;
        b.customerSr = buyer?.customerSr ?? 0;
        b.sr = bills.Select(x => x.sr).DefaultIfEmpty(0).Max() + 1;
        billNumbers[billType] = billNumbers.GetValueOrDefault(billType) + 1;
        b.invoiceNumber = billNumbers[billType].ToString();
        bills.Add(b);
        return "Success!" + b.invoiceNumber;
    }

    /// <summary>The picked buyer address, else one with the same mobile and company name, else a new
    /// one (sharing the contact of an earlier address with that mobile). Walk-in ("Cash") bills have none.</summary>
    Buyer ResolveBuyer(Bill b, string keyCmpShpSr)
    {
        if (int.TryParse(keyCmpShpSr, out var sr) && buyers.FirstOrDefault(x => x.sr == sr) is Buyer picked) return picked;
        if (b.customerName == "Cash" || b.mobile == "Cash" || b.customerName + b.mobile + b.keyCmpName == "") return null;
        var same = buyers.FirstOrDefault(x => x.CustMobile == b.mobile && string.Equals(x.outletName, b.keyCmpName, StringComparison.OrdinalIgnoreCase));
        if (same != null) return same;
        var contact = buyers.FirstOrDefault(x => b.mobile != "" && x.CustMobile == b.mobile);
        var nb = new Buyer
        {
            sr = buyers.Select(x => x.sr).DefaultIfEmpty(0).Max() + 1,
            customerSr = contact?.customerSr ?? buyers.Select(x => x.customerSr).DefaultIfEmpty(0).Max() + 1,
            outletName = b.keyCmpName, category = b.keyCmpName == "" ? "POS Individual" : "POS Company", shipmentAddress = b.keyCmpAdress,
            countryName = b.keyCmpCountry, stateName = b.keyCmpState, cityName = b.keyCmpCity, location = b.keyCmpLocation,
            pincode = b.keyCmpPincode, fieldValueTxt = b.gstNo, CustName = b.customerName, CustMobCode = b.countryCode,
            CustMobile = b.mobile, CustEmail = b.email, modified = DateTime.Now,
        };
        buyers.Add(nb);
        return nb;
    }

    decimal ModeAmt(Bill b, short pType) => b.payments.Where(p => p.pType == pType).Sum(p => p.amount);
    string NameOf(int userId) => People.FirstOrDefault(p => p.UserID == userId)?.Name ?? "";

    /// <summary>The bill header as billingNTBPL, for the history list and the invoice view.</summary>
    public object Header(Bill b)
    {
        var seller = People.FirstOrDefault(p => p.UserID == b.sBy) ?? new Person();
        return new
        {
            b.sr, b.invoiceNumber, PosReceiptId = b.InVoiceNo, b.billType, b.pType, billedToType = 2, b.billDate, dueDate = b.billDate,
            b.customerName, b.mobile, b.countryCode, b.email, b.keyCmpName, keyCmpSr = b.buyerSr, keyCmpShipmentSr = b.buyerSr, b.customerSr,
            b.grossAmt, b.ttBilAmt, b.payAmt, b.taxPercent, b.taxAmt, b.othChargesAmt, b.paidAmt, b.tdsAmt, b.tdsPer, b.netAmt,
            NetAmount = b.netAmt, b.raoundOffAmt, b.billRemarks, payRemarks = b.PaymentRemarks,
            proQuant = (int)b.lines.Sum(l => Dec(l.qty)),
            CashAmt = ModeAmt(b, 1), CardAmt = ModeAmt(b, 6), WalletAmt = ModeAmt(b, 21), BankAmt = ModeAmt(b, 26),
            cmpID = outlet.sr, BuyerCompanyShipmentTBSr = outlet.sr, storeID = outlet.sr, cmpName = outlet.outletName, storeName = outlet.outletName,
            cmpAddress = outlet.shippingAddress, cmpLocation = outlet.location, cmpCity = outlet.cityName, cmpState = outlet.stateName,
            cmpPinCode = outlet.pincode, cmpCountry = outlet.countryName, gstNo = outlet.fieldValueTxt, cmpContactNo = outlet.helpLineNo,
            cmpEmail = outlet.billingEmailID, MycmpLogo = outlet.OutletLogo, termsNConditions = outlet.termsNConditions,
            b.cBy, issuedBy = b.cBy, issuedByName = NameOf(b.cBy), assignTo = b.sBy, assignToName = seller.Name,
            assignToMobile = seller.Mobile, assignToLoginID = seller.LoginID, hideInvcProdHsnTaxLst = false,
            WordAmt = Words(Math.Round(b.ttBilAmt)), CURRENCYNAME = "Rupees", Currency = "INR", EwayBillNo = "", buyerOrderNo = "",
        };
    }

    public IEnumerable<Bill> FindBills(string billType, string from, string to, string txt)
    {
        static DateTime? Day(string s) =>
            DateTime.TryParseExact(s ?? "", "dd-MMM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
        var (f, t) = (Day(from), Day(to));
        return bills.Where(b => (billType == "" || b.billType.ToString() == billType)
                && (f == null || b.billDate.Date >= f) && (t == null || b.billDate.Date <= t)
                && (txt == "" || Has(b.customerName, txt) || Has(b.mobile, txt) || Has(b.keyCmpName, txt) || Has(b.invoiceNumber, txt) || Has(b.InVoiceNo, txt)))
            .OrderByDescending(b => b.sr);
    }

    /// <summary>The invoice view (ViewInvoicePL): lines and taxes as uploaded, bill-to, ship-to and
    /// seller addresses, the receipt and its payment modes.</summary>
    public object Invoice(Bill b)
    {
        var prds = b.lines.Select((l, i) =>
        {
            var gross = Math.Round(Dec(l.amt));
            var product = products.FirstOrDefault(p => p.ProductSr.ToString() == l.productID);
            return new
            {
                sr = i + 1, invoiceSr = b.sr, name = l.productName, l.narration, qty = Dec(l.qty), grossAmt = gross, netAmt = Dec(l.NetAmt),
                netRate = Dec(l.NetAmt), HsnSac = l.hsnSac, ttTaxPer = Dec(l.ttTxPer), ttTaxAmt = Dec(l.ttTxAmt), productID = (int)Dec(l.productID),
                l.unit, disPer = Dec(l.disPer), disAmt = Dec(l.disAmt), MRPdisAmt = Dec(l.disPer) > 0 ? gross * Dec(l.disPer) / 100 : 0,
                isOthChrgs = 0, ProductCode = string.IsNullOrEmpty(l.stkRefSr) ? l.ProductCode : l.stkRefSr, isComboPrd = false,
                itemCode = product?.ProductCode ?? "", ImgUrl = product?.ImgThumUrl ?? "", tagNumber = l.ProductCode,
                l.DiamonWt, l.DiamonValue, l.StonWt, l.StoneValue, DiamonWtstr = Num(l.DiamonWt), DiamonValuestr = Num(l.DiamonValue),
                StonWtstr = Num(l.StonWt), StoneValuestr = Num(l.StoneValue), GrWt = Dec(l.GrWt), NetWt = Dec(l.NetWt),
                GrWtstr = Num(Dec(l.GrWt)), NetWtstr = Num(Dec(l.NetWt)), l.StampName, Pc = l.PC, l.Labour, l.Fine, Finedec = Dec(l.Fine),
            };
        }).ToList();
        object Adr(short type, string name, string adr, string loc, string city, string state, string pin, string country, string gst) =>
            new { invoiceSr = b.sr, billAdrsType = type, name, address1 = adr, location = loc, city, state, pinCode = pin, country, gstNo = gst };
        var adrs = new List<object> { Adr(1, b.keyCmpName != "" ? b.keyCmpName : b.customerName, b.keyCmpAdress, b.keyCmpLocation, b.keyCmpCity, b.keyCmpState, b.keyCmpPincode, b.keyCmpCountry, b.gstNo) };
        if (b.DelAddress != "") adrs.Add(Adr(2, b.keyCmpName != "" ? b.keyCmpName : b.customerName, b.DelAddress, "", b.DelCity, b.DelState, b.DelPincode, b.keyCmpCountry, ""));
        adrs.Add(Adr(3, outlet.outletName, outlet.shippingAddress, outlet.location, outlet.cityName, outlet.stateName, outlet.pincode, outlet.countryName, outlet.fieldValueTxt));
        var none = Array.Empty<object>();
        return new
        {
            invoiceNumber = b.invoiceNumber, invoiceName = "", showContactInfoType = 0,
            TTPrdDisAmt = prds.Sum(p => p.disAmt), TTPrdDisAmtMRP = prds.Sum(p => p.MRPdisAmt), TTReceiptAmt = b.paidAmt, TTBalanceAmt = b.ttBilAmt - b.paidAmt,
            objBill = new
            {
                objBill = Header(b), objPrds = prds, objShpAdr = adrs,
                objTax = b.taxes.Select((t, i) => new { sr = i + 1, invoiceSr = b.sr, t.taxName, taxPercent = Dec(t.taxPer), taxAmt = Dec(t.taxAmt), taxType = (short)Dec(t.taxType) }),
                objTxNumbers = outlet.fieldValueTxt == "" ? none : new object[] { new { companyid = outlet.sr, taxname = "GSTIN", taxNumber = outlet.fieldValueTxt } },
                objKeyCmpTxNum = none, objFiles = none, objBranchTaxNum = none, objBillBnk = none, objRvrseBillLst = none,
                objEPayInitTran = none, objBillingPaymentModeList = none, objBillLuckyCoupons = none, objDispatch = (object)null,
                objPrdTxs = b.lineTaxes.Select(t => new
                {
                    invoiceSr = b.sr, productID = (int)Dec(t.productID), productNm = t.productName, HsnSac = t.hsnSac, t.taxName,
                    taxPer = Dec(t.taxPer), taxAmt = Dec(t.taxAmt), netRate = Dec(t.netRate), qty = Dec(t.qty), disPer = Dec(t.disPer),
                }),
                objrcpt = b.paidAmt > 0
                    ? new object[] { new { Sr = b.sr, RcpNo = b.sr, invoiceNo = b.invoiceNumber, invoiceSr = b.sr, PaidAmt = b.paidAmt, BalnceAmt = b.ttBilAmt - b.paidAmt, UserId = b.cBy, cdt = b.billDate, pType = b.pType, billType = 2 } }
                    : none,
                objrcptPayMod = b.payments.Select((p, i) => new { Sr = i + 1, ReceiptSr = b.sr, PaymentMode = p.name, Amount = p.amount, ReferenceNo = p.reference, p.pType }),
            },
        };
    }

    /// <summary>Amount in words on the Indian scale (crore, lakh, thousand, hundred).</summary>
    public static string Words(decimal amount)
    {
        string[] ones = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve",
            "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        string[] tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
        string Two(long n) => n < 20 ? ones[n] : (tens[n / 10] + " " + ones[n % 10]).Trim();
        long v = (long)amount;
        if (v <= 0) return "Zero ";
        var s = "";
        foreach (var (size, name) in new[] { (10000000L, "Crore"), (100000L, "Lakh"), (1000L, "Thousand"), (100L, "Hundred") })
        {
            if (v >= size) { s += (size == 10000000L ? Words(v / size).Trim() : Two(v / size)) + " " + name + " "; v %= size; }
        }
        return s + (v > 0 ? Two(v) + " " : "");
    }
}
