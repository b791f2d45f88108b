/*
 * Serves soil blocks belonging to the current user's company, and most reads take a year. A single
 * block is returned with its parts for that year. The full list is returned with part counts per
 * block for that year. Creating a block also creates its parts and returns those parts.
 */
using business;
using bussines.Services;
using Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("SoilBlock")]
    [AuthorizeAttribute]
    public class SoilBlockController : BaseController<SoilBlock, SoilBlockViewModel>
    {

        public SoilBlockService Service { get; set; }

        public SoilBlockController(SoilBlockService service) : base(service)
        {
            Service = service;
        }

        [HttpGet, Route("get/{id}/year/{year}")]
        public virtual async Task<SoilBlockViewModel> Get(long id, long year)
        {
            // The year overload of DataToModel is used so that the parts for the requested year
            // are loaded. The block first goes through OwnOrNotFound.
            var model = DataToModel(OwnOrNotFound(Service.GetById(id).Result), year);
            return await Task.FromResult(model);
        }

        [HttpPost, Route("create")]
        public async Task<IEnumerable<PartSoilBlockViewModel>> PostAndGetParts(SoilBlockViewModel model)
        {
            // The number of parts requested in the model is sent along with the mapped block. The
            // response is the list of parts the service returns, not the block.
            var data = Service.PutAndGetParts(ModelToData(model), model.CountPartsSoilBlocks).Result;
            return await Task.Run(() => PartSoilBlockHelper.DataToModels(data));
        }

        [Route("all/{year}"), HttpGet]
        public async Task<IEnumerable<SoilBlockViewModel>> GetAll(long year)
        {
            var models = new List<SoilBlockViewModel>();
            var companyId = IdentityHelper.CurrentUser.CompanyId;
            return await Task.Run(() =>
            {
                var data = Service.GetAll(companyId).Result;
                // A single call gets counts for every block id at once, as a dictionary keyed by
                // block id. For example, counts {5: 3} for blocks 5 and 7 give them 3 and 0 parts.
                var count = Service.GetBlocksPartsCount(data.Select(b => b.Id), year).Result;
                foreach (var item in data)
                {
                    var model = DataToModel(item);
                    if (count.ContainsKey(item.Id))
                    {
                        model.CountPartsSoilBlocks = count[item.Id];
                    }
                    else
                    {
                        model.CountPartsSoilBlocks = 0;
                    }
                    models.Add(model);
                }
                return models;
            });

        }
        protected override SoilBlock ModelToData(SoilBlockViewModel model)
        {
            // CompanyId is taken from the current user rather than the model, the same as in the
            // other controllers' ModelToData.
            return new SoilBlock()
            {
                CompanyId = IdentityHelper.CurrentUser.CompanyId,
                Area = model.Area,
                CreatedAt = model.CreatedAt,
                IdentificationNumber = model.IdentificationNumber,
                Name = model.Name,
                N = model.N,
                K = model.K,
                S = model.S,
                P = model.P,
                Id = model.Id,
            }; 
        }
        /// <summary>
        /// Fills PartSoilBlocks by creating a PartSoilBlockController with a new
        /// PartSoilBlockService and waiting on its year lookup. When no year is given, the lookup
        /// gets 0.
        /// </summary>
        protected SoilBlockViewModel DataToModel(SoilBlock data,long year = 0) 
        {
            var partService = new PartSoilBlockService();
            return new SoilBlockViewModel()
            {
                CompanyId = data.CompanyId,
                Id = data.Id,
                Area = data.Area,
                CreatedAt = data.CreatedAt,
                IdentificationNumber = data.IdentificationNumber,
                Name = data.Name,
                N = data.N,
                K = data.K,
                S = data.S,
                P = data.P,
                PartSoilBlocks = new PartSoilBlockController(partService).GetPartBySoilBlockId(data.Id, year).Result
            };
        }

        /// <summary>
        /// Builds the same fields as the year overload but leaves PartSoilBlocks null, so no part
        /// query is run.
        /// </summary>
        protected override SoilBlockViewModel DataToModel(SoilBlock data)
        {
            return new SoilBlockViewModel()
            {
                CompanyId = data.CompanyId,
                Id = data.Id,
                Area = data.Area,
                CreatedAt = data.CreatedAt,
                IdentificationNumber = data.IdentificationNumber,
                Name = data.Name,
                N = data.N,
                K = data.K,
                S = data.S,
                P = data.P,
                PartSoilBlocks = null
            };
        }
    }
}
