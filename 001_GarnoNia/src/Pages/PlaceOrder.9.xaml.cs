/*
 * Attaches the order page's event handlers to list item styles and text boxes in code rather than
 * in markup. The style helpers add a PreviewKeyDown or PreviewMouseLeftButtonDown setter to each
 * list's item style, so every item generated from that style raises the matching handler. The text
 * box helpers subscribe handlers directly, using flags to decide which ones apply to each box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for PlaceOrder.xaml
    /// </summary>
    public partial class PlaceOrder : Page
    {
        /// <summary>
        /// WPF seals a style once it is in use and then rejects new setters, so this must run
        /// before the style is applied.
        /// </summary>
        private static void AddEventSetter(Style style, RoutedEvent routedEvent, Delegate handler)
        {
            style.Setters.Add(new EventSetter(routedEvent, handler));
        }

        /// <summary>
        /// Each search list gets its own PreviewKeyDown handler, so key presses on an item go to
        /// the handler for that list.
        /// </summary>
        private void ConnectSearchListStyles(Style addressStyle, Style companyAddressStyle, Style employeeStyle, Style stateStyle, Style categoryStyle, Style stampStyle, Style labourStyle)
        {
            AddEventSetter(addressStyle, UIElement.PreviewKeyDownEvent, new KeyEventHandler(ListViewItem_PreviewKeyDownSearchAddress));
            AddEventSetter(companyAddressStyle, UIElement.PreviewKeyDownEvent, new KeyEventHandler(ListViewItem_PreviewKeyDownSearchAddresscmp));
            AddEventSetter(employeeStyle, UIElement.PreviewKeyDownEvent, new KeyEventHandler(ListViewItem_PreviewKeyDownSearchEmployee));
            AddEventSetter(stateStyle, UIElement.PreviewKeyDownEvent, new KeyEventHandler(ListViewItem_PreviewKeyDownSearchState));
            AddEventSetter(categoryStyle, UIElement.PreviewKeyDownEvent, new KeyEventHandler(ListViewItem_PreviewKeyDownSearchCategory));
            AddEventSetter(stampStyle, UIElement.PreviewKeyDownEvent, new KeyEventHandler(ListViewItem_PreviewKeyDownSearchStamp));
            AddEventSetter(labourStyle, UIElement.PreviewKeyDownEvent, new KeyEventHandler(ListViewItem_PreviewKeyDownSearchLabour));
        }

        /// <summary>
        /// These lists respond to a left mouse press in the preview phase, which runs before the
        /// item handles the click itself.
        /// </summary>
        private void ConnectSelectionListStyles(Style productStyle, Style paymentModeStyle, Style bomStyle)
        {
            AddEventSetter(productStyle, UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(ListViewItem_PreviewMouseLeftButtonDown));
            AddEventSetter(paymentModeStyle, UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(ListViewItem_PreviewMouseLeftButtonDownPaymode));
            AddEventSetter(bomStyle, UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(ListViewItem_PreviewMouseLeftButtonDownBOM));
        }

        /// <summary>
        /// Handlers are added with +=, so connecting the same box twice makes each handler run
        /// twice.
        /// </summary>
        private void ConnectProductTextBox(TextBox textBox, bool productSearch, bool decimalInput, bool quantity)
        {
            if (productSearch)
                textBox.TextChanged += textBox_TextChangedProduct;
            if (decimalInput)
                textBox.PreviewTextInput += DecimalValidationTextBox;
            if (quantity)
                textBox.TextChanged += textBox_TextChangedQty;
            // Key, lost-focus and got-focus handlers are attached whatever the flags are.
            textBox.PreviewKeyDown += ListViewItem_PreviewProductKeyDown;
            textBox.LostFocus += TextBoxLostEvent;
            textBox.GotKeyboardFocus += TextBoxGotKeyboardList;
        }

        /// <summary>
        /// Exactly one TextChanged handler is chosen: paymentModeSearch true gives
        /// textBox_TextPaymode, and false gives textBox_TextChangedPayment.
        /// </summary>
        private void ConnectPaymentTextBox(TextBox textBox, bool paymentModeSearch, bool decimalInput)
        {
            if (paymentModeSearch)
                textBox.TextChanged += textBox_TextPaymode;
            else
                textBox.TextChanged += textBox_TextChangedPayment;
            if (decimalInput)
                textBox.PreviewTextInput += DecimalValidationTextBox;
            textBox.PreviewKeyDown += ListViewItem_PreviewPaymentModeKeyDown;
            textBox.LostFocus += TextBoxLostEvent;
            textBox.GotKeyboardFocus += TextBoxGotKeyboardList;
        }

        /// <summary>
        /// This uses the BOM variants of the key and focus handlers, so BOM boxes never share the
        /// product box behaviour.
        /// </summary>
        private void ConnectBOMTextBox(TextBox textBox, bool decimalInput, bool quantity)
        {
            textBox.PreviewKeyDown += ListViewItem_PreviewProductKeyDownBOM;
            textBox.LostFocus += TextBoxLostEventBOM;
            textBox.GotKeyboardFocus += TextBoxGotKeyboardListBOM;
            if (decimalInput)
                textBox.PreviewTextInput += DecimalValidationTextBox;
            if (quantity)
                textBox.TextChanged += textBox_TextChangedQtyBOM;
        }
    }
}
