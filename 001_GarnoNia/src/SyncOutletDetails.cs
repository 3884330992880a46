/*
 * Fetches the current outlet's details from the server on a BackgroundWorker thread, sending the
 * saved user id and login key as query parameters. The results are stored locally: the outlet
 * record through AddMyPartyTB, its logo image in the user's Pictures folder, and its deduction
 * list. Every failure, from the request to the database writes, is swallowed by the empty catch.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using System.Net;
using Newtonsoft.Json;
using WindowPosPL;

namespace GarnoNia
{
    public class SyncOutletDetails
    {

        static BackgroundWorker _backgroundWorker1;


        /// <summary>
        /// Each call starts a new worker and overwrites the field; failures while starting are
        /// swallowed.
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
                string userid = GarnoNia.Properties.Settings.Default.Userid;
                string lkey = GarnoNia.Properties.Settings.Default.Loginkey;

                WebClient client = new WebClient();
                System.Collections.Specialized.NameValueCollection parameters =
                new System.Collections.Specialized.NameValueCollection();
                parameters.Add("UserId", userid);
                parameters.Add("Tokenkey", lkey);
                client.QueryString = parameters;

                string res = client.DownloadString(CommonFunction.BASE_URL + "viaGetOutletDetails");
                e.Result = res;
                // A reply of ten characters or fewer is treated as carrying no outlet and skips
                // every local write.
                if (res.Length > 10)
                {
                    BuyerCompanyShipmentTBPLWinow ObjOutlet = JsonConvert.DeserializeObject<BuyerCompanyShipmentTBPLWinow>(res);
                   
                    db.AddMyPartyTB(ObjOutlet);
                    // An outlet without a logo (null) skips the download and still gets its
                    // deductions stored.
                    if (ObjOutlet.OutletLogo != null && ObjOutlet.OutletLogo.Length > 10)
                    {
                        string address = ObjOutlet.OutletLogo;
                        string docPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                        // The file is named after the last path segment of the logo link. A file
                        // already saved under that name is kept, even if the server's image has
                        // changed.
                        string imageName = getFilename(address);
                        string saveDocImage = docPath + "/" + imageName;
                        if (!(File.Exists(saveDocImage)))
                        {
                            WebClient wc = new WebClient();
                            // DownloadFileAsync returns at once, so the worker can finish before
                            // the image is written, and download errors never reach the catch
                            // below.
                            wc.DownloadFileAsync(new System.Uri(address), saveDocImage);
                        }
                    }
                    if (ObjOutlet.objDeduc != null && ObjOutlet.objDeduc.Count>0)
                    {
                        db.AddmyCompanyDeductionTB(ObjOutlet.objDeduc);
                    }
                
                    
                }
            }
            catch (Exception ex)
            {
            }
        }
        private static string getFilename(string hreflink)
        {
            Uri uri = new Uri(hreflink);
            return System.IO.Path.GetFileName(uri.LocalPath);
        }
    }
}
