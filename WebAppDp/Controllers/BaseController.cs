/*
 * Generic CRUD Web API base class. Derived controllers supply the mapping between view model and
 * data model and inherit the list, get, create, update and delete actions. Each action works
 * through an IService, which is a BaseService by default. Data is scoped to the signed-in user's
 * company: the list asks the service for that company id, and actions on a single record pass the
 * stored record through OwnOrNotFound. Service tasks are waited on with .Result, and their results
 * are then wrapped in Task.FromResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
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
        private IService<TModel> _service;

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
            var model = DataToModel(OwnOrNotFound(_service.GetById(id).Result));
            return await Task.FromResult(model);
        }

        [HttpPost]
        [Route]
        public virtual async Task<long> Post(TViewModel model)
        {
            var data = ModelToData(model);
            // An Id of 0 means a new record. A nonzero Id is an update, so the stored record must
            // first belong to the caller's company. Both cases are saved through Put.
            if (data.Id != 0)
            {
                OwnOrNotFound(_service.GetById(data.Id).Result);
            }
            return await _service.Put(data);
        }

        [HttpPost]
        [Route("{id:long}")]
        public virtual async Task<long> Put(long id, TViewModel model)
        {
            var data = ModelToData(model);
            // The id from the route is not used; the record that is checked and saved is the one
            // named by the Id in the body.
            OwnOrNotFound(_service.GetById(data.Id).Result);
            return await _service.Put(data);
        }

        [HttpDelete]
        [Route("{id:long}")]
        public virtual async Task Delete(long id)
        {
            // Ownership is checked before anything is deleted, so another company's record gives a
            // 404 and stays untouched.
            OwnOrNotFound(_service.GetById(id).Result);
            await _service.Delete(id);
        }

        // A record of another company is not found, as GetAll lists only the records of the user's company.
        protected static TModel OwnOrNotFound(TModel data)
        {
            // Finds CompanyId by reflection. Models without that property skip the check, and a
            // null record is returned as null. For example, a record with CompanyId 7 requested by
            // a user of company 3 throws 404.
            var companyId = typeof(TModel).GetProperty("CompanyId");
            if (data != null && companyId != null && (long)companyId.GetValue(data) != IdentityHelper.CurrentUser.CompanyId)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return data;
        }

        protected abstract TModel ModelToData(TViewModel model);

        protected abstract TViewModel DataToModel(TModel data);

        protected virtual IEnumerable<TViewModel> DataToModels(IEnumerable<TModel> models)
        {
            // ToList runs the mapping once, right away, instead of lazily during serialization.
            return models.Select(DataToModel).ToList();
        }
    }
}
