/*
 * Quantity of a crop harvested under a crop rotation plan, with company and harvest time.
 */
using System;

namespace Data.Models
{
    public class CropItem : BaseModel
    {
        public long CompanyId { get; set; }
        public long CropId { get; set; }
        public long CropRotationPlanId { get; set; }
        public float Quantity { get; set; }
        public DateTimeOffset DateHarvested { get; set; }
    }
}
