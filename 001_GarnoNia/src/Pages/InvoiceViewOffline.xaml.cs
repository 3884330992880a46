using GarnoNia.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WindowPosPL;

namespace GarnoNia.Pages
{
	public partial class InvoiceViewOffline : Window
	{
		private void FillProduct()
		{
			objPrdLst = new List<billingProductNTB>();
			System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
			dynamic productJson = serializer.Deserialize<object>(objlst.prodtJsn);
			// Each entry in the "json" array is one stored invoice row, read as a string-keyed
			// dictionary.
			foreach (dynamic productObj in (IEnumerable)productJson["json"])
			{
				// A row is skipped unless productID, rat, amt and qty all parse as decimals, so
				// subtotals cover only the rows kept.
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
				// Convert.ToInt32 rounds a fractional ID to the nearest integer, since the check
				// above only needs a decimal.
				objproduct.productID = Convert.ToInt32(productObj["productID"]);
				objproduct.HsnSac = productObj["hsnSac"];
				objproduct.narration = productObj["narration"];
				objproduct.StampName = productObj["StampName"];
				objproduct.netRate = Convert.ToDecimal(productObj["rat"]);
				objproduct.qty = Convert.ToDecimal(productObj["qty"]);
				// NetAmt, the diamond, stone, discount and tax fields are not checked first, so a
				// non-numeric value here throws and stops the whole list.
				objproduct.netAmt = Convert.ToDecimal(productObj["NetAmt"]);
				if (CommonFunction.IsDecimal(productObj["GrWt"]))
				{
					objproduct.GrWt = Convert.ToDecimal(productObj["GrWt"]);
				}
				if (CommonFunction.IsDecimal(productObj["NetWt"]))
				{
					objproduct.NetWt = Convert.ToDecimal(productObj["NetWt"]);
				}
				// G29 drops trailing zeros, so a stored 5.500 shows as "5.5"; a weight that was
				// missing or not numeric shows as "0".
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
				// Fine keeps its raw text for display, while Finedec falls back to zero when that
				// text is not a decimal.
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
				// A stock reference number, when present, takes the place of the product code.
				if (!string.IsNullOrEmpty(productObj["stkRefSr"]))
				{
					objproduct.ProductCode = productObj["stkRefSr"];
				}
				else
				{
					objproduct.ProductCode = productObj["ProductCode"];
				}
				objproduct.grossAmt = Convert.ToDecimal(productObj["amt"]);
				// Math.Round uses banker's rounding, so 1234.5 becomes 1234 and 1235.5 becomes
				// 1236; the MRP discount and MRP amount use this whole value.
				objproduct.grossAmt = Math.Round(objproduct.grossAmt);
				if (objproduct.disPer > 0)
				{
					decimal per = objproduct.grossAmt;
					// The discount is taken on a single unit, so with grossAmt 1000 and disPer 5
					// it is 50.
					objproduct.MRPdisAmt = (per * objproduct.disPer / 100);
				}
				objPrdLst.Add(objproduct);
			}
			// Both discount totals are written back to objlst, summed only over the kept rows.
			objlst.TTPrdDisAmt = objPrdLst.Sum((billingProductNTB d) => d.disAmt);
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
					// The item code comes from itemCode first, then the digits of ProductCode,
					// then productID, which is used only for rows that are not other charges.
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
							// With a quantity set, an other-charge row reads like "Freight 10x 2
							// %".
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
					// Combo rows show no HSN/SAC code, tax, rate or amount, and add nothing to the
					// amount subtotal.
					if (objprds.isComboPrd)
					{
						objPrd.Tax = "";
					}
					else if (objprds.ttTaxPer > decimal.Zero)
					{
						objPrd.Tax = objprds.ttTaxPer.ToString("G29") + "%";
					}
					if (objlst.billType == "21")
					{
						// Both bill-type branches add net weight, so the quantity subtotal is a
						// weight total, not a count.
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
						// Quantity 2 at 1000 with a 50 discount gives 1950.
						decimal amt = objprds.grossAmt * objprds.qty - objprds.MRPdisAmt;
						totalAmt += amt;
						objPrd.Amount = amt.ToString("0.00");
					}
					else
					{
						totalAmt += objprds.netAmt;
						objPrd.Amount = objprds.netAmt.ToString("0.00");
					}
					objPrd.DisPer = objprds.disPer.ToString("G29") + "%";
					lstPrd.Add(objPrd);
				}
				lstproduct.ItemsSource = lstPrd;
				// Shows the summed net weight, printed with G29 like the row weights.
				txtsubtotalQty.Text = subTotal.ToString("G29");
				txtsubtotal.Text = totalAmt.ToString("0.00");
			}
			// Payments load only after the item list and both subtotals are in place.
			FillGridPaymentJsn();
		}
	}
}
