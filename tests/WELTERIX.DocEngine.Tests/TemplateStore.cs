/*
 * Creates template zips on disk for the tests, each with a MetaInfoCatalog.xml listing its
 * entries, in the forms folder the engine reads from configuration. Every test class writes into
 * that one shared folder and some tests change global settings, so parallel test runs are turned
 * off for the whole assembly.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELTERIX.DocEngine.Tests
{
    /// <summary>
    /// Writes template zips where the 002 MetaInfoProvider looks for them:
    /// Application.StartupPath + ExternalDocEngine.Forms.DirectoryPath.
    /// </summary>
    internal static class TemplateStore
    {
        public static string FormsFolder
        {
            // The configured path is appended as it stands, with no separator added in between.
            get { return Application.StartupPath + ConfigurationManager.AppSettings["ExternalDocEngine.Forms.DirectoryPath"]; }
        }

        /// <summary>
        /// Builds "handle" (e.g. 1151001_5.04.zip) from meta-info name / xml pairs, with its
        /// MetaInfoCatalog.xml.
        /// </summary>
        public static string Write(string handle, IDictionary<string, string> metaInfos)
        {
            Directory.CreateDirectory(FormsFolder);
            // Each meta-info name becomes an entry named that name plus .xml, and the catalog
            // lists it under the same name.
            var catalog = "<MetaInfoCatalog>" + string.Concat(metaInfos.Keys.Select(name =>
                "<MetaInfo><MetaInfoName>" + name + "</MetaInfoName><FileName>" + name + ".xml</FileName></MetaInfo>")) +
                "</MetaInfoCatalog>";
            using (var zip = new ZipFile())
            {
                zip.AddEntry("MetaInfoCatalog.xml", catalog, Encoding.UTF8);
                foreach (var metaInfo in metaInfos)
                {
                    zip.AddEntry(metaInfo.Key + ".xml", metaInfo.Value, Encoding.UTF8);
                }
                zip.Save(Path.Combine(FormsFolder, handle));
            }
            return handle;
        }
    }
}
