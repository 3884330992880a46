/*
 * Builds the tax summary rows for an offline invoice view. The tax JSON in objlst.allTaxJsn is
 * parsed into the objTax field as billingTaxesNTB entries. If there is a nonzero tax, an item
 * discount or a round-off, those are turned into labelled, signed display rows. With the MRP
 * display setting on, rows are split between lstprdtaxmrp and lstprdtax; otherwise one list feeds
 * lstprdtax. Each border is shown only when its list has rows.
 */
using GarnoNia.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using WindowPosPL;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for InvoiceViewOffline.xaml
    /// </summary>
    public partial class InvoiceViewOffline : Window
    {
        /// <summary>
        /// Needs objlst to be filled before the call, since every total and the tax JSON are read
        /// from it.
        /// </summary>
        private void ShowProdcutTaxes()
        {
            var jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The JSON must be an object whose "json" key holds a collection, and each entry is
            // read by the keys taxName, taxPer, taxAmt and taxType.
            dynamic d = jsonSerializer.Deserialize<object>(objlst.allTaxJsn);

            objTax = new List<billingTaxesNTB>();
            foreach (var item in d["json"])
            {
                // Entries with an empty name, or with a percent or amount that
                // CommonFunction.IsDecimal rejects, are left out of objTax.
                if (!string.IsNullOrEmpty(item["taxName"]) && CommonFunction.IsDecimal(item["taxPer"]) && CommonFunction.IsDecimal(item["taxAmt"]))
                {
                    objTax.Add(new billingTaxesNTB()
                    {
                        taxName = item["taxName"],
                        taxPercent = Convert.ToDecimal(item["taxPer"]),
                        taxAmt = Convert.ToDecimal(item["taxAmt"]),
                        taxType = Convert.ToInt16(item["taxType"])
                    });
                }
            }

            // Becomes true only for a nonzero amount of type 1, 2 or 3, so zero amounts and other
            // type codes alone do not open the tax section.
            bool ShowItemTaxTotalOption = false;
            if (objTax != null)
            {
                foreach (billingTaxesNTB obj in objTax)
                {
                    if (obj.taxAmt != 0)
                    {
                        if (obj.taxType == 1)
                        {
                            ShowItemTaxTotalOption = true;
                        }
                        else if (obj.taxType == 2)
                        {
                            ShowItemTaxTotalOption = true;
                        }
                        else if (obj.taxType == 3)
                        {
                            ShowItemTaxTotalOption = true;
                        }
                    }
                }
            }

            // A non-numeric round-off is reset to "0" so the string test below treats it as
            // absent; a value such as "0.00" still differs from "0" and yields a 0.00 row.
            if (!CommonFunction.IsDecimal(objlst.raoundOffAmt))
            {
                objlst.raoundOffAmt = "0";
            }
            if (ShowItemTaxTotalOption || objlst.TTPrdDisAmt > 0 || objlst.raoundOffAmt != "0")
            {
                if (objTax != null)
                {
                    bool Any = false;
                    List<ViewInvoiceTax> lstTax = new List<ViewInvoiceTax>();
                    List<ViewInvoiceTax> lstTaxMRP = new List<ViewInvoiceTax>();
                    List<ViewInvoiceTax> lstQtyTax = new List<ViewInvoiceTax>();
                    ViewInvoiceTax t = new ViewInvoiceTax();
                    // The discount row carries a leading minus, for example a TTPrdDisAmt of 12.5
                    // gives "-12.50"; in MRP mode the MRP discount total is shown instead.
                    if (objlst.TTPrdDisAmt > 0)
                    {
                        t.TaxName = "Discount On Items";
                        if (Settings.Default.isShowMRPOn)
                        {
                            t.TaxAmt = "-" + objlst.TTPrdDisAmtMRP.ToString("0.00");
                        }
                        else
                        {
                            t.TaxAmt = "-" + objlst.TTPrdDisAmt.ToString("0.00");
                        }
                    }
                    if (!string.IsNullOrEmpty(t.TaxName))
                    {
                        lstTax.Add(t);
                    }
                    // In MRP mode lstTax is never bound, so the discount row shows up only through
                    // lstTaxMRP.
                    if (Settings.Default.isShowMRPOn && !string.IsNullOrEmpty(t.TaxName))
                    {
                        lstTaxMRP.Add(t);
                    }

                    // Type 1 keeps its name, type 2 gets "Add: " and type 3 gets "Less: ". Types 2
                    // and 3 with a positive percent also get it appended with trailing zeros
                    // dropped by G29. For example, type 3 "Cash" at 5.00% and 10 gives "Less:
                    // Cash(5%)" and "-10.00".
                    foreach (billingTaxesNTB obj in objTax)
                    {
                        t = new ViewInvoiceTax();
                        if (obj.taxAmt != 0)
                        {
                            if (obj.taxType == 1)
                            {
                                t.TaxName = obj.taxName;
                            }
                            else if (obj.taxType == 2)
                            {
                                if (!Any)
                                {
                                    Any = true;
                                }
                                t.TaxName = "Add: " + obj.taxName;
                            }
                            else if (obj.taxType == 3)
                            {
                                t.TaxName = "Less: " + obj.taxName;
                            }

                            if (obj.taxPercent > 0)
                            {
                                if (obj.taxType == 3 || obj.taxType == 2)
                                {
                                    t.TaxName += "(" + obj.taxPercent.ToString("G29") + "%)";
                                }
                            }

                            if (obj.taxType == 3)
                            {
                                t.TaxAmt = "-" + obj.taxAmt.ToString("0.00");
                            }
                            else
                            {
                                t.TaxAmt = obj.taxAmt.ToString("0.00");
                            }

                            // A type code other than 1, 2 or 3 leaves the name empty, so its row
                            // is dropped.
                            if (!string.IsNullOrEmpty(t.TaxName))
                            {
                                // In MRP mode type 1 rows join the discount in the MRP list, while
                                // type 2 and 3 rows go to the quantity list.
                                if (Settings.Default.isShowMRPOn)
                                {
                                    if (obj.taxType == 1)
                                    {
                                        lstTaxMRP.Add(t);
                                    }
                                    else
                                    {
                                        lstQtyTax.Add(t);
                                    }
                                }
                                else
                                {
                                    lstTax.Add(t);
                                }
                            }
                        }
                    }

                    t = new ViewInvoiceTax();
                    // A round-off such as "-0.4" becomes a "Round Off" row of "-0.40", placed last
                    // in whichever list feeds lstprdtax.
                    if (objlst.raoundOffAmt != "0" && CommonFunction.IsDecimal(objlst.raoundOffAmt))
                    {
                        t.TaxName = "Round Off";
                        t.TaxAmt = Convert.ToDecimal(objlst.raoundOffAmt).ToString("0.00");
                    }
                    if (!string.IsNullOrEmpty(t.TaxName))
                    {
                        lstTax.Add(t);
                    }
                    if (Settings.Default.isShowMRPOn && !string.IsNullOrEmpty(t.TaxName))
                    {
                        lstQtyTax.Add(t);
                    }

                    // The lists are bound even when empty, but the borders stay as they were
                    // unless a list has rows.
                    if (Settings.Default.isShowMRPOn)
                    {
                        lstprdtax.ItemsSource = lstQtyTax;
                        if (lstQtyTax.Count > 0)
                        {
                            brdtax.Visibility = Visibility.Visible;
                        }
                        lstprdtaxmrp.ItemsSource = lstTaxMRP;
                        if (lstTaxMRP.Count > 0)
                        {
                            brdtaxmrp.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        lstprdtax.ItemsSource = lstTax;
                        if (lstTax.Count > 0)
                        {
                            brdtax.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
        }
    }
}
