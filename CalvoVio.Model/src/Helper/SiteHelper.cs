using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace CalvoVio.Helper
{
    /// <summary>
    /// Password hashing and XML value lookups shared by the repositories.
    /// </summary>
    public class SiteHelper
    {
        /// <summary>
        /// A random salt of the given number of bytes, as Base64 text.
        /// </summary>
        public static string GenerateSalt(int size)
        {
            byte[] buffer = new byte[size];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            return Convert.ToBase64String(buffer);
        }

        /// <summary>
        /// Hashes password followed by salt (UTF-8) with the named algorithm ("SHA1", "MD5",
        /// "SHA256", ...) and returns the hash as upper-case hex, the form
        /// FormsAuthentication.HashPasswordForStoringInConfigFile gives. Logins compare this text
        /// with the stored HashedPassword for equality.
        /// </summary>
        public static string CreatePasswordHash(string password, string salt, string passwordFormat)
        {
            using (HashAlgorithm algorithm = HashAlgorithm.Create(passwordFormat))
            {
                if (algorithm == null)
                {
                    throw new ArgumentException("Unknown hash algorithm: " + passwordFormat, "passwordFormat");
                }
                byte[] hash = algorithm.ComputeHash(Encoding.UTF8.GetBytes(password + salt));
                StringBuilder builder = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("X2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// The text of the first node the XPath selects in the XML, or an empty string when none
        /// matches.
        /// </summary>
        public static string GetXMLValues(string xml, string xpath)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            XmlNode node = document.SelectSingleNode(xpath);
            return node != null ? node.InnerText : string.Empty;
        }

        /// <summary>
        /// As GetXMLValues, for pre-filling a form: XML that does not parse or an XPath that is not
        /// valid leaves the field empty instead of failing the whole form.
        /// </summary>
        public static string GetXMLValuesForPrefilledForm(string xml, string xpath)
        {
            try
            {
                return GetXMLValues(xml, xpath);
            }
            catch (XmlException)
            {
                return string.Empty;
            }
            catch (System.Xml.XPath.XPathException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The inner markup of the first node the XPath selects, so an HTML field keeps its tags;
        /// empty when nothing matches or the XML does not parse.
        /// </summary>
        public static string GetXMLValuesForHtmlContent(string xml, string xpath)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(xml);
                XmlNode node = document.SelectSingleNode(xpath);
                return node != null ? node.InnerXml : string.Empty;
            }
            catch (XmlException)
            {
                return string.Empty;
            }
            catch (System.Xml.XPath.XPathException)
            {
                return string.Empty;
            }
        }
    }
}
