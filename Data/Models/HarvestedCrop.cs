/*
 * Harvested quantity and cost of a company's crop, with the time of the change.
 */
using System;

namespace Data.Models
{
    public class HarvestedCrop : BaseModel
    {
        public long CompanyId { get; set; }
        public long CropId { get; set; }
        public float Quantity { get; set; }
        public float Cost { get; set; }
        public DateTimeOffset DateChange { get; set; }
    }
}
