/*
 * Base for stored models: a long Id and a creation timestamp with offset.
 */
using System;

namespace Data.Models
{
    public class BaseModel
    {
        public long Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
    }
}
