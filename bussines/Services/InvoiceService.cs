/*
 * Wraps invoice repository queries that are all scoped to a company and adds the invoice creation
 * path. When an invoice's PayType is set, creation first stores a bank transaction built from the
 * account data and payment symbols, then puts the returned id on the invoice before saving it. The
 * unpaid-invoice query turns ISO-style date strings into plain dates before querying.
 */
using Data.Models;
using Data.Repositories;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class InvoiceService : BaseService<Invoice>
    {

        public async Task<long> GetLastInvoiceNumber(long companyId) {
            return await Task.FromResult(InvoiceRepository.GetLastInvoiceNumber(Repository, companyId).Result);
        }

        public async Task<bool> CheckInvoiceNumber(long invoiceNumber, long companyId)
        {
            return await Task.FromResult(InvoiceRepository.CheckInvoiceNumber(Repository, invoiceNumber, companyId).Result);
        }

        public async Task<long> CreateNewInvoice(Invoice invoiceData, BankAccount bankData, string constantSym, string variableSym, string specSym)
        {
            // Only invoices with PayType true get a bank transaction; all others are saved
            // directly.
            if (invoiceData.PayType)
            {
                var bankTransactionService = new BankTransactionService();
                // These zero-filled values are used whenever the matching argument is an empty
                // string.
                string constSym = "0000";
                string varSym = "0000000000";
                string spSym = "0000000000";
                if (constantSym != "")
                    constSym = constantSym;

                if (variableSym != "")
                    varSym = variableSym;

                if (specSym != "")
                    spSym = specSym;

                // The account text joins prefix, number and bank code, so prefix "19", number
                // "123" and code "0100" give "19 - 123 / 0100".
                var invTrans = new BankTransaction
                {
                    BankAccountNumber = bankData.NumberPrefix + " - " + bankData.Number + " / " + bankData.BankCode,
                    VariableSym = varSym,
                    ConstSym = constSym,
                    SpecSym = spSym
                };

                // The transaction must be stored first, because its new id is what links it to the
                // invoice saved next.
                long bankTransactionId = bankTransactionService.Put(invTrans).Result;
                invoiceData.BankTransactionId = bankTransactionId;

                return await Task.FromResult(Put(invoiceData).Result);
            }
            else
            {
                return await Task.FromResult(Put(invoiceData).Result);
            }
        }

        public async Task<bool> ChangePayState(long invoiceId, bool type)
        {
            return await Task.FromResult(InvoiceRepository.ChangePayState(Repository, invoiceId, type).Result);
        }

        public async Task<IEnumerable<Invoice>> GetAllFalseInvoices(long companyId, string from, string to)
        {
            // Only the text before 'T' is parsed, so any time part is dropped; a date part not
            // exactly in yyyy-MM-dd form makes ParseExact throw a FormatException.
            var fromDate = DateTime.ParseExact(from.Split('T')[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var toDate = DateTime.ParseExact(to.Split('T')[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);

            return await Task.FromResult(InvoiceRepository.GetFalseInvoices(Repository, companyId, fromDate, toDate).Result);
        }
    }

}
