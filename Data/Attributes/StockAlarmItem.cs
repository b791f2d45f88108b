/*
 * Stock alarm row: stock id and name, needed quantity, measure id and name, and stock state.
 */
namespace Data.Attributes
{
    public class StockAlarmItem
    {
        public long StockId { get; set; }
        public string Name { get; set; }
        public double NeedQuantity { get; set; }
        public int MeasureId { get; set; }
        public string Measure { get; set; }
        public double StockState { get; set; }
    }
}
