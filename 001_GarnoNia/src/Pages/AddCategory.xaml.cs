/*
 * Adds a product category from a WPF dialog: the user enters a name, picks a type with radio
 * buttons and a unit from a small pop-up list, and optionally enters HSN and tax fields. On save,
 * the form values are copied into fields on the UI thread, and a BackgroundWorker posts them to
 * the `viaInsCategory` web endpoint. A numeric reply is taken as the new category's id and written
 * to the local database through `DbConnection`; any other reply is shown to the user as text. The
 * unit pop-up dims and disables the window while it is open, and each path that closes the pop-up
 * restores the window. Keyboard handlers let the user walk the fields and the pop-up list with
 * Enter, Down, Up and Escape.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarnoNia.Properties;
using WindowPosPL;

namespace GarnoNia.Pages
{
    public partial class AddCategory : Window
    {
        DbConnection objSql;
        public List<StateLstPL> lstStateList;
        string CategoryName = "";
        int CategoryType;
        string hsn = "";
        string cgst = "";
        string sgst = "";
        string igst = "";
        string UM = "";
        /// <summary>
        /// Created once in the constructor and reused for every save, so its `IsBusy` flag is the
        /// guard against overlapping saves.
        /// </summary>
        BackgroundWorker backgroundWorker;
        /// <summary>
        /// Set after a unit is picked so that the next text change seen by
        /// `textBox_TextChangedState` skips one list refill; that handler then clears it.
        /// </summary>
        bool isselectedState = false;

        public AddCategory()
        {
            InitializeComponent();
            objSql = new DbConnection(0);
            BackgroundWorkerForm();
            this.KeyDown += MainWindow_KeyDown;
        }

        /// <summary>
        /// Handles Enter and Down as a focus chain over the form. Enter from the name box checks
        /// Metal and jumps straight to the unit box. Down steps through the radio buttons in the
        /// order Metal, Diamond, Stones, Jewellery, Others, checking each one as it lands. When
        /// focus is on no listed control, both keys send it back to the name box.
        /// </summary>
        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtCategoryName.IsFocused == true)
                {
                    rdometal.Focus();
                    rdometal.IsChecked = true;
                    txtUm.Focus();
                }
                else if (rdometal.IsFocused == true)
                {
                    txtUm.Focus();
                }
                else if (rdodiamond.IsFocused == true)
                {
                    txtUm.Focus();
                }
                else if (rdostones.IsFocused == true)
                {
                    txtUm.Focus();
                }
                else if (rdoothers.IsFocused == true)
                {
                    txtUm.Focus();
                }
                else if (rdojewellery.IsFocused == true)
                {
                    txtUm.Focus();
                }
                else if (txtUm.IsFocused == true)
                {
                    txthsn.Focus();
                }
                else if (txthsn.IsFocused == true)
                {
                    txtcgst.Focus();
                }
                else if (txtcgst.IsFocused == true)
                {
                    txtsgst.Focus();
                }
                else if (txtsgst.IsFocused == true)
                {
                    txtigst.Focus();
                }
                else if (txtigst.IsFocused == true)
                {
                    btsubmit.Focus();
                }
                else
                {
                    txtCategoryName.Focus();
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape closes the unit pop-up if it is open; otherwise it closes the whole
                // window. In both cases the window ends up opaque and clickable again.
                bool isUMPopup = false;
                if (popUM.IsOpen)
                {
                    isUMPopup = true;
                    this.IsHitTestVisible = true;
                    this.Opacity = 1;
                    popUM.IsOpen = false;
                }
                else
                {
                    this.Close();
                }
                if (!isUMPopup)
                {
                    this.IsHitTestVisible = true;
                    this.Opacity = 1;
                }
            }
            else if (e.Key == Key.Down)
            {
                if (txtCategoryName.IsFocused == true)
                {
                    rdometal.Focus();
                    rdometal.IsChecked = true;
                }
                else if (rdometal.IsFocused == true)
                {
                    rdodiamond.Focus();
                    rdodiamond.IsChecked = true;
                }
                else if (rdodiamond.IsFocused == true)
                {
                    rdostones.Focus();
                    rdostones.IsChecked = true;
                }
                else if (rdostones.IsFocused == true)
                {
                    rdojewellery.Focus();
                    rdojewellery.IsChecked = true;
                }
                else if (rdojewellery.IsFocused == true)
                {
                    rdoothers.Focus();
                    rdoothers.IsChecked = true;
                }
                else if (rdoothers.IsFocused == true)
                {
                    txtUm.Focus();
                }
                else if (txtUm.IsFocused == true)
                {
                    txthsn.Focus();
                }
                else if (txthsn.IsFocused == true)
                {
                    txtcgst.Focus();
                }
                else if (txtcgst.IsFocused == true)
                {
                    txtsgst.Focus();
                }
                else if (txtsgst.IsFocused == true)
                {
                    txtigst.Focus();
                }
                else if (txtigst.IsFocused == true)
                {
                    btsubmit.Focus();
                }
                else
                {
                    txtCategoryName.Focus();
                }
            }
        }

        /// <summary>
        /// Checks only the characters being typed, not the whole resulting text. Digits pass the
        /// regex, and so does a lone "."; any other character is blocked. A "." is also blocked
        /// when the box already holds one, so typing "." into "12.5" is refused.
        /// </summary>
        private void DecimalValidationTextBox(object sender, TextCompositionEventArgs e)
        {

            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$");
            if (regex.IsMatch(e.Text))
            {
                if (e.Text == "." && ((TextBox)sender).Text.Contains(e.Text))
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        private void Button_Click_Save(object sender, RoutedEventArgs e)
        {
            // The submit button is hidden only once the worker has started, so a second click or
            // Enter can still arrive; it is ignored while the save runs, which also keeps the
            // fields the worker reads as they were sent.
            if (this.backgroundWorker.IsBusy)
            {
                return;
            }
            CategoryName = txtCategoryName.Text.Trim();

            // Zero means no type is selected, and validation below rejects it. The first checked
            // radio button in this order sets the code from 1 to 7.
            CategoryType = 0;
            if (rdometal.IsChecked == true)
            {
                CategoryType = 1; //Metal
            }
            else if (rdostones.IsChecked == true)
            {
                CategoryType = 2; //Stones
            }
            else if (rdodiamond.IsChecked == true)
            {
                CategoryType = 3; //Diamond
            }
            else if (rdoothers.IsChecked == true)
            {
                CategoryType = 4; //Others
            }
            else if (rdojewellery.IsChecked == true)
            {
                CategoryType = 5; //Jewellery
            }
            else if (rdoDiamondsjewellery.IsChecked == true)
            {
                CategoryType = 6; //Diamonds Jewellery
            }
            else if (rdoStonesjewellery.IsChecked == true)
            {
                CategoryType = 7; //Stones Jewellery
            }

            // These values are copied into fields here, on the UI thread, because
            // `BackgroundWorker_DoWork` runs on a worker thread and reads the fields instead of
            // the controls.
            hsn = txthsn.Text.Trim();
            cgst = txtcgst.Text.Trim();
            sgst = txtsgst.Text.Trim();
            igst = txtigst.Text.Trim();
            UM = txtUm.Text.Trim();

            // Validation stops at the first problem: a blank name, then no type, then no unit. HSN
            // and the three tax boxes are not checked and are sent as typed, even when empty.
            if (string.IsNullOrEmpty(CategoryName))
            {
                MessageBox.Show("Enter Category! Blank Not Allowed");
                txtCategoryName.Focus();
            }
            else if (CategoryType == 0)
            {
                MessageBox.Show("Select Category Type!");
            }
            else if (string.IsNullOrEmpty(UM))
            {
                MessageBox.Show("Select UM!");
            }
            else
            {
                this.backgroundWorker.RunWorkerAsync();
            }
        }

        private void BackgroundWorkerForm()
        {
            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on a worker thread, so changes to the progress bar and button must go through
        /// `Dispatcher.Invoke`.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string results = "";

            Dispatcher.Invoke(
            new Action(
            delegate ()
            {
                prgsubmit.Visibility = Visibility.Visible;
                btsubmit.Visibility = Visibility.Hidden;
            }));

            using (var webClient = new WebClient())
            {
                var pars = new NameValueCollection();
                string Userid = Settings.Default.Userid;
                pars["Userid"] = Userid;
                pars["CategoryName"] = CategoryName;
                pars["HSN"] = hsn;
                pars["CGST"] = cgst;
                pars["SGST"] = sgst;
                pars["IGST"] = igst;
                pars["UM"] = UM;
                pars["CategoryType"] = CategoryType.ToString();
                // `UploadValues` sends the collection as a form-encoded POST and waits for the
                // reply. A network or HTTP failure throws here and reaches `RunWorkerCompleted` as
                // `e.Error`.
                var responsebytes = webClient.UploadValues(CommonFunction.BASE_URL + "viaInsCategory", "POST", pars);
                results = Encoding.UTF8.GetString(responsebytes);
            }
            e.Result = results;
        }

        /// <summary>
        /// Runs back on the UI thread, so it can touch controls directly. It always restores the
        /// button first, so an error still leaves the form usable.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            prgsubmit.Visibility = Visibility.Hidden;
            btsubmit.Visibility = Visibility.Visible;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }

            string results = e.Result.ToString();
            // A numeric reply is read as the server's id for the new category. Only then is the
            // row stored locally with that id. After that, the name, HSN and tax boxes are reset.
            // The type and unit are kept, so similar categories can be added one after another.
            if (CommonFunction.IsNumber(results))
            {
                objSql.InsertCategoryTBInd(CategoryName, Convert.ToInt32(results), hsn, cgst, sgst, igst, CategoryType, 0, UM);
                MessageBox.Show("Successfully Added");
                txtCategoryName.Text = "";
                txtcgst.Text = "0";
                txtsgst.Text = "0";
                txtigst.Text = "0";
                txthsn.Text = "";
            }
            else
            {
                // Any non-numeric reply is shown as it came back.
                MessageBox.Show(results);
            }
        }

        private void Button_Click_OpenState(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenStatePopUp();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Dims the window and turns off its hit testing while the unit pop-up is open. Every path
        /// that closes the pop-up resets these two properties.
        /// </summary>
        private void OpenStatePopUp()
        {
            this.IsHitTestVisible = false;
            this.Opacity = 0.5;
            popUM.IsOpen = true;
            FillStateList();
            txtsearchdstate.Focus();
        }

        /// <summary>
        /// Rebuilds the full unit list and then keeps only entries whose name contains the search
        /// text, ignoring case. For example, searching "a" keeps "Carat" and drops "Gm", and an
        /// empty search keeps both. `lstStateList` holds the filtered result, so its indexes match
        /// the rows shown in the list view.
        /// </summary>
        private void FillStateList()
        {
            string strsearch = txtsearchdstate.Text;
            lststatelst.ItemsSource = null;
            Fillstate();
            lstStateList = lstStateList.Where(d => d.State.ToLower().Contains(strsearch.ToLower())).ToList();
            lststatelst.ItemsSource = lstStateList;
        }

        /// <summary>
        /// The unit choices are fixed here rather than loaded from the database or the server.
        /// </summary>
        private void Fillstate()
        {
            lstStateList = new List<StateLstPL>();
            
            StateLstPL objstate = new StateLstPL();
            objstate.State = "Carat";
            lstStateList.Add(objstate);

            objstate = new StateLstPL();
            objstate.State = "Gm";
            lstStateList.Add(objstate);
        }

        private void Button_Click_CancelStateList(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popUM.IsOpen = false;
            }
            catch (Exception)
            {
            }
        }

        private void OnGotKeyboardFocusState(object sender, EventArgs e)
        {
            FillStateList();
        }

        /// <summary>
        /// Exceptions from refilling the list are caught and ignored so that typing is never
        /// interrupted.
        /// </summary>
        private void textBox_TextChangedState(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (isselectedState == false)
                {
                    FillStateList();
                }
                isselectedState = false;
            }
            catch (Exception)
            {
            }
        }

        private void lvItems_SelectionChangedState(object sender, MouseButtonEventArgs e)
        {
            SelectState();
        }

        /// <summary>
        /// Uses the selected row's index to look up `lstStateList`. This works because that list is
        /// the same filtered list bound as `ItemsSource`. The bounds check covers a click when no
        /// row is selected (index -1). The list source is cleared even if nothing was chosen.
        /// </summary>
        private void SelectState()
        {
            try
            {
                int i = lststatelst.SelectedIndex;
                if (i >= 0 && lstStateList.Count > i)
                {
                    txtUm.Text = lstStateList[i].State;

                    this.IsHitTestVisible = true;
                    this.Opacity = 1;
                    popUM.IsOpen = false;
                    // Writing `txtUm.Text` above can raise a text-changed event, and this flag
                    // stops that event from refilling the list that is about to be cleared.
                    isselectedState = true;
                }
                lststatelst.ItemsSource = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Down in the search box moves into the list and selects its first row, but only if there
        /// is at least one row.
        /// </summary>
        private void txtbx_KeyDownStateSearch(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (lststatelst.Items.Count > 0)
                {
                    lststatelst.SelectedIndex = 0;
                    lststatelst.Focus();
                }
            }
        }

        /// <summary>
        /// Arrow keys and Enter are left to the list view for moving between rows. Up on the first
        /// row returns focus to the search box. Any other key also sends focus back to the search
        /// box, so the user can keep typing to filter.
        /// </summary>
        private void ListViewItem_PreviewKeyDownSearchState(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right)
            {
                if (lststatelst.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtsearchdstate.Focus();
                }
            }
            else
            {
                txtsearchdstate.Focus();
            }
        }
    }
}
