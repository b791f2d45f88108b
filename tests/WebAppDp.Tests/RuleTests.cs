/*
 * Exercises the web API end to end over HTTP through Api and Farm, checking authorization,
 * validation, invoice numbering and state, stock shortage alarms, soil block part counts, business
 * record filtering and separation between companies. Each test begins with its own Api.Register
 * call, so its data sits in a new company and no test depends on another's records. Requests send
 * anonymous objects as JSON bodies and read JSON nodes back; the assertions read field names
 * straight from those nodes.
 */
using System.Net;
using Xunit;

namespace WebAppDp.Tests
{
    // The rules, branches and error paths that the jobs rest on.
    public class RuleTests
    {
        [Fact]
        public async Task RequestsWithoutAValidTokenAreRefused()
        {
            var api = await Api.Register();
            // Both a missing token and a valid token with one extra character must yield 401, not
            // a server error or a 403.
            foreach (var token in new[] { null, api.Token + "x" })
            {
                var response = await new Api { Token = token }.Send(HttpMethod.Get, "company/detail");
                Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            }
            // An empty password for a registered user name is rejected as a bad request rather
            // than as unauthorized.
            Assert.Equal(HttpStatusCode.BadRequest, (await Api.SignIn(api.UserName, "")).StatusCode);
        }

        [Fact]
        public async Task BankAccountsAreValidated()
        {
            var api = await Api.Register();
            // Without a bank code the account is incomplete, and the response body carries the
            // message checked below.
            var incomplete = await api.Send(HttpMethod.Post, "bankaccount", new { number = "123456" });
            Assert.Contains("neúplné", await incomplete.Content.ReadAsStringAsync());
            // A two-digit bank code fails the format check, which comes after the completeness
            // check.
            var badCode = await api.Send(HttpMethod.Post, "bankaccount", new { number = "123456", bankCode = "08" });
            Assert.Contains("špatný formát", await badCode.Content.ReadAsStringAsync());
            Assert.False(badCode.IsSuccessStatusCode);
            // Neither rejected account was stored.
            Assert.Empty(await api.List("bankaccount"));
        }

        [Fact]
        public async Task InvoicePaidByTransferGetsABankTransactionWithDefaultSymbols()
        {
            var api = await Api.Register();
            var account = new { numberPrefix = "19", number = "2000145399", bankCode = "0800", constSym = "", variableSym = "", specSym = "" };
            // With payType true, saving the invoice also creates a bank transaction from the
            // account details.
            var transfer = await api.Get($"invoice/{await api.Post("invoice/saveNewInvoice", new { invoiceNumber = 1, payType = true, bankAccount = account })}");
            var transaction = transfer["bankTransaction"];
            // The account number is rendered as prefix, " - ", number, " / ", bank code.
            Assert.Equal("19 - 2000145399 / 0800", (string)transaction["bankAccountNumber"]);
            // Empty symbols are replaced by zeros: four digits for the constant symbol and ten
            // each for the variable and specific symbols.
            Assert.Equal("0000", (string)transaction["constSym"]);
            Assert.Equal("0000000000", (string)transaction["variableSym"]);
            Assert.Equal("0000000000", (string)transaction["specSym"]);
            // With payType false no transaction is made: the id stays 0 and the nested object is
            // null.
            var cash = await api.Get($"invoice/{await api.Post("invoice/saveNewInvoice", new { invoiceNumber = 2, payType = false, bankAccount = account })}");
            Assert.Equal(0, (long)cash["bankTransactionId"]);
            Assert.Null(cash["bankTransaction"]);
        }

        [Fact]
        public async Task InvoiceNumbersCountPerCompany()
        {
            var api = await Api.Register();
            var other = await Api.Register();
            Assert.True((bool)await api.Get("invoice/checkInvoiceNumber/7"));
            await api.Post("invoice/saveNewInvoice", new { invoiceNumber = 7, bankAccount = new { } });
            await api.Post("invoice/saveNewInvoice", new { invoiceNumber = 3, bankAccount = new { } });
            // The next number is the highest saved plus one: invoices 7 and 3 give 8, not a count
            // of 3.
            Assert.Equal(8, (long)await api.Get("invoice/getLastInvoiceNumber"));
            // checkInvoiceNumber is true only while the number is still free in this company.
            Assert.False((bool)await api.Get("invoice/checkInvoiceNumber/7"));
            Assert.True((bool)await api.Get("invoice/checkInvoiceNumber/8"));
            // A company with no invoices starts at 1 and can still use 7, so numbers don't clash
            // across companies.
            Assert.Equal(1, (long)await other.Get("invoice/getLastInvoiceNumber"));
            Assert.True((bool)await other.Get("invoice/checkInvoiceNumber/7"));
        }

        [Fact]
        public async Task UnpaidInvoicesAndThosePaidInTheRange()
        {
            var api = await Api.Register();
            var unpaid = (long)await api.Post("invoice/saveNewInvoice", new { invoiceNumber = 1, bankAccount = new { } });
            var paidIn = (long)await api.Post("invoice/saveNewInvoice", new { invoiceNumber = 2, payDate = $"{Api.Year}-02-10T00:00:00Z", bankAccount = new { } });
            var paidBefore = (long)await api.Post("invoice/saveNewInvoice", new { invoiceNumber = 3, payDate = $"{Api.Year}-01-10T00:00:00Z", bankAccount = new { } });
            // Only invoices 2 and 3 are marked paid; invoice 1 stays unpaid.
            await api.Get($"invoice/setStateTrue/{paidIn}");
            await api.Get($"invoice/setStateTrue/{paidBefore}");
            var range = new { from = $"{Api.Year}-02-01", to = $"{Api.Year}-02-28" };
            // For February, invoice 1 is listed as unpaid and invoice 2 because it was paid on 10
            // February. Invoice 3, paid on 10 January, is left out.
            var listed = (await api.Post("invoice/getAllFalseInvoice", range)).AsArray().Select(i => (long)i["id"]);
            Assert.Equal(new[] { unpaid, paidIn }, listed.OrderBy(i => i));
            await api.Get($"invoice/setStateFalse/{paidBefore}");
            // Once invoice 3 is unpaid again it is listed despite its January date, so the range
            // only filters paid invoices.
            Assert.Equal(3, (await api.Post("invoice/getAllFalseInvoice", range)).AsArray().Count);
        }

        [Fact]
        public async Task StockAlarmsListOnlyWhatIsShortByTheShortage()
        {
            var api = await Api.Register();
            var farm = await Farm.Create(api, "Pšenice", Api.Year, 10);
            var lastYear = await Farm.Create(api, "Ječmen", Api.Year - 1, 10);
            var nitrogen = (long)await api.Post("stock", new { name = "Dusík", categoryId = 2, measureId = 0, quantity = 100 });
            var seed = (long)await api.Post("stock", new { name = "Osivo", categoryId = 1, quantity = 500 });
            var diesel = (long)await api.Post("stock", new { name = "Nafta", categoryId = 4, measureId = 1, quantity = 50 });
            var machine = (long)await api.Post("Machinery", new { name = "Zetor" });
            var work = (long)await api.Post("workCategory", new { name = "Orba" });
            await api.Post("machineConsumption", new { workId = work, machineId = machine, averageConsumption = 12 });
            // Open nitrogen plans this year total 80 + 70 = 150 against 100 in stock.
            await api.Post("costPlan", new { crpId = farm.Plan, stockItemId = nitrogen, quantiy = 80 });
            await api.Post("costPlan", new { crpId = farm.Plan, stockItemId = nitrogen, quantiy = 70 });
            // A plan with status true is not counted toward the need.
            await api.Post("costPlan", new { crpId = farm.Plan, stockItemId = nitrogen, quantiy = 90, status = true });
            // This plan belongs to last year's farm, so its 300 is outside the alarm for Api.Year.
            await api.Post("costPlan", new { crpId = lastYear.Plan, stockItemId = nitrogen, quantiy = 300 });
            // Seed needs 200 of the 500 in stock, so it raises no alarm, which lets Single below
            // succeed.
            await api.Post("costPlan", new { crpId = farm.Plan, stockItemId = seed, quantiy = 200 });
            await api.Post("costPlan", new { crpId = farm.Plan, workId = work, machineryId = machine, fuelId = diesel });

            // needQuantity is the shortfall, 150 - 100 = 50, not the full 150 planned.
            var material = (await api.List($"crp/stockMaterialAlarm/{Api.Year}")).Single();
            Assert.Equal(nitrogen, (long)material["stockId"]);
            Assert.Equal(50, (double)material["needQuantity"]);
            Assert.Equal(100, (double)material["stockState"]);
            // measureId 0 on the nitrogen item shows as "Kg" here.
            Assert.Equal("Kg", (string)material["measure"]);
            var fuel = (await api.List($"crp/stockFuelAlarm/{Api.Year}")).Single();
            // 70 fits 12 × 10 = 120 for the work plan, less the 50 of diesel in stock; measureId 1
            // shows as "L".
            Assert.Equal(70, (double)fuel["consuption"]);
            Assert.Equal("L", (string)fuel["measureName"]);
        }

        [Fact]
        public async Task PartsAreCountedPerBlockAndYear()
        {
            var api = await Api.Register();
            // Creating a block with countPartsSoilBlocks 2 returns the created parts, and each
            // part holds the block id.
            var parts = await api.Post("SoilBlock/create", new { name = "A", countPartsSoilBlocks = 2 });
            var block = (long)parts[0]["soilBlockId"];
            var empty = (long)await api.Post("SoilBlock", new { name = "B" });
            // One more part is added to block A, but for last year.
            await api.Post("partsoilblock", new { soilBlockId = block, marketingYear = Api.Year - 1 });
            var thisYear = await api.List($"SoilBlock/all/{Api.Year}");
            // This year counts only the two parts made with the block; the last-year part is not
            // included.
            Assert.Equal(2, (int)thisYear.Single(b => (long)b["id"] == block)["countPartsSoilBlocks"]);
            // Block B was created without parts and reports 0 instead of being left out.
            Assert.Equal(0, (int)thisYear.Single(b => (long)b["id"] == empty)["countPartsSoilBlocks"]);
            // Last year block A has only the single part added above.
            Assert.Equal(1, (int)(await api.List($"SoilBlock/all/{Api.Year - 1}")).Single(b => (long)b["id"] == block)["countPartsSoilBlocks"]);
        }

        [Fact]
        public async Task RecordsAreFilteredByIncomeAndDates()
        {
            var api = await Api.Register();
            // 23:00 UTC on 30 April must still fall inside a range that ends on "-04-30".
            await api.Post("businessRecord", new { name = "příjem", income = true, createdAt = $"{Api.Year}-04-30T23:00:00Z" });
            await api.Post("businessRecord", new { name = "výdaj", income = false, createdAt = $"{Api.Year}-04-01T00:00:00Z" });
            await api.Post("businessRecord", new { name = "později", income = true, createdAt = $"{Api.Year}-05-01T00:00:00Z" });
            var april = new { from = $"{Api.Year}-04-01", to = $"{Api.Year}-04-30", type = true };
            // type true keeps income records only: the April expense and the May income are both
            // excluded.
            Assert.Equal("příjem", (string)(await api.Post("businessRecord/record", april)).AsArray().Single()["name"]);
            Assert.Equal("výdaj", (string)(await api.Post("businessRecord/record", new { april.from, april.to, type = false })).AsArray().Single()["name"]);
            // getAllFromTo ignores type and returns both April records.
            Assert.Equal(2, (await api.Post("businessRecord/getAllFromTo", april)).AsArray().Count);
        }

        [Fact]
        public async Task AnotherCompanysDataIsNotReturned()
        {
            var owner = await Api.Register();
            var other = await Api.Register();
            var farm = await Farm.Create(owner, "Mák", Api.Year, 5);
            await owner.Post("stock", new { name = "Osivo", categoryId = 1, quantity = 1 });
            await owner.Post("businessRecord", new { name = "Prodej", income = true, createdAt = $"{Api.Year}-06-01T00:00:00Z" });
            // Every list read by the second company is empty, even though the owner has data for
            // the same year.
            Assert.Empty(await other.List("Crop"));
            Assert.Empty(await other.List($"SoilBlock/all/{Api.Year}"));
            Assert.Empty(await other.List($"crp/all/{Api.Year}"));
            Assert.Empty(await other.List($"crp/getBy/{Api.Year}/part/{farm.Part}"));
            Assert.Null(await other.Get($"crp/crp/{farm.Part}"));
            Assert.Empty(await other.List("stock/category/1"));
            Assert.Empty(await other.List("stock/status"));
            Assert.Empty(await other.List($"crp/actualCropStatus/{Api.Year}"));
            Assert.Empty((await other.Post("businessRecord/getAllFromTo", new { from = $"{Api.Year}-01-01", to = $"{Api.Year}-12-31" })).AsArray());
            // A new company's vendor list holds just the one entry named here, not the owner's
            // vendors.
            Assert.Equal("Vlastní výroba", (string)(await other.List("Vendor")).Single()["name"]);
            var crop = $"Crop/{farm.Crop}";
            // Reading another company's crop or block by id gives 404, so its existence is not
            // revealed.
            Assert.Equal(HttpStatusCode.NotFound, (await other.Send(HttpMethod.Get, crop)).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await other.Send(HttpMethod.Get, $"SoilBlock/get/{farm.Block}/year/{Api.Year}")).StatusCode);
            // Updates are refused both with the id in the path and with it only in the body.
            Assert.Equal(HttpStatusCode.NotFound, (await other.Send(HttpMethod.Post, crop, new { id = farm.Crop, name = "Len" })).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await other.Send(HttpMethod.Post, "Crop", new { id = farm.Crop, name = "Len" })).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await other.Send(HttpMethod.Delete, crop)).StatusCode);
            // The owner still reads the original name, so none of the refused requests changed the
            // crop.
            Assert.Equal("Mák", (string)(await owner.Get(crop))["name"]);
        }
    }
}
