using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using WindowPosPL;

// The tests point the store at a temporary folder through the internal Settings class.
[assembly: InternalsVisibleTo("GarnoNia.Tests")]

namespace GarnoNia
{
    /// <summary>
    /// The local SQLite store (GarnoNia.db in the LocalStorePath folder, by default the user's
    /// application-data folder): products, staff, buyers, categories, stamps, settings, sync
    /// counts and the bills saved offline until InsertProduct uploads them. Screens and workers
    /// call one instance from several threads, so every call opens its own connection.
    /// </summary>
    public class DbConnection
    {
        const string ItemColumns = "ItemSr, ItemName, CategoryName, CategorySr, CategoryType, SubCategoryName, SubCategorySr, UnitType, ItemCode, HSN, CGST, SGST, IGST";
        const string AddressColumns = "outletName, category, subCategory, shipmentAddress, countryName, stateName, cityName, landmark, location, pincode, fieldValueTxt, CustName, CustEmail, CustMobCode, CustMobile";
        const string StampColumns = "StampName, ItemSr, SaleTunch, PurTunch, PcWt, StkTunch, RateTunch, PurRateTunch, CategoryType, SaleRate, PurRate, StkRate";
        const string PartyColumns = "sr, isDayEnded, fieldValueTxt, category, subCategory, outletName, shippingAddress, countryName, stateName, cityName, landmark, location, pincode, isEditRate, termsNConditions, OutletLogo, helpLineNo, billingEmailID";

        // The columns of billingNTB are the parameter names of AddBillingTB, in order.
        static readonly string BillColumns = string.Join(", ", typeof(DbConnection).GetMethod("AddBillingTB").GetParameters().Select(p => p.Name));

        // SyncTB and SettingsTB hold one row (Sr 1), created here with zeros and empty dates.
        static readonly string Schema = @"
CREATE TABLE IF NOT EXISTS SyncTB (Sr INTEGER PRIMARY KEY, Userid INTEGER, Product INTEGER, Employee INTEGER, availableStock INTEGER, buyerCount INTEGER, LastSyncDate TEXT, LastSyncDateTeam TEXT, LastSyncDateParty TEXT);
INSERT OR IGNORE INTO SyncTB VALUES (1, 0, 0, 0, 0, 0, '', '', '');
CREATE TABLE IF NOT EXISTS SettingsTB (Sr INTEGER PRIMARY KEY, DefaultBillType INTEGER, SalePerson INTEGER, AutoPrint INTEGER, allowPOSBillingNumbers TEXT);
INSERT OR IGNORE INTO SettingsTB VALUES (1, 0, 0, 0, '');
CREATE TABLE IF NOT EXISTS ItemTB (ItemSr INTEGER PRIMARY KEY, ItemName TEXT, CategoryName TEXT, CategorySr INTEGER, CategoryType INTEGER, SubCategoryName TEXT, SubCategorySr INTEGER, UnitType TEXT, ItemCode TEXT, HSN TEXT, CGST TEXT, SGST TEXT, IGST TEXT);
CREATE TABLE IF NOT EXISTS ProductTagsTB (sr INTEGER PRIMARY KEY, productID INTEGER, tagNumber TEXT, tagNumberCount INTEGER, keyCmpShipmentSr INTEGER, buyRate TEXT, sellRate TEXT, narration TEXT);
CREATE TABLE IF NOT EXISTS BuyerCompanyShipmentTB (sr INTEGER PRIMARY KEY, " + AddressColumns + @");
CREATE TABLE IF NOT EXISTS BuyerCompanyShipmentOfflineTB (id INTEGER PRIMARY KEY AUTOINCREMENT, " + AddressColumns + @");
CREATE TABLE IF NOT EXISTS CUSTOMERTB (CUSTOMERTBSr INTEGER PRIMARY KEY, Mobile TEXT, name TEXT, EmailID TEXT);
CREATE TABLE IF NOT EXISTS RefShippingNCmpAdressTB (BuyerCompanyShipmentTBSr INTEGER, customerSr INTEGER, PRIMARY KEY (BuyerCompanyShipmentTBSr, customerSr));
CREATE TABLE IF NOT EXISTS EmployeeTB (UserID INTEGER PRIMARY KEY, Name TEXT, Mobile TEXT, countryCode TEXT, LoginID TEXT, designation TEXT, department TEXT, emailid TEXT, isNotWorking INTEGER);
CREATE TABLE IF NOT EXISTS CategoryTB (sr INTEGER PRIMARY KEY, ProductCategoryName TEXT, HSN TEXT, CGST TEXT, SGST TEXT, IGST TEXT, CategoryType INTEGER, ParentSr INTEGER, UM TEXT);
CREATE TABLE IF NOT EXISTS StampTB (StampTBSr INTEGER PRIMARY KEY AUTOINCREMENT, StampName TEXT UNIQUE COLLATE NOCASE, ItemSr INTEGER, SaleTunch TEXT, PurTunch TEXT, PcWt TEXT, StkTunch TEXT, RateTunch TEXT, PurRateTunch TEXT, CategoryType INTEGER, SaleRate TEXT, PurRate TEXT, StkRate TEXT);
CREATE TABLE IF NOT EXISTS MyPartyTB (sr INTEGER, isDayEnded INTEGER, fieldValueTxt TEXT, category TEXT, subCategory TEXT, outletName TEXT, shippingAddress TEXT, countryName TEXT, stateName TEXT, cityName TEXT, landmark TEXT, location TEXT, pincode TEXT, isEditRate INTEGER, termsNConditions TEXT, OutletLogo TEXT, helpLineNo TEXT, billingEmailID TEXT);
CREATE TABLE IF NOT EXISTS myCompanyDeductionTB (sr INTEGER PRIMARY KEY, cmpID INTEGER, taxName TEXT, taxValue TEXT, valueType INTEGER, isDefault INTEGER, isBeforeTax INTEGER, hsnSac TEXT);
CREATE TABLE IF NOT EXISTS billingNTB (sr INTEGER PRIMARY KEY AUTOINCREMENT, " + BillColumns.Replace(",", " TEXT,") + " TEXT);";

        readonly string connectionString;

        /// <summary>
        /// Opens the store's file, creating it and any missing table. Every caller passes 0, the
        /// program's one store.
        /// </summary>
        public DbConnection(int store)
        {
            string folder = Properties.Settings.Default.LocalStorePath;
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarnoNia");
            }
            Directory.CreateDirectory(folder);
            connectionString = "Data Source=" + Path.Combine(folder, "GarnoNia.db") + ";Version=3;Journal Mode=Wal;BusyTimeout=10000;";
            Execute(Schema);
        }

        #region Sync bookkeeping
        /// <summary>
        /// The stored server counts and last-sync dates, with the counts of products, staff and
        /// synced buyer addresses held on this device.
        /// </summary>
        public ProductSyncCountPL getSyncTB()
        {
            return Query<ProductSyncCountPL>("SELECT Product, Employee, availableStock, buyerCount, LastSyncDate, LastSyncDateTeam, LastSyncDateParty,"
                + " (SELECT COUNT(*) FROM ItemTB) AS ProductOnPos, (SELECT COUNT(*) FROM EmployeeTB) AS TotalEmpCount,"
                + " (SELECT COUNT(*) FROM BuyerCompanyShipmentTB) AS TotalBuyerCountOffline FROM SyncTB").First();
        }

        /// <summary>
        /// Stores the server counts; the last-sync dates stay as they are.
        /// </summary>
        public void InsertSyncTb(int userId, int product, int employee, int availableStock, int buyerCount)
        {
            Execute("UPDATE SyncTB SET Userid = ?, Product = ?, Employee = ?, availableStock = ?, buyerCount = ?", userId, product, employee, availableStock, buyerCount);
        }

        public void UpdateLastSync(string date)
        {
            Execute("UPDATE SyncTB SET LastSyncDate = ?", date);
        }

        public void UpdateLastSyncTeam(string date)
        {
            Execute("UPDATE SyncTB SET LastSyncDateTeam = ?", date);
        }

        public void UpdateLastSyncParty(string date)
        {
            Execute("UPDATE SyncTB SET LastSyncDateParty = ?", date);
        }
        #endregion

        #region Sync writers
        /// <summary>
        /// Stores the server's products as items: the product id is the item's ItemSr, the id
        /// AddItems also stores. rewrite 1 (full load) replaces the table, 0 upserts by id.
        /// </summary>
        public void AddUsers(List<ProductPL> products, int rewrite)
        {
            WriteAll(rewrite == 1 ? "DELETE FROM ItemTB" : null, Insert("INSERT OR REPLACE INTO ItemTB", ItemColumns), products,
                p => new object[] { p.ProdID, p.ProductName, p.Category, p.categorySr, p.ItemType, "", 0, p.UnitType, p.ProductCode, p.HsnSac, p.Cgst, p.Sgst, p.Igst });
        }

        public void AddProductTags(List<productWithTagsTBPL> tags)
        {
            WriteAll(null, Insert("INSERT OR REPLACE INTO ProductTagsTB", "sr, productID, tagNumber, tagNumberCount, keyCmpShipmentSr, buyRate, sellRate, narration"), tags,
                t => new object[] { t.sr, t.productID, t.tagNumber, t.tagNumberCount, t.keyCmpShipmentSr, t.buyRate, t.sellRate, t.narration });
        }

        public void AddBuyerCompanyShipmentTB(List<BuyerCompanyShipmentTBPL> addresses, int rewrite)
        {
            WriteAll(rewrite == 1 ? "DELETE FROM BuyerCompanyShipmentTB" : null, Insert("INSERT OR REPLACE INTO BuyerCompanyShipmentTB", "sr, " + AddressColumns), addresses,
                a => new object[] { a.sr, a.outletName, a.category, a.subCategory, a.shipmentAddress, a.countryName, a.stateName, a.cityName, a.landmark, a.location, a.pincode, a.fieldValueTxt, a.CustName, a.CustEmail, a.CustMobCode, a.CustMobile });
        }

        public void AddCUSTOMERTB(List<KeyContact> contacts, int rewrite)
        {
            WriteAll(rewrite == 1 ? "DELETE FROM CUSTOMERTB" : null, Insert("INSERT OR REPLACE INTO CUSTOMERTB", "CUSTOMERTBSr, Mobile, name, EmailID"), contacts,
                c => new object[] { c.CUSTOMERTBSr, c.Mobile, c.name, c.EmailID });
        }

        public void AddRefShippingNCmpAdressTB(List<RefShippingNCmpAdressTBcls> links, int rewrite)
        {
            WriteAll(rewrite == 1 ? "DELETE FROM RefShippingNCmpAdressTB" : null, Insert("INSERT OR REPLACE INTO RefShippingNCmpAdressTB", "BuyerCompanyShipmentTBSr, customerSr"), links,
                r => new object[] { r.BuyerCompanyShipmentTBSr, r.customerSr });
        }

        /// <summary>
        /// Upserts staff by UserID; those marked isNotWorking stay stored but leave the picker.
        /// </summary>
        public void AddEmployeeTB(List<AutoFillUserInfoCls> staff)
        {
            WriteAll(null, Insert("INSERT OR REPLACE INTO EmployeeTB", "UserID, Name, Mobile, countryCode, LoginID, designation, department, emailid, isNotWorking"), staff,
                u => new object[] { u.UserID, u.Name, u.Mobile, u.countryCode, u.LoginID, u.designation, u.department, u.emailid, u.isNotWorking });
        }

        /// <summary>
        /// Upserts categories by sr. The server sends a sub-category's parent in CatId.
        /// </summary>
        public void AddCategoryTB(List<ProductCategoryPL> categories)
        {
            WriteAll(null, Insert("INSERT OR REPLACE INTO CategoryTB", "sr, ProductCategoryName, HSN, CGST, SGST, IGST, CategoryType, ParentSr, UM"), categories,
                c => new object[] { c.sr, c.ProductCategoryName, c.HSN, Text(c.CGST), Text(c.SGST), Text(c.IGST), c.CategoryType, c.CatId, c.UM });
        }

        /// <summary>
        /// Replaces the outlet row (the seller on invoices).
        /// </summary>
        public void AddMyPartyTB(BuyerCompanyShipmentTBPLWinow o)
        {
            WriteAll("DELETE FROM MyPartyTB", Insert("INSERT INTO MyPartyTB", PartyColumns), new[] { o },
                p => new object[] { p.sr, p.isDayEnded, p.fieldValueTxt, p.category, p.subCategory, p.outletName, p.shippingAddress, p.countryName, p.stateName, p.cityName, p.landmark, p.location, p.pincode, p.isEditRate, p.termsNConditions, p.OutletLogo, p.helpLineNo, p.billingEmailID });
        }

        /// <summary>
        /// The stored outlet row; an empty object when none is stored.
        /// </summary>
        public BuyerCompanyShipmentTBPLWinow getMyPartyTB()
        {
            return Query<BuyerCompanyShipmentTBPLWinow>("SELECT * FROM MyPartyTB").FirstOrDefault() ?? new BuyerCompanyShipmentTBPLWinow();
        }

        /// <summary>
        /// Replaces the outlet's deductions.
        /// </summary>
        public void AddmyCompanyDeductionTB(List<myCmpCommonTaxesJsonCls> deductions)
        {
            WriteAll("DELETE FROM myCompanyDeductionTB", Insert("INSERT OR REPLACE INTO myCompanyDeductionTB", "sr, cmpID, taxName, taxValue, valueType, isDefault, isBeforeTax, hsnSac"), deductions,
                d => new object[] { d.sr, d.cmpID, d.taxName, Text(d.taxValue), d.valueType, d.isDefault, d.isBeforeTax, d.hsnSac });
        }
        #endregion

        #region Offline bills
        /// <summary>
        /// The connection string of the database that holds billingNTB.
        /// </summary>
        public string getOfflineBillingnTB()
        {
            return connectionString;
        }

        /// <summary>
        /// Saves one bill for upload; returns the rows saved (1).
        /// </summary>
        public int AddBillingTB(string billPayModJsn, string customerName, string countryCode, string customerMobile, string customerEmail,
            string keyCmpName, string keyCmpAdress, string keyCmpLocation, string keyCmpCity, string keyCmpState, string keyCmpCountry,
            string keyCmpPincode, string gstNo, string grossAmt, string ttBilAmt, string payAmt, string taxPercent, string taxAmt,
            string othChargesAmt, string paidAmt, string billRemarks, string tdsAmt, string tdsPer, string netAmt, string InVoiceNo,
            string raoundOffAmt, string billedToType, string billType, string cBy, string sBy, string DraftInvoiceSr, string pType,
            string tokenKey, string prodtJsn, string prodtTaxJsn, string allTaxJsn, string keyCmpShpSr, string DelAddress, string DelCity,
            string DelState, string DelPincode, string BillDate, string PaymentRemarks, string pModeJsn)
        {
            return Execute(Insert("INSERT INTO billingNTB", BillColumns), billPayModJsn, customerName, countryCode, customerMobile, customerEmail,
                keyCmpName, keyCmpAdress, keyCmpLocation, keyCmpCity, keyCmpState, keyCmpCountry, keyCmpPincode, gstNo, grossAmt, ttBilAmt,
                payAmt, taxPercent, taxAmt, othChargesAmt, paidAmt, billRemarks, tdsAmt, tdsPer, netAmt, InVoiceNo, raoundOffAmt, billedToType,
                billType, cBy, sBy, DraftInvoiceSr, pType, tokenKey, prodtJsn, prodtTaxJsn, allTaxJsn, keyCmpShpSr, DelAddress, DelCity,
                DelState, DelPincode, BillDate, PaymentRemarks, pModeJsn);
        }

        public int getPendingOrdersCount()
        {
            using (SQLiteConnection conn = Open())
            using (SQLiteCommand cmd = Command(conn, "SELECT COUNT(*) FROM billingNTB", new object[0]))
            {
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// The bills waiting for upload (Sr 0), matched on invoice number, customer, mobile or
        /// company. Quantity and payment amounts are numeric text ("0" when absent).
        /// </summary>
        public List<OrderHistoryPL> getPendingOrders(string search)
        {
            string like = "%" + search + "%";
            return Query<billingNTB>("SELECT * FROM billingNTB WHERE InVoiceNo LIKE ? OR customerName LIKE ? OR customerMobile LIKE ? OR keyCmpName LIKE ? ORDER BY sr",
                like, like, like, like).Select(b =>
            {
                short billType;
                short.TryParse(b.billType, out billType);
                // A split bill (pType 22) is paid by the parts of billPayModJsn, any other by paidAmt
                // under its own pType.
                List<billingPaymentModeJsonCls> pay = b.pType == "22"
                    ? FromJson<billingPaymentModeJson>(b.billPayModJsn)?.json ?? new List<billingPaymentModeJsonCls>()
                    : new List<billingPaymentModeJsonCls> { new billingPaymentModeJsonCls { pType = b.pType, amount = b.paidAmt } };
                List<billingProductJewelleryPL> lines = FromJson<prodtJsnJewellery>(b.prodtJsn)?.json ?? new List<billingProductJewelleryPL>();
                Func<string, decimal> number = t => { decimal d; return decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0; };
                Func<string, string> paid = pType => pay.Where(p => p.pType == pType).Sum(p => number(p.amount)).ToString(CultureInfo.InvariantCulture);
                return new OrderHistoryPL
                {
                    Sr = 0, InvoiceNo = b.InVoiceNo, BuyerCompany = b.keyCmpName, KeyContact = b.customerName, CreateDate = b.BillDate,
                    Type = CommonFunction.saleInvoiceType(billType), BillAmt = b.ttBilAmt,
                    BillQt = lines.Sum(l => number(l.qty)).ToString(CultureInfo.InvariantCulture),
                    CashAmt = paid("1"), CardAmt = paid("6"), WalletAmt = paid("21"), BankAmt = paid("26")
                };
            }).ToList();
        }

        /// <summary>
        /// The pending bill with this invoice number; an empty bill when there is none.
        /// </summary>
        public billingNTB getOrderDetails(string invoiceNo)
        {
            return Query<billingNTB>("SELECT * FROM billingNTB WHERE InVoiceNo = ?", invoiceNo).FirstOrDefault() ?? new billingNTB();
        }

        public void DeleteInvoice(List<string> invoiceNos)
        {
            WriteAll(null, "DELETE FROM billingNTB WHERE InVoiceNo = ?", invoiceNos, n => new object[] { n });
        }

        /// <summary>
        /// Deletes the addresses added offline under these company names.
        /// </summary>
        public void BulkDeleteShipingAddress(List<string> companyNames)
        {
            WriteAll(null, "DELETE FROM BuyerCompanyShipmentOfflineTB WHERE outletName = ?", companyNames, n => new object[] { n });
        }

        /// <summary>
        /// Keeps an address entered at the till. It lives beside the synced addresses, so a full
        /// party load leaves it, until its bill is uploaded.
        /// </summary>
        public void InsertBuyerCompanyShipmentOfflineTB(string outletName, string shipmentAddress, string countryName, string stateName,
            string cityName, string landmark, string location, string pincode, string gstNo, string custName, string custMobile, string custEmail)
        {
            Execute(Insert("INSERT INTO BuyerCompanyShipmentOfflineTB", "outletName, shipmentAddress, countryName, stateName, cityName, landmark, location, pincode, fieldValueTxt, CustName, CustMobile, CustEmail"),
                outletName, shipmentAddress, countryName, stateName, cityName, landmark, location, pincode, gstNo, custName, custMobile, custEmail);
        }
        #endregion

        #region Parties and staff
        /// <summary>
        /// Addresses whose mobile or business name contains the text: synced ones with their
        /// contact, then those added offline (sr 0).
        /// </summary>
        public List<BuyerCompanyShipmentTBPL> getBuyerCompanyShipmentTB(string search)
        {
            string like = "%" + search + "%";
            return Query<BuyerCompanyShipmentTBPL>("SELECT * FROM ("
                + "SELECT b.sr, b.outletName, b.category, b.subCategory, b.shipmentAddress, b.countryName, b.stateName, b.cityName, b.landmark, b.location, b.pincode, b.fieldValueTxt,"
                + " COALESCE(NULLIF(b.CustName, ''), c.name) AS CustName, COALESCE(NULLIF(b.CustEmail, ''), c.EmailID) AS CustEmail, b.CustMobCode,"
                + " COALESCE(NULLIF(b.CustMobile, ''), c.Mobile) AS CustMobile"
                + " FROM BuyerCompanyShipmentTB b LEFT JOIN RefShippingNCmpAdressTB r ON r.BuyerCompanyShipmentTBSr = b.sr LEFT JOIN CUSTOMERTB c ON c.CUSTOMERTBSr = r.customerSr"
                + " UNION ALL SELECT 0, " + AddressColumns + " FROM BuyerCompanyShipmentOfflineTB)"
                + " WHERE CustMobile LIKE ? OR outletName LIKE ?", like, like);
        }

        public List<AutoFillUserInfoCls> getEmpLoyeeLst(string search)
        {
            string like = "%" + search + "%";
            return Query<AutoFillUserInfoCls>("SELECT * FROM EmployeeTB WHERE isNotWorking = 0 AND (Name LIKE ? OR Mobile LIKE ?) ORDER BY Name", like, like);
        }
        #endregion

        #region Catalogue
        /// <summary>
        /// Saves a category (parentSr 0) or a sub-category under the server's id.
        /// </summary>
        public void InsertCategoryTBInd(string name, int sr, string HSN, string CGST, string SGST, string IGST, int CategoryType, int parentSr, string UM)
        {
            Execute(Insert("INSERT OR REPLACE INTO CategoryTB", "sr, ProductCategoryName, HSN, CGST, SGST, IGST, CategoryType, ParentSr, UM"),
                sr, name, HSN, CGST, SGST, IGST, CategoryType, parentSr, UM);
        }

        /// <summary>
        /// catType 0: the categories; catType 1: the sub-categories of categorySr.
        /// </summary>
        public List<ProductCategoryPL> getCategoryList(string search, int catType, int categorySr)
        {
            return Query<ProductCategoryPL>("SELECT sr, ProductCategoryName, HSN, CategoryType, UM FROM CategoryTB WHERE ProductCategoryName LIKE ? AND ParentSr = ? ORDER BY ProductCategoryName",
                "%" + search + "%", catType == 1 ? categorySr : 0);
        }

        /// <summary>
        /// Saves an item under the server's id, with the type, HSN and taxes of its category.
        /// Returns 1 when saved, 2 when that id is already there, 0 on failure.
        /// </summary>
        public int InsItemTB(string ItemName, string CategoryName, int CategorySr, string SubCategoryName, int SubCategorySr, string UnitType, string ItemCode, int ItemSr)
        {
            try
            {
                return Execute("INSERT OR IGNORE INTO ItemTB (" + ItemColumns + ") SELECT ?, ?, ?, ?, c.CategoryType, ?, ?, ?, ?, c.HSN, c.CGST, c.SGST, c.IGST"
                    + " FROM (SELECT 1) LEFT JOIN CategoryTB c ON c.sr = ?",
                    ItemSr, ItemName, CategoryName, CategorySr, SubCategoryName, SubCategorySr, UnitType, ItemCode, CategorySr) == 1 ? 1 : 2;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Items of one category type, to link a stamp to.
        /// </summary>
        public List<ItemTBPL> getProductItem(string search, int categoryType)
        {
            return Items("CategoryType = ?", search, categoryType);
        }

        public List<ItemTBPL> getProductItemList(string search)
        {
            return Items("1", search);
        }

        /// <summary>
        /// Parts of a piece: metal, stones, diamonds and others (types 1-4).
        /// </summary>
        public List<ItemTBPL> getProductItemListBOM(string search)
        {
            return Items("CategoryType BETWEEN 1 AND 4", search);
        }

        /// <summary>
        /// Metal items (type 1) whose category names the metal of the payment mode, e.g. "Gold"
        /// for "Gold Metal".
        /// </summary>
        public List<ItemTBPL> getProductItemListPaymentMode(string search, string payMode)
        {
            return Items("CategoryType = 1 AND CategoryName LIKE ?", search, "%" + payMode.Split(' ')[0] + "%");
        }

        /// <summary>
        /// Saves a stamp; returns 1 when saved, 2 when the name is already there, 0 on failure.
        /// </summary>
        public int InsStampTB(string StampName, int ItemSr, decimal SaleTunch, decimal PurTunch, decimal PcWt, decimal StkTunch, decimal RateTunch,
            decimal PurRateTunch, int CategoryType, decimal SaleRate, decimal PurRate, decimal StkRate)
        {
            try
            {
                return Execute(Insert("INSERT OR IGNORE INTO StampTB", StampColumns), StampName, ItemSr, Text(SaleTunch), Text(PurTunch), Text(PcWt),
                    Text(StkTunch), Text(RateTunch), Text(PurRateTunch), CategoryType, Text(SaleRate), Text(PurRate), Text(StkRate)) == 1 ? 1 : 2;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Stamps for a bill line. Stamps are of types 1-4; jewellery lines (types 5-7) take the
        /// metal purity stamps (type 1).
        /// </summary>
        public List<StampPL> getStampItemList(string search, int categoryType)
        {
            return getStampItemListBOM(search, categoryType >= 5 ? 1 : categoryType);
        }

        /// <summary>
        /// Stamps of exactly this category type.
        /// </summary>
        public List<StampPL> getStampItemListBOM(string search, int categoryType)
        {
            return Query<StampPL>("SELECT StampTBSr, " + StampColumns + " FROM StampTB WHERE StampName LIKE ? AND CategoryType = ? ORDER BY StampName", "%" + search + "%", categoryType);
        }
        #endregion

        /// <summary>
        /// The billing defaults; zeros until something is stored.
        /// </summary>
        public SettingsTBPL getSettingsTBAll()
        {
            return Query<SettingsTBPL>("SELECT DefaultBillType, SalePerson, AutoPrint, allowPOSBillingNumbers FROM SettingsTB").FirstOrDefault() ?? new SettingsTBPL();
        }

        #region Helpers
        List<ItemTBPL> Items(string filter, string search, params object[] args)
        {
            return Query<ItemTBPL>("SELECT " + ItemColumns + " FROM ItemTB WHERE ItemName LIKE ? AND " + filter + " ORDER BY ItemName",
                new object[] { "%" + search + "%" }.Concat(args).ToArray());
        }

        static string Insert(string into, string columns)
        {
            return into + " (" + columns + ") VALUES (" + string.Join(", ", columns.Split(',').Select(c => "?")) + ")";
        }

        static string Text(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        static T FromJson<T>(string json) where T : class
        {
            try
            {
                return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        SQLiteConnection Open()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();
            return conn;
        }

        // Values are bound to the ? marks in order.
        static SQLiteCommand Command(SQLiteConnection conn, string sql, object[] args)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            foreach (object arg in args)
            {
                cmd.Parameters.Add(new SQLiteParameter { Value = arg ?? DBNull.Value });
            }
            return cmd;
        }

        int Execute(string sql, params object[] args)
        {
            using (SQLiteConnection conn = Open())
            using (SQLiteCommand cmd = Command(conn, sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the statement once per row in one transaction, after clearSql when it is given.
        /// </summary>
        void WriteAll<T>(string clearSql, string sql, IEnumerable<T> rows, Func<T, object[]> values)
        {
            using (SQLiteConnection conn = Open())
            using (SQLiteTransaction tx = conn.BeginTransaction())
            {
                if (clearSql != null)
                {
                    using (SQLiteCommand cmd = Command(conn, clearSql, new object[0]))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                foreach (T row in rows)
                {
                    using (SQLiteCommand cmd = Command(conn, sql, values(row)))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                tx.Commit();
            }
        }

        /// <summary>
        /// Reads rows into T, each column into the property of the same name.
        /// </summary>
        List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            List<T> list = new List<T>();
            using (SQLiteConnection conn = Open())
            using (SQLiteCommand cmd = Command(conn, sql, args))
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    T row = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var property = typeof(T).GetProperty(reader.GetName(i));
                        if (property != null && !reader.IsDBNull(i))
                        {
                            property.SetValue(row, Convert.ChangeType(reader.GetValue(i), property.PropertyType, CultureInfo.InvariantCulture));
                        }
                    }
                    list.Add(row);
                }
            }
            return list;
        }
        #endregion
    }
}
