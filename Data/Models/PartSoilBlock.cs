/*
 * Soil block part for a marketing year; SoilBlockRepository counts these per block.
 */
namespace Data.Models
{
    public class PartSoilBlock : BaseModel
    {
        public long SoilBlockId { get; set; }
        public long MarketingYear { get; set; }
        public string Description { get; set; }
        public float Area { get; set; }
    }
}
