namespace WebAppDp.Tests
{
    // Data that several tests start from: a crop rotation plan on a new part of a new soil block.
    public class Farm
    {
        public long Block { get; set; }

        public long Part { get; set; }

        public long Crop { get; set; }

        public long Plan { get; set; }

        /// <summary>
        /// The order is fixed: each POST answers with the new id, and the next POST needs it. A
        /// part needs its block, and a plan needs both the part and the crop.
        /// </summary>
        public static async Task<Farm> Create(Api api, string cropName, long year, float area)
        {
            var farm = new Farm();
            // The same area goes to the block and the part. CropRotationPlans reads it back as
            // totalArea.
            farm.Block = (long)await api.Post("SoilBlock", new { name = "Blok " + cropName, area });
            farm.Part = (long)await api.Post("partsoilblock", new { soilBlockId = farm.Block, marketingYear = year, area, description = "Díl " + cropName });
            farm.Crop = (long)await api.Post("Crop", new { name = cropName });
            // ExportCropRotation looks for these values, 6.5 and 12000, in the exported sheet.
            farm.Plan = (long)await api.Post("crp", new { partSoilBlockId = farm.Part, cropId = farm.Crop, averageYield = 6.5, costs = 12000 });
            return farm;
        }
    }
}
