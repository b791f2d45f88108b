/*
 * Planned step of a crop rotation plan, linked by CrpId. CostPlanRepository.LoadWorkPlan matches
 * Status against its type flag, filters and sorts on DateApplication, and looks up names by
 * WorkId, MachineryId and StockItemId, giving null for an id without a match.
 */
using System;

namespace Data.Models
{
    public class CostPlan : BaseModel
    {
        public long CrpId { get; set; }
        public long WorkId { get; set; }
        public long MachineryId { get; set; }
        public long StockItemId { get; set; }
        public long FuelId { get; set; }
        public float Dosage { get; set; }
        public float Quantiy { get; set; }
        public float N { get; set; }
        public float S { get; set; }
        public float P { get; set; }
        public float K { get; set; }
        public float AnticipatedCosts { get; set; }
        public float ActualCosts { get; set; }
        public bool Status { get; set; }
        public DateTimeOffset DateCreate { get; set; }
        public DateTimeOffset DateApplication { get; set; }
    }
}
