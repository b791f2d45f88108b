/*
 * Puts a crop on a part soil block. LoadWorkPlan inner-joins cost plans to it by CrpId and filters
 * on this CompanyId. It also holds yields, costs and harvest state.
 */
using System;

namespace Data.Models
{
    public class CropRotationPlan : BaseModel
    {
        public long CompanyId { get; set; }
        public long PartSoilBlockId { get; set; }
        public long CropId { get; set; }
        public string Description { get; set; }
        public float AverageYield { get; set; }
        public float Costs { get; set; }
        public float RealCost { get; set; }
        public bool HarvestedStatus { get; set; }
        public float HarvestedQuantity { get; set; }
        public DateTimeOffset DateChange { get; set; }
    }
}
