/*
 * Fuel alarm row: fuel id and name, consumption, measure id and name, and stock state.
 */
namespace Data.Attributes
{
    public class StockAlarmFuel
    {
        public long FuelId { get; set; }
        public string Name { get; set; }
        public double Consuption { get; set; }
        public int MeasureId { get; set; }
        public string MeasureName { get; set; }
        public double StockState { get; set; }
    }
}
