/*
 * Pulls changes since the last recorded sync from the server on a BackgroundWorker thread and
 * writes them into local tables: users, product tags, shipping addresses, customers, address
 * references and employees. The last sync date is read from the local sync table and sent along
 * with the saved user id and login key. Any exception ends the run silently, and lists already
 * written stay in place.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.SQLite;
using System.Windows;
using System.Net;
using Newtonsoft.Json;
using WindowPosPL;

namespace GarnoNia
{
    public class SyncProduct
    {

        static BackgroundWorker _backgroundWorker1;


        /// <summary>
        /// InsertProduct calls this after bills are accepted. Each call replaces the stored worker
        /// and swallows start-up failures.
        /// </summary>
        public static void BackgroundWorkerForm()
        {
            try
            {
                _backgroundWorker1 = new BackgroundWorker();
                _backgroundWorker1.DoWork += new DoWorkEventHandler(BackgroundWorker1_DoWork);
                _backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception ex)
            {

            }
        }

        public static void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                DbConnection db = new DbConnection(0);
                ProductSyncCountPL sTB = db.getSyncTB();
                string lastSyncDate = sTB.LastSyncDate;
                string userid = GarnoNia.Properties.Settings.Default.Userid;
                string lkey = GarnoNia.Properties.Settings.Default.Loginkey;

                WebClient client = new WebClient();
                System.Collections.Specialized.NameValueCollection parameters =
                new System.Collections.Specialized.NameValueCollection();
                parameters.Add("Userid", userid);
                parameters.Add("Tokenkey", lkey);
                parameters.Add("LastSyncDate", lastSyncDate);
                client.QueryString = parameters;

                string res = client.DownloadString(CommonFunction.BASE_URL + "viasyncProductAll");
                // No completed handler is attached in this class, so the raw reply stored here has
                // no reader.
                e.Result = res;
                if (res.Length > 10)
                {
                    // An empty LastSyncDate brought a full pull, so IsFirst 1 has the table writes
                    // below replace their tables; otherwise 0 merges the rows.
                    int IsFirst = 0;
                    if (string.IsNullOrEmpty(lastSyncDate))
                    {
                        IsFirst = 1;
                    }
                    Productcls ObjProduct = JsonConvert.DeserializeObject<Productcls>(res);
                    // Each list is written only when non-empty. Tags and employees are merged
                    // without the IsFirst flag, while the other four lists pass it.
                    if (ObjProduct.ojbStorLst.Count > 0)
                    {
                        db.AddUsers(ObjProduct.ojbStorLst, IsFirst);
                    }
                    
                  
                    if (ObjProduct.objTaglist.Count > 0)
                    {
                        db.AddProductTags(ObjProduct.objTaglist);
                    }
                
                    if (ObjProduct.objAddress.Count > 0)
                    {
                        db.AddBuyerCompanyShipmentTB(ObjProduct.objAddress, IsFirst);
                    }
                    if (ObjProduct.objcontact.Count > 0)
                    {
                        db.AddCUSTOMERTB(ObjProduct.objcontact, IsFirst);
                    }
                    if (ObjProduct.objRef.Count > 0)
                    {
                        db.AddRefShippingNCmpAdressTB(ObjProduct.objRef, IsFirst);
                    }
                    if (ObjProduct.objEmp.Count > 0)
                    {
                        db.AddEmployeeTB(ObjProduct.objEmp);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
