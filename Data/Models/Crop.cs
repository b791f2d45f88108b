/*
 * Crop of a company, with name, description and float values N, S, P and K.
 */
namespace Data.Models
{
    public class Crop : BaseModel
    {
        public long CompanyId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public float N { get; set; }
        public float S { get; set; }
        public float P { get; set; }
        public float K { get; set; }
    }
}
