using System;
using System.Collections.Generic;
using System.Linq;
using DataUp.Excel.Common;
using Microsoft.Office.Interop.Excel;

namespace DataUp.Excel.BizLogic
{
    /// <summary>
    /// Reads and writes the Metadata sheet: file metadata as name and value in columns A:B from
    /// row 1, parameter metadata in columns D:I under a header row, one parameter a row from row 2.
    /// </summary>
    public static class MetadataSheet
    {
        /// <summary>
        /// The file metadata fields, in the order they are shown and saved.
        /// </summary>
        public static readonly string[] FileFields = { "Title", "Creator", "Description", "Keywords", "Publisher", "PublicationYear", "Identifier" };

        private static readonly string[] RequiredFields = { "Title", "Creator", "Description", "Publisher", "PublicationYear" };

        private static readonly string[] ParameterHeaders = { "Entity Name", "Entity Description", "Parameter Name", "Description", "Type", "Units" };

        private static readonly object missing = System.Reflection.Missing.Value;

        #region File metadata
        /// <summary>
        /// The file metadata saved on the Metadata sheet; when none is saved, defaults from the
        /// document properties and the current year.
        /// </summary>
        public static List<MetadataDetail> XLGetFileMetadata(this _Workbook workbook)
        {
            var saved = new Dictionary<string, string>();
            var sheet = workbook.XLGetMetadataWorksheet();
            for (int row = 1; sheet != null && !string.IsNullOrEmpty(Text(sheet, "A", row)); row++)
            {
                saved[Text(sheet, "A", row)] = Text(sheet, "B", row);
            }
            if (saved.Count == 0)
            {
                var properties = workbook.XLGetDocumentProperties();
                Func<string, string> property = name => properties.ContainsKey(name) ? properties[name] : string.Empty;
                saved["Title"] = property("Title");
                saved["Creator"] = property("Author");
                saved["Description"] = property("Comments");
                saved["Keywords"] = property("Keywords");
                saved["Publisher"] = property("Company");
                saved["PublicationYear"] = DateTime.Now.Year.ToString();
            }
            return FileFields.Select(name => new MetadataDetail
            {
                Name = name,
                Value = saved.ContainsKey(name) ? saved[name] : string.Empty,
                IsRequired = RequiredFields.Contains(name)
            }).ToList();
        }

        /// <summary>
        /// Writes the file metadata to the Metadata sheet, creating the sheet when it is missing.
        /// </summary>
        public static void XLSaveFileMetadata(this _Workbook workbook, IEnumerable<MetadataDetail> metadata)
        {
            var sheet = workbook.XLGetMetadataWorksheet() ?? workbook.XLCreateMetadataWorksheet();
            var row = 1;
            foreach (var item in metadata)
            {
                Write(sheet, "A", row, item.Name);
                Write(sheet, "B", row++, item.Value);
            }
            for (; !string.IsNullOrEmpty(Text(sheet, "A", row)); row++)
            {
                sheet.get_Range("A" + row + ":B" + row, missing).Value2 = null;
            }
        }

        /// <summary>
        /// The citation, Creator (PublicationYear): Title. Publisher. Identifier, leaving out the
        /// identifier while it is empty.
        /// </summary>
        public static string GetCitation(IEnumerable<MetadataDetail> metadata)
        {
            Func<string, string> value = name => metadata.Where(m => m.Name == name).Select(m => m.Value).FirstOrDefault();
            var citation = string.Format("{0} ({1}): {2}. {3}.", value("Creator"), value("PublicationYear"), value("Title"), value("Publisher"));
            return string.IsNullOrWhiteSpace(value("Identifier")) ? citation : citation + " " + value("Identifier");
        }
        #endregion

        #region Parameter metadata
        /// <summary>
        /// The parameter metadata saved on the Metadata sheet; when none is saved, the ones taken
        /// from the headers.
        /// </summary>
        public static List<ParameterDetail> XLGetParameterMetadata(this _Workbook workbook)
        {
            var saved = new List<ParameterDetail>();
            var sheet = workbook.XLGetMetadataWorksheet();
            for (int row = 2; sheet != null && IsParameterRow(sheet, row); row++)
            {
                saved.Add(new ParameterDetail
                {
                    EntityName = Text(sheet, "D", row),
                    EntityDescription = Text(sheet, "E", row),
                    Name = Text(sheet, "F", row),
                    Description = Text(sheet, "G", row),
                    Type = Text(sheet, "H", row),
                    Units = Text(sheet, "I", row)
                });
            }
            return saved.Count > 0 ? saved : workbook.XLGetHeaderParameters();
        }

        /// <summary>
        /// One parameter for each header cell of each valid sheet.
        /// </summary>
        public static List<ParameterDetail> XLGetHeaderParameters(this _Workbook workbook)
        {
            var parameters = new List<ParameterDetail>();
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (workbook.IsValid(sheet))
                {
                    var cells = sheet.UsedRange.Cast<Range>().ToList();
                    var headerRow = cells.Min(c => c.Row);
                    parameters.AddRange(cells.Where(c => c.Row == headerRow && !string.IsNullOrEmpty(Convert.ToString(c.Value2)))
                        .Select(c => new ParameterDetail { EntityName = sheet.Name, Name = Convert.ToString(c.Value2) }));
                }
            }
            return parameters;
        }

        /// <summary>
        /// Replaces the saved parameter rows with the given ones, creating the sheet when missing.
        /// </summary>
        public static void XLSaveParameterMetadata(this _Workbook workbook, IEnumerable<ParameterDetail> parameters)
        {
            var sheet = workbook.XLGetMetadataWorksheet() ?? workbook.XLCreateMetadataWorksheet();
            workbook.XLClearParameterMetadata();
            var columns = "DEFGHI";
            for (int i = 0; i < ParameterHeaders.Length; i++)
            {
                Write(sheet, columns[i].ToString(), 1, ParameterHeaders[i]);
            }
            var row = 2;
            foreach (var item in parameters)
            {
                var values = new[] { item.EntityName, item.EntityDescription, item.Name, item.Description, item.Type, item.Units };
                for (int i = 0; i < values.Length; i++)
                {
                    Write(sheet, columns[i].ToString(), row, values[i]);
                }
                row++;
            }
        }

        /// <summary>
        /// Removes the saved parameter rows, leaving the header row.
        /// </summary>
        public static void XLClearParameterMetadata(this _Workbook workbook)
        {
            var sheet = workbook.XLGetMetadataWorksheet();
            for (int row = 2; sheet != null && IsParameterRow(sheet, row); row++)
            {
                sheet.get_Range("D" + row + ":I" + row, missing).Value2 = null;
            }
        }

        /// <summary>
        /// Replaces the saved parameter rows with the ones taken from the headers.
        /// </summary>
        public static void XLResetParameterMetadata(this _Workbook workbook)
        {
            workbook.XLSaveParameterMetadata(workbook.XLGetHeaderParameters());
        }
        #endregion

        /// <summary>
        /// A saved parameter row has an entity name or a parameter name.
        /// </summary>
        private static bool IsParameterRow(_Worksheet sheet, int row)
        {
            return !string.IsNullOrEmpty(Text(sheet, "D", row)) || !string.IsNullOrEmpty(Text(sheet, "F", row));
        }

        private static string Text(_Worksheet sheet, string column, int row)
        {
            return Convert.ToString(sheet.get_Range(column + row, missing).Value2);
        }

        private static void Write(_Worksheet sheet, string column, int row, string value)
        {
            sheet.get_Range(column + row, missing).Value2 = value;
        }
    }
}
