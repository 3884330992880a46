using System.Windows;
using System.Windows.Navigation;

namespace GarnoNia.Pages
{
    /// <summary>
    /// The billing window: a NavigationWindow without navigation UI showing PlaceOrder(param)
    /// (2 = purchase, otherwise sale), so that the page's NavigationService can replace it with a
    /// fresh bill after each save. Back entries are dropped after every load, so replaced bills
    /// are not kept in the journal.
    /// </summary>
    public class BillingHost : NavigationWindow
    {
        public BillingHost(int param)
        {
            Title = "Billing";
            WindowState = WindowState.Maximized;
            ShowsNavigationUI = false;
            LoadCompleted += (sender, e) =>
            {
                while (CanGoBack)
                {
                    RemoveBackEntry();
                }
            };
            Navigate(new PlaceOrder(param));
        }
    }

    /// <summary>
    /// Purchase entry, opened from Ledger and the billing side menu: the billing window showing
    /// PlaceOrder(2), bill type 12.
    /// </summary>
    public class Purchase : BillingHost
    {
        public Purchase() : base(2)
        {
        }
    }
}
