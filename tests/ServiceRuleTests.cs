/*
 * Tests the helpers beneath the service client without starting the service process: scan cleanup,
 * app.xml access, reading booleans and tables from HTTP replies, and the JsonDal conversions
 * between strings, values, tables and lists. Replies that the service never gives come from
 * ServiceFixture.OneReply, which answers a single GET with a fixed body.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PrivaLia;
using SmartInterFace_BLL;
using SmartInterFace_BLL.Base_WR;
using SmartInterFace_BLL.BLL;
using telbenix.common;
using wcfJson;
using Xunit;

namespace AldeNix.Tests
{
    /// <summary>
    /// The rules under the service client.
    /// </summary>
    public class ServiceRuleTests
    {
        /// <summary>
        /// Dashes, underscores and outer spaces are dropped in both cases. The trailing ABC
        /// survives only with scanCheck 1.
        /// </summary>
        [Theory]
        [InlineData(" 12-34_5 ABC ", "0", "12345")]
        [InlineData(" 12-34_5 ABC ", "1", "12345 ABC")]
        public void ScanCleanUpKeepsTheAddOnOnlyWithScanCheck(string scanned, string scanCheck, string expected)
        {
            // The cleaned scan comes back through the ref parameter, replacing the input string.
            new SacnTypeInfo().GetSacnType(ref scanned, scanCheck);
            Assert.Equal(expected, scanned);
        }

        [Fact]
        public void AppXmlIsReadAndUpdated()
        {
            // App_WR reads app.xml beside its own assembly, which the test runner may have shadow-copied.
            App_WR app = new App_WR();
            // The copy covers a directory that lacks app.xml. The file's text is restored in
            // finally so other tests read the shipped values.
            string file = Path.Combine(Path.GetDirectoryName(typeof(App_WR).Assembly.Location), "app.xml");
            if (!File.Exists(file))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.xml"), file);
            string before = File.ReadAllText(file);
            try
            {
                // PlamNo and WebService hold the values the test copy of app.xml ships with.
                // UpdataXml returns true when it has written the key.
                Assert.Equal("PDA01", app.Read("PlamNo"));
                Assert.True(app.UpdataXml("logName", "zhang"));
                Assert.Equal("zhang", app.Read("logName"));
                Assert.Equal("127.0.0.1:8731", app.Read("WebService"));
            }
            finally
            {
                File.WriteAllText(file, before);
            }
        }

        [Theory]
        [InlineData("\"true\"", true)]
        [InlineData("True", false)]
        public void OnlyAnExactTrueIsTrue(string reply, bool expected)
        {
            // A reply of "true" in quotes reads as true, while bare True reads as false.
            Assert.Equal(expected, HttpService.GetUrlBool(ServiceFixture.OneReply(reply)));
        }

        [Fact]
        public void AnEmptyReplyGivesNoTable()
        {
            // A blank body gives null and an empty array gives a table with no rows.
            // Utility.WebServiceUrl is static, so it stays pointed at the one-shot reply until
            // another test sets it.
            Assert.Null(HttpService.GetUrlDataTable<pub_datacontentMod>(ServiceFixture.OneReply("  ")));
            Assert.Equal(0, HttpService.GetUrlDataTable<pub_datacontentMod>(ServiceFixture.OneReply("[]")).Rows.Count);
            Utility.WebServiceUrl = ServiceFixture.OneReply("");
            Assert.Null(new CheckStockInfo().BillDetial("G900", "01"));
        }

        [Fact]
        public void StringsAreEscaped()
        {
            // Quote, backslash, slash, newline, tab and the control character 0x01 are all
            // escaped. Empty gives two quotes, and null gives bare null.
            Assert.Equal("\"a\\\"b\\\\c\\/d\\n\\t\\u0001\"", JsonDal.String2JSON("a\"b\\c/d\n\t\u0001"));
            Assert.Equal("\"\"", JsonDal.String2JSON(""));
            Assert.Equal("null", JsonDal.String2JSON(null));
        }

        [Fact]
        public void ValuesAreWrittenByType()
        {
            // Numbers and booleans are written bare, DBNull and null as null, and a Guid quoted.
            // An object of any other type gives the quoted placeholder shown.
            Assert.Equal("12", JsonDal.Obj2JSON(12));
            Assert.Equal("true", JsonDal.Obj2JSON(true));
            Assert.Equal("null", JsonDal.Obj2JSON(DBNull.Value));
            Assert.Equal("null", JsonDal.Obj2JSON(null));
            Assert.Equal("\"" + Guid.Empty + "\"", JsonDal.Obj2JSON(Guid.Empty));
            Assert.Equal("\"????\"", JsonDal.Obj2JSON(new object()));
            DataTable dt = new DataTable();
            dt.Columns.Add("n", typeof(int));
            dt.Columns.Add("s", typeof(string));
            dt.Rows.Add(1, "x");
            dt.Rows.Add(2, DBNull.Value);
            // A table becomes an array of row objects in column order, with DBNull cells written
            // as null.
            Assert.Equal("[{\"n\":1,\"s\":\"x\"},{\"n\":2,\"s\":null}]", JsonDal.DT2JSON(dt));
        }

        [Fact]
        public void ListsAndTablesTurnIntoEachOther()
        {
            // ToDataTable names the table after the item type with a column per property, and
            // GetList turns the rows back into items.
            List<pub_datacontentMod> list = JsonDal.Deserialize<List<pub_datacontentMod>>("[{\"dataname\":\"破损\",\"datavalue\":\"1\"}]");
            DataTable dt = JsonDal.ToDataTable(list);
            Assert.Equal("pub_datacontentMod", dt.TableName);
            Assert.Equal("破损", dt.Rows[0]["dataname"]);
            Assert.Equal("1", JsonDal.GetList<pub_datacontentMod>(dt)[0].datavalue);
        }
    }
}
