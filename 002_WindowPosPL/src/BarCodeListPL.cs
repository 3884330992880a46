/*
 * One barcode list row. Quantity and unit are strings, so arithmetic needs parsing first.
 */
namespace WindowPosPL
{
    public class BarCodeListPL
    {
        public string productName { get; set; }
        public string qtyunit { get; set; }
        public string qty { get; set; }
        public string batchStockNumber { get; set; }
    }
}
