/*
 * A page that fills a ListView with five fixed Movie entries, numbers each by its position, and on
 * a selection change focuses the TextBox named tb02 inside the selected row. The focus call is
 * queued through FocusHelper and runs after the selection handler has finished.
 */
using System; 
using System.Collections.ObjectModel; 
using System.Threading; 
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Media; 
  
namespace GarnoNia.Pages
{ 
   /// <summary>
   /// Queues Focus on the element's dispatcher at Input priority instead of calling it at once, so
   /// it runs after the current handler returns.
   /// </summary>
   public static class FocusHelper 
   { 
      public static void Focus(UIElement element) 
      { 
         element.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, (ThreadStart)delegate 
         { 
            element.Focus();        
         }); 
      } 
   } 
  
    public partial class AddPurchase : Page
    { 
    public ObservableCollection<Movie> MoveList = new ObservableCollection<Movie>();
  
    public AddPurchase()
        {
            InitializeComponent();
            
            Display();
        } 
  
    public void Display()
        {
            // A new collection is built each time, and it replaces the bound one at the end of the
            // method.
            MoveList = new ObservableCollection<Movie>();
              
            MoveList.Add(new Movie("Tyler Perry's Madea Goes to Jail", "None"));
            MoveList.Add(new Movie("Coraline 3D", "None"));
            MoveList.Add(new Movie("Taken", "aaaa"));
            MoveList.Add(new Movie("He's Just Not That Into You", "None"));
            MoveList.Add(new Movie("Slumdog Millionaire", "wwww"));    
              
            SetOrder(MoveList);
  
            listview.ItemsSource = MoveList;    
        } 
  
    private void MycheckBox_Checked(object sender, RoutedEventArgs e) 
        { 
            CheckBox cb = sender as CheckBox;
              
            if (cb != null) 
            { 
                string strID = cb.Tag.ToString(); 
                MessageBox.Show("Select: " + strID);   
            } 
        } 
  
    /// <summary>
    /// Stores each entry's position as a string, so the third entry gets "2".
    /// </summary>
    public void SetOrder(ObservableCollection<Movie> data)
        {
            for (int i = 0; i < data.Count; i++)
            { 
            data[i].Index = i.ToString(); 
            }   
        } 
  
    /// <summary>
    /// With no selection, or with a row whose container has not been generated, ContainerFromIndex
    /// gives null, GetDescendantByType returns null, and no focus call is made.
    /// </summary>
    private void listview_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TextBox tb = GetDescendantByType(listview.ItemContainerGenerator.ContainerFromIndex(listview.SelectedIndex) as ListViewItem, typeof(TextBox), "tb02") as TextBox;
            if (tb != null)
                FocusHelper.Focus(tb);               
        } 
  
    /// <summary>
    /// A depth-first search returning the first element whose type matches exactly (subclasses do
    /// not count) and whose Name matches. ApplyTemplate is called first so that templated children
    /// exist before they are counted.
    /// </summary>
    public static Visual GetDescendantByType(Visual element, Type type, string name)
        {
            if (element == null) return null;
            if (element.GetType() == type)
            {
                FrameworkElement fe = element as FrameworkElement;
                if (fe != null && fe.Name == name) 
                { 
                return fe;         
                }   
            }        
            Visual foundElement = null;       
            if (element is FrameworkElement) 
            { 
                (element as FrameworkElement).ApplyTemplate();    
            }        
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++) 
            { 
                foundElement = GetDescendantByType(VisualTreeHelper.GetChild(element, i) as Visual, type, name);
                if (foundElement != null)
                    break;     
            }      
            return foundElement; 
        } 
    } 
} 
