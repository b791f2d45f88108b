/*
 * Row shape read by CostPlanRepository.LoadWorkPlan, whose SQL column names and aliases match
 * these properties, the Quantiy spelling included.
 */
namespace Data.Attributes
{
    public class WorkPlan
    {
        public long Id { get; set; }
        public System.DateTimeOffset DateApplication { get; set; }
        public string WorkName { get; set; }
        public string MachineryName { get; set; }
        public string CropName { get; set; }
        public string StockItemName { get; set; }
        public float Quantiy { get; set; }
        public float Area { get; set; }
    }
}
