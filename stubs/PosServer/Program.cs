// Stand-in for the POS server that GarnoNia reaches at CommonFunction.BASE_URL (the web API under
// WindowPOSApi/). It serves every call the program makes, with the verb, parameter names and reply
// form the program uses: sign-in, outlet details, product, staff and buyer sync, bill upload, bill
// history and invoices, e-mail and draft deletion, and the item and category forms. It listens on
// the address given with --urls (e.g. http://127.0.0.1:5080) and keeps seed.json's data in memory.
using System.Text;
using System.Text.Json;
using PosServer;

var app = WebApplication.CreateBuilder(args).Build();
var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
var api = app.MapGroup("/WindowPOSApi");

// Every reply is 200 with the outcome in the body: plain text without quotes, or JSON; utf-8.
static IResult Text(string s) => Results.Text(s, "text/plain; charset=utf-8");
static IResult Json(object o) => Results.Text(JsonSerializer.Serialize(o, Store.Json), "application/json; charset=utf-8");

// A GET whose Userid and Tokenkey must belong together (parameter names match in any case);
// JSON calls answer an empty body when they don't, which the program takes as "no data".
IResult Get(HttpRequest r, Func<Person, Func<string, string>, IResult> ok, string denied = "")
{
    lock (store)
    {
        var u = store.User(r.Query["Userid"], r.Query["Tokenkey"]);
        return u == null ? Text(denied) : ok(u, name => r.Query[name].ToString());
    }
}

// A POST form; the item and category forms send no token, so a known Userid is enough there.
async Task<IResult> Post(HttpRequest r, bool knownUser, Func<Func<string, string>, IResult> ok)
{
    var form = await r.ReadFormAsync();
    lock (store)
    {
        if (knownUser && store.User(form["Userid"], null, needToken: false) == null)
            return Text("Failed! Unknown user.");
        return ok(name => form[name].ToString());
    }
}

const string Denied = "Failed! Invalid user or token.";

api.MapPost("/viaLogin", (HttpRequest r) => Post(r, false, f => Json(store.Login(f("LoginID"), f("Password")))));

api.MapGet("/viaGetOutletDetails", (HttpRequest r) => Get(r, (u, q) => Json(store.outlet)));

api.MapGet("/viasyncProductCount", (HttpRequest r) => Get(r, (u, q) => Json(store.Counts(q("LastSyncDate")))));

api.MapGet("/viasyncProductInd", (HttpRequest r) => Get(r, (u, q) =>
{
    var (products, tags) = store.Products(q("LastSyncDate"));
    return Json(new { ojbStorLst = products, objTaglist = tags });
}));

api.MapGet("/viasyncEmployee", (HttpRequest r) => Get(r, (u, q) => Json(new { objEmp = store.Employees() })));

api.MapGet("/viasyncBuyer", (HttpRequest r) => Get(r, (u, q) =>
{
    var (addresses, contacts, refs) = store.Buyers(q("LastSyncDate"));
    return Json(new { objAddress = addresses, objcontact = contacts, objRef = refs });
}));

api.MapGet("/viasyncCategory", (HttpRequest r) => Get(r, (u, q) => Json(store.categories.Select(store.CategoryRow))));

api.MapGet("/viasyncProductAll", (HttpRequest r) => Get(r, (u, q) =>
{
    var (products, tags) = store.Products(q("LastSyncDate"));
    var (addresses, contacts, refs) = store.Buyers(q("LastSyncDate"));
    return Json(new { ojbStorLst = products, objTaglist = tags, objAddress = addresses, objcontact = contacts, objRef = refs, objEmp = store.Employees() });
}));

api.MapPost("/generateOrderJewellery", async (HttpRequest r) =>
{
    var form = await r.ReadFormAsync();
    lock (store) return Text(store.Upload(name => form[name].ToString()));
});

api.MapGet("/viaGetDayStart", (HttpRequest r) => Get(r, (u, q) =>
{
    store.outlet.isDayEnded = false;
    return Text("1");
}, Denied));

api.MapGet("/vaiGetAutoFillUsers", (HttpRequest r) => Get(r, (u, q) => Json(store.FindPeople(q("txt")).Select(store.Employee))));

api.MapGet("/vaiGetAutoFillAddress", (HttpRequest r) => Get(r, (u, q) => Json(store.FindBuyers(q("txt")))));

api.MapGet("/viaGetInvoiceList", (HttpRequest r) => Get(r, (u, q) =>
{
    var rows = store.FindBills(q("Billtype"), q("fromDate"), q("toDate"), q("buyerTxt").Trim()).Select(store.Header).ToList();
    return Json(new { objBillLst = rows, TotalRecords = rows.Count });
}));

// The export answers the list as CSV text, which the program shows as it is.
static string Csv(string s) => s != null && (s.Contains(',') || s.Contains('"')) ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
api.MapGet("/viaGetInvoiceExport", (HttpRequest r) => Get(r, (u, q) =>
{
    var bills = store.FindBills(q("Billtype"), q("fromDate"), q("toDate"), q("buyerTxt").Trim()).ToList();
    if (bills.Count == 0) return Text("No bills in the selected period.");
    var csv = new StringBuilder();
    if (q("cmd") == "ProdTxLst")
    {
        csv.Append("Invoice No,Date,Product,Tag,HSN,Net Wt,Rate,Amount,Tax %,Tax");
        foreach (var b in bills)
            foreach (var l in b.lines)
                csv.Append($"\n{b.invoiceNumber},{b.billDate:dd-MMM-yyyy},{Csv(l.productName)},{Csv(l.ProductCode)},{l.hsnSac},{l.NetWt},{l.rat},{l.amt},{l.ttTxPer},{l.ttTxAmt}");
    }
    else if (q("cmd") == "Download")
    {
        csv.Append("Invoice No,Date,Buyer,Mobile,Amount,Paid,Cash,Card,Wallet,Bank");
        foreach (var b in bills)
        {
            decimal Mode(short p) => b.payments.Where(x => x.pType == p).Sum(x => x.amount);
            csv.Append($"\n{b.invoiceNumber},{b.billDate:dd-MMM-yyyy},{Csv(b.keyCmpName != "" ? b.keyCmpName : b.customerName)},{Csv(b.mobile)},"
                + $"{Store.Num(b.ttBilAmt)},{Store.Num(b.paidAmt)},{Store.Num(Mode(1))},{Store.Num(Mode(6))},{Store.Num(Mode(21))},{Store.Num(Mode(26))}");
        }
    }
    else return Text("Failed! Unknown export.");
    return Text(csv.ToString());
}, Denied));

api.MapGet("/viaGetInvoiceDetails", (HttpRequest r) => Get(r, (u, q) =>
{
    var b = store.bills.FirstOrDefault(x => x.sr.ToString() == q("billID"));
    return b == null ? Text("") : Json(store.Invoice(b));
}));

api.MapGet("/viaCmpKeyEmailLst", (HttpRequest r) => Get(r, (u, q) => Json(store.buyers.Where(b => b.sr.ToString() == q("shpcmp")).Select(b => new
{
    b.sr, companySr = b.sr, companyName = b.outletName, b.customerSr, name = b.CustName, countryCode = b.CustMobCode, mobile = b.CustMobile,
    EmailID = b.CustEmail, b.altEmailID, cmpAddress = b.shipmentAddress, cmpCity = b.cityName, cmpState = b.stateName, cmpCountry = b.countryName,
}))));

// No mail leaves this machine: the request is recorded on the bill and in the log.
api.MapGet("/SendGstMsgMobileN", (HttpRequest r) => Get(r, (u, q) =>
{
    var b = store.bills.FirstOrDefault(x => x.sr.ToString() == q("Sr"));
    if (b == null) return Text("Failed! Invoice not found.");
    var to = q("Email").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
    if (to.Length == 0 || to.Any(e => !e.Contains('@'))) return Text("Failed! Enter a valid e-mail address.");
    b.mailedTo.AddRange(to);
    app.Logger.LogInformation("Invoice {No} (bill {Sr}) to be e-mailed to {To}", b.invoiceNumber, b.sr, string.Join(", ", to));
    return Text("1");
}, Denied));

api.MapGet("/viaDelCustomerInvoice", (HttpRequest r) => Get(r, (u, q) =>
{
    var b = store.bills.FirstOrDefault(x => x.sr.ToString() == q("bl"));
    if (b == null) return Text("Failed! Invoice not found.");
    if (b.billType != 31) return Text("Failed! Only draft bills can be deleted.");
    store.bills.Remove(b);
    return Text("Success");
}, Denied));

api.MapPost("/AddProduct", (HttpRequest r) => Post(r, true, f =>
    Text(store.AddProduct(f("ProductName"), f("CategorySr"), f("SubCategorySr"), f("UnitType"), f("ItemCode")))));

api.MapPost("/viaInsCategory", (HttpRequest r) => Post(r, true, f => Text(store.AddCategory(f("CategoryName"), 0, new Category
{
    HSN = f("HSN"), CGST = Store.Dec(f("CGST")), SGST = Store.Dec(f("SGST")), IGST = Store.Dec(f("IGST")), UM = f("UM"),
    CategoryType = int.TryParse(f("CategoryType"), out var t) ? t : 0,
}))));

api.MapPost("/viaInsSubCategory", (HttpRequest r) => Post(r, true, f =>
{
    var parent = store.categories.FirstOrDefault(c => c.sr.ToString() == f("CategorySr"));
    return Text(store.AddCategory(f("CategoryName"), parent?.sr ?? -1, new Category { CategoryType = parent?.CategoryType ?? 0 }));
}));

app.Run();
