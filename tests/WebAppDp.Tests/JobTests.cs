/*
 * Each test registers its own company through Api, so tests neither see nor spoil each other's
 * data, and then exercises one area of the program's HTTP API. Most resources first go through
 * Crud, which round-trips one field through create, get, update, list and delete. The tests then
 * check that resource's own queries: filters by year, category or relation, derived values such as
 * unit costs and shortages, and that one company cannot change another's data. ExportCropRotation
 * opens the downloaded workbook as a zip and reads its XML; HomePage and Values send no token.
 */
using System.IO.Compression;
using System.Net;
using System.Text.Json.Nodes;
using Xunit;

namespace WebAppDp.Tests
{
    // One test a job of ../shared/JOBS.md, through HTTP as the front end calls the program.
    public class JobTests
    {
        // The CRUD that BaseController gives: create, read, update, list, delete.
        private static async Task Crud(string prefix, string field, object first, object second, object rest = null, Api api = null)
        {
            // Passing an api lets Crud work inside a company whose ids the rest object refers to,
            // as HarvestedCrops and CropRotationPlans do; without one, a fresh company is
            // registered.
            api = api ?? await Api.Register();
            // An anonymous object can't take new members, so rest is serialized and reparsed as a
            // JsonObject on which the field, and later the id, can be set; with no rest the body
            // starts empty.
            var body = JsonNode.Parse(System.Text.Json.JsonSerializer.Serialize(rest ?? new { })).AsObject();
            body[field] = JsonValue.Create(first);
            // The create call answers with the new row's id.
            var id = (long)await api.Post(prefix, body);
            // Comparing text forms lets one helper check string and number fields alike; for
            // example "Brno" prints as Brno both from the argument and from the JSON value.
            Assert.Equal(first.ToString(), (await api.Get($"{prefix}/{id}"))[field].ToString());
            // The update goes to prefix/id with the same body plus its id, and it must answer with
            // that id.
            body["id"] = id;
            body[field] = JsonValue.Create(second);
            Assert.Equal(id, (long)await api.Post($"{prefix}/{id}", body));
            // Single fails if the list holds the row zero times or more than once.
            Assert.Equal(second.ToString(), (await api.List(prefix)).Single(x => (long)x["id"] == id)[field].ToString());
            await api.Delete($"{prefix}/{id}");
            // After the delete, the list must no longer contain the id.
            Assert.DoesNotContain(await api.List(prefix), x => (long)x["id"] == id);
        }

        /// <summary>
        /// Registration also creates the company's own production vendor, named "Vlastní výroba"
        /// and carrying the ico 12345678 that Register sends.
        /// </summary>
        [Fact]
        public async Task RegisterCompany()
        {
            var api = await Api.Register();
            var production = await api.Get("Vendor/getProduction");
            Assert.Equal("Vlastní výroba", (string)production["name"]);
            Assert.True((bool)production["production"]);
            Assert.Equal(12345678, (long)production["ico"]);
        }

        /// <summary>
        /// The second password differs from "tajne" only in case, so the server must compare it
        /// exactly and refuse with 400 and the error invalid_grant.
        /// </summary>
        [Fact]
        public async Task SignIn()
        {
            var api = await Api.Register("tajne");
            Assert.Equal("Jan", (string)(await api.Get("Login/UserInfo/1"))["name"]);
            var wrong = await Api.SignIn(api.UserName, "Tajne");
            Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
            Assert.Equal("invalid_grant", (string)JsonNode.Parse(await wrong.Content.ReadAsStringAsync())["error"]);
        }

        /// <summary>
        /// The signed-in user's companyId and addressId must match those of the production vendor,
        /// which ties the user to the company that Register created.
        /// </summary>
        [Fact]
        public async Task UserInfo()
        {
            var api = await Api.Register();
            var info = await api.Get("Login/UserInfo/1");
            var company = await api.Get("Vendor/getProduction");
            Assert.Equal("Novák", (string)info["lastName"]);
            Assert.Equal((long)company["companyId"], (long)info["companyId"]);
            Assert.Equal((long)company["addressId"], (long)info["addressId"]);
        }

        /// <summary>
        /// dic is sent as the number 87654321 but must come back as the string "87654321", and the
        /// registration's psc comes back under zipCode.
        /// </summary>
        [Fact]
        public async Task CompanyDetail()
        {
            var detail = await (await Api.Register()).Get("company/detail");
            Assert.StartsWith("Farma ", (string)detail["name"]);
            Assert.Equal("87654321", (string)detail["dic"]);
            Assert.Equal("Brno", (string)detail["city"]);
            Assert.Equal("60200", (string)detail["zipCode"]);
        }

        [Fact]
        public Task Addresses() => Crud("Address", "city", "Brno", "Olomouc", new { street = "Polní", psc = "77900" });

        [Fact]
        public Task Contacts() => Crud("Contact", "email", "a@farma.cz", "b@farma.cz", new { phoneNumber = "777123456" });

        /// <summary>
        /// After the plain CRUD, the production vendor read from the API is posted back whole with
        /// only bankAccountId changed, and bankaccount/company must then return that account.
        /// </summary>
        [Fact]
        public async Task BankAccounts()
        {
            await Crud("bankaccount", "number", "123456789", "987654321", new { bankCode = "0800" });
            var api = await Api.Register();
            var account = (long)await api.Post("bankaccount", new { number = "19-123", bankCode = "0100" });
            var production = await api.Get("Vendor/getProduction");
            production["bankAccountId"] = account;
            await api.Post($"Vendor/{production["id"]}", production);
            Assert.Equal(account, (long)(await api.Get("bankaccount/company"))["id"]);
        }

        /// <summary>
        /// A vendor read by id carries its address, contact and bank account inline; a vendor made
        /// through the API is editable, while the single production vendor in the list is not.
        /// </summary>
        [Fact]
        public async Task Vendors()
        {
            await Crud("Vendor", "name", "Agro Brno", "Agro Praha", new { ico = 11223344 });
            var api = await Api.Register();
            var address = (long)await api.Post("Address", new { city = "Zlín" });
            var contact = (long)await api.Post("Contact", new { email = "agro@zlin.cz" });
            var account = (long)await api.Post("bankaccount", new { number = "555", bankCode = "0300" });
            var vendor = await api.Get($"Vendor/{await api.Post("Vendor", new { name = "Agro", addressId = address, contactId = contact, bankAccountId = account })}");
            Assert.Equal("Zlín", (string)vendor["addresModel"]["city"]);
            Assert.Equal("agro@zlin.cz", (string)vendor["contactModel"]["email"]);
            Assert.Equal("555", (string)vendor["bankAccountModel"]["number"]);
            Assert.True((bool)vendor["editable"]);
            Assert.False((bool)(await api.List("Vendor")).Single(v => (bool)v["production"])["editable"]);
        }

        /// <summary>
        /// SoilBlock/create with countPartsSoilBlocks 3 returns three parts in the current year;
        /// deleting the block must also remove its parts for that year.
        /// </summary>
        [Fact]
        public async Task SoilBlocks()
        {
            var api = await Api.Register();
            var parts = (await api.Post("SoilBlock/create", new { name = "U lesa", area = 12.5, countPartsSoilBlocks = 3 })).AsArray();
            Assert.Equal(3, parts.Count);
            var block = (long)parts[0]["soilBlockId"];
            Assert.All(parts, p => Assert.Equal(Api.Year, (long)p["marketingYear"]));
            Assert.Equal(3, (int)(await api.List($"SoilBlock/all/{Api.Year}")).Single()["countPartsSoilBlocks"]);
            var detail = await api.Get($"SoilBlock/get/{block}/year/{Api.Year}");
            Assert.Equal("U lesa", (string)detail["name"]);
            Assert.Equal(3, detail["partSoilBlocks"].AsArray().Count);
            await api.Delete($"SoilBlock/{block}");
            Assert.Empty(await api.List($"SoilBlock/all/{Api.Year}"));
            Assert.Empty(await api.List($"partsoilblock/GetPartBySoilBlockId/{block}/year/{Api.Year}"));
        }

        /// <summary>
        /// After the CRUD, one block gets a part this year and one last year; asking for last year
        /// must give only the part described as "loni".
        /// </summary>
        [Fact]
        public async Task PartsOfSoilBlocks()
        {
            await Crud("partsoilblock", "description", "Horní díl", "Dolní díl", new { soilBlockId = 1, marketingYear = Api.Year, area = 3.5 });
            var api = await Api.Register();
            var block = (long)await api.Post("SoilBlock", new { name = "Blok" });
            await api.Post("partsoilblock", new { soilBlockId = block, marketingYear = Api.Year, description = "letos" });
            await api.Post("partsoilblock", new { soilBlockId = block, marketingYear = Api.Year - 1, description = "loni" });
            var parts = await api.List($"partsoilblock/GetPartBySoilBlockId/{block}/year/{Api.Year - 1}");
            Assert.Equal("loni", (string)parts.Single()["description"]);
        }

        [Fact]
        public Task Crops() => Crud("Crop", "name", "Pšenice ozimá", "Ječmen jarní", new { n = 1.5 });

        /// <summary>
        /// The harvest date is sent as text in dateHarvestedString: 1 August of the current year.
        /// </summary>
        [Fact]
        public Task CropItems() => Crud("CropItem", "quantity", 2.5, 4.5, new { cropId = 1, cropRotationPlanId = 1, dateHarvestedString = $"{Api.Year}-08-01" });

        /// <summary>
        /// Crud deletes its own row, so only the row with quantity 4 and cost 100 is left:
        /// getByCrop has one entry and unitCost is 100 / 4 = 25.
        /// </summary>
        [Fact]
        public async Task HarvestedCrops()
        {
            var api = await Api.Register();
            var crop = (long)await api.Post("Crop", new { name = "Řepka" });
            await Crud("harvestedCrop", "cost", 100.5, 150.5, new { cropId = crop, quantity = 4 }, api);
            await api.Post("harvestedCrop", new { cropId = crop, quantity = 4, cost = 100 });
            Assert.Single(await api.List($"harvestedCrop/getByCrop/{crop}"));
            var harvested = (await api.List("harvestedCrop")).Single();
            Assert.Equal(25, (double)harvested["unitCost"]);
            Assert.Equal("Řepka", (string)harvested["crop"]["name"]);
        }

        [Fact]
        public Task Machinery() => Crud("Machinery", "name", "Zetor", "John Deere", new { avarangeConsumption = 12.5, licensePlate = "1B2 3456" });

        [Fact]
        public Task WorkCategories() => Crud("workCategory", "name", "Orba", "Setí", new { price = 1200 });

        /// <summary>
        /// Looking up a machine and a kind of work together must return the bare number 14.5 that
        /// was stored for that pair.
        /// </summary>
        [Fact]
        public async Task MachineConsumption()
        {
            await Crud("machineConsumption", "averageConsumption", 7.5, 9.5, new { workId = 1, machineId = 1 });
            var api = await Api.Register();
            var machine = (long)await api.Post("Machinery", new { name = "Zetor" });
            var work = (long)await api.Post("workCategory", new { name = "Orba" });
            await api.Post("machineConsumption", new { workId = work, machineId = machine, averageConsumption = 14.5 });
            Assert.Equal(14.5, (double)await api.Get($"machineConsumption/work/{work}/machinery/{machine}"));
        }

        /// <summary>
        /// Osivo costs 2000 for 100 units, so priceUnit is 2000 / 100 = 20. Only Hnojivo, in
        /// category 2, is related to barley, so category 2 with barley lists one item and category
        /// 1 lists none. The status row for category 2 expects merit 500, the price of its only
        /// item.
        /// </summary>
        [Fact]
        public async Task Stock()
        {
            await Crud("stock", "name", "Dusičnan", "Močovina", new { categoryId = 2, quantity = 10 });
            var api = await Api.Register();
            var wheat = (long)await api.Post("Crop", new { name = "Pšenice" });
            var barley = (long)await api.Post("Crop", new { name = "Ječmen" });
            await api.Post("stock/newStockItem", new { name = "Osivo", categoryId = 1, quantity = 100, price = 2000, cropRelation = new[] { wheat } });
            await api.Post("stock/newStockItem", new { name = "Hnojivo", categoryId = 2, quantity = 50, price = 500, cropRelation = new[] { wheat, barley } });
            var seed = (await api.List("stock/category/1")).Single();
            Assert.Equal("Osivo", (string)seed["name"]);
            Assert.Equal(20, (double)seed["priceUnit"]);
            Assert.Single(await api.List($"stock/category/2/relation/{barley}"));
            Assert.Empty(await api.List($"stock/category/1/relation/{barley}"));
            var status = await api.List("stock/status");
            Assert.Equal(500, (double)status.Single(s => (int)s["categoryId"] == 2)["merit"]);
        }

        /// <summary>
        /// Farm.Create gives one plan on a part of area 8, and the plan that Crud adds is deleted
        /// again, so crp/all and actualCropStatus each hold one row. Planning 25 units of a stock
        /// item that holds 10 leaves a need of 25 − 10 = 15, and with no fuel planned the fuel
        /// alarm list is empty.
        /// </summary>
        [Fact]
        public async Task CropRotationPlans()
        {
            var api = await Api.Register();
            var farm = await Farm.Create(api, "Kukuřice", Api.Year, 8);
            await Crud("crp", "description", "první", "druhý", new { partSoilBlockId = farm.Part, cropId = farm.Crop }, api);
            Assert.Equal(farm.Plan, (long)(await api.Get($"crp/crp/{farm.Part}"))["id"]);
            var plan = (await api.List($"crp/all/{Api.Year}")).Single();
            Assert.Equal("Kukuřice", (string)plan["crop"]["name"]);
            Assert.Equal(farm.Part, (long)plan["partSoilBlock"]["id"]);
            Assert.Single(await api.List($"crp/getBy/{Api.Year}/part/{farm.Part}"));
            Assert.Equal(8, (double)(await api.List($"crp/actualCropStatus/{Api.Year}")).Single()["totalArea"]);
            var stock = (long)await api.Post("stock", new { name = "Hnojivo", categoryId = 2, quantity = 10 });
            await api.Post("costPlan", new { crpId = farm.Plan, stockItemId = stock, quantiy = 25 });
            Assert.Equal(15, (double)(await api.List($"crp/stockMaterialAlarm/{Api.Year}")).Single()["needQuantity"]);
            Assert.Empty(await api.List($"crp/stockFuelAlarm/{Api.Year}"));
        }

        /// <summary>
        /// The work is planned on 10 May and 10 June; loadWorkPlan from 1 May to 10 May must return
        /// only the May entry, so its end date counts as included.
        /// </summary>
        [Fact]
        public async Task CostPlans()
        {
            await Crud("costPlan", "quantiy", 10.5, 20.5, new { crpId = 1 });
            var api = await Api.Register();
            var farm = await Farm.Create(api, "Oves", Api.Year, 4);
            var work = (long)await api.Post("workCategory", new { name = "Postřik" });
            await api.Post("costPlan", new { crpId = farm.Plan, workId = work, dateApplicationString = $"{Api.Year}-05-10" });
            await api.Post("costPlan", new { crpId = farm.Plan, workId = work, dateApplicationString = $"{Api.Year}-06-10" });
            Assert.Equal("Postřik", (string)(await api.List($"costPlan/crp/{farm.Plan}"))[0]["workCategory"]["name"]);
            var plan = await api.Post("costPlan/loadWorkPlan", new { from = $"{Api.Year}-05-01", to = $"{Api.Year}-05-10", type = false });
            Assert.Equal("Postřik", (string)plan.AsArray().Single()["workName"]);
            Assert.Equal("Oves", (string)plan[0]["cropName"]);
        }

        /// <summary>
        /// The record is dated 15 March at 10:00 UTC. The March query returns it with its vendor
        /// under dodavatel, and a range from 15 March to 15 March must still include it, so the end
        /// day counts whole.
        /// </summary>
        [Fact]
        public async Task BusinessRecords()
        {
            await Crud("businessRecord", "name", "Prodej obilí", "Nákup nafty", new { categoryId = 7 });
            var api = await Api.Register();
            var vendor = (long)await api.Post("Vendor", new { name = "Agro" });
            await api.Post("businessRecord", new { name = "Prodej", income = true, vendorId = vendor, categoryId = 7, createdAt = $"{Api.Year}-03-15T10:00:00Z" });
            var records = await api.Post("businessRecord/record", new { from = $"{Api.Year}-03-01", to = $"{Api.Year}-03-31", type = true });
            Assert.Equal("Agro", (string)records.AsArray().Single()["dodavatel"]["name"]);
            Assert.Equal("Prodej", (string)records[0]["categoryName"]);
            Assert.Single((await api.Post("businessRecord/getAllFromTo", new { from = $"{Api.Year}-03-15", to = $"{Api.Year}-03-15" })).AsArray());
        }

        /// <summary>
        /// The CRUD invoice belongs to another company, so this one starts with
        /// getLastInvoiceNumber 1. After invoice 1 is saved, that number becomes 2 and
        /// checkInvoiceNumber reports 1 as taken (false). Paying the invoice sets payStateName to
        /// Uhrazeno.
        /// </summary>
        [Fact]
        public async Task Invoices()
        {
            await Crud("invoice", "invoiceItemsCSV", "orba;1;1200", "setí;2;800", new { invoiceNumber = 1 });
            var api = await Api.Register();
            Assert.Equal(1, (long)await api.Get("invoice/getLastInvoiceNumber"));
            var id = (long)await api.Post("invoice/saveNewInvoice", new { invoiceNumber = 1, payType = true, totalCost = 1200, bankAccount = new { number = "123", bankCode = "0100", constSym = "0308", variableSym = "2024001", specSym = "" } });
            Assert.False((bool)await api.Get("invoice/checkInvoiceNumber/1"));
            Assert.Equal(2, (long)await api.Get("invoice/getLastInvoiceNumber"));
            Assert.Equal("2024001", (string)(await api.Get($"invoice/{id}"))["bankTransaction"]["variableSym"]);
            Assert.True((bool)await api.Get($"invoice/setStateTrue/{id}"));
            Assert.Equal("Uhrazeno", (string)(await api.Get($"invoice/{id}"))["payStateName"]);
            await api.Get($"invoice/setStateFalse/{id}");
            // A second company must get 404 for this invoice id instead of changing its state.
            var other = await Api.Register();
            Assert.Equal(HttpStatusCode.NotFound, (await other.Send(HttpMethod.Get, $"invoice/setStateTrue/{id}")).StatusCode);
            // After setStateFalse, the unpaid list for the whole year holds the invoice again.
            var unpaid = await api.Post("invoice/getAllFalseInvoice", new { from = $"{Api.Year}-01-01", to = $"{Api.Year}-12-31" });
            Assert.Equal("Neuhrazeno", (string)unpaid.AsArray().Single()["payStateName"]);
        }

        /// <summary>
        /// Three farms are made: area 9 this year, one last year, and one in a second company. The
        /// export must hold only the first, with its area 9, yield 6.5 and costs 12000 from
        /// Farm.Create appearing as cell values.
        /// </summary>
        [Fact]
        public async Task ExportCropRotation()
        {
            var api = await Api.Register();
            await Farm.Create(api, "Sója", Api.Year, 9);
            await Farm.Create(api, "Proso", Api.Year - 1, 2);
            await Farm.Create(await Api.Register(), "Lnička", Api.Year, 3);
            var response = await api.Send(HttpMethod.Get, $"Handlers/Export.ashx?year={Api.Year}");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The xlsx response is a zip: strings sit in xl/sharedStrings.xml and the first
            // sheet's cells in xl/worksheets/sheet1.xml, so the checks search their XML text.
            using (var workbook = new ZipArchive(await response.Content.ReadAsStreamAsync()))
            {
                var strings = new StreamReader(workbook.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd();
                var sheet = new StreamReader(workbook.GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();
                Assert.Contains("<t>Díl Sója</t>", strings);
                Assert.Contains("<t>Sója</t>", strings);
                Assert.DoesNotContain("Proso", strings);
                Assert.DoesNotContain("Lnička", strings);
                // Row 3 must be the last row, so the two plans left out of the export add no rows.
                Assert.Contains("<row r=\"3\">", sheet);
                Assert.DoesNotContain("<row r=\"4\">", sheet);
                Assert.Contains("<v>9</v>", sheet);
                Assert.Contains("<v>6.5</v>", sheet);
                Assert.Contains("<v>12000</v>", sheet);
            }
        }

        /// <summary>
        /// This is sent with a new Api that has no token; the empty path must return the HTML page
        /// titled Home Page.
        /// </summary>
        [Fact]
        public async Task HomePage()
        {
            var response = await new Api().Send(HttpMethod.Get, "");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("<title>Home Page</title>", await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// This is also anonymous: api/values lists two strings and api/values/5 returns one.
        /// </summary>
        [Fact]
        public async Task Values()
        {
            var api = new Api();
            Assert.Equal(new[] { "value1", "value2" }, (await api.List("api/values")).Select(v => (string)v));
            Assert.Equal("value", (string)await api.Get("api/values/5"));
        }
    }
}
