/*
 * Copies the six fields of a part soil block between the stored model and its view model, in both
 * directions, and maps whole sequences. Each call builds new objects, and a null argument throws.
 */
using System.Collections.Generic;
using System.Linq;
using Data.Models;
using WebAppDp.ViewModels;

namespace WebAppDp.Helpers
{
    public static class PartSoilBlockHelper
    {
        public static PartSoilBlock ModelToData(PartSoilBlockViewModel model)
        {
            return new PartSoilBlock()
            {
                Id = model.Id,
                CreatedAt = model.CreatedAt,
                SoilBlockId = model.SoilBlockId,
                MarketingYear = model.MarketingYear,
                Description = model.Description,
                Area = model.Area
            };
        }

        public static PartSoilBlockViewModel DataToModel(PartSoilBlock data)
        {
            return new PartSoilBlockViewModel()
            {
                Id = data.Id,
                CreatedAt = data.CreatedAt,
                SoilBlockId = data.SoilBlockId,
                MarketingYear = data.MarketingYear,
                Description = data.Description,
                Area = data.Area
            };
        }

        public static IEnumerable<PartSoilBlockViewModel> DataToModels(IEnumerable<PartSoilBlock> data)
        {
            // ToList runs the mapping once, here, so later enumerations of the result don't map
            // again.
            return data.Select(DataToModel).ToList();
        }
    }
}
