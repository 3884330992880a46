/*
 * Starts a separately built server process, signs in against it, then runs the program's upload
 * and sync workers directly and checks both the local store and what the server reports. Through
 * IClassFixture, xUnit builds the fixture once for the whole class and before any test runs. The
 * fixture sets CommonFunction.BASE_URL and the Userid and Loginkey settings, which the workers and
 * the Server helper read afterwards. Each test gets its own TempStore, so every DbConnection it
 * opens works on a fresh local store folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using WindowPosPL;
using Xunit;

namespace GarnoNia.Tests
{
    /// <summary>
    /// Starts the already-built POS server stand-in (stubs/PosServer) on a free 127.0.0.1 port,
    /// points CommonFunction.BASE_URL at it and signs in as the program's Login does; stops it on Dispose.
    /// </summary>
    public sealed class PosServerFixture : IDisposable
    {
        /// <summary>
        /// Handle to the child server process; Dispose kills it.
        /// </summary>
        readonly Process server;
        public readonly string BaseUrl;

        public PosServerFixture()
        {
            // Walks up from the test output folder, one parent at a time, until it reaches the
            // folder that contains stubs/PosServer.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "PosServer")))
                dir = dir.Parent;
            // When several builds exist under bin, such as Debug and Release, the most recently
            // written PosServer.dll wins; First throws if there is none.
            string dll = Directory.GetFiles(Path.Combine(dir.FullName, "stubs", "PosServer", "bin"), "PosServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
            // that the server process can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The server is only given the host and port; the /WindowPOSApi/ path prefix exists
            // only in the URL the client side uses.
            BaseUrl = "http://127.0.0.1:" + port + "/WindowPOSApi/";
            // DOTNET_HOST_PATH names the dotnet host that runs the tests; when it is unset,
            // "dotnet" is looked up on PATH.
            server = Process.Start(new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
                "\"" + dll + "\" --urls http://127.0.0.1:" + port)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // The output is redirected and drained with empty handlers so that the child's pipes
            // never fill up and stall it.
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            CommonFunction.BASE_URL = BaseUrl;

            LoginPL login = null;
            // Retries sign-in until the server answers. Each WebException, such as connection
            // refused, sleeps 300 ms. The filter lets the exception escape once i reaches 100
            // (about 30 s of waiting) or once the process has exited.
            for (int i = 0; login == null; i++)
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        var values = new NameValueCollection { { "LoginID", "cashier" }, { "Password", "cashier@123" } };
                        login = JsonConvert.DeserializeObject<LoginPL>(Encoding.UTF8.GetString(client.UploadValues(BaseUrl + "viaLogin", "POST", values)));
                    }
                }
                catch (WebException) when (i < 100 && !server.HasExited)
                {
                    Thread.Sleep(300);
                }
            }
            // An assertion failure in the fixture constructor fails every test in the class.
            Assert.True(login.LoginSuccess);
            // These settings are stored the way Login stores them; the workers and Server() send
            // them as credentials.
            Properties.Settings.Default.Userid = login.Userid.ToString();
            Properties.Settings.Default.Loginkey = login.SmsTokenKey;
        }

        public void Dispose()
        {
            // Waiting for the exit lets the port and the dll be released before the next run.
            server.Kill();
            server.WaitForExit();
        }
    }

    /// <summary>The program's upload and sync workers against the POS server stand-in.</summary>
    [Collection(TempStore.Collection)]
    public class PosServerTests : IClassFixture<PosServerFixture>, IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own store
        /// folder, and Dispose deletes it.
        /// </summary>
        readonly TempStore store = new TempStore();

        public void Dispose() => store.Dispose();

        /// <summary>A one-line sale to the buyer Rao Sons, as the billing page saves it.</summary>
        static int SaveBill(DbConnection db, string invoiceNo, string token)
        {
            // The line's figures agree with each other: a 3% tax on NetAmt 25510 is 765.30, and
            // 25510 + 765.30 = 26275.30.
            string lines = JsonConvert.SerializeObject(new prodtJsnJewellery
            {
                json = new List<billingProductJewelleryPL>
                {
                    new billingProductJewelleryPL { productName = "Gold Ring 22K", productID = "2", hsnSac = "7113", narration = "", ProductCode = "GR22-0001",
                        StampName = "22K", PC = "1", GrWt = "4.2", NetWt = "4.1", unit = "Gm", Tunch = "91.6", rat = "6100", qty = "1", Labour = "500",
                        LabourOn = "Gm", Fine = "3.76", NetAmt = "25510", ttTxPer = "3.00", ttTxAmt = "765.30", amt = "26275.30",
                        disAmt = "0", disPer = "0", PromoAmt = "0", PromoPer = "0" },
                },
            });
            // The CGST row is 1.5% of 25510, which is 382.65, on the same net rate of 25510.
            string lineTaxes = JsonConvert.SerializeObject(new prodtTaxJsn { json = new List<billingProductTaxsJsonGstCls> { new billingProductTaxsJsonGstCls { productName = "Gold Ring 22K",
                productID = "2", hsnSac = "7113", taxName = "CGST", taxPer = "1.5", taxAmt = "382.65", qty = "1", netRate = "25510.00", disPer = "0" } } });
            string taxes = JsonConvert.SerializeObject(new allTaxJsn { json = new List<billingTaxesJsonCls> { new billingTaxesJsonCls { taxName = "CGST", taxPer = "1.5", taxAmt = "382.65", taxType = "1" } } });
            // The token is passed in so a test can save a bill the server will refuse. invoiceNo
            // is what the tests use to find the bill again. The returned id is positive when the
            // save succeeds.
            return db.AddBillingTB("", "Sanjay Rao", "91", "9900000001", "", "Rao Sons", "1 MG Road", "", "Pune", "Maharashtra", "India", "411001", "",
                "25510", "25765", "25765", "3.00", "765.3", "0", "25765", "", "0", "0", "25510", invoiceNo, "0", "2", "8", Properties.Settings.Default.Userid, "201", "", "1",
                token, lines, lineTaxes, taxes, "", "", "", "", "", "13-Dec-2026 12:00:00", "", "");
        }

        /// <summary>The values of one column, read straight from the store.</summary>
        static List<string> Column(DbConnection db, string sql)
        {
            var values = new List<string>();
            // The connection string comes from the program's own getOfflineBillingnTB. Only the
            // first column of each row is read, as a string.
            using (var conn = new SQLiteConnection(db.getOfflineBillingnTB()))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        values.Add(reader.GetValue(0).ToString());
            }
            return values;
        }

        /// <summary>
        /// Arguments after the endpoint are name, value pairs. Userid and Tokenkey are always added
        /// from the settings first.
        /// </summary>
        static string Server(string endpoint, params string[] query)
        {
            using (var client = new WebClient())
            {
                client.QueryString.Add("Userid", Properties.Settings.Default.Userid);
                client.QueryString.Add("Tokenkey", Properties.Settings.Default.Loginkey);
                for (int i = 0; i < query.Length; i += 2)
                    client.QueryString.Add(query[i], query[i + 1]);
                return client.DownloadString(CommonFunction.BASE_URL + endpoint);
            }
        }

        /// <summary>
        /// An accepted upload starts the product sync on its own worker; waiting for it keeps it
        /// from writing into the next test's store.
        /// </summary>
        static void WaitForProductSync()
        {
            // Reads SyncProduct's private static worker through reflection. It polls up to 100
            // times at 200 ms, about 20 s, and then returns even if the worker is still busy.
            var worker = (BackgroundWorker)typeof(SyncProduct).GetField("_backgroundWorker1", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            for (int i = 0; i < 100 && worker.IsBusy; i++)
                Thread.Sleep(200);
        }

        [Fact]
        public void UploadedBillLeavesTheStoreAndItsBuyerComesBackFromTheServer()
        {
            var db = new DbConnection(0);
            // A new customer is kept offline (sr 0) until the bill that brings it is uploaded.
            db.InsertBuyerCompanyShipmentOfflineTB("Rao Sons", "1 MG Road", "India", "Maharashtra", "Pune", "", "", "411001", "", "Sanjay Rao", "9900000001", "");
            Assert.True(SaveBill(db, "20261213120000123", Properties.Settings.Default.Loginkey) > 0);

            // DoWork is called directly, so the upload runs on the test thread and has finished
            // when the call returns.
            InsertProduct.BackgroundWorker1_DoWork(null, new DoWorkEventArgs(null));

            // No pending orders means the saved bill was accepted and removed from the store.
            Assert.Equal(0, db.getPendingOrdersCount());
            WaitForProductSync();
            var buyers = db.getBuyerCompanyShipmentTB("Rao Sons");
            var buyer = Assert.Single(buyers);
            // A positive sr shows the buyer now carries the server's number instead of the offline
            // 0.
            Assert.True(buyer.sr > 0);
            Assert.Equal("Sanjay Rao", buyer.CustName);
            Assert.Equal("9900000001", buyer.CustMobile);

            // The server holds the bill with its total, what was paid and its line; the line's net
            // rate is its net amount, which the invoice's HSN summary matches with its tax rows.
            var header = Assert.Single(JsonConvert.DeserializeObject<BillingTBList>(Server("viaGetInvoiceList",
                "buyerTxt", "20261213120000123", "Billtype", "", "fromDate", "", "toDate", "", "cmd", "")).objBillLst);
            // Both the bill total and the paid amount are 25765, as saved.
            Assert.Equal(new[] { 25765m, 25765m }, new[] { header.ttBilAmt, header.paidAmt });
            // billID is the server-side sr taken from the invoice list row.
            var invoice = JsonConvert.DeserializeObject<ViewInvoicePL>(Server("viaGetInvoiceDetails", "billID", header.sr.ToString())).objBill;
            var line = Assert.Single(invoice.objPrds);
            Assert.Equal("Gold Ring 22K", line.name);
            Assert.Equal(new[] { 25510m, 25510m, 25510m }, new[] { line.netAmt, line.netRate, Assert.Single(invoice.objPrdTxs).netRate });
        }

        [Fact]
        public void RefusedBillStaysPendingWhileOneTheServerAlreadyHoldsIsDropped()
        {
            var db = new DbConnection(0);
            // This first upload is accepted, so the server now holds invoice 20261213130000002.
            SaveBill(db, "20261213130000002", Properties.Settings.Default.Loginkey);
            InsertProduct.BackgroundWorker1_DoWork(null, new DoWorkEventArgs(null));
            WaitForProductSync();
            // Saved again, as after an upload whose reply was lost: "already exists" counts as
            // accepted, while a bill the server refuses stays for the next try.
            SaveBill(db, "20261213130000002", Properties.Settings.Default.Loginkey);
            // The server refuses this bill because of its bad token.
            SaveBill(db, "20261213130000001", "not-a-token");

            InsertProduct.BackgroundWorker1_DoWork(null, new DoWorkEventArgs(null));
            WaitForProductSync();

            // Only the refused invoice is left pending; the duplicate of the accepted one is gone.
            Assert.Equal("20261213130000001", Assert.Single(db.getPendingOrders("")).InvoiceNo);
        }

        [Fact]
        public void FirstProductPullWithoutASyncDateReplacesWhatTheStoreHeld()
        {
            var db = new DbConnection(0);
            // sr 999 is a buyer the server does not have, so it only survives if the pull merges
            // instead of replacing.
            db.AddBuyerCompanyShipmentTB(new List<BuyerCompanyShipmentTBPL> { new BuyerCompanyShipmentTBPL { sr = 999, outletName = "Gone Traders", CustMobile = "9000000999" } }, 0);

            // Runs the product pull synchronously on the test thread, with no sync date in the
            // fresh store.
            SyncProduct.BackgroundWorker1_DoWork(null, new DoWorkEventArgs(null));

            Assert.Empty(db.getBuyerCompanyShipmentTB("Gone Traders"));
            Assert.Single(db.getBuyerCompanyShipmentTB("Vora Traders"));
            Assert.Contains(db.getProductItemList(""), i => i.ItemName == "Gold Ring 22K" && i.ItemSr == 2);
            // Tag numbers are checked straight in ProductTagsTB.
            Assert.Contains("GR22-0001", Column(db, "SELECT tagNumber FROM ProductTagsTB"));
            Assert.Contains(db.getEmpLoyeeLst(""), u => u.Name == "Ravi Shah");
        }

        [Fact]
        public void OutletSyncStoresTheOutletAndItsDeductions()
        {
            // The seed's outlet has no logo (null), which must not keep its deductions from the store.
            SyncOutletDetails.BackgroundWorker1_DoWork(null, new DoWorkEventArgs(null));

            // This connection is opened after the sync and reads the same temporary store the
            // worker wrote to.
            var db = new DbConnection(0);
            var outlet = db.getMyPartyTB();
            Assert.Equal("Shree Jewellers", outlet.outletName);
            Assert.Equal("Maharashtra", outlet.stateName);
            // ORDER BY sr makes the expected order of the deduction names fixed.
            Assert.Equal(new[] { "Old Gold", "Scheme Discount" }, Column(db, "SELECT taxName FROM myCompanyDeductionTB ORDER BY sr"));
        }
    }
}
