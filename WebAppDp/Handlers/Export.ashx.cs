/*
 * Streams the crop rotation Excel export for the current user's company as a file download, for a
 * chosen year.
 */
using System;
using System.Web;
using bussines.Managers;
using WebAppDp.Helpers;

namespace WebAppDp.Handlers
{
    public class Export : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            // Defaults to the current UTC year, and a year query value replaces it. A non-numeric
            // value makes int.Parse throw before any response header is set.
            var year = DateTimeOffset.UtcNow.Year;
            var yearStr = context.Request.QueryString["year"];
            if(!string.IsNullOrEmpty(yearStr))
            {
                year = int.Parse(yearStr);
            }
            context.Response.StatusCode = 200;
            context.Response.AddHeader("content-disposition", "attachment; filename=export.xlsx");
            context.Response.ContentType = "application/octet-stream";
            // The using block disposes the export stream once it has been copied into the
            // response.
            using(var stream = new ExportManager().ExportCropRotationExcel(year, IdentityHelper.CurrentUser.CompanyId))
            {
                stream.CopyTo(context.Response.OutputStream);
            }
        }

        public bool IsReusable
        {
            get
            {
                // Returning false keeps ASP.NET from reusing a handler instance across requests.
                return false;
            }
        }
    }
}
