/*
 * Builds the invoice's HSN tax summary from stored invoice data. Product tax rows are parsed from
 * a JSON string into objPrdTxs, and products in objPrdLst are grouped by HSN/SAC code. Up to three
 * tax columns are laid out from objTax, and the rows are bound to lsthsn. Column headings, per-row
 * rate and amount slots, and footer totals are each filled in the same first-empty-slot order, so
 * their columns line up. The method expects the three heading and total text boxes to be empty
 * when it starts, because a slot is only filled while it is still empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarnoNia.Properties;
using Microsoft.CSharp.RuntimeBinder;
using WindowPosPL;

namespace GarnoNia.Pages
{
	public partial class InvoiceViewOffline : Window
	{
		private void FillGridTaxwithHSN()
		{
			JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
			// objPrdTxs is replaced on each call, and the grouping further down reads this freshly
			// parsed list.
			objPrdTxs = new List<billingProductTaxsNTB>();
			// The JSON must be an object whose "json" key holds an array of row objects, and each
			// row is read through dynamic indexers.
			foreach (dynamic stockResponse in ((IEnumerable)javaScriptSerializer.Deserialize<dynamic>(objlst.prodtTaxJsn)["json"]))
			{
				// A row is kept only when CommonFunction.IsDecimal accepts all four of productID,
				// netRate, taxAmt and qty. taxPer and disPer are converted without that check.
				if (CommonFunction.IsDecimal(stockResponse["productID"]) && CommonFunction.IsDecimal(stockResponse["netRate"]) && CommonFunction.IsDecimal(stockResponse["taxAmt"]) && CommonFunction.IsDecimal(stockResponse["qty"]))
				{
					billingProductTaxsNTB item = new billingProductTaxsNTB
					{
						productNm = (string)stockResponse["productName"],
						productID = Convert.ToInt32(stockResponse["productID"]),
						HsnSac = (string)stockResponse["hsnSac"],
						taxName = (string)stockResponse["taxName"],
						taxPer = Convert.ToDecimal(stockResponse["taxPer"]),
						taxAmt = Convert.ToDecimal(stockResponse["taxAmt"]),
						qty = Convert.ToDecimal(stockResponse["qty"]),
						netRate = Convert.ToDecimal(stockResponse["netRate"]),
						disPer = Convert.ToDecimal(stockResponse["disPer"])
					};
					objPrdTxs.Add(item);
				}
			}
			List<ViewInvoiceHSNTaxDetails> list = new List<ViewInvoiceHSNTaxDetails>();
			// The summary is built only when objTax has entries and the taxAmt values of its
			// taxType 1 entries add up to more than zero. Otherwise list stays empty and the check
			// at the end hides the section.
			if (((objTax != null) ? objTax.Count : 0) > 0 && objTax.Where((billingTaxesNTB j) => j.taxType == 1).Sum((billingTaxesNTB j) => j.taxAmt) > 0m)
			{
				// text is copied into every row's discountVisible so that row cells follow the
				// discount column's state.
				string text = "Collapsed";
				// num counts columns for the width split. It starts at 1, gains 2 when there is a
				// product discount or 1 when there is not, and gains 1 for each tax heading
				// filled.
				int num = 1;
				// Combo products are left out. Each group keeps its HSN code and sums disAmt,
				// MRPdisAmt and netAmt, and netRate carries that same netAmt sum for the match
				// further down.
				var objHSN = from j in objPrdLst
				where j.isComboPrd == false
				group j by new
				{
					j.HsnSac
				} into j
				select new
				{
					HsnSac = j.Key.HsnSac,
					disAmt = j.Sum((billingProductNTB s) => s.disAmt),
					MRPdisAmt = j.Sum((billingProductNTB s) => s.MRPdisAmt),
					netAmt = j.Sum((billingProductNTB s) => s.netAmt),
					netRate = j.Sum((billingProductNTB s) => s.netAmt)
				};
				if (objlst.TTPrdDisAmt > 0m)
				{
					num += 2;
					text = "Visible";
				}
				else
				{
					num++;
					brddiscount.Visibility = Visibility.Collapsed;
				}
				if (objTax != null)
				{
					int num2 = 0;
					foreach (billingTaxesNTB tax in objTax)
					{
						// Each taxType 1 tax with a nonzero amount takes the first empty heading
						// of three, and a fourth such tax gets no column.
						if (tax.taxAmt != 0m && tax.taxType == 1)
						{
							num2++;
							if (num2 > 1)
							{
								if (string.IsNullOrEmpty(txttax1heading.Text))
								{
									txttax1heading.Text = tax.taxName;
									num++;
									brdtax1.Visibility = Visibility.Visible;
								}
								else if (string.IsNullOrEmpty(txttax2heading.Text))
								{
									txttax2heading.Text = tax.taxName;
									num++;
									brdtax2.Visibility = Visibility.Visible;
								}
								else if (string.IsNullOrEmpty(txttax3heading.Text))
								{
									txttax3heading.Text = tax.taxName;
									num++;
									brdtax3.Visibility = Visibility.Visible;
								}
							}
							else if (string.IsNullOrEmpty(txttax1heading.Text))
							{
								txttax1heading.Text = tax.taxName;
								num++;
								brdtax1.Visibility = Visibility.Visible;
							}
							else if (string.IsNullOrEmpty(txttax2heading.Text))
							{
								txttax2heading.Text = tax.taxName;
								num++;
								brdtax2.Visibility = Visibility.Visible;
							}
							else if (string.IsNullOrEmpty(txttax3heading.Text))
							{
								txttax3heading.Text = tax.taxName;
								num++;
								brdtax3.Visibility = Visibility.Visible;
							}
						}
					}
				}
				// Integer division of 700 by the column count. For example, a discount plus two
				// taxes gives 1+2+2=5 columns of 140 each, and no discount with one tax gives 3
				// columns of 233.
				int num3 = 700 / num;
				brdhsn.Width = num3;
				brddiscount.Width = num3;
				brdtaxval.Width = num3;
				brdtax1.Width = num3;
				grdtax1.Width = num3;
				brdtax2.Width = num3;
				grdtax2.Width = num3;
				brdtax3.Width = num3;
				grdtax3.Width = num3;
				brdtotal.Width = num3;
				brddiscounttotal.Width = num3;
				brdtaxtotal.Width = num3;
				brdtaxval1.Width = num3;
				brdtaxval2.Width = num3;
				brdtaxval3.Width = num3;
				grdtaxtotal1.Width = num3;
				grdtaxtotal2.Width = num3;
				grdtaxtotal3.Width = num3;
				if (objPrdLst != null)
				{
					foreach (var hsn in objHSN)
					{
						// An HSN group whose net total is zero produces no row.
						if (hsn.netAmt != 0m)
						{
							ViewInvoiceHSNTaxDetails viewInvoiceHSNTaxDetails = new ViewInvoiceHSNTaxDetails();
							viewInvoiceHSNTaxDetails.discountVisible = text;
							viewInvoiceHSNTaxDetails.Tax1Visible = "Collapsed";
							viewInvoiceHSNTaxDetails.Tax2Visible = "Collapsed";
							viewInvoiceHSNTaxDetails.Tax3Visible = "Collapsed";
							viewInvoiceHSNTaxDetails.ColmnWidth = num3;
							viewInvoiceHSNTaxDetails.HSNSEC = hsn.HsnSac;
							// With a product discount, the row shows MRPdisAmt or disAmt depending
							// on isShowMRPOn. Its taxable value is then netAmt minus disAmt,
							// unless netAmt is 1 or less, in which case netAmt is shown unchanged.
							if (objlst.TTPrdDisAmt > 0m)
							{
								viewInvoiceHSNTaxDetails.Disscount = (Settings.Default.isShowMRPOn ? hsn.MRPdisAmt : hsn.disAmt).ToString("0.00");
								if (hsn.netAmt > 1m)
								{
									viewInvoiceHSNTaxDetails.Taxvalue = (hsn.netAmt - hsn.disAmt).ToString("0.00");
								}
								else
								{
									viewInvoiceHSNTaxDetails.Taxvalue = hsn.netAmt.ToString("0.00");
								}
							}
							else if (hsn.netAmt > 1m)
							{
								viewInvoiceHSNTaxDetails.Taxvalue = hsn.netAmt.ToString("0.00");
							}
							else
							{
								viewInvoiceHSNTaxDetails.Taxvalue = hsn.netAmt.ToString("0.00");
							}
							// tax1ID gathers the tax names already placed in this row, joined by
							// commas. Contains is a substring test, so a name that appears inside
							// an earlier name is also skipped.
							string tax1ID = string.Empty;
							// All product tax rows are regrouped by HSN code and tax name. netRate
							// and taxAmt are summed, and the first row's taxPer is taken as the
							// group's rate.
							var objTax2 = from j in objPrdTxs
							group j by new
							{
								j.HsnSac,
								j.taxName
							} into j
							select new
							{
								HsnSac = j.Key.HsnSac,
								taxName = j.Key.taxName,
								netRate = j.Sum((billingProductTaxsNTB s) => s.netRate),
								taxAmt = j.Sum((billingProductTaxsNTB s) => s.taxAmt),
								taxPer = j.First().taxPer
							};
							int num4 = 0;
							foreach (var d in objTax2)
							{
								// A tax group belongs to this row when its HSN code matches and
								// its summed netRate equals the row's net total or is zero.
								if (hsn.HsnSac == d.HsnSac && (hsn.netRate == d.netRate || d.netRate == 0m) && !tax1ID.Contains(d.taxName))
								{
									num4++;
									tax1ID = tax1ID + "," + d.taxName;
									if (num4 > 1)
									{
										if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax1Rate))
										{
											// G29 drops trailing zeros, so a rate of 2.50 shows as
											// "2.5 %" and 9.00 shows as "9 %".
											viewInvoiceHSNTaxDetails.Tax1Rate = $"{d.taxPer:G29}" + " %";
											viewInvoiceHSNTaxDetails.Tax1Visible = "Visible";
										}
										else if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax2Rate))
										{
											viewInvoiceHSNTaxDetails.Tax2Rate = $"{d.taxPer:G29}" + " %";
											viewInvoiceHSNTaxDetails.Tax2Visible = "Visible";
										}
										else if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax3Rate))
										{
											viewInvoiceHSNTaxDetails.Tax3Rate = $"{d.taxPer:G29}" + " %";
											viewInvoiceHSNTaxDetails.Tax3Visible = "Visible";
										}
									}
									else if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax1Rate))
									{
										viewInvoiceHSNTaxDetails.Tax1Rate = $"{d.taxPer:G29}" + " %";
										viewInvoiceHSNTaxDetails.Tax1Visible = "Visible";
									}
									else if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax2Rate))
									{
										viewInvoiceHSNTaxDetails.Tax2Rate = $"{d.taxPer:G29}" + " %";
										viewInvoiceHSNTaxDetails.Tax2Visible = "Visible";
									}
									else if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax3Rate))
									{
										viewInvoiceHSNTaxDetails.Tax3Rate = $"{d.taxPer:G29}" + " %";
										viewInvoiceHSNTaxDetails.Tax3Visible = "Visible";
									}
									// Amounts fill their own three slots in the same order as the
									// rates, so each amount sits beside its rate.
									if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax1Amount))
									{
										viewInvoiceHSNTaxDetails.Tax1Amount = d.taxAmt.ToString("0.00");
									}
									else if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax2Amount))
									{
										viewInvoiceHSNTaxDetails.Tax2Amount = d.taxAmt.ToString("0.00");
									}
									else if (string.IsNullOrEmpty(viewInvoiceHSNTaxDetails.Tax3Amount))
									{
										viewInvoiceHSNTaxDetails.Tax3Amount = d.taxAmt.ToString("0.00");
									}
								}
							}
							list.Add(viewInvoiceHSNTaxDetails);
						}
					}
					lsthsn.ItemsSource = list;
					if (objlst.TTPrdDisAmt > 0m)
					{
						// The footer discount follows the same MRP setting as the rows. A zero
						// NetAmount leaves the taxable total empty.
						txtdiscount.Text = (Settings.Default.isShowMRPOn ? objlst.TTPrdDisAmtMRP : objlst.TTPrdDisAmt).ToString("0.00");
						brddiscounttotal.Visibility = Visibility.Visible;
						if (objlst.NetAmount != 0m)
						{
							txttaxtotal.Text = objlst.NetAmount.ToString("0.00");
						}
					}
					else if (objlst.NetAmount != 0m)
					{
						txttaxtotal.Text = objlst.NetAmount.ToString("0.00");
					}
					// The footer totals use the same filter and order as the heading loop, so each
					// total lands under its heading.
					foreach (billingTaxesNTB tax2 in objTax)
					{
						if (tax2.taxType == 1 && tax2.taxAmt != 0m)
						{
							if (string.IsNullOrEmpty(txttax1total.Text))
							{
								txttax1total.Text = tax2.taxAmt.ToString("0.00");
								brdtaxval1.Visibility = Visibility.Visible;
							}
							else if (string.IsNullOrEmpty(txttax2total.Text))
							{
								txttax2total.Text = tax2.taxAmt.ToString("0.00");
								brdtaxval2.Visibility = Visibility.Visible;
							}
							else if (string.IsNullOrEmpty(txttax3total.Text))
							{
								txttax3total.Text = tax2.taxAmt.ToString("0.00");
								brdtaxval3.Visibility = Visibility.Visible;
							}
						}
					}
				}
			}
			// An empty list hides the HSN grid, the list and the tax totals. This covers both the
			// skipped summary and the case where every HSN group nets to zero.
			if (list.Count == 0)
			{
				grdhsn.Visibility = Visibility.Collapsed;
				lsthsn.Visibility = Visibility.Collapsed;
				grdtotaltax.Visibility = Visibility.Collapsed;
			}
		}
	}
}
