using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using System.Resources;
using System.Windows.Threading;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using Newtonsoft.Json.Linq;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for InvoiceViewOffline.xaml
    /// </summary>
    public partial class InvoiceViewOffline : Window
    {
    }
}
