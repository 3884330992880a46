using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Windows;
using WindowPosPL;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for Login.xaml. The server's viaLogin reply decides whether the user gets
    /// in; on success the user's identity and outlet switches are stored in the settings the other
    /// windows read, and billing opens.
    /// </summary>
    public partial class Login : Window
    {
        string LoginID = "";
        string Password = "";
        BackgroundWorker backgroundWorker;

        public Login()
        {
            InitializeComponent();
            BackgroundWorkerForm();
            txtloginid.Focus();
        }

        /// <summary>
        /// An empty field is refused with a message beside it; the values are copied into fields
        /// so the worker thread never reads the controls.
        /// </summary>
        private void Button_Click_Login(object sender, RoutedEventArgs e)
        {
            // The button is hidden only once the worker has started; a second click or Enter
            // before that is ignored while the request runs.
            if (backgroundWorker.IsBusy)
            {
                return;
            }
            LoginID = txtloginid.Text.Trim();
            Password = txtpassword.Password;
            txtloginiderror.Text = string.IsNullOrEmpty(LoginID) ? "Enter Login ID" : "";
            txtpassworderror.Text = string.IsNullOrEmpty(Password) ? "Enter Password" : "";
            txtmessage.Text = "";
            if (string.IsNullOrEmpty(LoginID))
            {
                txtloginid.Focus();
                return;
            }
            if (string.IsNullOrEmpty(Password))
            {
                txtpassword.Focus();
                return;
            }
            backgroundWorker.RunWorkerAsync();
        }

        void BackgroundWorkerForm()
        {
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string reply = "";
            this.Dispatcher.Invoke(() =>
            {
                prglogin.Visibility = Visibility.Visible;
                btlogin.Visibility = Visibility.Collapsed;
            });
            using (var wb = new System.Net.WebClient())
            {
                var data = new NameValueCollection();
                data["LoginID"] = LoginID;
                data["Password"] = Password;
                var response = wb.UploadValues(CommonFunction.BASE_URL + "viaLogin", "POST", data);
                reply = Encoding.UTF8.GetString(response);
            }
            e.Result = reply;
        }

        /// <summary>
        /// A LoginPL with LoginSuccess stores the login and opens billing. Any other reply keeps
        /// the window open and shows why: a request error, the server's text as is, or the refusal.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            prglogin.Visibility = Visibility.Collapsed;
            btlogin.Visibility = Visibility.Visible;
            if (e.Error != null)
            {
                txtmessage.Text = e.Error.Message;
                return;
            }
            string reply = e.Result.ToString();
            LoginPL objLogin = null;
            try
            {
                objLogin = JsonConvert.DeserializeObject<LoginPL>(reply);
            }
            catch (JsonException)
            {
            }
            if (objLogin == null)
            {
                txtmessage.Text = reply;
                return;
            }
            if (!objLogin.LoginSuccess)
            {
                txtmessage.Text = "Login failed! Check Login ID and Password";
                return;
            }
            // Every value is overwritten, because logout clears only the identity settings.
            Properties.Settings.Default.Userid = objLogin.Userid.ToString();
            Properties.Settings.Default.Loginkey = objLogin.SmsTokenKey;
            Properties.Settings.Default.Name = objLogin.Name;
            Properties.Settings.Default.Mobile = objLogin.Mobile;
            Properties.Settings.Default.LoginID = objLogin.LoginID;
            Properties.Settings.Default.buyerCompanyShipmentTBSr = objLogin.buyerCompanyShipmentTBSr;
            Properties.Settings.Default.isShowMRPOn = objLogin.isShowMRPOn;
            Properties.Settings.Default.isCreditSale = objLogin.isCreditSale;
            Properties.Settings.Default.DayEndStatus = objLogin.DayEndStatus;
            Properties.Settings.Default.isNarationAllowed = objLogin.isNarationAllowed.ToString();
            Properties.Settings.Default.isEditRate = objLogin.isEditRateOn;
            Properties.Settings.Default.Save();
            // Closed only after billing is shown, so the application does not shut down in between.
            new BillingHost(1).Show();
            this.Close();
        }
    }
}
