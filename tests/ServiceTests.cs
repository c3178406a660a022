/*
 * Runs each service client class against a freshly started service process. xUnit creates a new
 * ServiceTests instance per test, so the constructor starts a ServiceFixture with its own copy of
 * the data file and points the static Utility.WebServiceUrl at it, and Dispose stops it
 * afterwards. Most tests read, change, then read again, and some read the data file itself to see
 * what the service stored. Expected counts and serials follow the pdaservice.json file that the
 * fixture copies.
 */
using System;
using System.Data;
using System.IO;
using SmartInterFace_BLL;
using SmartInterFace_BLL.BLL;
using Xunit;

namespace AldeNix.Tests
{
    /// <summary>
    /// The service client against the stand-in, each test with a fresh copy of the data file.
    /// </summary>
    public class ServiceTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the service is already
        /// answering when the URL is set.
        /// </summary>
        readonly ServiceFixture service = new ServiceFixture();

        public ServiceTests()
        {
            // The URL is static and outlives this instance; each test's constructor sets it again.
            Utility.WebServiceUrl = service.WebServiceUrl;
        }

        public void Dispose()
        {
            // Kills the process and deletes this test's data file copy, so changes never carry
            // over to the next test.
            service.Dispose();
        }

        /// <summary>
        /// Casts the cell to string, which throws on DBNull or a non-string value; every column
        /// read here comes back as a string.
        /// </summary>
        static string Cell(DataTable dt, int row, string column)
        {
            return (string)dt.Rows[row][column];
        }

        [Fact]
        public void UserLogsInAndTakesThePalm()
        {
            Interface_Login login = new UserLogin();
            Assert.False(login.CheckLogin("zhang", "wrong"));
            Assert.True(login.CheckLogin("zhang", "456"));
            // PDA02 is the second entry in the data file's palms array, which is why index 1 is
            // read.
            login.ChangUser("PDA02", "zhang", "02");
            Assert.Equal("zhang", (string)Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(service.DataFile))["palms"][1]["loginid"]);
            // PDAStandard and PDAScanCheck return the service's strings 0 and 1 unchanged.
            Assert.Equal("0", login.PDAStandard());
            Assert.Equal("1", login.PDAScanCheck());
        }

        [Fact]
        public void VersionAndAddressComeFromTheServer()
        {
            string[] ver = new PDA_UpdataSoft().GetPdaVersion();
            // The reply has two parts with the version first; the second part is not checked.
            Assert.Equal(2, ver.Length);
            Assert.Equal("1.0.0.1", ver[0]);
        }

        [Fact]
        public void TaskHeartbeatTakesANewTask()
        {
            GetTask task = new GetTaskInfo();
            // PDA01 starts with two new tasks. Accepting T4 with IsTaskRecv.ok returns 1, leaves
            // one new task and brings the total to three.
            Assert.Equal("2", Cell(task.GetTaskCount("PDA01", "admin", "01"), 0, "newpdcount"));
            Assert.Equal("1", task.SysTaskConnect(Utility.Moditype.TakeStock, "T4", "PDA01", Utility.IsTaskRecv.ok));
            DataTable counts = task.GetTaskCount("PDA01", "admin", "01");
            Assert.Equal("1", Cell(counts, 0, "newpdcount"));
            Assert.Equal("3", Cell(counts, 0, "pdcount"));
            Assert.Equal("3", task.StockTask("PDA01", "01"));
        }

        [Fact]
        public void StockUpIsCountedAndSaved()
        {
            StockUp stock = new BillStockInfo();
            // Two tables come back: the stock lines (two rows) and the bills, with B100 first.
            DataSet ds = stock.GetTakeBillandStockData("PDA01", Utility.OrderType.normal, "01");
            Assert.Equal(2, ds.Tables.Count);
            Assert.Equal(2, ds.Tables[0].Rows.Count);
            Assert.Equal("B100", Cell(ds.Tables[1], 0, "billno"));
            // stockedcounts 4 for S1 is checked in the data file at the end. Saving S1 under B100
            // removes it, leaving only S2.
            stock.UpdataStockCount("4", "admin", "S1", "01");
            Assert.Equal("1", stock.SaveStockUp("B100", "1", "F1001", "S1"));
            DataTable left = stock.GetTakeBillandStockData("PDA01", Utility.OrderType.normal, "01").Tables[0];
            Assert.Equal("S2", Cell(left, 0, "serial"));
            Assert.Equal(1, left.Rows.Count);
            Assert.Contains("\"stockedcounts\": \"4\"", File.ReadAllText(service.DataFile));
        }

        [Fact]
        public void BoxesAreCheckedAndAddedToABatch()
        {
            CheckPdu pdu = new CheckPudInfo();
            Assert.Equal("SB01", Cell(pdu.GetSendbatch("01"), 0, "sendbatchno"));
            Assert.Equal(2, pdu.GetBoxCountByNoCheck("9001", "501").Rows.Count);
            Assert.Equal(2, pdu.GetboxCountByTow("9001").Rows.Count);
            // Scanning X001 returns 1 and sets its scancount to 1. Adding box 501 to batch SB01
            // returns the literal success text, after which X001 shows batch SB01.
            Assert.Equal("1", pdu.UpdateBoxCountByNo("X001"));
            Assert.Equal("加入成功", pdu.updatesend_AddtoSendbatch(501, "SB01", "0", "admin"));
            DataTable box = pdu.GetBoxCountByNo("X001");
            Assert.Equal("1", Cell(box, 0, "scancount"));
            Assert.Equal("SB01", Cell(box, 0, "sendbatchno"));
            // For 9001, true gives true and false gives false.
            Assert.True(pdu.InputMoney(9001, true));
            Assert.False(pdu.InputMoney(9001, false));
        }

        [Fact]
        public void BillLinesAreProvedAndCounted()
        {
            CheckStockInfo bills = new CheckStockInfo();
            Assert.Equal(2, bills.CheckStockBill("01").Rows.Count);
            Assert.Equal("D3", Cell(bills.BillDetialPro("A02", "01"), 0, "buyserial"));
            // Line D1 passes with 10 but not with 11. Recording 6 then gives checkedcount 6 and
            // notarraivedcount 4, which sum to that 10.
            Assert.True(bills.InventoryProving("D1", 10));
            Assert.False(bills.InventoryProving("D1", 11));
            bills.inventory("D1", "G200", "6", "admin");
            DataTable lines = bills.BillDetial("G200", "01");
            // BillDetial names its table Table, not after an item type as JsonDal.ToDataTable
            // does.
            Assert.Equal("Table", lines.TableName);
            Assert.Equal("6", Cell(lines, 0, "checkedcount"));
            Assert.Equal("4", Cell(lines, 0, "notarraivedcount"));
        }

        [Fact]
        public void LocationCheckMovesAndSaves()
        {
            CheckWareHouse check = new CheckWareHouseInfo();
            Assert.Equal(2, check.GetCheckWareHouse("PDA01", Utility.checkWareHouseType.All).Rows.Count);
            Assert.Equal("W1", Cell(check.GetCheckWareHouse("PDA01", Utility.checkWareHouseType.WareHouseValid), 0, "serial"));
            // C0101 is refused and B0101 accepted as a new location. Moving F1003 there then shows
            // in the part search.
            Assert.False(check.CheckNewhouseCode("C0101", "01"));
            Assert.True(check.CheckNewhouseCode("B0101", "01"));
            Assert.Equal("1", check.MoveWare("F1003", "B0101", "admin", "PDA01", "01"));
            Assert.Equal("B0101", Cell(new SearchInfo().SerchbyFittingCoding("F1003", "01"), 0, "warehouse"));
            // The remark carries # and &, and the data file must hold it unchanged, so these
            // characters have to reach the service intact.
            Assert.Equal("1", check.UpdateCheckStatus("W1", Utility.checkWareHousefitstatus.valid, "PDA01", "admin", "box #3 & lid", "30"));
            // Saving W1 removes it from the list. W2 remains, showing B0101 as its new location
            // from the move.
            Assert.Equal("1", check.SaveTaskCheckWareHouse("W1", "PDA01", "admin"));
            DataTable left = check.GetCheckWareHouse("PDA01", Utility.checkWareHouseType.All);
            Assert.Equal("W2", Cell(left, 0, "serial"));
            Assert.Equal("B0101", Cell(left, 0, "newwarehouse"));
            Assert.Contains("\"wareremark\": \"box #3 & lid\"", File.ReadAllText(service.DataFile));
            Assert.Contains("\"waremaxcount\": \"30\"", File.ReadAllText(service.DataFile));
        }

        [Fact]
        public void PickingIsSavedOneThenAll()
        {
            RemoveStorage remove = new RemoveStorageInfo();
            // There are three picking rows. Saving R1 alone leaves two, and saving all leaves
            // none.
            Assert.Equal(3, remove.GetRemoveStorage("PDA01", Utility.TaskType.ReMoveStorage).Rows.Count);
            Assert.Equal("1", remove.SaveRemoveCount(Utility.TaskType.ReMoveStorage, "R1", true, "PDA01", "admin"));
            Assert.Equal(2, remove.GetRemoveStorage("PDA01", Utility.TaskType.ReMoveStorage).Rows.Count);
            Assert.Equal("1", remove.SaveAllRemoveTask("admin", "PDA01", Utility.TaskType.ReMoveStorage));
            Assert.Equal(0, remove.GetRemoveStorage("PDA01", Utility.TaskType.ReMoveStorage).Rows.Count);
        }

        [Fact]
        public void SearchesByLocationPartAndPalm()
        {
            SearchFit search = new SearchInfo();
            // With false the location gives two rows; with true the first row's part is F1001.
            Assert.Equal(2, search.SearchByWareCode("A0101", "01", false).Rows.Count);
            Assert.Equal("F1001", Cell(search.SearchByWareCode("A0101", "01", true), 0, "fittingscoding"));
            Assert.Equal("A0101", Cell(search.SerchbyFittingCoding("F1001", "01"), 0, "warehouse"));
            DataTable tasks = search.GetCheckTaskDataByPalm("PDA01");
            Assert.Equal("Table", tasks.TableName);
            Assert.Equal(3, tasks.Rows.Count);
        }

        [Fact]
        public void PutAwayIsCountedAndSaved()
        {
            PutStorageRack rack = new StorageRackInfo();
            // Setting P1's count to 6 shows in dealcount. SavaOnsale then drops P1, so P2 comes
            // first.
            Assert.Equal(2, rack.GetPutStorageRackData("PDA01", "admin").Rows.Count);
            Assert.Equal("1", rack.UpdataCountOnsale("P1", "6", "PDA01", "admin"));
            Assert.Equal("6", Cell(rack.GetPutStorageRackData("PDA01", "admin"), 0, "dealcount"));
            Assert.Equal("1", rack.SavaOnsale("P1"));
            Assert.Equal("P2", Cell(rack.GetPutStorageRackData("PDA01", "admin"), 0, "serial"));
        }

        [Fact]
        public void StockTakingIsCheckedAndSaved()
        {
            TakeStock take = new TakeStockInfo();
            Assert.Equal(3, take.GetRemarktype().Rows.Count);
            // The server time must parse as a DateTime, or the test fails on the throw.
            DateTime.Parse(take.GetServerTime());
            Assert.Equal(3, take.GetSTakeStockData("PDA01", "2", "01", Utility.IschekType.norm).Rows.Count);
            // Marking T2 as defect puts it in the unusual list. After SaveTask the normal list has
            // two rows instead of three, and SaveAllTask empties it.
            Assert.Equal("1", take.UpPdTaskCheck(Utility.PDTaskCheckType.defect, "T2", "18", "1", "PDA01", "admin"));
            Assert.Equal("T2", Cell(take.GetSTakeStockData("PDA01", "2", "01", Utility.IschekType.unusual), 0, "serial"));
            Assert.Equal(2, take.GetSTakeStockData("PDA01", "2", "01", Utility.IschekType.not).Rows.Count);
            Assert.Equal("1", take.SaveTask("T2", "admin", "01"));
            Assert.Equal(2, take.GetSTakeStockData("PDA01", "2", "01", Utility.IschekType.norm).Rows.Count);
            Assert.Equal("1", take.SaveAllTask("admin", "PDA01", Utility.TaskType.PdTask));
            Assert.Equal(0, take.GetSTakeStockData("PDA01", "2", "01", Utility.IschekType.norm).Rows.Count);
        }

        [Fact]
        public void AutoStockUpComesThroughTheSoapProxy()
        {
            // This call goes through the SOAP proxy held in the static UserLogin.ws rather than
            // WebServiceUrl, so the proxy is pointed at the service's asmx path first. It stays
            // set for later tests.
            UserLogin.ws = new SmartInterFace_BLL.WS_PDA.Service { Url = service.BaseUrl + "PDA/service.asmx" };
            DataSet ds = new ZCStockUpInfo().GetZCStockUpData("01", "F1003");
            Assert.Equal("S2", ds.Tables[0].Rows[0]["serial"]);
            Assert.Equal(1, ds.Tables[0].Rows.Count);
        }

        [Fact]
        public void ServiceProbeTellsLiveFromDead()
        {
            SmartInterFace_BLL.Base_WR.App_WR app = new SmartInterFace_BLL.Base_WR.App_WR();
            // A reachable service URL gives true. A port just freed by FreePort, with nothing
            // listening on it, gives false.
            Assert.True(app.IsWebAccessible(service.WebServiceUrl + "Pelvalio_Android_PDAService.svc"));
            Assert.False(app.IsWebAccessible("http://127.0.0.1:" + ServiceFixture.FreePort() + "/Pelvalio_PDAService/Pelvalio_Android_PDAService.svc"));
        }
    }
}
