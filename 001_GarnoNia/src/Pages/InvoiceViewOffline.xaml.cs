/*
 * Lays out a bill saved on this machine as a printable invoice window. The constructor keeps the
 * bill in objlst, applies the print margin setting, and then fills the window in a fixed order:
 * the seller header and totals, the buyer and ship-to blocks, the product grid parsed from the
 * bill's product JSON, taxes, the HSN summary and payment modes. FillProduct writes discount
 * totals back onto objlst for the later steps, and it also fills the payment JSON grid. All
 * printing goes through the static PrintInvoice, which the Print button calls and which also runs
 * once after the first render for auto-print bills.
 */
using GarnoNia.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WindowPosPL;

namespace GarnoNia.Pages
{
	public partial class InvoiceViewOffline : Window
	{
		/// <summary>
		/// The bill on screen. The fill methods read its fields, and some of them write derived
		/// values back to it (NetAmount, TTPrdDisAmt, TTPrdDisAmtMRP).
		/// </summary>
		billingNTB objlst;
		/// <summary>
		/// Built by FillProduct, holding only the product rows that pass its numeric checks. The
		/// constructor reads its count for the item total.
		/// </summary>
		List<billingProductNTB> objPrdLst;
		List<billingTaxesNTB> objTax;
		List<billingProductTaxsNTB> objPrdTxs;
		List<PaymentModePL> objpModeJsn;
		List<Receiptdetails> objrcpt;
		List<ReceiptPaymentModeDetails> objrcptPayMod;

		/// <summary>
		/// Shows a bill saved on this machine from its stored fields and JSON strings. As in
		/// InvoiceDetails, a failure while filling leaves the sections filled so far in place.
		/// </summary>
		public InvoiceViewOffline(string invoiceNo, billingNTB bill)
		{
			objlst = bill;
			InitializeComponent();
			// Only the top margin comes from the setting, and only when it is numeric. A setting
			// of "25" gives Thickness(40, 25, 10, 40).
			if (!string.IsNullOrEmpty(Settings.Default.PrintMargin) && CommonFunction.IsNumber(Settings.Default.PrintMargin))
			{
				grdprint.Margin = new Thickness(40, Convert.ToInt32(Settings.Default.PrintMargin), 10, 40);
			}
			try
			{
				// A saved bill holds its net amount as text; the HSN total reads NetAmount.
				if (CommonFunction.IsDecimal(objlst.netAmt))
				{
					objlst.NetAmount = Convert.ToDecimal(objlst.netAmt);
				}
				Filladdress(invoiceNo);
				FilladdressCustomer();
				// FillProduct sets the discount totals that ShowProdcutTaxes reads, and the HSN
				// summary needs the products and taxes that both build.
				FillProduct();
				ShowProdcutTaxes();
				FillGridTaxwithHSN();
				FillPaymentMode();
				// This line is reached only when every fill step succeeds, so after any failure
				// the item count stays unset.
				txtnoofitem.Text = "No of Items : " + objPrdLst.Count;
			}
			catch (Exception)
			{
			}
			// A bill saved with Autoprint 1 goes to the default printer once it is on screen.
			if (objlst.Autoprint == 1)
			{
				// The handler is attached outside the try, so an auto-print bill is printed even
				// when filling failed part way. Waiting for ContentRendered means grdprint has
				// been laid out before it is printed.
				ContentRendered += (sender, e) => PrintInvoice(grdprint, false);
			}
		}

		/// <summary>
		/// Fills the seller block from the outlet stored by SyncOutletDetails, then the bill type,
		/// number, dates and totals from the bill.
		/// </summary>
		private void Filladdress(string invoiceNo)
		{
			// Convert.ToInt16 on a null string gives 0, which shows the INVOICE NO heading. Text
			// that is not a number throws before any field is filled.
			short billType = Convert.ToInt16(objlst.billType);
			BuyerCompanyShipmentTBPLWinow outlet = new DbConnection(0).getMyPartyTB();
			// For types 11 and 18 the roles are swapped: the outlet is labelled "Bill to" here,
			// and FilladdressCustomer labels the customer "Seller".
			txtaddresstype.Text = (billType == 11 || billType == 18) ? "Bill to" : "Seller";
			txtoutlet.Text = outlet.outletName;
			txtcmpname.Text = outlet.outletName;
			txtaddress1.Text = outlet.shippingAddress;
			if (!string.IsNullOrEmpty(outlet.cityName))
			{
				// The location is prefixed only when it is present, so "Area" and "City" give
				// "Area, City", and an empty location gives just "City".
				txtaddress2.Text = (string.IsNullOrEmpty(outlet.location) ? "" : outlet.location + ", ") + outlet.cityName;
			}
			if (!string.IsNullOrEmpty(outlet.stateName))
			{
				// The pincode is added whenever a state is set, even if the pincode is empty. The
				// state code comes from fieldValueTxt.
				txtaddress3.Text = outlet.stateName + " -" + outlet.pincode + (string.IsNullOrEmpty(outlet.fieldValueTxt) ? "" : ", State Code - " + outlet.fieldValueTxt);
			}
			if (!string.IsNullOrEmpty(outlet.helpLineNo))
			{
				txtMobile.Text = "Mobile : " + outlet.helpLineNo;
				txtMobile.Visibility = Visibility.Visible;
			}
			if (!string.IsNullOrEmpty(outlet.billingEmailID))
			{
				txtemail.Text = "E - Mail : " + outlet.billingEmailID;
				txtemail.Visibility = Visibility.Visible;
			}
			// SyncOutletDetails saves the logo in My Pictures under the last segment of its URL.
			// Until that file exists the logo stays blank.
			Uri logoUri;
			if (Uri.TryCreate(outlet.OutletLogo, UriKind.Absolute, out logoUri))
			{
				// LocalPath drops any query string, so a logo URL ending in "/logos/a.png" is
				// looked up as "a.png" in the user's Pictures folder.
				string logoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), Path.GetFileName(logoUri.LocalPath));
				if (File.Exists(logoPath))
				{
					imglogo.Source = new BitmapImage(new Uri(logoPath, UriKind.Absolute));
					imglogo.Visibility = Visibility.Visible;
				}
			}
			// The border shows when either text exists, and each of the two lines inside it is
			// made visible only when its own text is set.
			if (!string.IsNullOrEmpty(objlst.billRemarks) || !string.IsNullOrEmpty(outlet.termsNConditions))
			{
				brdterandcondition.Visibility = Visibility.Visible;
				if (!string.IsNullOrEmpty(objlst.billRemarks))
				{
					txtremarks.Text = objlst.billRemarks;
					txtremarks.Visibility = Visibility.Visible;
				}
				if (!string.IsNullOrEmpty(outlet.termsNConditions))
				{
					txttermandcondition.Text = outlet.termsNConditions;
					txttermandcondition.Visibility = Visibility.Visible;
				}
			}
			// Bill type 31 is a draft and offers Generate Invoice.
			if (billType == 31)
			{
				brdgenrateinvoice.Visibility = Visibility.Visible;
			}
			txtsaletype.Text = CommonFunction.saleInvoiceType(billType);
			// Any type not matched below, including draft type 31, gets the PROFORMA INVOICE
			// heading.
			if (billType == 0 || billType == 3 || billType == 8)
			{
				txtinvoiceheading.Text = "INVOICE NO";
			}
			else if (billType == 9)
			{
				txtinvoiceheading.Text = "QUOTATION NO";
			}
			else if (billType == 10)
			{
				txtinvoiceheading.Text = "ORDER NO";
			}
			else if (billType == 11 || billType == 18)
			{
				txtinvoiceheading.Text = "DEBIT NOTE No.";
			}
			else
			{
				txtinvoiceheading.Text = "PROFORMA INVOICE";
			}
			txtinoiveno.Text = invoiceNo;
			// BillDate is stored as text ("dd-MMM-yyyy HH:mm:ss"). A local bill has no due date,
			// so the bill date is shown as the due date.
			DateTime billDate = Convert.ToDateTime(objlst.BillDate);
			txtduedate.Text = string.Format("{0:dd-MMM-yyyy}", billDate);
			// Only an order (type 10) adds the time to the date line, for example "05-Mar-2021
			// 14:30".
			txtdate.Text = string.Format(billType != 10 ? "{0:dd-MMM-yyyy}" : "{0:dd-MMM-yyyy HH:mm}", billDate);
			txttime.Text = "Time : " + string.Format("{0:HH:mm}", billDate);
			txtposid.Text = "POS id: " + objlst.cBy;
			txtraisedby.Text = "Entered By : " + Settings.Default.Name;

			// These conversions all run before any total is written, so if one of them throws,
			// every total text stays empty and the later fill steps are skipped.
			decimal ttBilAmt = Convert.ToDecimal(objlst.ttBilAmt);
			decimal payAmt = Convert.ToDecimal(objlst.payAmt);
			decimal paidAmt = Convert.ToDecimal(objlst.paidAmt);
			decimal tdsAmt = Convert.ToDecimal(objlst.tdsAmt);
			decimal tdsPer = Convert.ToDecimal(objlst.tdsPer);
			// With the "#,#" format, 12345.6 shows as "12,346", and a total of zero shows as an
			// empty string.
			txtdueamt.Text = string.Format("{0:#,#}", ttBilAmt);
			txtpaybleAmt.Text = ttBilAmt.ToString("0.00");
			txtamtword.Text = CommonFunction.ConvertMyDecimalword(ttBilAmt).Trim() + " Rupees Only";
			// payAmt is used only when it is positive. With ttBilAmt 1180 and payAmt 0 this shows
			// "Amount Payable : 1180.00".
			txtamtpayble.Text = "Amount Payable : " + (payAmt > 0 ? payAmt : ttBilAmt).ToString("0.00");
			txtpaidAmt.Text = "Paid Amount: " + paidAmt.ToString("0.00");
			// The balance is the total less the amount paid, so 1180 - 1000 shows "Balance Due:
			// 180.00".
			txtblanceamt.Text = "Balance Due: " + (ttBilAmt - paidAmt).ToString("0.00");
			// A local bill always carries its one receipt, so as in InvoiceDetails only the
			// balance shows, except for returns, debit notes and credit notes.
			if (billType != 29 && billType != 11 && billType != 18 && billType != 24)
			{
				txtpaidAmt.Visibility = Visibility.Collapsed;
			}
			if (tdsAmt > 0)
			{
				// G29 drops trailing zeros, so tdsPer 2.00 and tdsAmt 23.60 give "TDS
				// Deductions(2%): 23.6". With no TDS the text is left as it was.
				txttdsAmt.Text = "TDS Deductions" + (tdsPer > 0 ? "(" + tdsPer.ToString("G29") + "%)" : "") + ": " + tdsAmt.ToString("G29");
			}
		}

		/// <summary>
		/// Fills the buyer block from the bill's customer and party fields and the ship-to block
		/// from its delivery address, then collapses every line left empty.
		/// </summary>
		private void FilladdressCustomer()
		{
			bool isReturn = objlst.billType == "11" || objlst.billType == "18";
			// A company name, when present, takes the place of the customer name in both the buyer
			// block and the ship-to block.
			string name = !string.IsNullOrEmpty(objlst.keyCmpName) ? objlst.keyCmpName : objlst.customerName;
			txtbuyertype.Text = isReturn ? "Seller" : "Bill to";
			txtbuyername.Text = name;
			txtbuyeraddress1.Text = objlst.keyCmpAdress;
			// This line is always assigned. When both location and city are empty it ends up as
			// "", and the loop below collapses it.
			txtbuyeraddress2.Text = (string.IsNullOrEmpty(objlst.keyCmpLocation) ? "" : objlst.keyCmpLocation + ", ") + objlst.keyCmpCity;
			if (!string.IsNullOrEmpty(objlst.keyCmpState))
			{
				txtbuyeraddress3.Text = objlst.keyCmpState + " - " + objlst.keyCmpPincode + (string.IsNullOrEmpty(objlst.gstNo) ? "" : ", State Code -" + objlst.gstNo);
			}
			// A mobile of exactly "Cash" is not shown.
			if (!string.IsNullOrEmpty(objlst.customerMobile) && objlst.customerMobile != "Cash")
			{
				txtbuyermobile.Text = "Mobile : " + (string.IsNullOrEmpty(objlst.countryCode) ? "" : objlst.countryCode + "-") + objlst.customerMobile;
			}
			if (!string.IsNullOrEmpty(objlst.customerEmail))
			{
				txtbuyeremail.Text = "E - Mail : " + objlst.customerEmail;
			}
			// The delivery address is saved only for a bill marked for delivery.
			if (!string.IsNullOrEmpty(objlst.DelAddress))
			{
				txtshiptotype.Text = isReturn ? "Seller" : "Ship to";
				txtshiptoName.Text = name;
				txtshipaddress1.Text = objlst.DelAddress;
				txtshipaddress2.Text = objlst.DelCity;
				txtshipaddress3.Text = objlst.DelState + " - " + objlst.DelPincode;
				// The ship-to block copies the buyer's mobile and e-mail lines, already formatted,
				// so it has to run after those are set.
				txtshipMobile.Text = txtbuyermobile.Text;
				txtshipEmail.Text = txtbuyeremail.Text;
			}
			// The name lines are not in this list, so they always stay visible. Without a delivery
			// address the ship-to lines are never set and collapse. When one is set, the third
			// ship-to line always holds at least " - " and never collapses.
			foreach (TextBlock line in new TextBlock[] { txtbuyeraddress1, txtbuyeraddress2, txtbuyeraddress3, txtbuyermobile, txtbuyeremail, txtshipaddress1, txtshipaddress2, txtshipaddress3, txtshipMobile, txtshipEmail })
			{
				if (string.IsNullOrEmpty(line.Text))
				{
					line.Visibility = Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// No code turns a draft into an invoice; the handler is empty, as in InvoiceDetails.
		/// </summary>
		private void Button_Click_genrateinvoice(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// The Print button lets the user pick the printer, unlike the auto-print path.
		/// </summary>
		private void PrintSimpleTextButton_Click(object sender, RoutedEventArgs e)
		{
			PrintInvoice(grdprint, true);
		}

		/// <summary>
		/// Prints an invoice area (grdprint here and in InvoiceDetails). With askPrinter the
		/// printer dialog picks the printer and cancelling it prints nothing; otherwise the
		/// default printer is used.
		/// </summary>
		internal static void PrintInvoice(Visual area, bool askPrinter)
		{
			try
			{
				PrintDialog printDialog = new PrintDialog();
				// When askPrinter is false the dialog is never shown, because of short-circuit
				// evaluation. ShowDialog returns a nullable bool, and only true (not cancel or
				// close) prints.
				if (!askPrinter || printDialog.ShowDialog() == true)
				{
					printDialog.PrintVisual(area, "Invoice");
				}
			}
			catch (Exception ex)
			{
				// Errors are shown to the user instead of being thrown, which also covers the
				// auto-print call made from the ContentRendered handler.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Parses prodtJsn into objPrdLst, totals the discounts onto objlst, builds one grid row
		/// per product with the quantity and amount subtotals, and then fills the payment JSON
		/// grid.
		/// </summary>
		private void FillProduct()
		{
			objPrdLst = new List<billingProductNTB>();
			System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
			// JavaScriptSerializer turns JSON objects into dictionaries, and the products sit in
			// the array under the "json" key. Each key read below must exist in its row, or the
			// indexer throws and the whole product fill stops.
			dynamic productJson = serializer.Deserialize<object>(objlst.prodtJsn);
			foreach (dynamic productObj in (IEnumerable)productJson["json"])
			{
				// A row is kept only when productID, rat, amt and qty are all numeric. Any other
				// row is skipped without notice.
				if (!CommonFunction.IsDecimal(productObj["productID"]))
				{
					continue;
				}
				if (CommonFunction.IsDecimal(productObj["rat"]))
				{
					if (!(CommonFunction.IsDecimal(productObj["amt"])))
					{
						continue;
					}
				}
				else
				{
					continue;
				}
				if (!CommonFunction.IsDecimal(productObj["qty"]))
				{
					continue;
				}
				billingProductNTB objproduct = new billingProductNTB();
				objproduct.name = productObj["productName"];
				objproduct.productID = Convert.ToInt32(productObj["productID"]);
				objproduct.HsnSac = productObj["hsnSac"];
				objproduct.narration = productObj["narration"];
				objproduct.StampName = productObj["StampName"];
				objproduct.netRate = Convert.ToDecimal(productObj["rat"]);
				objproduct.qty = Convert.ToDecimal(productObj["qty"]);
				// NetAmt is converted without a numeric check, unlike rat and amt. It is a
				// separate field from amt, which becomes grossAmt below.
				objproduct.netAmt = Convert.ToDecimal(productObj["NetAmt"]);
				if (CommonFunction.IsDecimal(productObj["GrWt"]))
				{
					objproduct.GrWt = Convert.ToDecimal(productObj["GrWt"]);
				}
				if (CommonFunction.IsDecimal(productObj["NetWt"]))
				{
					objproduct.NetWt = Convert.ToDecimal(productObj["NetWt"]);
				}
				// GrWt and NetWt stay at their starting value when not numeric. G29 drops trailing
				// zeros, so 2.500 shows as "2.5".
				objproduct.NetWtstr = objproduct.NetWt.ToString("G29");
				objproduct.GrWtstr = objproduct.GrWt.ToString("G29");
				if (CommonFunction.IsDecimal(productObj["PC"]))
				{
					objproduct.Pc = Convert.ToDecimal(productObj["PC"]).ToString("G29");
				}
				objproduct.DiamonWt = Convert.ToDecimal(productObj["DiamonWt"]);
				objproduct.DiamonValue = Convert.ToDecimal(productObj["DiamonValue"]);
				objproduct.DiamonWtstr = objproduct.DiamonWt.ToString("G29");
				objproduct.DiamonValuestr = objproduct.DiamonValue.ToString("G29");
				objproduct.StonWt = Convert.ToDecimal(productObj["StonWt"]);
				objproduct.StoneValue = Convert.ToDecimal(productObj["StoneValue"]);
				objproduct.StonWtstr = objproduct.StonWt.ToString("G29");
				objproduct.StoneValuestr = objproduct.StoneValue.ToString("G29");
				objproduct.Labour = productObj["Labour"];
				objproduct.Fine = productObj["Fine"];
				// Fine is kept both as the text read from the row and as a number, and the number
				// is zero when the text is not numeric.
				if (CommonFunction.IsDecimal(objproduct.Fine))
				{
					objproduct.Finedec = Convert.ToDecimal(objproduct.Fine);
				}
				else
				{
					objproduct.Finedec = decimal.Zero;
				}
				objproduct.disAmt = Convert.ToDecimal(productObj["disAmt"]);
				objproduct.disPer = Convert.ToDecimal(productObj["disPer"]);
				objproduct.ttTaxPer = Convert.ToDecimal(productObj["ttTxPer"]);
				objproduct.ttTaxAmt = Convert.ToDecimal(productObj["ttTxAmt"]);
				objproduct.unit = productObj["unit"];
				// A non-empty stkRefSr takes priority over ProductCode.
				if (!string.IsNullOrEmpty(productObj["stkRefSr"]))
				{
					objproduct.ProductCode = productObj["stkRefSr"];
				}
				else
				{
					objproduct.ProductCode = productObj["ProductCode"];
				}
				objproduct.grossAmt = Convert.ToDecimal(productObj["amt"]);
				// Math.Round rounds half to even by default, so 1000.5 becomes 1000 and 1001.5
				// becomes 1002.
				objproduct.grossAmt = Math.Round(objproduct.grossAmt);
				if (objproduct.disPer > 0)
				{
					decimal per = objproduct.grossAmt;
					// The discount is taken on every unit, so with grossAmt 1000, qty 2 and
					// disPer 5 it is 100.
					objproduct.MRPdisAmt = (per * objproduct.qty * objproduct.disPer / 100);
				}
				objPrdLst.Add(objproduct);
			}
			objlst.TTPrdDisAmt = objPrdLst.Sum((billingProductNTB d) => d.disAmt);
			// MRPdisAmt is set only on rows with disPer above zero, so only those rows add to this
			// total.
			objlst.TTPrdDisAmtMRP = objPrdLst.Sum((billingProductNTB d) => d.MRPdisAmt);
			bool isothcharge = false;
			decimal subTotal = 0;
			decimal subTotalQty = 0;
			decimal totalAmt = 0;
			if (objPrdLst != null)
			{
				isothcharge = false;
				List<VieewInvoiceProductPL> lstPrd = new List<VieewInvoiceProductPL>();
				foreach (billingProductNTB objprds in objPrdLst)
				{
					VieewInvoiceProductPL objPrd = new VieewInvoiceProductPL();
					objPrd.ttQty = objprds.ttQty;
					objPrd.bounceQty = objprds.bounceQty;
					objPrd.othBounceQty = objprds.othBounceQty;
					objPrd.sr = objprds.sr;
					objPrd.narrationStatus = "Collapsed";
					objPrd.ImgUrl = objprds.ImgUrl;
					objPrd.DiamonWtstr = objprds.DiamonWtstr;
					objPrd.DiamonValuestr = objprds.DiamonValuestr;
					objPrd.StonWtstr = objprds.StonWtstr;
					objPrd.StoneValuestr = objprds.StoneValuestr;
					objPrd.GrWtstr = objprds.GrWtstr;
					objPrd.NetWtstr = objprds.NetWtstr;
					objPrd.StampName = objprds.StampName;
					objPrd.Pc = objprds.Pc;
					objPrd.Labour = objprds.Labour;
					objPrd.Fine = objprds.Fine;
					if (!string.IsNullOrEmpty(objPrd.ImgUrl))
					{
						objPrd.ShowImage = "Visible";
					}
					else
					{
						objPrd.ShowImage = "Collapsed";
					}
					// The item code comes from itemCode first, then from the digits that
					// getProdutCodeDigit takes from ProductCode, then from productID for rows that
					// are not other charges.
					if (!string.IsNullOrEmpty(objprds.itemCode))
					{
						objPrd.ItemCode = objprds.itemCode;
					}
					else if (!string.IsNullOrEmpty(objprds.ProductCode))
					{
						objPrd.ItemCode = CommonFunction.getProdutCodeDigit(objprds.ProductCode);
					}
					else if (objprds.productID > 0 && objprds.isOthChrgs == 0)
					{
						objPrd.ItemCode = objprds.productID.ToString();
					}
					if (objprds.isOthChrgs == 1)
					{
						if (!isothcharge)
						{
							isothcharge = true;
						}
						if (objprds.qty > decimal.Zero)
						{
							// An other-charge row with a quantity shows its rate and quantity in
							// the name, so "Charge" with netRate 18 and qty 2 becomes "Charge 18x
							// 2 %".
							objPrd.ProductName = objprds.name + " " + objprds.netRate.ToString("G29") + "x " + objprds.qty.ToString("G29") + " %";
						}
						else
						{
							objPrd.ProductName = objprds.name;
						}
					}
					else
					{
						objPrd.ProductName = objprds.name;
					}
					// A combo row gets " (Combo)" added to its name and a blank HSN, tax, rate and
					// amount.
					if (objprds.isComboPrd)
					{
						objPrd.ProductName += " (Combo)";
					}
					if (!string.IsNullOrEmpty(objprds.narration))
					{
						objPrd.narration = objprds.narration;
						objPrd.narrationStatus = "Visible";
					}
					if (objprds.isOthChrgs == 1 && !isothcharge)
					{
						isothcharge = true;
					}
					if (objprds.isComboPrd)
					{
						objPrd.HSNSAC = "";
					}
					else
					{
						objPrd.HSNSAC = objprds.HsnSac;
					}
					if (objprds.isOthChrgs == 1 && !isothcharge)
					{
						isothcharge = true;
					}
					if (objprds.isComboPrd)
					{
						objPrd.Tax = "";
					}
					else if (objprds.ttTaxPer > decimal.Zero)
					{
						objPrd.Tax = objprds.ttTaxPer.ToString("G29") + "%";
					}
					// For bill type 21 the second assignment overwrites the quantity text, so a
					// row that is not an other charge shows expQty. subTotal adds NetWt for every
					// bill type.
					if (objlst.billType == "21")
					{
						subTotal += objprds.NetWt;
						if (objprds.isOthChrgs == 1 && !isothcharge)
						{
							isothcharge = true;
						}
						else if (objprds.isOthChrgs == 0)
						{
							objPrd.Quantity = objprds.NetWt.ToString("G29") + " " + objprds.unit;
						}
						subTotalQty += objprds.expQty;
						if (objprds.isOthChrgs == 1 && !isothcharge)
						{
							isothcharge = true;
						}
						else if (objprds.isOthChrgs == 0)
						{
							objPrd.Quantity = objprds.expQty.ToString("G29") + " " + objprds.unit;
						}
					}
					else
					{
						subTotal += objprds.NetWt;
						if (objprds.isOthChrgs == 1 && !isothcharge)
						{
							isothcharge = true;
						}
						else if (objprds.isOthChrgs == 0)
						{
							objPrd.Quantity = objprds.NetWt.ToString("G29") + " " + objprds.unit;
						}
					}
					// By this point isothcharge is already true for every other-charge row, so
					// those rows get no rate here.
					if (objprds.isOthChrgs == 1)
					{
						if (!isothcharge)
						{
							isothcharge = true;
						}
					}
					else if (objprds.isComboPrd)
					{
						objPrd.Rate = "";
					}
					else if (Settings.Default.isShowMRPOn)
					{
						objPrd.Rate = objprds.grossAmt.ToString("0.00");
					}
					else
					{
						objPrd.Rate = objprds.netRate.ToString("0.00");
					}
					// The first test here is false for other-charge rows, because isothcharge is
					// already true for them. They therefore fall through to the amount branches,
					// and their amounts add to totalAmt.
					if (objprds.isOthChrgs == 1 && !isothcharge)
					{
						isothcharge = true;
					}
					else if (objprds.isComboPrd)
					{
						objPrd.Amount = "";
					}
					else if (Settings.Default.isShowMRPOn)
					{
						// Quantity 2 at 1000 with a 100 discount gives 1900.
						decimal amt = objprds.grossAmt * objprds.qty - objprds.MRPdisAmt;
						totalAmt += amt;
						objPrd.Amount = amt.ToString("0.00");
					}
					else
					{
						totalAmt += objprds.netAmt;
						objPrd.Amount = objprds.netAmt.ToString("0.00");
					}
					// G29 drops trailing zeros, so a discount of 5.00 shows as "5%".
					objPrd.DisPer = objprds.disPer.ToString("G29") + "%";
					lstPrd.Add(objPrd);
				}
				lstproduct.ItemsSource = lstPrd;
				// The quantity subtotal is the sum of net weights, so rows with NetWt 1.250 and
				// 2.5 show "3.75".
				txtsubtotalQty.Text = subTotal.ToString("G29");
				txtsubtotal.Text = totalAmt.ToString("0.00");
			}
			// The payment JSON grid is filled from inside FillProduct, so it is skipped when the
			// product parse throws.
			FillGridPaymentJsn();
		}
	}
}
