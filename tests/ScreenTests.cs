/*
 * Checks single screens and helpers without a running service: the login screen's offline state,
 * the error-message helper, the power test screen's timer, power calls and shortcut writer, and
 * the config screen's address save. Device calls are recorded as text lines in DeviceState.Log,
 * which tests reset first and then search for the expected lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AldeNix.Tests
{
    public class ScreenTests
    {
        // Without the service: the title, the address line and the last login name from app.xml.
        [Fact]
        public void LoginScreenWithoutServiceSaysTheAddressCannotBeUsed()
        {
            DeviceState.Reset();
            using (Screens.Settings("WebService", "127.0.0.1:9", "PlamNo", "P7", "logName", "li"))
            using (LoginForm form = new LoginForm())
            {
                // ConnState is static and may still be true from an earlier test in the same
                // process, so it is cleared before showing.
                LoginForm.ConnState = false;
                Assert.Empty(Screens.Run(form.Show));
                Assert.Equal("恒远盘点、备货客户端(P7)", Screens.Get<Label>(form, "lb_title").Text);
                Assert.Equal("服务地址不可以用！", Screens.Get<Label>(form, "lbWebservice").Text);
                Assert.Equal("li", Screens.Get<ComboBox>(form, "cmb_Username").Text);
                // Opening the login screen logs the power call with 1.
                Assert.Contains("PowerPolicyNotify 3 1", DeviceState.Log);
                // No connection: the login button does nothing.
                Assert.Empty(Screens.Run(() => Screens.Click(form, "btn_login")));
            }
        }

        // The user is told what failed and where.
        [Fact]
        public void WebExceptionTellsWhatFailedAndWhere()
        {
            // Run returns the texts of the boxes it closed. Single fails if the helper shows none
            // or more than one, and the text must name both the exception message and the method.
            string text = Screens.Run(() => CyteNor.Utility.WebException(new InvalidOperationException("磁盘已满"), "btn_save_Click")).Single();
            Assert.Contains("磁盘已满", text);
            Assert.Contains("btn_save_Click", text);
        }

        // The timer list runs only between start and stop, in unattended mode; force power on.
        [Fact]
        public void TestPowerTimerAndPowerState()
        {
            DeviceState.Reset();
            using (TestPower form = new TestPower())
            {
                Screens.Run(form.Show);
                Assert.Equal("TestPower", form.FrmName);
                ListBox list = Screens.Get<ListBox>(form, "listBox1");
                // After the start click, pumping 1.3 s gives the timer time to add at least one
                // item. After the stop click, 1.2 s more must add none.
                Screens.Click(form, "btn_star");
                Screens.Pump(1300);
                Screens.Click(form, "btn_end");
                int count = list.Items.Count;
                Assert.True(count >= 1);
                Screens.Pump(1200);
                Assert.Equal(count, list.Items.Count);
                // Start and stop log the power call with 1 and then 0 on consecutive lines.
                Assert.Contains("PowerPolicyNotify 3 1\nPowerPolicyNotify 3 0", DeviceState.Log);
                // button1 shows one box reading 0 and logs SetSystemPowerState with a null name
                // and the flags shown.
                Assert.Equal(new[] { "0" }, Screens.Run(() => Screens.Click(form, "button1")));
                Assert.Contains("SetSystemPowerState (null) 0x10000 0x1000", DeviceState.Log);
            }
        }

        // The shortcut file is written once, with the quoted program path.
        [Fact]
        public void ShortcutIsWrittenOnlyWhenMissing()
        {
            string where = Path.Combine(DeviceState.Dir, "PDA.exe.lnk");
            // The second call with a different path must leave the file as the first call wrote
            // it.
            TestPower.CreateShortcut("/x/AldeNix.exe", where);
            TestPower.CreateShortcut("/y/Other.exe", where);
            Assert.Equal("37#\"/x/AldeNix.exe\"" + Environment.NewLine, File.ReadAllText(where));
        }

        // The address saved to app.xml; the client pointed at it.
        [Fact]
        public void ConfigFormSavesTheAddress()
        {
            using (Screens.Settings("WebService", "127.0.0.1:9"))
            using (ConfigForm form = new ConfigForm())
            {
                Screens.Run(form.Show);
                // The screen fills the box from app.xml's WebService value.
                Assert.Equal("127.0.0.1:9", Screens.Get<TextBox>(form, "txt_WebService").Text);
                Screens.Get<TextBox>(form, "txt_WebService").Text = "127.0.0.1:10";
                Screens.Run(() => Screens.Click(form, "btn_save"));
                Assert.Equal("127.0.0.1:10", LoginForm.app.Read("WebService"));
                Assert.Equal("http://127.0.0.1:10/Pelvalio_PDAService/", LoginForm.WebServiceUrl);
            }
        }
    }
}
