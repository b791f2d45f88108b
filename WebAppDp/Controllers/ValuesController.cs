/*
 * Answers the default GET routes with fixed strings and accepts POST, PUT and DELETE without
 * acting on their input.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace WebAppDp.Controllers
{
    public class ValuesController : ApiController
    {
        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        /// <summary>
        /// The id is not used; every id gets the same string.
        /// </summary>
        public string Get(int id)
        {
            return "value";
        }

        public void Post([FromBody] string value)
        {
        }

        public void Put(int id, [FromBody] string value)
        {
        }

        public void Delete(int id)
        {
        }
    }
}
