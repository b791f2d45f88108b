/*
 * Exposes HTTP endpoints under the invoice prefix to read the last invoice number, check a number,
 * create an invoice, set an invoice's paid state and list invoices from GetAllFalseInvoices for a
 * date range. Each action takes the company id from the current identity, blocks on an
 * InvoiceService task through Result, and wraps the value again with Task.FromResult. ModelToData
 * and DataToModel convert between the view model and the stored Invoice. DataToModel also loads
 * the vendor, customer and bank transaction records, so the returned view model carries them with
 * it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using bussines.Services;
using business;
using Data.Models;
using WebAppDp.Helpers;
using Data.Enums;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("invoice")]
    [Authorize]
    public class InvoiceController : BaseController<Invoice, InvoiceViewModel>
    {
        InvoiceService Service { get; set; }

        /// <summary>
        /// The actions here call the injected Service, while the base constructor receives a
        /// separately created InvoiceService.
        /// </summary>
        public InvoiceController(InvoiceService service) : base(new InvoiceService())
        {
            Service = service;
        }

        [Route("getLastInvoiceNumber")]
        [HttpGet]
        public async Task<long> GetLastInvoiceNumber()
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;
            // The service is scoped by the caller's company id, so the number returned depends on
            // which company is signed in.
            return await Task.FromResult(Service.GetLastInvoiceNumber(companyId).Result);
        }

        [Route("checkInvoiceNumber/{invoiceNumber:long}")]
        [HttpGet]
        public async Task<bool> CheckInvoiceNumber(long invoiceNumber)
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;
            // The result is the service's answer for this number within the caller's company.
            return await Task.FromResult(Service.CheckInvoiceNumber(invoiceNumber, companyId).Result);
        }

        [Route("saveNewInvoice")]
        [HttpPost]
        public async Task<long> SaveNewInvoice(InvoiceViewModel model)
        {
            // ModelToData stamps the current user's company, so the invoice is created under the
            // caller's company whatever the client sent.
            Invoice data = this.ModelToData(model);
            // The bank account and its three symbols are passed as separate arguments, so
            // model.BankAccount must be non-null or dereferencing it throws before the service is
            // reached.
            return await Task.FromResult(Service.CreateNewInvoice(data,
                                                        model.BankAccount,
                                                        model.BankAccount.ConstSym,
                                                        model.BankAccount.VariableSym,
                                                        model.BankAccount.SpecSym).Result);
        }

        [Route("setStateTrue/{invoiceId:long}")]
        [HttpGet]
        public async Task<bool> SetStateTrue(long invoiceId)
        {
            // The invoice is loaded and passed to OwnOrNotFound before ChangePayState, so that
            // check runs ahead of any state change; SetStateFalse below keeps the same order.
            OwnOrNotFound(Service.GetById(invoiceId).Result);
            return await Task.FromResult(Service.ChangePayState(invoiceId, true).Result);
        }

        [Route("setStateFalse/{invoiceId:long}")]
        [HttpGet]
        public async Task<bool> SetStateFalse(long invoiceId)
        {
            OwnOrNotFound(Service.GetById(invoiceId).Result);
            return await Task.FromResult(Service.ChangePayState(invoiceId, false).Result);
        }

        [Route("getAllFalseInvoice")]
        [HttpPost]
        public async Task<IEnumerable<InvoiceViewModel>> GetAllFalseInvoice(FromToViewModel data)
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;
            // The From and To dates are taken from the posted body, and the results are converted
            // with DataToModels before returning.
            return await Task.FromResult(DataToModels(Service.GetAllFalseInvoices(companyId, data.From, data.To).Result));
        }

        /// <summary>
        /// Every field is copied one to one from the model except CompanyId, which always comes
        /// from the current identity.
        /// </summary>
        protected override Invoice ModelToData(InvoiceViewModel model)
        {
            Invoice data = new Invoice();

            data.Id = model.Id;
            data.CreatedAt = model.CreatedAt;
            data.BankTransactionId = model.BankTransactionId;
            data.CompanyId = IdentityHelper.CurrentUser.CompanyId;
            data.InvoiceItemsCSV = model.InvoiceItemsCSV;
            data.InvoiceNumber = model.InvoiceNumber;
            data.InvoiceType = model.InvoiceType;
            data.PayDate = model.PayDate;
            data.PayType = model.PayType;
            data.VendorId = model.VendorId;
            data.CustomerId = model.CustomerId;
            data.TotalCost = model.TotalCost;
            data.PayState = model.PayState;
            return data;
        }
        /// <summary>
        /// Vendor and customer are both resolved through VendorService, and the bank transaction
        /// through BankTransactionService, each with a blocking call on fresh service instances. An
        /// id of zero or below skips its lookup and leaves that property null. For example, an
        /// invoice with VendorId 5 and CustomerId 0 gets Vendor filled and Customer null.
        /// </summary>
        protected override InvoiceViewModel DataToModel(Invoice data)
        {
            VendorService vendorService = new VendorService();
            BankTransactionService bankTransactionService = new BankTransactionService();

            VendorViewModel vendor = null;
            VendorViewModel customer = null;
            BankTransaction bankTransaction = null;

            if (data.VendorId > 0)
            {
                vendor = VendorHelper.DataToModel(vendorService.GetById(data.VendorId).Result);
            }
            if (data.CustomerId > 0)
            {
                customer = VendorHelper.DataToModel(vendorService.GetById(data.CustomerId).Result);
            }
            if (data.BankTransactionId > 0)
            {
                bankTransaction = bankTransactionService.GetById(data.BankTransactionId).Result;
            }
            // The initial text is always replaced, because PayState is a bool and one of the two
            // branches always runs.
            string payState = "Nedefinováno";
            if (data.PayState)
            {
                payState = "Uhrazeno";
            }else{
                payState = "Neuhrazeno";
            }

            InvoiceViewModel viewModel = new InvoiceViewModel();

            viewModel.Id = data.Id;
            viewModel.CreatedAt = data.CreatedAt;
            viewModel.BankTransactionId = data.BankTransactionId;
            viewModel.CompanyId = data.CompanyId;
            viewModel.InvoiceItemsCSV = data.InvoiceItemsCSV;
            viewModel.InvoiceNumber = data.InvoiceNumber;
            viewModel.InvoiceType = data.InvoiceType;
            viewModel.PayDate = data.PayDate;
            viewModel.PayType = data.PayType;
            viewModel.VendorId = data.VendorId;
            viewModel.CustomerId = data.CustomerId;
            viewModel.TotalCost = data.TotalCost;
            viewModel.Vendor = vendor;
            viewModel.Customer = customer;
            viewModel.BankTransaction = bankTransaction;
            viewModel.PayState = data.PayState;
            viewModel.PayStateName = payState;
            return viewModel;
        }
    }
}
