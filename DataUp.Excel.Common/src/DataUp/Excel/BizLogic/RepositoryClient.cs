using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using DataUp.Excel.Common;
using Microsoft.Office.Interop.Excel;

namespace DataUp.Excel.BizLogic
{
    /// <summary>
    /// What is posted to a repository: the file metadata, the parameter metadata and one CSV text
    /// per valid sheet.
    /// </summary>
    public class PostDetail
    {
        public List<MetadataDetail> FileMetadata { get; set; }

        public List<ParameterDetail> ParameterMetadata { get; set; }

        /// <summary>
        /// The CSV text of each valid sheet, by sheet name.
        /// </summary>
        public Dictionary<string, string> Sheets { get; set; }
    }

    /// <summary>
    /// Talks to the data repositories listed in Repositories.xml.
    /// </summary>
    public static class RepositoryClient
    {
        /// <summary>
        /// The repositories of a Repositories.xml file: Repository elements with Name, Type, Url
        /// and IsPasswordRequired attributes.
        /// </summary>
        public static List<RepositoryModel> GetRepositories(string path)
        {
            return XDocument.Load(path).Root.Elements("Repository").Select(r => new RepositoryModel
            {
                RepositoryName = (string)r.Attribute("Name"),
                RepositoryType = (string)r.Attribute("Type"),
                Url = (string)r.Attribute("Url"),
                IsPasswordRequired = (bool?)r.Attribute("IsPasswordRequired") ?? false
            }).ToList();
        }

        /// <summary>
        /// The repository's user agreement text.
        /// </summary>
        public static string GetAgreement(RepositoryModel repository)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(repository.Url.TrimEnd('/') + "/agreement");
            }
        }

        /// <summary>
        /// Posts the workbook with basic credentials when the repository needs them and returns
        /// the new identifier; a WebException with status 401 means wrong credentials.
        /// </summary>
        public static string Post(RepositoryModel repository, PostDetail post)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                if (repository.IsPasswordRequired)
                {
                    var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(repository.UserName + ":" + repository.UserPassword));
                    client.Headers[HttpRequestHeader.Authorization] = "Basic " + credentials;
                }
                client.Headers[HttpRequestHeader.ContentType] = "application/xml; charset=utf-8";
                return client.UploadString(repository.Url.TrimEnd('/') + "/post", post.SerializeObject("Post"));
            }
        }

        /// <summary>
        /// Builds the post: file and parameter metadata from the Metadata sheet, and the cell
        /// values of each valid sheet as CSV.
        /// </summary>
        public static PostDetail XLGetPostDetail(this _Workbook workbook)
        {
            var sheets = new Dictionary<string, string>();
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (workbook.IsValid(sheet))
                {
                    var rows = sheet.UsedRange.Cast<Range>().GroupBy(c => c.Row)
                        .Select(row => string.Join(",", row.Select(c => Quote(Convert.ToString(c.Value2)))));
                    sheets.Add(sheet.Name, string.Join("\r\n", rows));
                }
            }
            return new PostDetail { FileMetadata = workbook.XLGetFileMetadata(), ParameterMetadata = workbook.XLGetParameterMetadata(), Sheets = sheets };
        }

        private static string Quote(string value)
        {
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
