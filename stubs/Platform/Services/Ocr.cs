// Stand-in for the platform's client of a cloud table-recognition (OCR) service: no such service
// is reached from here, so every picture comes back recognised as a workbook with one empty
// sheet (no text found), which the import then reads as a sheet without rows.
using System;
using System.IO;
using NPOI.XSSF.UserModel;

namespace BraraRia.N_PUBLIC2
{
    /// <summary>Answer of the recognition service.</summary>
    public class ALYOCRResult
    {
        public bool Success { get; set; }
        /// <summary>The recognised table as an .xlsx workbook in Base64.</summary>
        public string SuccessVaule { get; set; } = "";
        public string ErrorMessage { get; set; } = "";
    }

    public static class OCRUtils
    {
        /// <summary>Recognises the table in a picture (Base64); here: no text, an empty sheet.</summary>
        public static ALYOCRResult GetExcelByImageFromGTServer(string imageBase64)
        {
            if (string.IsNullOrEmpty(imageBase64))
                return new ALYOCRResult { ErrorMessage = "图片内容为空！" };
            XSSFWorkbook book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            using (MemoryStream ms = new MemoryStream())
            {
                book.Write(ms);
                return new ALYOCRResult { Success = true, SuccessVaule = Convert.ToBase64String(ms.ToArray()) };
            }
        }
    }
}
