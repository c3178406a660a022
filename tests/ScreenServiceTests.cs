/*
 * Drives the login, main, power test and change-user screens against a service process started by
 * ServiceFixture, with app.xml pointed at its port for the test's span. The using blocks unwind in
 * reverse: the form closes first, then app.xml is restored, then the service process is killed and
 * its data file deleted. Screens.Run shows or clicks and returns the texts of the message boxes it
 * closed, which the tests compare to the expected messages. PalmUser reads the service's data file
 * directly to see what the service stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AldeNix.Tests
{
    /// <summary>
    /// The program's screens against the warehouse service stand-in.
    /// </summary>
    public class ScreenServiceTests
    {
        /// <summary>
        /// Writes the WebService address (the service's loopback port), palm number, last login
        /// name and depid into app.xml. The returned object writes the earlier file back on
        /// Dispose, which runs after the form's Dispose because of the using order.
        /// </summary>
        static IDisposable Settings(ServiceFixture service)
        {
            return Screens.Settings("WebService", "127.0.0.1:" + service.Port, "PlamNo", "PDA01", "logName", "admin", "depid", "01");
        }

        /// <summary>
        /// Showing the login form must raise no message box. The callers rely on this before they
        /// read its labels.
        /// </summary>
        static LoginForm OpenLogin()
        {
            LoginForm form = new LoginForm();
            Assert.Empty(Screens.Run(form.Show));
            return form;
        }

        /// <summary>
        /// Reads the loginid stored for palm PDA01 in the service's JSON data file, so a test sees
        /// what the service saved rather than what the client holds in memory. First throws if
        /// PDA01 is absent.
        /// </summary>
        static string PalmUser(ServiceFixture service)
        {
            return (string)JObject.Parse(File.ReadAllText(service.DataFile))["palms"].First(p => (string)p["palmno"] == "PDA01")["loginid"];
        }

        /// <summary>
        /// Returns the most recently opened undisposed form of type T, or null when none is open.
        /// The tests use it to reach forms that the program opened itself.
        /// </summary>
        static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault(f => !f.IsDisposed);
        }

        // A newer server version shows the update; a right login switches the palm's
        // user, reads the standard and scan check, saves the new name and opens the main form.
        [Fact]
        public void LoginOpensTheMainForm()
        {
            using (ServiceFixture service = new ServiceFixture())
            using (Settings(service))
            using (LoginForm form = OpenLogin())
            {
                // The label shows the full service URL built from app.xml's WebService value, the
                // same string as ServiceFixture.WebServiceUrl.
                Assert.Equal(service.WebServiceUrl, Screens.Get<Label>(form, "lbWebservice").Text);
                Assert.True(Screens.Get<Label>(form, "lbl_Ver").Visible);
                Assert.Equal("有更新(VER:1.0.0.1）", Screens.Get<Label>(form, "lbl_Ver").Text);
                Screens.Get<ComboBox>(form, "cmb_Username").Text = "zhang";
                Screens.Get<TextBox>(form, "txloginpass").Text = "456";
                // Login must raise no message box. 456 is the password the service accepts for
                // zhang, the same pair ServiceTests checks.
                Assert.Empty(Screens.Run(() => Screens.Click(form, "btn_login")));

                // After login, static fields on LoginForm hold the session. logName in app.xml is
                // rewritten because zhang differs from the admin set by Settings.
                Assert.Equal("zhang", LoginForm.LoginName);
                Assert.Equal("zhang", PalmUser(service));
                Assert.True(LoginForm.Standard);
                Assert.Equal("1", LoginForm.ScanCheck);
                Assert.Equal("zhang", LoginForm.app.Read("logName"));
                // The main form is taken from the open forms, since the login code does not return
                // it, and the login form is hidden rather than closed.
                MainForm main = Open<MainForm>();
                Assert.Same(form, main.Lf);
                Assert.False(form.Visible);

                // Each button opens its screen without handing the test a reference, so Open
                // fetches it and the using block disposes it before the next click.
                Screens.Run(() => Screens.Click(main, "btn_TestPower"));
                using (TestPower power = Open<TestPower>())
                    Assert.True(power.Visible);
                Screens.Run(() => Screens.Click(main, "btn_ChangeUser"));
                using (ChangeUserFrm change = Open<ChangeUserFrm>())
                    Assert.True(change.Visible);
                // Exit disposes the main form and makes the login form visible again.
                Screens.Run(() => Screens.Click(main, "btn_Exit"));
                Assert.True(main.IsDisposed);
                Assert.True(form.Visible);
            }
        }

        // A wrong password shows the error and stays; an unchanged login name is not written.
        [Fact]
        public void WrongPasswordStaysOnTheLoginScreen()
        {
            using (ServiceFixture service = new ServiceFixture())
            using (Settings(service))
            using (LoginForm form = OpenLogin())
            {
                // The write time is set to a fixed past value so the last check can tell whether
                // app.xml was written. The right login below uses admin, which is already the
                // stored name, so the file must stay untouched.
                File.SetLastWriteTimeUtc(Screens.AppXml, new DateTime(2020, 1, 1));
                Screens.Get<TextBox>(form, "txloginpass").Text = "999";
                // The default user admin with password 999 fails. It yields one error box and no
                // main form, and the palm's user in the service stays empty.
                Assert.Equal(new[] { "用户名或密码错误，验证后从新登录!" }, Screens.Run(() => Screens.Click(form, "btn_login")));
                Assert.Null(Open<MainForm>());
                Assert.Equal("", PalmUser(service));

                Screens.Get<TextBox>(form, "txloginpass").Text = "123";
                Screens.Run(() => Screens.Click(form, "btn_login"));
                // 123 is admin's password in the data file, so the login now succeeds and the
                // service records admin for the palm.
                Assert.Equal("admin", PalmUser(service));
                Assert.Equal(new DateTime(2020, 1, 1), File.GetLastWriteTimeUtc(Screens.AppXml));
                // The main form opened by the good login is disposed so later Open lookups do not
                // find it.
                Open<MainForm>().Dispose();
            }
        }

        // The update label and download button only when the versions differ.
        [Fact]
        public void SameVersionShowsNoUpdate()
        {
            using (ServiceFixture service = new ServiceFixture(data => data.Replace("\"version\": \"1.0.0.1\"", "\"version\": \"1.0.0.0\"")))
            using (Settings(service))
            using (LoginForm form = OpenLogin())
            {
                Assert.True(LoginForm.ConnState);
                Assert.False(Screens.Get<Label>(form, "lbl_Ver").Visible);
                Assert.False(Screens.Get<Button>(form, "btn_Down").Visible);
            }
        }

        // Refresh reads app.xml again; exit leaves unattended mode and closes the screen.
        [Fact]
        public void RefreshAndExitMenuItems()
        {
            using (ServiceFixture service = new ServiceFixture())
            using (Settings(service))
            using (LoginForm form = OpenLogin())
            {
                // PlamNo is changed directly in app.xml; the title picks it up only after the
                // first menu item is clicked.
                LoginForm.app.UpdataXml("PlamNo", "PDA02");
                Screens.Run(() => form.Menu.MenuItems[0].PerformClick());
                Assert.Equal("恒远盘点、备货客户端(PDA02)", Screens.Get<Label>(form, "lb_title").Text);
                // The device log is cleared here so the count below covers only the exit item.
                DeviceState.Reset();
                Screens.Run(() => form.Menu.MenuItems[1].PerformClick());
                // The exit item must log the power call with 0 exactly three times; opening the
                // screen logged it with 1.
                Assert.Equal(3, DeviceState.Log.Split('\n').Count(l => l == "PowerPolicyNotify 3 0"));
                Assert.True(form.IsDisposed);
            }
        }

        // The download button starts AutoUpdate.exe beside the program with X5_<version>$<address>.
        [Fact]
        public void DownloadStartsTheUpdater()
        {
            // The updater writes AutoUpdate.log beside the test binaries, so deleting the file
            // first means any file found later came from this click.
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpdate.log");
            File.Delete(log);
            using (ServiceFixture service = new ServiceFixture())
            using (Settings(service))
            using (LoginForm form = OpenLogin())
            {
                // The download button closes the login form and starts the updater as a separate
                // process, which runs on after the click returns.
                Screens.Run(() => Screens.Click(form, "btn_Down"));
                Assert.True(form.IsDisposed);
                // Waits up to about 10 seconds (100 pumps of 100 ms) for the log to appear,
                // processing window messages meanwhile.
                for (int i = 0; i < 100 && !File.Exists(log); i++)
                    Screens.Pump(100);
                // The version and cab address come from the service's data; the updater logs them
                // as it parsed them from its argument.
                Assert.Equal("version=1.0.0.1 address=http://localhost/AldeNix/AldeNix_1.0.0.1.cab", File.ReadAllText(log).Trim());
            }
        }

        // The power test's service probe asks the service named in app.xml.
        [Fact]
        public void TestPowerProbesTheService()
        {
            using (ServiceFixture service = new ServiceFixture())
            using (Settings(service))
            using (TestPower form = new TestPower())
            {
                Screens.Run(form.Show);
                // A successful probe shows exactly one message box and sets the button text to
                // True.
                Assert.Equal(new[] { "服务器连接成功！" }, Screens.Run(() => Screens.Click(form, "btn_online")));
                Assert.Equal("True", Screens.Get<Button>(form, "btn_online").Text);
            }
            // A service that answers after 300 ms, as across an ordinary network, is reachable too.
            TcpListener slow = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            // below.
            slow.Start();
            // The background thread serves exactly one connection. It reads once, waits 300 ms,
            // then sends a minimal HTTP/1.0 reply, so the probe passes only if it waits at least
            // that long.
            new Thread(() =>
            {
                using (TcpClient client = slow.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    // The request is read once, up to 4096 bytes, and never parsed. The same reply
                    // goes out whatever was asked.
                    stream.Read(new byte[4096], 0, 4096);
                    Thread.Sleep(300);
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 2\r\n\r\nok");
                    stream.Write(reply, 0, reply.Length);
                }
            }) { IsBackground = true }.Start();
            // Only WebService is set here, pointing at the slow listener's port; the other keys
            // keep their file values.
            using (Screens.Settings("WebService", "127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port))
            using (TestPower form = new TestPower())
            {
                Screens.Run(form.Show);
                Assert.Equal(new[] { "服务器连接成功！" }, Screens.Run(() => Screens.Click(form, "btn_online")));
            }
            slow.Stop();
        }

        // A right user switches the palm's user; a wrong one shows the error.
        [Fact]
        public void ChangeUserSwitchesThePalmsUser()
        {
            // ChangeUserFrm runs while a login form is open. Its success path sets the static
            // LoginForm.LoginName that is checked below.
            using (ServiceFixture service = new ServiceFixture())
            using (Settings(service))
            using (LoginForm login = OpenLogin())
            using (ChangeUserFrm form = new ChangeUserFrm())
            {
                Screens.Run(form.Show);
                Screens.Get<TextBox>(form, "txt_username").Text = "zhang";
                Screens.Get<TextBox>(form, "txt_Psd").Text = "0";
                // Password 0 is wrong for zhang. It gives one error box and the form stays open
                // for another try.
                Assert.Equal(new[] { "用户名或密码错误，验证后从新登录!" }, Screens.Run(() => Screens.Click(form, "btn_ok")));
                Screens.Get<TextBox>(form, "txt_Psd").Text = "456";
                // 456 succeeds with one success box. The static login name and the service's palm
                // user both become zhang, and the form closes itself.
                Assert.Equal(new[] { "用户切换成功！" }, Screens.Run(() => Screens.Click(form, "btn_ok")));
                Assert.Equal("zhang", LoginForm.LoginName);
                Assert.Equal("zhang", PalmUser(service));
                Assert.True(form.IsDisposed);
            }
        }
    }
}
