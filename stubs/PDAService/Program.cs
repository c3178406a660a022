/*
 * Stand-in for the warehouse web service that SmartInterFace_BLL calls (the real server can't be
 * had here). A console program on HttpListener bound to 127.0.0.1:
 *     mono PDAService.exe [port, default 8731] [data file, default pdaservice.json beside the exe]
 * It answers the GET methods under /Pelvalio_PDAService/Pelvalio_Android_PDAService.svc/ and
 * /Pelvalio_PDAService/Pelvalio_PutAway_PDAService.svc/ with JSON (lists of rows whose field names
 * are the PrivaLia models' property names, strings, true/false) and the SOAP method
 * GetZCStockUpData of the WS_PDA service (any path ending .asmx) with a DataSet. Any other GET
 * (the bare .svc or .asmx address) answers a short page.
 * The data file is one JSON object: "settings" and one array of rows per table. Every value is
 * text. Task rows carry "status": 0 new, 1 received by the handheld, 2 done. What a call changes
 * is written back to the data file at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Formatting = Newtonsoft.Json.Formatting;
using Newtonsoft.Json.Linq;

namespace PDAService
{
    static class Program
    {
        static string dataFile;
        static JObject db;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pdaservice.json");
            db = JObject.Parse(File.ReadAllText(dataFile));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("PDAService on http://127.0.0.1:" + port + "/ with " + dataFile);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string reply, type = "application/json; charset=utf-8";
                try
                {
                    string path = ctx.Request.Url.AbsolutePath;
                    int svc = path.IndexOf(".svc/", StringComparison.OrdinalIgnoreCase);
                    if (ctx.Request.HttpMethod == "POST" && path.EndsWith(".asmx", StringComparison.OrdinalIgnoreCase))
                    {
                        reply = Soap(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                        type = "text/xml; charset=utf-8";
                    }
                    else if (svc >= 0)
                        reply = Call(path.Substring(svc + 5), ctx.Request.QueryString.Get).ToString(Formatting.None);
                    else
                    {
                        reply = "<html><body>PDAService stand-in: " + path + "</body></html>";
                        type = "text/html; charset=utf-8";
                    }
                }
                catch (Exception ex)
                {
                    ctx.Response.StatusCode = 500;
                    reply = ex.Message;
                }
                Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + ctx.Response.StatusCode);
                byte[] body = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>
        /// One service method: its name and its query values in, the JSON reply out.
        /// </summary>
        static JToken Call(string name, Func<string, string> q)
        {
            string palmno = q("palmno") ?? q("PalmNo"), now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            switch (name)
            {
                // login, palms, settings
                case "CheckLogin":
                    return Rows("users", "loginid", q("username"), "pwd", q("pwd")).Count > 0;
                case "ChangUser":
                    if (Rows("palms", "palmno", palmno).Count == 0)
                        Table("palms").Add(new JObject(new JProperty("palmno", palmno)));
                    return Set(Rows("palms", "palmno", palmno), "loginid", q("LoginID"), "depid", q("depid"), "logintime", now) > 0;
                case "PDAStandard":
                    return (string)db["settings"]["pdastandard"];
                case "PDAScanCheck":
                    return (string)db["settings"]["scancheck"];
                case "GetPdaVersion":
                    return new JArray(db["settings"]["version"], db["settings"]["download"]);
                case "GetServerTime":
                    return now;
                case "GetRemarktype":
                    return Table("remarktypes");

                // tasks of the handheld
                case "GetTaskCount":
                    return new JArray(TaskCount(palmno));
                case "SysTaskConnect":
                    // status 2: the task was received; 0 (also a WCF int left out): not received, it stays new
                    string[] tables = q("status") == "2" ? TaskTables(q("moditype")) : new string[0];
                    return Done(tables.Sum(t => Set(Rows(t, "serial", q("serial"), "palmno", palmno, "status", "0"), "status", "1")));
                case "StockTask":
                    return Open(Rows("pdtasks", "palmno", palmno, "depid", q("depid"), "pdtype", "2")).Count.ToString();

                // stock-up (replenishment)
                case "GetTakeBillandStockData":
                    return List(Open(Rows("stockup", "palmno", palmno, "depid", q("depid"))));
                case "GetTakeBillandStockBillno":
                    return List(Open(Rows("stockbills", "palmno", palmno)));
                case "UpdataStockCount":
                    return Done(Set(Open(Rows("stockup", "serial", q("serial"))), "dealcount", q("dealcount"), "loginid", q("loginid")));
                case "SaveStockUp":
                    List<JObject> up = Open(Rows("stockup", "serial", q("serial"), "billno", q("billno"), "stocktype", q("stocktype"), "fittingscoding", q("fittingscoding")));
                    foreach (JObject row in up)
                        Set(new[] { row }, "stockedcounts", (string)row["dealcount"], "status", "2");
                    if (Open(Rows("stockup", "billno", q("billno"))).Count == 0)
                        Set(Rows("stockbills", "billno", q("billno")), "status", "2");
                    return Done(up.Count);

                // send batches and boxes
                case "GetSendbatch":
                    return List(Rows("sendbatches", "senddep", q("senddep")));
                case "GetBoxCountByNo":
                    return List(Rows("boxes", "packboxno", q("packboxno")));
                case "GetBoxCountByNoCheck":
                    return List(Rows("boxes", "unitesendboxserial", q("unitesendboxserial"), "sendboxserial", q("sendboxserial")));
                case "GetboxCountByTow":
                    return List(Rows("boxes", "unitesendboxserial", q("unitesendboxserial")));
                case "UpdateBoxCountByNo":
                    int scanned = 0;
                    foreach (JObject box in Rows("boxes", "packboxno", q("packboxno")))
                        scanned += Set(new[] { box }, "status", "44", "scancount", (int.Parse((string)box["scancount"]) + 1).ToString());
                    return Done(scanned);
                case "updatesend_AddtoSendbatch":
                    if (Rows("sendbatches", "sendbatchno", q("sendbatchno")).Count == 0)
                        return "放款批次不存在";
                    int added = Set(Rows("boxes", "sendboxserial", q("sendboxserial")), "sendbatchno", q("sendbatchno"), "isaddbatch", "1", "addcarriage", q("addcarriage"), "loginid", q("loginid"));
                    return added > 0 ? "加入成功" : "放款单不存在";
                case "InputMoney":
                    string by = q("Isunitesendboxserial").Equals("true", StringComparison.OrdinalIgnoreCase) ? "unitesendboxserial" : "sendboxserial";
                    return Set(Rows("boxes", by, q("sendboxserial")), "inputmoney", "1", "inputtime", now) > 0;

                // bills checked on arrival
                case "CheckStockBill":
                    return List(Open(Rows("bills", "depid", q("depid"))));
                case "BillDetial":
                    return List(Rows("billdetails", "buyno", q("buyno")));
                case "BillDetialPro":
                    HashSet<string> buynos = new HashSet<string>(Rows("bills", "accid", q("Accid"), "depid", q("depid")).Select(b => (string)b["buyno"]));
                    return List(Table("billdetails").Cast<JObject>().Where(d => buynos.Contains((string)d["buyno"])));
                case "inventory":
                    int counted = 0;
                    foreach (JObject line in Rows("billdetails", "buyserial", q("buyserial"), "buyno", q("buyno")))
                        counted += Set(new[] { line }, "checkedcount", q("checkedcount"), "notarraivedcount", (BillTotal(line) - int.Parse(q("checkedcount"))).ToString(), "loginid", q("LoginID"));
                    return Done(counted);
                case "InventoryProving":
                    int count = int.Parse(q("checkdcount"));
                    return Rows("billdetails", "buyserial", q("BuySerial")).Any(d => count >= 0 && count <= BillTotal(d));

                // location checks
                case "GetCheckWareHouse":
                    return List(Open(Rows("checkwarehouse", "palmno", palmno)).Where(r => q("SiftType") == "0" || (string)r["checktype"] == q("SiftType")));
                case "UpdateCheckStatus":
                    return Done(Set(Rows("checkwarehouse", "serial", q("serial"), "palmno", palmno), "fitstatus", q("fitstatus"), "loginid", q("loginid"), "wareremark", q("remark"), "waremaxcount", q("maxcount")));
                case "CheckNewhouseCode":
                    return Rows("locations", "warehouse", q("newwarehouse"), "depid", q("depid")).Count > 0;
                case "MoveWare":
                    if (Rows("locations", "warehouse", q("newwarehouse"), "depid", q("depid")).Count == 0)
                        return "0";
                    Set(Open(Rows("checkwarehouse", "palmno", palmno, "fittingscoding", q("fittingscoding"))), "newwarehouse", q("newwarehouse"));
                    return Done(Set(Rows("stock", "fittingscoding", q("fittingscoding"), "depid", q("depid")), "warehouse", q("newwarehouse"), "loginid", q("loginid")));
                case "SaveTaskCheckWareHouse":
                    return Done(Set(Rows("checkwarehouse", "serial", q("serial"), "palmno", palmno), "status", "2", "loginid", q("loginid")));

                // picking (remove storage): tasks of pdtype 3
                case "GetRemoveStorage":
                    return List(Open(Rows("pdtasks", "palmno", palmno, "pdtype", "3")));
                case "SaveRemoveCount":
                    return Done(Set(Open(Rows("pdtasks", "serial", q("serial"), "palmno", palmno)), "status", "2", "ismove", q("Ismove"), "loginid", q("loginid"), "pdtime", now));
                case "SaveAllRemoveTask":
                    return Done(Set(Open(Rows("pdtasks", "palmno", palmno, "pdtype", "3")), "status", "2", "loginid", q("LoginId"), "pdtime", now));

                // look-ups
                case "SearchByWareCode":
                    bool withStock = q("Isinventory").Equals("true", StringComparison.OrdinalIgnoreCase);
                    return List(Rows("stock", "warehouse", q("WarehouseCode"), "depid", q("depid")).Where(r => !withStock || (string)r["wareamount"] != "0"));
                case "SerchbyFittingCoding":
                    return List(Rows("stock", "fittingscoding", q("fittingscoding"), "depid", q("depid")));
                case "GetCheckTaskDataByPalm":
                    return List(Open(Rows("pdtasks", "palmno", palmno, "pdtype", "2")));

                // put-away
                case "GetPutStorageRackData":
                    return List(Lock(Open(Rows("putaway", "palmno", palmno)), q("longinID")));
                case "UpdataCountOnsale":
                    return Done(Set(Open(Rows("putaway", "serial", q("serial"), "palmno", palmno)), "dealcount", q("dealcount"), "dealloginid", q("loginid")));
                case "SavaOnsale":
                    return Done(Set(Open(Rows("putaway", "serial", q("serial"))), "status", "2", "overtime", now));

                // stock-taking: tasks of pdtype 1 and 2; IsCheckType 0 all, 1 not counted yet, 2 counted unlike the book
                case "GetSTakeStockData":
                    string check = q("IsCheckType");
                    return List(Open(Rows("pdtasks", "palmno", palmno, "pdtype", q("pdtype"), "depid", q("depid"))).Where(r => check == "1"
                        ? (string)r["pdcount"] == "" : check != "2" || (string)r["pdcount"] != "" && (string)r["pdcount"] != (string)r["fitcount"]));
                case "UpPdTaskCheck":
                    return Done(Set(Open(Rows("pdtasks", "serial", q("serial"), "palmno", palmno)), "fitstatus", q("checktype"), "pdcount", q("pdcount"),
                        "remarktype", q("remarktype"), "remark", q("remark").Trim(), "loginid", q("loginid"), "pdtime", now, "status", "1"));
                case "SaveTask":
                    return Done(Set(Open(Rows("pdtasks", "serial", q("serial"), "depid", q("depid"))), "status", "2", "loginid", q("LoginId")));
                case "SaveAllTask":
                    return Done(Set(Open(Rows("pdtasks", "palmno", palmno, "pdtype", q("pdtype"))), "status", "2", "loginid", q("LoginId")));
            }
            throw new ArgumentException("unknown method " + name);
        }

        /// <summary>
        /// GetZCStockUpData(depid, fittingscodingItem): the open stock-up rows of that part in that
        /// department, as a DataSet in the SOAP reply that a .NET web-service proxy reads.
        /// </summary>
        static string Soap(string request)
        {
            XmlDocument req = new XmlDocument();
            req.LoadXml(request);
            Func<string, string> arg = n => req.GetElementsByTagName(n, "http://tempuri.org/")[0]?.InnerText ?? "";
            if (req.GetElementsByTagName("GetZCStockUpData", "http://tempuri.org/").Count == 0)
                throw new ArgumentException("unknown SOAP method");
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("Table");
            List<JObject> rows = Open(Rows("stockup", "depid", arg("depid"), "fittingscoding", arg("fittingscodingItem")));
            foreach (JObject row in rows)
                foreach (JProperty p in row.Properties())
                    if (!dt.Columns.Contains(p.Name))
                        dt.Columns.Add(p.Name);
            foreach (JObject row in rows)
            {
                DataRow r = dt.NewRow();
                foreach (JProperty p in row.Properties())
                    r[p.Name] = (string)p.Value;
                dt.Rows.Add(r);
            }
            ds.AcceptChanges();
            StringWriter sw = new StringWriter();
            XmlWriter w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true });
            w.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
            w.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
            w.WriteStartElement("GetZCStockUpDataResponse", "http://tempuri.org/");
            w.WriteStartElement("GetZCStockUpDataResult", "http://tempuri.org/");
            ds.WriteXmlSchema(w);
            ds.WriteXml(w, XmlWriteMode.DiffGram);
            w.WriteEndDocument();
            w.Close();
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sw;
        }

        static JArray Table(string name)
        {
            return (JArray)db[name];
        }

        /// <summary>
        /// The rows of a table whose fields equal the given values (pairs of field name and value).
        /// </summary>
        static List<JObject> Rows(string table, params string[] fieldValues)
        {
            return Table(table).Cast<JObject>().Where(r => Matches(r, fieldValues)).ToList();
        }

        static bool Matches(JObject row, string[] fieldValues)
        {
            for (int i = 0; i < fieldValues.Length; i += 2)
                if ((string)row[fieldValues[i]] != (fieldValues[i + 1] ?? ""))
                    return false;
            return true;
        }

        /// <summary>
        /// Rows not done yet.
        /// </summary>
        static List<JObject> Open(IEnumerable<JObject> rows)
        {
            return rows.Where(r => (string)r["status"] != "2").ToList();
        }

        static JArray List(IEnumerable<JObject> rows)
        {
            return new JArray(rows.Cast<object>().ToArray());
        }

        /// <summary>
        /// Sets fields (pairs of name and value) on the rows, writes the data file, and returns how
        /// many rows changed.
        /// </summary>
        static int Set(IEnumerable<JObject> rows, params string[] fieldValues)
        {
            int n = 0;
            foreach (JObject row in rows.ToList())
            {
                for (int i = 0; i < fieldValues.Length; i += 2)
                    row[fieldValues[i]] = fieldValues[i + 1] ?? "";
                n++;
            }
            File.WriteAllText(dataFile, db.ToString(Formatting.Indented));
            return n;
        }

        /// <summary>
        /// A save's reply: "1" when a row changed, else "0".
        /// </summary>
        static JToken Done(int changed)
        {
            return changed > 0 ? "1" : "0";
        }

        static List<JObject> Lock(List<JObject> rows, string loginid)
        {
            Set(rows, "dealloginid", loginid);
            return rows;
        }

        /// <summary>
        /// A bill line's whole count: what has been checked plus what has not arrived.
        /// </summary>
        static int BillTotal(JObject d)
        {
            return int.Parse((string)d["checkedcount"]) + int.Parse((string)d["notarraivedcount"]);
        }

        /// <summary>
        /// The moditype of SysTaskConnect names the tables of that kind of task; All (0) names them all.
        /// </summary>
        static string[] TaskTables(string moditype)
        {
            switch (moditype)
            {
                case "1": case "2": case "5": return new[] { "pdtasks" };
                case "3": return new[] { "stockup" };
                case "6": case "8": return new[] { "putaway" };
                case "11": return new[] { "checkwarehouse" };
                case "0": return new[] { "pdtasks", "stockup", "putaway", "checkwarehouse" };
            }
            return new string[0];
        }

        /// <summary>
        /// The handheld's task counts: new (status 0) and all not done, per kind of task.
        /// </summary>
        static JObject TaskCount(string palmno)
        {
            JObject c = new JObject();
            Action<string, string, List<JObject>> count = (newName, allName, rows) =>
            {
                c[newName] = rows.Count(r => (string)r["status"] == "0").ToString();
                c[allName] = Open(rows).Count.ToString();
            };
            count("newddcount", "ddcount", Rows("pdtasks", "palmno", palmno, "pdtype", "1"));
            count("newpdcount", "pdcount", Rows("pdtasks", "palmno", palmno, "pdtype", "2"));
            count("newchangewarecount", "changewarecount", Rows("pdtasks", "palmno", palmno, "pdtype", "3"));
            count("newstockcount", "stockcount", Rows("stockup", "palmno", palmno));
            count("newonsalecount", "onsalecount", Rows("putaway", "palmno", palmno));
            count("accheckwarehousenew", "accheckwarehouseall", Rows("checkwarehouse", "palmno", palmno));
            return c;
        }
    }
}
