/*
 * Serves UI text per culture. The English and Dutch XML resource files under ResourcePath are
 * parsed into name/value lists and kept together in the application cache under "Resources".
 * Lookups pick the list whose culture equals SessionHelper.CurrentCulture. The cache is filled on
 * the first lookup or by calling LoadResourceFile, and ResourcePath must be set before either.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CalvoVio.Model.Helper
{
    public class TranslatorHelper
    {
        private static string _currentCulture;

        public static string ResourcePath { get; set; }
        /// <summary>
        /// Only reads and writes _currentCulture; lookups go by SessionHelper.CurrentCulture
        /// instead, so setting this does not change which texts are returned.
        /// </summary>
        public static string CurrentCultrue
        {
            get
            {
                return _currentCulture;
            }
            set
            {
                _currentCulture = value;
            }
        }
        public TranslatorHelper()
        {
            _currentCulture = "en";
        }

        public static void LoadResourceFile()
        {
            List<Resources> cultures = new List<Resources>();
            // Paths are joined with a backslash, e.g. ResourcePath "R" gives
            // "R\en\Resources-en.xml"; a missing file makes File.ReadAllText throw.
            cultures.Add(ReadResources(new List<string> { ResourcePath+"\\en\\Resources-en.xml"}, "en"));
            cultures.Add(ReadResources(new List<string> { ResourcePath+"\\nl\\Resources-nl.xml" }, "nl"));
            // Replaces the whole cache entry, so calling this again reloads both files for every
            // user.
            System.Web.HttpRuntime.Cache["Resources"] = cultures;
        }

        private static Resources ReadResources(List<string> filePaths, string culture)
        {
            List<ResourceEntry> resources = new List<ResourceEntry>();

            foreach (string filePath in filePaths)
            {
                // Each Resource element under the Resources root becomes one entry built from its
                // name and value attributes.
                resources = XDocument.Parse(File.ReadAllText(filePath)).Element("Resources").Elements("Resource").Select(e => new ResourceEntry
                {
                    Name = e.Attribute("name").Value,
                    Value = e.Attribute("value").Value
                }).ToList();
            }


            return new Resources
            {
                Culture = culture,
                ResourcesList = resources
            };
        }

        //Currently active culture
        private static Resources GetResources()
        {
            try
            {
                if (System.Web.HttpRuntime.Cache["Resources"] == null)
                    LoadResourceFile();

                // If the session culture is neither "en" nor "nl", FirstOrDefault yields null.
                return ((List<Resources>)System.Web.HttpRuntime.Cache["Resources"]).Where(cl => cl.Culture == SessionHelper.CurrentCulture).FirstOrDefault();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string GetResourceByKey(string keyName)
        {
            try
            {
                var resources = GetResources();

                // Returns empty text both for an unknown key and for a null value; with duplicate
                // names the first entry wins.
                if (resources.ResourcesList.Any(key => key.Name == keyName))
                {
                    var result = resources.ResourcesList.Where(key => key.Name == keyName).FirstOrDefault().Value;
                    if (result == null)
                        return string.Empty;
                    else
                        return result;
                }
                else
                    return string.Empty;
            }
            catch (Exception)
            {
                // Any failure, including a null result from GetResources, comes back as the text
                // "Error" rather than an exception.
                return "Error";
            }
        }

        public List<ResourceEntry> GetAllResources()
        {
            try
            {
                var resources = GetResources();

                var data = resources.ResourcesList.ToList();

                return data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
