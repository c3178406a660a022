/*
 * Example: logs in to the warehouse service named by app.xml (WebService), takes the palm for the
 * user, lists the palm's stock-taking tasks and counts the first one.
 *     mono ServiceClient.exe [user] [password] [count]
 */
using System;
using System.Data;
using SmartInterFace_BLL;
using SmartInterFace_BLL.Base_WR;
using SmartInterFace_BLL.BLL;

namespace ServiceClient
{
    /// <summary>
    /// Reads the palm number, department and server address through App_WR and sets
    /// Utility.WebServiceUrl before any service object is made. It then calls the service through
    /// the Interface_Login and TakeStock interfaces in order: login check, palm change, task list,
    /// count. The exit code is 1 when CheckLogin refuses the user, and 0 otherwise.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            string user = args.Length > 0 ? args[0] : "admin", pwd = args.Length > 1 ? args[1] : "123";
            App_WR app = new App_WR();
            string palmno = app.Read("PlamNo"), depid = app.Read("depid");
            Utility.WebServiceUrl = "http://" + app.Read("WebService") + "/Pelvalio_PDAService/";

            Interface_Login login = new UserLogin();
            if (!login.CheckLogin(user, pwd))
            {
                Console.WriteLine("wrong user or password");
                return 1;
            }
            login.ChangUser(palmno, user, depid);
            Console.WriteLine(user + " on " + palmno + ", server time " + new TakeStockInfo().GetServerTime());

            TakeStock take = new TakeStockInfo();
            // Stock-taking tasks are asked for by the number of TaskType.PdTask as text, with the
            // norm check type. The rows are read by the column names printed below.
            DataTable tasks = take.GetSTakeStockData(palmno, ((int)Utility.TaskType.PdTask).ToString(), depid, Utility.IschekType.norm);
            foreach (DataRow r in tasks.Rows)
                Console.WriteLine(r["serial"] + "  " + r["warehouse"] + "  " + r["fittingscoding"] + " " + r["fittingsname"] + "  book " + r["fitcount"] + "  counted " + r["pdcount"]);
            if (tasks.Rows.Count > 0)
            {
                // Only the first task is counted. Without a third argument its book count is sent
                // as the counted value, so fitcount 12 is counted as 12.
                string serial = (string)tasks.Rows[0]["serial"], count = args.Length > 2 ? args[2] : (string)tasks.Rows[0]["fitcount"];
                Console.WriteLine("count " + serial + " as " + count + ": " + take.UpPdTaskCheck(Utility.PDTaskCheckType.norm, serial, count, "", palmno, user));
            }
            return 0;
        }
    }
}
