/*
 * A test form for power and device features. Loading builds a one-second timer that appends the
 * time to the list box. The start and stop buttons switch that timer on and off together with the
 * power manager's unattended mode. Other buttons force the system power state to on, probe a web
 * service and show the result on the button, switch the wait cursor, write a shortcut file
 * pointing at the running exe, and exit the application.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net;
using System.IO;
using iScanDevLib;

namespace AldeNix
{
	public partial class TestPower : BaseFrm
	{
        /// <summary>
        /// Created only by TestSuspendMode during Load, so the start and stop handlers rely on Load
        /// having run first.
        /// </summary>
        Timer timer;

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern int SetSystemPowerState(string psState, int StateFlags, int Options);

        [System.Runtime.InteropServices.DllImport("coredll.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool PowerPolicyNotify(int dwMessage, int dwData);

        /// <summary>
        /// Shortcut file in the device's desktop folder; CreateShortcut writes it only when no file
        /// exists there yet.
        /// </summary>
        string where = @"\Windows\桌面\PDA.exe.lnk";
        /// <summary>
        /// Full path of the running module, written into the shortcut as its target.
        /// </summary>
        string ExePath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
        #region wince功能
        // This is the recognized command list for the PowerPolicyNotify API
        public enum PPN_Message : int
        {
            PPN_REEVALUATESTATE = 0x1, // deprecated - only  for old style hw
            PPN_POWERCHANGE = 0x2,
            PPN_SUSPENDKEYPRESSED = 0x4,
            PPN_SUSPENDKEYRELEASED = 0x5,
            PPN_APPBUTTONPRESSED = 0x6,

            /// <summary>
            /// Alias with the same value as PPN_SUSPENDKEYPRESSED (4).
            /// </summary>
            PPN_POWERBUTTONPRESSED = PPN_SUSPENDKEYPRESSED,
            PPN_UNATTENDEDMODE = 0x3,
            PPN_OEMBASE = 0x10000
        }

        // This is the list of options for the SetSystemPowerState function
        public enum PowerRequirement : int
        {
            POWER_NAME = 0x00000001,
            POWER_FORCE = 0x00001000,
            POWER_DUMPDW = 0x00002000,
        }

        // This is the list of states you can specify in the SetSystemPowerState function
        public enum PowerState : int
        {
            POWER_STATE_ON = 0x00010000,  // on state
            POWER_STATE_OFF = 0x00020000,  // no device power, but still has power
            POWER_STATE_CRITICAL = 0x00040000,  // on, but system knows power is critical
            POWER_STATE_BOOT = 0x00080000,  // boot state - set only via ioctl callback
            POWER_STATE_IDLE = 0x00100000,  // idle state (cpu/memory may be off)
            POWER_STATE_SUSPEND = 0x00200000,  // suspend state (system off, memory refresh only)
            POWER_STATE_UNATTENDED = 0x00400000,  // unattended mode
            POWER_STATE_RESET = 0x00800000,  // resetting system
            POWER_STATE_USERIDLE = 0x01000000,  // user idle state 
            POWER_STATE_PASSWORD = 0x10000000, // hi bit set to match pwrmgr.hxx
        }
        #endregion

		public TestPower()
		{
			InitializeComponent();
		}
        public void TestSuspendMode()
        {
            // A Windows Forms timer raises Tick on the UI thread and starts disabled until
            // btnStart_Click enables it.
            timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
        }
        void timer_Tick(object sender, EventArgs e)
        {
            this.Invoke(new EventHandler(delegate(object ss, EventArgs ee)
            {
                // One line is added per tick, so about one line per second while the timer runs.
                listBox1.Items.Add(DateTime.Now.ToLongTimeString());
            }));
        }
        private void btnStart_Click(object sender, EventArgs e)
        {
            timer.Enabled = true;
            // Data 1 with PPN_UNATTENDEDMODE asks the power manager to enter unattended mode, and
            // btnStopTimer_Click sends 0 to leave it; the return value is ignored.
            PowerPolicyNotify(Convert.ToInt32(PPN_Message.PPN_UNATTENDEDMODE), 1);
        }

        private void btnStopTimer_Click(object sender, EventArgs e)
        {
            timer.Enabled = false;
            PowerPolicyNotify(Convert.ToInt32(PPN_Message.PPN_UNATTENDEDMODE), 0);
        }

     	private void TestPower_Load(object sender, EventArgs e)
		{
            TestSuspendMode();
            // Chained assignment: Text takes the form's Name, and FrmName takes that same value.
            this.FrmName = this.Text = this.Name;
		}

        private void Waiting()
        {
            Cursor.Current = Cursors.WaitCursor;
         }

        private void button1_Click(object sender, EventArgs e)
        {
            // A null state name with POWER_STATE_ON and POWER_FORCE forces the system into the on
            // state; the box shows the native return code, where 0 means success.
            MessageBox.Show(SetSystemPowerState(null, (int)PowerState.POWER_STATE_ON, (int)PowerRequirement.POWER_FORCE).ToString());
        }

        /// <summary>
        /// Returns true only when the service answers with a non-empty body, read as gb2312. An
        /// empty body returns false, and any exception (timeout, no network, bad URL) shows a
        /// message, resets the cursor and returns false.
        /// </summary>
        bool IsWebAccessible(string ServiceUrl)
        {
            try
            {
                HttpWebRequest HttpWebRequest1 = (HttpWebRequest)System.Net.WebRequest.Create(ServiceUrl);//创建Web访问对象                
                // Timeout is in milliseconds: GetResponse gets 30 s before it throws and the
                // catch reports no response.
                HttpWebRequest1.Timeout = 30000;
                string html;
                using (WebResponse HttpWebResponse1 = HttpWebRequest1.GetResponse())//获取HTTP响应
                {
                    Stream s = HttpWebResponse1.GetResponseStream();//获取相应的数据流
                    Encoding code = Encoding.GetEncoding("gb2312");
                    StreamReader sr = new StreamReader(s, code);
                    html = sr.ReadToEnd();
                    sr.Close();
                }
                if (html != "")
                {
                    MessageBox.Show("服务器连接成功！", "提示");
                    return true;
                }
                else
                {
                    MessageBox.Show("服务器连接失败！请检查服务器地址和端口是否正确！", "提示");
                    return false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("服务器没响应！请检查服务器地址是否正确或者网络是否连接！", "提示");
                Cursor.Current = Cursors.Default;
                return false;
            }
        }

        private void btn_online_Click(object sender, EventArgs e)
        {
            
            // The button caption becomes "True" or "False" from the probe result.
            btn_online.Text = IsWebAccessible("http://" + LoginForm.app.Read("WebService") + "/PDA/service.asmx").ToString();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Waiting();
        }

        private void btn_def_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            CreateShortcut(ExePath, where);
        }
        #region 创建快捷方式
        /// <summary>
        /// 创建快捷方式
        /// </summary>
        /// <param name="ExePath">应用程序路径</param>
        /// <param name="where">快捷方式路径</param>
        public static void CreateShortcut(string ExePath, string where)
        {
            System.IO.StreamWriter sw = null;
            try
            {
                // An existing file is never overwritten. A new one holds one line: the literal
                // prefix 37# followed by the quoted exe path.
                if (!System.IO.File.Exists(where))
                {
                    sw = System.IO.File.CreateText(where);
                    sw.WriteLine(string.Format("37#\"{0}\"", ExePath));
                    sw.Close();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("创建快捷方式失败，请手动创建", "提示");
            }
            finally
            {
                where = null;
                ExePath = null;
                if (sw != null)
                {
                    // Also reached after the normal Close above; closing a writer twice has no
                    // further effect.
                    sw.Close();
                }
            }
        }

        #endregion
        private void button4_Click(object sender, EventArgs e)
        {
        }

        private void TestPower_Closed(object sender, EventArgs e)
        {
		}

      

        private void TestPower_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing this form ends the application's message loop, so every form of the app
            // closes with it.
            Application.Exit();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // Ends the application the same way closing the form does.
            Application.Exit();
            Application.Exit();
            Application.Exit();
        }
	}
}
