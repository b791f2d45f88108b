/*
 * Serves the login-area endpoints: registering a new company with its first user, and returning
 * basic details of the signed-in user. The services are property-injected through LightInject's
 * Inject attribute. Registration saves its records in dependency order, so each later record can
 * carry the ids returned by the earlier Put calls.
 */
using System;
using System.Web;
using System.Web.Http;
using WebAppDp.ViewModels;
using WebAppDp.Helpers;
using Data.Models;
using Microsoft.Owin.Security.OAuth;
using System.Net.Http;
using System.Threading.Tasks;
using LightInject;
using Data.Enums;
using business;
using Data;

namespace WebAppDp.Controllers
{
	[RoutePrefix("Login")]
	public class LoginController : ApiController
	{
        [Inject]
        public IService<Address> AddressService { get; set; } 

        [Inject]
        public IService<Contact> ContactService { get; set; } 

        [Inject]
        public IService<Company> CompanyService { get; set; } 

        [Inject]
        public IService<User> UserService { get; set; } 

        [Inject]
        public IService<Vendor> VendorService { get; set; } 

        [Route("UserInfo/{id:int}")]
        [HttpGet]
        public async Task<InfoUserVM> GetUserInfo(String id)
		{
			// Task.Run given a Task-returning delegate unwraps it, so the awaited value is the
			// InfoUserVM itself.
			return await Task.Run<InfoUserVM>(GetInfoUser);
        }

        [Route("SaveRegistration")]
        [HttpPost]
        public object SaveRegistration(RegistrationVM data)
        {
            Company company = data.Company;
            User user = data.User;
            // The plain password is replaced with the Utils.GetHash output before storage, and
            // every registering user becomes a Moderator.
            user.Password = Utils.GetHash(user.Password);
            user.Role = UserRole.Moderator;

            // Address and contact are saved first because the company, the user and the vendor all
            // reference their ids and share the same address and contact.
            long addressId = AddressService.Put(data.Address).Result;
            long contactId = ContactService.Put(data.Contact).Result;
            
            company.AdderessId = addressId;
            company.ContactId = contactId;
            long companyId = CompanyService.Put(company).Result;
                
            // Setting company.Id lets the returned object carry the new id back to the caller.
            company.Id = companyId;
            user.AddressId = addressId;
            user.ContactId = contactId;
            user.CompanyId = companyId;

            long userId = UserService.Put(user).Result;

            // Each registration also creates a vendor marked Production, tied to the company's own
            // address, contact, Dic and Ico.
            Vendor vendor = new Vendor(){
                AddressId = addressId,
                CompanyId = companyId,
                ContactId = contactId,
                Dic = company.Dic,
                Ico = company.Ico,
                Name = "Vlastní výroba",
                Production = true
            };

            VendorService.Put(vendor);

            return company;
        }

        private Task<InfoUserVM> GetInfoUser()
        {
            // The user comes from the current identity, and only the name, last name, address id
            // and company id are copied into the response.
            var user = UserService.GetById(IdentityHelper.CurrentUser.Id).Result;

            InfoUserVM infoUser = new InfoUserVM
            {
                Name = user.Name,
                LastName = user.LastName,
                AddressId = user.AddressId,
                CompanyId = user.CompanyId
            };
            return Task.FromResult(infoUser);
        }
    }
}
