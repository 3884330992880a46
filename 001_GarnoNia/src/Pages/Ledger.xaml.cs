/*
 * A navigation window whose header shows the name and POS id from application settings. Each
 * non-empty button handler opens another window and then closes this one, so the screens replace
 * one another rather than stacking. The order-history buttons differ only in the string code they
 * pass to OrderHistory.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarnoNia.Windows;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for Ledger.xaml
    /// </summary>
    public partial class Ledger : Window
    {
        public Ledger()
        {
            InitializeComponent();
            // Settings are read once, when the window is built, so later changes show only after a
            // new Ledger is constructed.
            txtName.Text = GarnoNia.Properties.Settings.Default.Name;
            // The user id is prefixed for display, e.g. Userid 7 shows as "POS id: 7".
            txtposId.Text = "POS id: " + GarnoNia.Properties.Settings.Default.Userid;
        }
        private void Button_Click_performance(object sender, RoutedEventArgs e)
        {
           
        }

        private void Button_Click_Openledger(object sender, RoutedEventArgs e)
        {
            // Building a fresh Ledger re-runs the constructor, so the header picks up current
            // settings.
            Ledger ledger = new Ledger();
            ledger.Show();
            // Show comes before Close because, under WPF's default shutdown mode, closing the last
            // open window first would end the application.
            this.Close();
        }

        private void Button_Click_OpenOrdersalereturn(object sender, RoutedEventArgs e)
        {
             
        }

        private void Button_Click_OpenOrderProforma(object sender, RoutedEventArgs e)
        {
            // The only thing that separates these handlers is the string code given to
            // OrderHistory: "5" here, "18", "10", "31" and "8" in the others.
            OrderHistory orderHistory = new OrderHistory("5");
            orderHistory.Show();
            this.Close();
        }

        private void Button_Click_OpenOrderpurchasereturn(object sender, RoutedEventArgs e)
        {
            OrderHistory orderHistory = new OrderHistory("18");
            orderHistory.Show();
            this.Close();
        }

        private void Button_Click_OpenSettings(object sender, RoutedEventArgs e)
        {
            Settings stock = new Settings();
            stock.Show();
            this.Close();
        }

        private void Button_Click_OpenCash(object sender, RoutedEventArgs e)
        {
             
        }

        private void Button_Click_OpenOrder(object sender, RoutedEventArgs e)
        {
            OrderHistory orderHistory = new OrderHistory("10");
            orderHistory.Show();
            this.Close();
        }

        private void Button_Click_OpenProformaHistory(object sender, RoutedEventArgs e)
        {
            OrderHistory orderHistory = new OrderHistory("31");
            orderHistory.Show();
            this.Close();
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            // The BillingHost window is created with the argument 1.
            new BillingHost(1).Show();
            this.Close();
        }

        private void Button_Click_OpenOrderHistory(object sender, RoutedEventArgs e)
        {
            OrderHistory orderHistory = new OrderHistory("8");
            orderHistory.Show();
            this.Close();
        }

        private void Button_Click_OpenOrderstocktransferoutwoords(object sender, RoutedEventArgs e)
        {
             
        }

        private void Button_Click_OpenOrderstocktransferinwoords(object sender, RoutedEventArgs e)
        {
             
        }

        private void Button_Click_OpenMyStock(object sender, RoutedEventArgs e)
        {
             
        }

        private void Button_Click_OpenMyPurchase(object sender, RoutedEventArgs e)
        {
            // Any exception raised while constructing or showing Purchase is shown, leaving this
            // window open.
            try
            {
                Purchase purchase = new Purchase();
                purchase.Show();
                // Close is reached only when Purchase was built and shown without an exception.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
