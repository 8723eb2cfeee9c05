/*
 * Static helpers for web requests: one reads the caller's IP address from the current HTTP
 * request, and one wraps a result in an APIResponce holding either encrypted JSON or the plain
 * object, depending on configuration.
 */
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using System;
using System.Configuration;
using System.Web;

namespace CalvoVio.Model.Helper
{
    public class CommanHelper
    {
        public static String GetIPAddress()
        {
            // Uses X-Forwarded-For as received and falls back to REMOTE_ADDR only when it is null
            // or empty; requires HttpContext.Current.
            string fordwardedHeaders = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (String.IsNullOrEmpty(fordwardedHeaders))
            {
                fordwardedHeaders = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            }
            return fordwardedHeaders;
        }

        public static APIResponce<T> GetAPIResponce<T>(T Data)
        {
            APIResponce<T> response = new APIResponce<T>();
            System.Web.Script.Serialization.JavaScriptSerializer oSerializer =
                new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };
            // Serialization runs before the branch, so it happens even when the plain object is
            // returned.
            string sJSON = oSerializer.Serialize(Data);


            // A missing isEnableEncryption setting throws on ToString, and text other than true or
            // false makes Convert.ToBoolean throw.
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["isEnableEncryption"].ToString()))
            {
                response.isEncrypted = true;
                response.Data = Encryption.aesEncrypt(sJSON.ToString(), ConfigurationManager.AppSettings["AESKey"].ToString(), ConfigurationManager.AppSettings["AESIV"].ToString());

            }
            else
            {
                response.isEncrypted = false;
                response.typeData = Data;
            }
            return response;
        }
    }
}
