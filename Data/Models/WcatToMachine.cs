/*
 * Average consumption for a work id paired with a machine id.
 */
namespace Data.Models
{
    public class WcatToMachine : BaseModel
    {
        public long WorkId { get; set; }
        public long MachineId { get; set; }
        public float AverageConsumption { get; set; }
    }
}
