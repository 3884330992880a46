/*
 * Exercises DbConnection's local SQLite store the way its callers use it: saving, listing and
 * deleting offline bills, loading synced tables in full or incremental mode, sync counters,
 * customer and employee search, and the category, item and stamp pickers. xUnit builds a new
 * instance for each fact, so each fact gets its own TempStore and DbConnection, and Dispose
 * releases that store afterwards. The class is in the TempStore collection, so xUnit does not run
 * it in parallel with other classes in that collection. Helpers build a full bill row, a product
 * and a stamp, so each fact states only the values it checks.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using WindowPosPL;
using Xunit;

namespace GarnoNia.Tests
{
    /// <summary>The local store as the screens and workers call it, each test on a fresh store file.</summary>
    [Collection(TempStore.Collection)]
    public class DbConnectionTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run in textual order, so the store exists before the connection is
        /// constructed.
        /// </summary>
        readonly TempStore store = new TempStore();
        readonly DbConnection db = new DbConnection(0);

        /// <summary>
        /// xUnit calls this after each fact and hands that fact's store back through its own
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            store.Dispose();
        }

        /// <summary>The 44 values of a bill in AddBillingTB's order; each is its own index unless set here.</summary>
        static string[] Bill(string invoiceNo, string company)
        {
            // Each slot starts as v plus its index, so the read-back check can tell which argument
            // landed in which column.
            string[] v = Enumerable.Range(0, 44).Select(i => "v" + i).ToArray();
            v[5] = company;
            // Paid by split: 1000 in cash and 250.50 by card; the metal payment grid is not payment.
            v[0] = "{\"json\":[{\"name\":\"Cash\",\"amount\":\"1000\",\"pType\":\"1\"},{\"name\":\"Card\",\"amount\":\"250.50\",\"pType\":\"6\"}]}";
            // Both amount slots hold 1250.50, the sum of the 1000 and 250.50 payments in slot 0.
            v[14] = "1250.50";
            v[19] = "1250.50";
            v[24] = invoiceNo;
            // Type 8 is listed as Tax Invoice.
            v[27] = "8";
            // This bill lists its cash and card split from slot 0. The second bill in the first
            // fact sets this slot to 1, and its whole total then lists as cash.
            v[31] = "22";
            // Two lines with quantities 2 and 1 give the listed bill quantity of 3.
            v[33] = "{\"json\":[{\"qty\":\"2\"},{\"qty\":\"1\"}]}";
            // The listing still shows BankAmt 0 with this 900 Bank entry present.
            v[43] = "{\"json\":[{\"Paymode\":\"Bank\",\"TotalAmt\":900}]}";
            return v;
        }

        int Save(string[] v)
        {
            // Passes the 44 slots by position, so slot i becomes the i-th parameter of
            // AddBillingTB, which the reflection check relies on. The facts treat a positive
            // return as a saved row.
            return db.AddBillingTB(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], v[13], v[14], v[15],
                v[16], v[17], v[18], v[19], v[20], v[21], v[22], v[23], v[24], v[25], v[26], v[27], v[28], v[29], v[30], v[31], v[32],
                v[33], v[34], v[35], v[36], v[37], v[38], v[39], v[40], v[41], v[42], v[43]);
        }

        static ProductPL Product(int id, string name)
        {
            // Sets every field that the item list maps back, so the full-load fact can compare
            // them one by one.
            return new ProductPL { ProdID = id, ProductName = name, Category = "Gold", categorySr = 1, ItemType = 1, UnitType = "Gm", ProductCode = "C" + id, HsnSac = "7113", Cgst = "1.5" };
        }

        static int SaveStamp(DbConnection db, string name, decimal purTunch, int type)
        {
            // Puts the purity value in three argument places and zero in the rest, so only the
            // name, purity and type vary. A later fact shows it returns 1 for a new stamp and 2
            // for a repeated name.
            return db.InsStampTB(name, 0, purTunch, purTunch, 0, purTunch, 0, 0, type, 0, 0, 0);
        }

        [Fact]
        public void OfflineBillIsCountedListedReadBackAndGoneAfterDelete()
        {
            string[] bill = Bill("20240105140759123", "Ratna Jewellers");
            Assert.True(Save(bill) > 0);
            string[] cashBill = Bill("20240105140800001", "Kiran Gems");
            // With slot 31 set to 1, this bill later lists its whole total as cash.
            cashBill[31] = "1";
            Assert.True(Save(cashBill) > 0);
            // Both saved bills count as pending until they are deleted.
            Assert.Equal(2, db.getPendingOrdersCount());

            // The filter matches part of the buyer company name, so only the first bill is listed,
            // and the listed Sr is 0.
            OrderHistoryPL row = Assert.Single(db.getPendingOrders("Ratna"));
            Assert.Equal(0, row.Sr);
            Assert.Equal("20240105140759123", row.InvoiceNo);
            Assert.Equal("Tax Invoice", row.Type);
            // Cash and card come from the split in slot 0, quantity 3 is 2 + 1 from slot 33, and
            // wallet and bank stay 0.
            Assert.Equal(new[] { "1250.50", "3", "1000", "250.50", "0", "0" }, new[] { row.BillAmt, row.BillQt, row.CashAmt, row.CardAmt, row.WalletAmt, row.BankAmt });

            billingNTB saved = db.getOrderDetails("20240105140759123");
            // Reflection pairs each AddBillingTB parameter with the billingNTB property of the
            // same name. Every argument with a matching property must read back unchanged, and
            // parameters without one are skipped.
            var parameters = typeof(DbConnection).GetMethod("AddBillingTB").GetParameters();
            for (int i = 0; i < parameters.Length; i++)
            {
                var property = typeof(billingNTB).GetProperty(parameters[i].Name);
                if (property != null)
                {
                    Assert.Equal(bill[i], property.GetValue(saved));
                }
            }
            // InsertProduct reads the rows itself through the connection string.
            using (var conn = new SQLiteConnection(db.getOfflineBillingnTB()))
            {
                conn.Open();
                // The raw row, read in sr order so the first saved bill comes back first, shows
                // that slots 42 and 41 are stored in PaymentRemarks and BillDate.
                var reader = new SQLiteCommand("select * from billingNTB order by sr asc", conn).ExecuteReader();
                Assert.True(reader.Read());
                Assert.Equal(bill[42], reader["PaymentRemarks"].ToString());
                Assert.Equal(bill[41], reader["BillDate"].ToString());
                reader.Close();
            }

            // Deleting by invoice number leaves the other bill in place. Afterwards
            // getOrderDetails returns an object with a null invoice number, not null.
            db.DeleteInvoice(new List<string> { "20240105140759123" });
            Assert.Equal(1, db.getPendingOrdersCount());
            Assert.Null(db.getOrderDetails("20240105140759123").InVoiceNo);
            // An empty filter lists every pending bill, here only the remaining one, whose whole
            // 1250.50 shows as cash.
            row = Assert.Single(db.getPendingOrders(""));
            Assert.Equal("Kiran Gems", row.BuyerCompany);
            Assert.Equal(new[] { "1250.50", "0", "0", "0" }, new[] { row.CashAmt, row.CardAmt, row.WalletAmt, row.BankAmt });
        }

        [Fact]
        public void FullLoadReplacesATableWhileIncrementalUpserts()
        {
            // Mode 1 replaces the table and mode 0 upserts by id. Product 2 is renamed, product 3
            // is added, and product 1 stays.
            db.AddUsers(new List<ProductPL> { Product(1, "Gold Chain"), Product(2, "Gold Ring") }, 1);
            db.AddUsers(new List<ProductPL> { Product(2, "Gold Ring 22K"), Product(3, "Gold Bangle") }, 0);
            // Items come back in name order, and the on-POS count in the sync row follows the
            // three stored rows.
            Assert.Equal(new[] { "Gold Bangle", "Gold Chain", "Gold Ring 22K" }, db.getProductItemList("").Select(i => i.ItemName));
            Assert.Equal(3, db.getSyncTB().ProductOnPos);

            // A second full load drops all three earlier rows, leaving product 4 alone, with each
            // field mapped to its item column.
            db.AddUsers(new List<ProductPL> { Product(4, "Gold Band") }, 1);
            ItemTBPL item = Assert.Single(db.getProductItemList(""));
            Assert.Equal(new object[] { 4, "Gold Band", "Gold", 1, 1, "C4", "7113", "1.5" },
                new object[] { item.ItemSr, item.ItemName, item.CategoryName, item.CategorySr, item.CategoryType, item.ItemCode, item.HSN, item.CGST });
        }

        [Fact]
        public void SyncCountsAreStoredWithoutTouchingTheSyncDates()
        {
            // A fresh store answers zeros and empty strings for the counts and dates, 0 for the
            // default bill type, and a party whose outlet name is null.
            ProductSyncCountPL empty = db.getSyncTB();
            Assert.Equal(new object[] { 0, 0, "", "", "" }, new object[] { empty.Product, empty.ProductOnPos, empty.LastSyncDate, empty.LastSyncDateTeam, empty.LastSyncDateParty });
            Assert.Equal(0, db.getSettingsTBAll().DefaultBillType);
            Assert.Null(db.getMyPartyTB().outletName);

            db.UpdateLastSync("2024-01-05 14:07");
            db.UpdateLastSyncTeam("2024-01-05 14:08");
            db.UpdateLastSyncParty("2024-01-05 14:09");
            // The last four counts are read back as product, employee, stock and buyer counts, and
            // the first argument is not among the values checked. The three dates set just before
            // stay unchanged, and TotalEmpCount of 1 counts the one employee added.
            db.InsertSyncTb(7, 120, 5, 40, 300);
            db.AddEmployeeTB(new List<AutoFillUserInfoCls> { new AutoFillUserInfoCls { UserID = 3, Name = "Meena", Mobile = "9812345678" } });

            ProductSyncCountPL counts = db.getSyncTB();
            Assert.Equal(new object[] { 120, 5, 40, 300, 1 }, new object[] { counts.Product, counts.Employee, counts.availableStock, counts.buyerCount, counts.TotalEmpCount });
            Assert.Equal(new[] { "2024-01-05 14:07", "2024-01-05 14:08", "2024-01-05 14:09" }, new[] { counts.LastSyncDate, counts.LastSyncDateTeam, counts.LastSyncDateParty });
        }

        [Fact]
        public void CustomerSearchFindsSyncedAndOfflineAddressesByMobileAndName()
        {
            // One synced outlet, one synced contact and a link row joining them by sr, plus one
            // offline address. A synced hit shows the linked contact's name, and the offline hit
            // shows sr 0 with the contact name and city passed to the offline insert.
            db.AddBuyerCompanyShipmentTB(new List<BuyerCompanyShipmentTBPL> { new BuyerCompanyShipmentTBPL { sr = 11, outletName = "Ratna Jewellers", category = "POS Individual" } }, 1);
            db.AddCUSTOMERTB(new List<KeyContact> { new KeyContact { CUSTOMERTBSr = 21, Mobile = "9876543210", name = "Asha" } }, 1);
            db.AddRefShippingNCmpAdressTB(new List<RefShippingNCmpAdressTBcls> { new RefShippingNCmpAdressTBcls { BuyerCompanyShipmentTBSr = 11, customerSr = 21 } }, 1);
            db.InsertBuyerCompanyShipmentOfflineTB("Kiran Gems", "Station Road", "India", "Gujarat", "Surat", "", "", "395003", "", "Kiran", "9123456780", "");

            // A search string matches a leading part of a mobile number or part of the outlet
            // name, across synced and offline rows alike.
            BuyerCompanyShipmentTBPL synced = Assert.Single(db.getBuyerCompanyShipmentTB("98765"));
            Assert.Equal(new object[] { 11, "Asha", "Ratna Jewellers", "POS Individual" }, new object[] { synced.sr, synced.CustName, synced.outletName, synced.category });
            BuyerCompanyShipmentTBPL offline = Assert.Single(db.getBuyerCompanyShipmentTB("91234"));
            Assert.Equal(new object[] { 0, "Kiran", "Kiran Gems", "Surat" }, new object[] { offline.sr, offline.CustName, offline.outletName, offline.cityName });
            Assert.Equal(11, Assert.Single(db.getBuyerCompanyShipmentTB("Ratna")).sr);
            Assert.Equal(0, Assert.Single(db.getBuyerCompanyShipmentTB("Kiran")).sr);

            // A full party load leaves the offline address; its upload removes it by company name.
            db.AddBuyerCompanyShipmentTB(new List<BuyerCompanyShipmentTBPL> { new BuyerCompanyShipmentTBPL { sr = 12, outletName = "Mehta Sons" } }, 1);
            // After the full load, outlet 11 is gone, and the empty search lists the new synced
            // outlet before the offline one.
            Assert.Equal(new[] { 12, 0 }, db.getBuyerCompanyShipmentTB("").Select(a => a.sr));
            // The offline address is removed by company name, not by sr.
            db.BulkDeleteShipingAddress(new List<string> { "Kiran Gems" });
            Assert.Empty(db.getBuyerCompanyShipmentTB("Kiran"));

            // The mobile prefix 98 fits both employees, yet only the one not marked isNotWorking
            // comes back.
            db.AddEmployeeTB(new List<AutoFillUserInfoCls> { new AutoFillUserInfoCls { UserID = 3, Name = "Meena", Mobile = "9812345678" },
                new AutoFillUserInfoCls { UserID = 4, Name = "Mohan", Mobile = "9800000000", isNotWorking = 1 } });
            Assert.Equal(3, Assert.Single(db.getEmpLoyeeLst("Me")).UserID);
            Assert.Equal(3, Assert.Single(db.getEmpLoyeeLst("98")).UserID);
        }

        [Fact]
        public void CategoriesAndSubCategoriesAreListedApart()
        {
            // The last integer argument before the unit is 0 for a top category and 1 for a
            // sub-category. Top categories list in name order, and sub-categories list as Gold
            // Chains before Gold Rings, also name order.
            db.InsertCategoryTBInd("Gold", 1, "7113", "1.5", "1.5", "3", 1, 0, "Gm");
            db.InsertCategoryTBInd("Diamond", 2, "7102", "0.125", "0.125", "0.25", 3, 0, "Carat");
            db.InsertCategoryTBInd("Gold Rings", 10, "", "", "", "", 0, 1, "");
            db.InsertCategoryTBInd("Gold Chains", 11, "", "", "", "", 0, 1, "");

            Assert.Equal(new[] { "Diamond", "Gold" }, db.getCategoryList("", 0, 0).Select(c => c.ProductCategoryName));
            Assert.Equal(new[] { 11, 10 }, db.getCategoryList("", 1, 1).Select(c => c.sr));
            Assert.Equal("Gold Rings", Assert.Single(db.getCategoryList("Ring", 1, 1)).ProductCategoryName);
            // A third argument of 2 matches none of these categories.
            Assert.Empty(db.getCategoryList("", 1, 2));
        }

        [Fact]
        public void ItemsAndStampsAnswerTwoForARepeat()
        {
            db.InsertCategoryTBInd("Gold", 1, "7113", "1.5", "1.5", "3", 1, 0, "Gm");
            // A repeated item name answers 2 instead of 1. The item takes its HSN and tax rates
            // from its category.
            Assert.Equal(1, db.InsItemTB("Gold 22K", "Gold", 1, "", 0, "Gm", "G22", 501));
            Assert.Equal(2, db.InsItemTB("Gold 22K", "Gold", 1, "", 0, "Gm", "G22", 501));
            ItemTBPL item = Assert.Single(db.getProductItemList("22K"));
            Assert.Equal(new object[] { 501, 1, "7113", "1.5", "3" }, new object[] { item.ItemSr, item.CategoryType, item.HSN, item.SGST, item.IGST });

            // Stamps follow the same 1 and 2 answers, and the first purity value stays stored for
            // the repeated name.
            Assert.Equal(1, SaveStamp(db, "916", 92m, 1));
            Assert.Equal(2, SaveStamp(db, "916", 91m, 1));
            Assert.Equal(92m, Assert.Single(db.getStampItemList("", 1)).PurTunch);
        }

        [Fact]
        public void ItemAndStampPickersFilterByTheirArguments()
        {
            db.InsertCategoryTBInd("Gold", 1, "", "", "", "", 1, 0, "Gm");
            db.InsertCategoryTBInd("Silver", 2, "", "", "", "", 1, 0, "Gm");
            db.InsertCategoryTBInd("Diamond", 3, "", "", "", "", 3, 0, "Carat");
            db.InsertCategoryTBInd("Jewellery", 5, "", "", "", "", 5, 0, "Gm");
            db.InsItemTB("Gold 24K", "Gold", 1, "", 0, "Gm", "", 601);
            db.InsItemTB("Silver 999", "Silver", 2, "", 0, "Gm", "", 602);
            db.InsItemTB("Round Diamond", "Diamond", 3, "", 0, "Carat", "", 603);
            db.InsItemTB("Gold Necklace", "Jewellery", 5, "", 0, "Gm", "", 604);

            // The text filter matches Gold anywhere in the item name, across categories.
            Assert.Equal(new[] { 601, 604 }, db.getProductItemList("Gold").Select(i => i.ItemSr));
            // Type 1 keeps only items whose category type is 1, and the text filter narrows that
            // further.
            Assert.Equal(new[] { 601, 602 }, db.getProductItem("", 1).Select(i => i.ItemSr));
            Assert.Equal(601, Assert.Single(db.getProductItem("Gold", 1)).ItemSr);
            // The BOM list leaves out the type 5 item and orders by name: Gold 24K, Round Diamond,
            // Silver 999.
            Assert.Equal(new[] { 601, 603, 602 }, db.getProductItemListBOM("").Select(i => i.ItemSr));
            // Given Silver Metal, the payment-mode picker returns only the silver item.
            Assert.Equal(602, Assert.Single(db.getProductItemListPaymentMode("", "Silver Metal")).ItemSr);

            SaveStamp(db, "916", 92m, 1);
            SaveStamp(db, "750", 76m, 1);
            SaveStamp(db, "VVS", 0m, 3);
            // A jewellery line (type 5) takes the metal purity stamps; a part takes its own type only.
            Assert.Equal(new[] { "750", "916" }, db.getStampItemList("", 5).Select(s => s.StampName));
            // The text filter on the stamp name picks 916 alone.
            Assert.Equal("916", Assert.Single(db.getStampItemList("91", 1)).StampName);
            // The BOM stamp list keeps only the given type, so type 5 finds nothing because no
            // stamp has that type.
            Assert.Equal("VVS", Assert.Single(db.getStampItemListBOM("", 3)).StampName);
            Assert.Empty(db.getStampItemListBOM("", 5));
        }
    }
}
