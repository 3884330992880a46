using System.Windows;
using GarnoNia.Pages;

namespace GarnoNia.Windows
{
    /// <summary>
    /// Interaction logic for Settings.xaml: opens the master-data windows (categories, items,
    /// stamps) and the sync control, and edits the invoice print margin. The side entries open
    /// another window and close this one, as in Ledger and OrderHistory.
    /// </summary>
    public partial class Settings : Window
    {
        public Settings()
        {
            InitializeComponent();
            txtName.Text = Properties.Settings.Default.Name;
            txtposId.Text = "POS id: " + Properties.Settings.Default.Userid;
            txtprintmargin.Text = Properties.Settings.Default.PrintMargin;
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            new BillingHost(1).Show();
            this.Close();
        }

        private void Button_Click_Openledger(object sender, RoutedEventArgs e)
        {
            Ledger ledger = new Ledger();
            ledger.Show();
            this.Close();
        }

        private void Button_Click_OpenProformaHistory(object sender, RoutedEventArgs e)
        {
            OrderHistory sales = new OrderHistory("31");
            sales.Show();
            this.Close();
        }

        private void Button_Click_OpenOrder(object sender, RoutedEventArgs e)
        {
            OrderHistory sales = new OrderHistory("10");
            sales.Show();
            this.Close();
        }

        /// <summary>
        /// The master-data windows open as dialogs over this one, which stays open behind them.
        /// </summary>
        private void OpenDialog(Window window)
        {
            window.Owner = this;
            window.ShowDialog();
        }

        private void Button_Click_AddCategory(object sender, RoutedEventArgs e)
        {
            OpenDialog(new AddCategory());
        }

        private void Button_Click_AddSubCategory(object sender, RoutedEventArgs e)
        {
            OpenDialog(new AddSubCategory());
        }

        private void Button_Click_AddItems(object sender, RoutedEventArgs e)
        {
            OpenDialog(new AddItems());
        }

        /// <summary>Type 1 is stamp and purity (metal).</summary>
        private void Button_Click_StampPurity(object sender, RoutedEventArgs e)
        {
            OpenDialog(new AddStampPurity(1));
        }

        /// <summary>Type 2 is stamp and price (diamond, stones, others).</summary>
        private void Button_Click_StampPrice(object sender, RoutedEventArgs e)
        {
            OpenDialog(new AddStampPurity(2));
        }

        /// <summary>
        /// The sync control: categories, products with the outlet, staff and parties from the
        /// server into the local store.
        /// </summary>
        private void Button_Click_Sync(object sender, RoutedEventArgs e)
        {
            OpenDialog(new Window { Title = "Sync", Content = new UserControlSyncProduct(), SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner });
        }

        /// <summary>
        /// InvoiceDetails uses PrintMargin as the top margin of the printed invoice when it holds a
        /// whole number; an empty value keeps its own margin.
        /// </summary>
        private void Button_Click_SavePrintMargin(object sender, RoutedEventArgs e)
        {
            string margin = txtprintmargin.Text.Trim();
            int value;
            if (margin.Length > 0 && !(int.TryParse(margin, out value) && value >= 0))
            {
                txtprintmarginmsg.Text = "Enter a whole number, or leave it empty";
                return;
            }
            Properties.Settings.Default.PrintMargin = margin;
            Properties.Settings.Default.Save();
            txtprintmarginmsg.Text = "Saved";
        }
    }
}
