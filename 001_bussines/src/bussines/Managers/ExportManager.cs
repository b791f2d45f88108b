using bussines.Resources;
using bussines.Services;
using Data.Models;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace bussines.Managers
{
    public class ExportManager
    {

        const int HEIGHT_OFFSET = 2;

        public Stream ExportCropRotationExcel(int year)
        {
            var rootTemp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xlsx");
            var assembly = Assembly.GetExecutingAssembly();
            using (var exportTemplateStream = new FileStream(rootTemp, 
                FileMode.OpenOrCreate, FileAccess.Write))
            {
                var bytes = Resources.Resources.export;
                exportTemplateStream.Write(bytes, 0, bytes.Count());

                exportTemplateStream.Flush();
            };

            var planService = new CropRotationPlanService();

            var excelApp = new Application();

            var excelBook = excelApp.Workbooks.Open(rootTemp);

            Worksheet worksheet = (Worksheet)excelBook.Sheets[1];


            excelBook.Save();
            excelBook.Close(true);

            return new FileStream(rootTemp, FileMode.Open, FileAccess.Read);
        }
    }
}
