/*
 * Login screen for a handheld client. On load it reads the device number, department and service
 * host from the app config and probes the service. If the service answers, it wires the shared
 * login object, sets ConnState and compares the server's version with the running assembly. Login
 * first needs ConnState, then checks credentials through I_Login, saves the user name to config if
 * it was edited, fills the public static session fields and opens MainForm. The download button
 * launches AutoUpdate.exe with the version string that GetAssemblyVersion built, so that method
 * must have run first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CyteNor;
using SmartInterFace_BLL;
using SmartInterFace_BLL.Base_WR;
using System.Diagnostics; 
using System.Reflection; 
using System.IO;
 
namespace AldeNix
{
	/// <summary>
	/// LoginForm 的摘要说明。
	/// </summary>
	public class LoginForm : System.Windows.Forms.Form {
		/// <summary>
		/// Stays null until LoginForm_Load or ResetWebservice finds the service reachable.
		/// </summary>
		public static SmartInterFace_BLL.Interface_Login I_Login = null;
		private System.ComponentModel.IContainer components; 
		private System.Windows.Forms.Button btn_login;
		private System.Windows.Forms.TextBox txloginpass;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmb_Username;
		private MainMenu mainMenu1;
		public static App_WR app = new App_WR(); 
		public static string palmno = "";
		public static string depid = "";
		public static string LoginName = "";
		public static string  WebServiceUrl = "";
		public static bool Standard = false;
		public static string ScanCheck = "0";
		/// <summary>
		/// Set true only in LoginForm_Load after a successful probe; no shown code sets it back to
		/// false.
		/// </summary>
		public  static bool ConnState = false; 
		private string SerVer = "";
		private string SerVerAndWeb = "";
		private Button button2;
		private MenuItem mim_Exit;
		private MenuItem mim_shortcut;
		private Label lb_title;
		private Label label4;
		private ComboBox comboBox2;
		private Label lbl_Ver;
		private Button btn_Down;
		private Button button4;
		private Label lbWebservice;
		private Button btn_config;
		private string where = ""; 
		private string ExePath = "";   

		public LoginForm()
		{
			// Windows 窗体设计器支持所必需的
			InitializeComponent();   
			ExePath = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
			where = "\\Windows\\桌面\\DY.exe.lnk";   
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码

		private void InitializeComponent()
		{
			this.btn_login = new System.Windows.Forms.Button();
			this.txloginpass = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cmb_Username = new System.Windows.Forms.ComboBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mim_shortcut = new System.Windows.Forms.MenuItem();
			this.mim_Exit = new System.Windows.Forms.MenuItem();
			this.button2 = new System.Windows.Forms.Button();
			this.lb_title = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.lbl_Ver = new System.Windows.Forms.Label();
			this.btn_Down = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.lbWebservice = new System.Windows.Forms.Label();
			this.btn_config = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btn_login
			// 
			this.btn_login.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btn_login.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btn_login.Location = new System.Drawing.Point(328, 300);
			this.btn_login.Name = "btn_login";
			this.btn_login.Size = new System.Drawing.Size(72, 20);
			this.btn_login.TabIndex = 8;
			this.btn_login.Text = "确定";
			this.btn_login.Click += new System.EventHandler(this.btn_login_Click);
			// 
			// txloginpass
			// 
			this.txloginpass.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txloginpass.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.txloginpass.Location = new System.Drawing.Point(299, 224);
			this.txloginpass.Name = "txloginpass";
			this.txloginpass.PasswordChar = '*';
			this.txloginpass.Size = new System.Drawing.Size(100, 24);
			this.txloginpass.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(220, 224);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 21);
			this.label2.Text = "密码";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(220, 187);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 21);
			this.label1.Text = "操作员号";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmb_Username
			// 
			this.cmb_Username.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cmb_Username.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.cmb_Username.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.cmb_Username.Location = new System.Drawing.Point(300, 187);
			this.cmb_Username.Name = "cmb_Username";
			this.cmb_Username.Size = new System.Drawing.Size(100, 24);
			this.cmb_Username.TabIndex = 11;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mim_shortcut);
			this.mainMenu1.MenuItems.Add(this.mim_Exit);
			// 
			// mim_shortcut
			// 
			this.mim_shortcut.Text = "刷新";
			this.mim_shortcut.Click += new System.EventHandler(this.mim_shortcut_Click);
			// 
			// mim_Exit
			// 
			this.mim_Exit.Text = "退出";
			this.mim_Exit.Click += new System.EventHandler(this.mim_Exit_Click);
			// 
			// button2
			// 
			this.button2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.button2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.button2.Location = new System.Drawing.Point(222, 300);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(87, 20);
			this.button2.TabIndex = 8;
			this.button2.Text = "离线点货";
			this.button2.Visible = false;
			// 
			// lb_title
			// 
			this.lb_title.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lb_title.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lb_title.Location = new System.Drawing.Point(216, 131);
			this.lb_title.Name = "lb_title";
			this.lb_title.Size = new System.Drawing.Size(225, 21);
			this.lb_title.Text = "恒远盘点、备货客户端";
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label4.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(220, 261);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(73, 21);
			this.label4.Text = "登录模式";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBox2
			// 
			this.comboBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.comboBox2.Enabled = false;
			this.comboBox2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.comboBox2.Items.Add("连线");
			this.comboBox2.Items.Add("离线");
			this.comboBox2.Location = new System.Drawing.Point(299, 260);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(100, 24);
			this.comboBox2.TabIndex = 11;
			this.comboBox2.Text = "连线";
			// 
			// lbl_Ver
			// 
			this.lbl_Ver.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lbl_Ver.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.lbl_Ver.ForeColor = System.Drawing.Color.Red;
			this.lbl_Ver.Location = new System.Drawing.Point(203, 326);
			this.lbl_Ver.Name = "lbl_Ver";
			this.lbl_Ver.Size = new System.Drawing.Size(148, 20);
			this.lbl_Ver.Text = "有更新(VER:00)";
			this.lbl_Ver.Visible = false;
			// 
			// btn_Down
			// 
			this.btn_Down.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btn_Down.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btn_Down.Location = new System.Drawing.Point(357, 326);
			this.btn_Down.Name = "btn_Down";
			this.btn_Down.Size = new System.Drawing.Size(43, 20);
			this.btn_Down.TabIndex = 16;
			this.btn_Down.Text = "下载";
			this.btn_Down.Visible = false;
			this.btn_Down.Click += new System.EventHandler(this.btn_Down_Click);
			// 
			// button4
			// 
			this.button4.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.button4.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.button4.Location = new System.Drawing.Point(220, 349);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(87, 20);
			this.button4.TabIndex = 16;
			this.button4.Text = "删除离线任务";
			this.button4.Visible = false;
			// 
			// lbWebservice
			// 
			this.lbWebservice.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lbWebservice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbWebservice.Location = new System.Drawing.Point(264, 163);
			this.lbWebservice.Name = "lbWebservice";
			this.lbWebservice.Size = new System.Drawing.Size(177, 21);
			this.lbWebservice.Text = "数据库地址";
			// 
			// btn_config
			// 
			this.btn_config.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btn_config.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btn_config.Location = new System.Drawing.Point(215, 163);
			this.btn_config.Name = "btn_config";
			this.btn_config.Size = new System.Drawing.Size(43, 20);
			this.btn_config.TabIndex = 8;
			this.btn_config.Text = "配置";
			this.btn_config.Click += new System.EventHandler(this.btn_config_Click);
			// 
			// LoginForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.btn_Down);
			this.Controls.Add(this.lbl_Ver);
			this.Controls.Add(this.lb_title);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.cmb_Username);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.btn_config);
			this.Controls.Add(this.btn_login);
			this.Controls.Add(this.txloginpass);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lbWebservice);
			this.Controls.Add(this.label1);
			this.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.Text = "登录";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.LoginForm_Load);
			this.Closed += new System.EventHandler(this.LoginForm_Closed);
			this.ResumeLayout(false);
		}

		#endregion

		private void btn_login_Click(object sender, EventArgs e)
		{ 
			try
			{ 
				// Returns without any message when the service was unreachable, so I_Login is not
				// used while it may be null.
				if(ConnState == false)
				{
					return;
				}
				Cursor.Current = Cursors.WaitCursor; 
				
				// The password is trimmed but the user name is passed exactly as typed.
				if (I_Login.CheckLogin(cmb_Username.Text, txloginpass.Text.Trim()) == false)
				{
					MessageBox.Show("用户名或密码错误，验证后从新登录!","提示");
					Cursor.Current = Cursors.Default;
					return;
				}
				else
				{
					// Writes the name back to config only if the user edited the combo box after
					// load.
					if (Is_UserNameChanged)
						app.UpdataXml("logName", cmb_Username.Text);
					LoginName = cmb_Username.Text;
					I_Login.ChangUser(LoginForm.palmno, LoginName,depid);
					// Standard is true only when the service returns exactly "0".
					Standard = (I_Login.PDAStandard() == "0");
					ScanCheck = I_Login.PDAScanCheck();
					MainForm mainForm = new MainForm();
					// MainForm gets a reference to this form, which stays open behind it.
					mainForm.Lf = this;  
					mainForm.Show();
					Cursor.Current = Cursors.Default;
				}
			}  
			catch (Exception ex)
			{
				CyteNor.Utility.WebException(ex,"btn_login_Click");
				Cursor.Current = Cursors.Default;
				return;
			}
		}

		private bool Is_UserNameChanged = false;

		private void btn_config_Click(object sender, EventArgs e)
		{
			ConfigForm configForm = new ConfigForm();
			configForm.Show();
		}
		public static  void ResetWebservice()
		{
            // Probes the stored URL itself, not the .svc endpoint that Load probes, and leaves
            // ConnState unchanged; nothing happens when the probe fails.
            if (app.IsWebAccessible(WebServiceUrl))
            {
                SmartInterFace_BLL.Utility.WebServiceUrl = LoginForm.WebServiceUrl;
                SmartInterFace_BLL.Utility.Webconn = true;
                I_Login = new SmartInterFace_BLL.BLL.UserLogin();
                // The SOAP client uses a separate path, /PDA/service.asmx, on the same configured
                // host.
                SmartInterFace_BLL.BLL.UserLogin.ws = new SmartInterFace_BLL.WS_PDA.Service { Url = "http://" + app.Read("WebService") + "/PDA/service.asmx" };
            }
		}

		private void LoginForm_Load(object sender, EventArgs e)
		{ 
			try
			{
				Cursor.Current = Cursors.WaitCursor; 
                depid = app.Read("depid");
				palmno = app.Read("PlamNo");
				 
				lb_title.Text = "恒远盘点、备货客户端" +"(" + palmno +")";   

				lbWebservice.Text = "http://" + app.Read("WebService") + "/Pelvalio_PDAService/";
				cmb_Username.Text = app.Read("logName"); 
				if (app.IsWebAccessible(lbWebservice.Text + "Pelvalio_Android_PDAService.svc"))
				{ 
					SmartInterFace_BLL.Utility.WebServiceUrl = lbWebservice.Text; 
					SmartInterFace_BLL.Utility.Webconn = true;
					I_Login = new SmartInterFace_BLL.BLL.UserLogin();
					SmartInterFace_BLL.BLL.UserLogin.ws = new SmartInterFace_BLL.WS_PDA.Service { Url = "http://" + app.Read("WebService") + "/PDA/service.asmx" };
					WebServiceUrl = lbWebservice.Text;
					ConnState = true;
					GetAssemblyVersion();
				}
				else
				{
					// On failure only the label changes; WebServiceUrl and I_Login keep their
					// earlier values.
					lbWebservice.Text = "服务地址不可以用！";
				}
				// Attached after the saved name is loaded, so filling the box from config does not
				// mark it as edited.
				cmb_Username.TextChanged += new EventHandler(cmb_Username_TextChanged);
				app.StarPower();  
				Cursor.Current = Cursors.Default; 
			}
			catch (Exception ex)
			{
				CyteNor.Utility.WebException(ex,"LoginForm_Load");
				Cursor.Current = Cursors.Default;
			}
		}

		private void LoginForm_Closed(object sender, EventArgs e)
		{
			// Calls ClosePower three times, as btn_Down_Click does before updating.
			app.ClosePower();
			app.ClosePower();
			app.ClosePower(); 
			this.Dispose();
		}

		//检测程序是否需要更新
		private bool GetAssemblyVersion()
		{
			UpdateSoft UDSoft = new SmartInterFace_BLL.BLL.PDA_UpdataSoft();
			string[] ver = UDSoft.GetPdaVersion();
			SerVer = ver[0];
			SerVerAndWeb = "X5_" + ver[0] + "$" + ver[1]; 
			string locVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			if (locVer != SerVer)
			{
				lbl_Ver.Text = "有更新(VER:" + SerVer.ToString() + "）";
				lbl_Ver.Visible = true;
				btn_Down.Visible = true; 
				return true;
			}
			else
			{
				lbl_Ver.Visible = false;
				btn_Down.Visible = false; 
				return false;
			}
		}

		private void cmb_Username_TextChanged(object sender, EventArgs e)
		{
			Is_UserNameChanged = true;
		}

		private void mim_Exit_Click(object sender, EventArgs e)
		{
			// Runs the close handler directly, which releases power and disposes the form.
			LoginForm_Closed(null, null);
		}

		private void mim_shortcut_Click(object sender, EventArgs e)
		{
			try
			{ 
				// Refresh reruns the whole load sequence: it rereads config, probes again and adds
				// another TextChanged handler.
				LoginForm_Load(null, null);
			}
			catch (Exception ex)
			{
				CyteNor.Utility.WebException(ex, "mim_shortcut_Click");
				Cursor.Current = Cursors.Default;
			}
		} 

		public static void CreateShortcut(string ExePath, string where)
		{ 
			StreamWriter sw = null;
			try
			{  
				// An existing file is left as it is; a new one gets a single line such as
				// 37#"\path\app.exe".
				if (File.Exists(where) == false)
				{
					sw = File.CreateText(where);
					sw.WriteLine("37#\"" + ExePath + "\"");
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
				// These assignments only change the local parameters, not the caller's values.
				ExePath = null;
				// Closes the writer if an exception skipped the close inside the try.
				if (sw != null)
					sw.Close();
				
			}
		}

		private void btn_Down_Click(object sender, EventArgs e)
		{
			app.ClosePower();
			app.ClosePower();
			app.ClosePower(); 
			StarUpdate();
			this.Dispose();
		}



		/// <summary>
		/// 更新
		/// </summary>
		private void StarUpdate()
		{
			// Directory of the running module, with a trailing backslash, so AutoUpdate.exe is
			// expected beside the executable.
			string DirFile = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + "\\"; //  执行文件的目录.
			string StrFile = DirFile + "AutoUpdate.exe";
			// SerVerAndWeb is filled only after GetAssemblyVersion has run; the download button
			// becomes visible only through that method.
			Process.Start(StrFile, SerVerAndWeb);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			 
		}
	}
}
