/*
 * Soil block plus a parts count and the parts as view models.
 */
using System.Collections.Generic;
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class SoilBlockViewModel : SoilBlock, IViewModel
    {
        public int CountPartsSoilBlocks { get; set; }
        public IEnumerable<PartSoilBlockViewModel> PartSoilBlocks { get; set; }
    }
}
