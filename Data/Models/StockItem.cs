/*
 * Stock item of a company: category and measure by int id, price, quantity and dosage, float N, S,
 * P and K values, and a change timestamp.
 */
using System;

namespace Data.Models
{
    public class StockItem : BaseModel
    {
        public long CompanyId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int CategoryId { get; set; }
        public int MeasureId { get; set; }
        public float Price { get; set; }
        public float Quantity { get; set; }
        public float Dosage { get; set; }
        public float N { get; set; }
        public float S { get; set; }
        public float P { get; set; }
        public float K { get; set; }
        public DateTimeOffset DateChange { get; set; }
    }
}
