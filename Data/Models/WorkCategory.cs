/*
 * Kind of work of a company, with price and average consumption as floats.
 */
namespace Data.Models
{
    public class WorkCategory : BaseModel
    {
        public long CompanyId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public float Price { get; set; }
        public float AverageConsumption { get; set; }
    }
}
