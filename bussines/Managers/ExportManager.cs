/*
 * Writes the embedded workbook template to a temp .xlsx file with a unique name and opens it in
 * Excel through COM interop. It then fills the first sheet with one row per crop rotation plan for
 * the given year and company, saves and closes it, and returns a read stream over the saved file.
 * Each plan's soil block and crop are looked up by id, and every service task is awaited
 * synchronously through Result.
 */
using bussines.Resources;
using bussines.Services;
using Data.Models;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace bussines.Managers
{
    public class ExportManager
    {

        /// <summary>
        /// Leaves the template's first two rows alone, so data starts at row 3 (Excel rows are
        /// 1-based).
        /// </summary>
        const int HEIGHT_OFFSET = 2;

        public Stream ExportCropRotationExcel(int year, long companyId)
        {
            var rootTemp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xlsx");
            // The using block closes the file, so Excel can open the template afterwards.
            using (var exportTemplateStream = new FileStream(rootTemp, 
                FileMode.OpenOrCreate, FileAccess.Write))
            {
                var bytes = Resources.Resources.export;
                exportTemplateStream.Write(bytes, 0, bytes.Count());

                exportTemplateStream.Flush();
            };

            var planService = new CropRotationPlanService();

            var excelApp = new Application();
            // Without this, prompts during Save or Close could block the automated session.
            excelApp.DisplayAlerts = false;
            Workbook excelBook = null;
            Worksheet worksheet = null;
            try
            {
                excelBook = excelApp.Workbooks.Open(rootTemp);

                worksheet = (Worksheet)excelBook.Sheets[1];

                var partService = new PartSoilBlockService();
                var cropService = new CropService();
                var row = HEIGHT_OFFSET + 1;
                // The loop blocks once for the plans and twice more for each plan.
                foreach (var plan in planService.GetPlansByYear(year, companyId).Result)
                {
                    var part = partService.GetById(plan.PartSoilBlockId).Result;
                    var crop = cropService.GetById(plan.CropId).Result;
                    // A missing part or crop writes null instead of throwing.
                    worksheet.Cells[row, 1] = part?.Description;
                    worksheet.Cells[row, 2] = crop?.Name;
                    worksheet.Cells[row, 3] = part?.Area;
                    worksheet.Cells[row, 4] = plan.AverageYield;
                    worksheet.Cells[row, 5] = plan.Costs;
                    row++;
                }

                excelBook.Save();
                excelBook.Close(true);
            }
            finally
            {
                // Excel is quit and its objects released whether the export succeeds or throws
                excelApp.Quit();
                // If Open throws, the book and sheet are still null and are skipped.
                foreach (var excelObject in new object[] { worksheet, excelBook, excelApp })
                {
                    if (excelObject != null && Marshal.IsComObject(excelObject))
                    {
                        Marshal.ReleaseComObject(excelObject);
                    }
                }
            }

            // The file is reopened for reading only after Excel has saved it and been released.
            return new FileStream(rootTemp, FileMode.Open, FileAccess.Read);
        }
    }
}
