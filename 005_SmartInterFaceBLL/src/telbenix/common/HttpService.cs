/*
 * Runs every service call as one synchronous GET. GetResponse fetches the body as trimmed UTF-8
 * text, and the helpers turn that text into a string array, an unquoted string, a bool or a
 * DataTable through JsonDal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using wcfJson;

namespace telbenix.common
{
    public class HttpService
    {
        public static string GetResponse(string url)
        {
            GC.Collect();
            string output = "";
            HttpWebResponse response=null;
            HttpWebRequest request = null;

            try
            {
                // This limit is process-wide, so setting it on each call affects every later
                // request to any host.
                ServicePointManager.DefaultConnectionLimit = 200;
                request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Method = "GET";
                response = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                output = reader.ReadToEnd().Trim();
                reader.Close();
            }
            catch (ThreadAbortException ex)
            {
                string messages = ex.Message;
            }
            catch (WebException)
            {
                // Web and other errors reach the caller unchanged once the finally block has run.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // This runs on success and on failure alike, so the response is always closed and
                // the request aborted.
                if (response != null)
                    response.Close();
                if (request != null)
                    request.Abort();
            }
            return output;
        }

        public static string[] GetUrlStringArr(string url)
        {
            string strRes=GetResponse(url);
            string[] strarr = JsonDal.Deserialize<string[]>(strRes);
            return strarr;
        }

        public static string GetUrlString(string url)
        {
            string strRes = GetResponse(url);
            // Removes every double quote, not just the enclosing pair, so "1" becomes 1 and any
            // embedded quotes are lost.
            return strRes.Replace("\"", "");
        }

        public static bool GetUrlBool(string url)
        {
            string strRes=GetResponse(url);
            // The match is exact and case-sensitive: only true or "true" gives true, while "True"
            // or any error text gives false.
            return strRes.Replace("\"", "")=="true";
        }

       

        public static DataTable GetUrlDataTable<T>(string url)
        {
            string strRes=GetResponse(url);
           // A body that is empty after trimming returns null instead of a table, so callers must
           // check for null.
           if (!string.IsNullOrEmpty(strRes))
           {
               List<T> ListData = JsonDal.Deserialize<List<T>>(strRes);
               
               DataTable dt=JsonDal.ToDataTable<T>(ListData);
               return dt;
           }
           else
           {
               return null;
           }
        }
    }
}
