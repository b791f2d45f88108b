using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using business;
using bussines.Services;
using Data.Models;
using WebAppDp.Helpers;
using WebAppDp.Interfaces;

namespace WebAppDp.Controllers
{
    public abstract class BaseController<TModel, TViewModel> : ApiController
        where TModel : BaseModel
        where TViewModel : IViewModel
    {
        private IService<TModel> _serviceValue;
        private IService<TModel> _service { get { return _serviceValue; } set { _serviceValue = value; } }

        public BaseController()
        {
            _service = new BaseService<TModel>();
        }

        public BaseController(IService<TModel> service)
        {
            _service = service;
        }

        [HttpGet]
        [Route]
        public virtual async Task<IEnumerable<TViewModel>> GetAll()
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;
            var models = DataToModels(_service.GetAll(companyId).Result);
            return await Task.FromResult(models);
        }

        [HttpGet]
        [Route("{id:long}")]

        public virtual async Task<TViewModel> Get(long id)
        {
            var model = DataToModel(_service.GetById(id).Result);
            return await Task.FromResult(model);
        }

        [HttpPost]
        [Route]
        public virtual async Task<long> Post(TViewModel model)
        {
            var data = ModelToData(model);
            return await _service.Put(data);
        }

        [HttpPost]
        [Route("{id:long}")]
        public virtual async Task<long> Put(long id, TViewModel model)
        {
            var data = ModelToData(model);
            return await _service.Put(data);
        }

        [HttpDelete]
        [Route("{id:long}")]
        public virtual async Task Delete(long id)
        {
            await _service.Delete(id);
        }

        protected abstract TModel ModelToData(TViewModel model);

        protected abstract TViewModel DataToModel(TModel data);

        protected virtual IEnumerable<TViewModel> DataToModels(IEnumerable<TModel> models)
        {
            return models.Select(DataToModel).ToList();
        }
    }

    internal class BaseController
    {
        public BaseController()
        {
        }
    }
}
