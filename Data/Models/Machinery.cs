/*
 * Company machine: name, description, license plate, and float average consumption and hours.
 */
namespace Data.Models
{
    public class Machinery : BaseModel
    {
        public long CompanyId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string LicensePlate { get; set; }
        public float AvarangeConsumption { get; set; }
        public float Hours { get; set; }
    }
}
