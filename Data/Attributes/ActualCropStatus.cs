/*
 * Pairs a crop name with a total area held as a double.
 */
namespace Data.Attributes
{
    public class ActualCropStatus
    {
        public string Name { get; set; }
        public double TotalArea { get; set; }
    }
}
