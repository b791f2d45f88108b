/*
 * A company's soil block with name, identification number, area and float N, S, P and K values;
 * its parts are PartSoilBlock rows.
 */
namespace Data.Models
{
    public class SoilBlock : BaseModel
    {
        public long CompanyId { get; set; }
        public string Name { get; set; }
        public string IdentificationNumber { get; set; }
        public float Area { get; set; }
        public float N { get; set; }
        public float S { get; set; }
        public float P { get; set; }
        public float K { get; set; }
    }
}
