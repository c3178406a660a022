/*
 * The screen shown after login. It names the operator from LoginForm.LoginName and opens the
 * user-change and power-test screens as separate windows. Lf, when set by the opener, is hidden
 * while this form is up and shown again once it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AldeNix
{
    /// <summary>
    /// 主界面：登录后打开，关闭后回到登录界面
    /// </summary>
    public class MainForm : Form
    {
        public LoginForm Lf;
        private Label lb_user;
        private Button btn_ChangeUser;
        private Button btn_TestPower;
        private Button btn_Exit;

        public MainForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lb_user = new Label();
            this.btn_ChangeUser = new Button();
            this.btn_TestPower = new Button();
            this.btn_Exit = new Button();
            this.SuspendLayout();
            // 
            // lb_user
            // 
            this.lb_user.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lb_user.Location = new Point(20, 15);
            this.lb_user.Name = "lb_user";
            this.lb_user.Size = new Size(200, 20);
            // 
            // btn_ChangeUser
            // 
            this.btn_ChangeUser.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.btn_ChangeUser.Location = new Point(20, 50);
            this.btn_ChangeUser.Name = "btn_ChangeUser";
            this.btn_ChangeUser.Size = new Size(100, 24);
            this.btn_ChangeUser.Text = "切换用户";
            this.btn_ChangeUser.Click += new EventHandler(this.btn_ChangeUser_Click);
            // 
            // btn_TestPower
            // 
            this.btn_TestPower.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.btn_TestPower.Location = new Point(20, 85);
            this.btn_TestPower.Name = "btn_TestPower";
            this.btn_TestPower.Size = new Size(100, 24);
            this.btn_TestPower.Text = "电源测试";
            this.btn_TestPower.Click += new EventHandler(this.btn_TestPower_Click);
            // 
            // btn_Exit
            // 
            this.btn_Exit.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.btn_Exit.Location = new Point(20, 120);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.Size = new Size(100, 24);
            this.btn_Exit.Text = "注销";
            this.btn_Exit.Click += new EventHandler(this.btn_Exit_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 180);
            this.Controls.Add(this.lb_user);
            this.Controls.Add(this.btn_ChangeUser);
            this.Controls.Add(this.btn_TestPower);
            this.Controls.Add(this.btn_Exit);
            this.Name = "MainForm";
            this.Text = "主界面";
            this.Load += new EventHandler(this.MainForm_Load);
            this.Activated += new EventHandler(this.MainForm_Load);
            this.Closed += new EventHandler(this.MainForm_Closed);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This handler runs both on Load and on every Activated, so the operator name is reread
        /// and Lf hidden again each time the form returns to the front.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            lb_user.Text = "操作员：" + LoginForm.LoginName;
            if (Lf != null)
                Lf.Hide();
        }

        private void btn_ChangeUser_Click(object sender, EventArgs e)
        {
            new ChangeUserFrm().Show();
        }

        private void btn_TestPower_Click(object sender, EventArgs e)
        {
            new TestPower().Show();
        }

        private void btn_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MainForm_Closed(object sender, EventArgs e)
        {
            if (Lf != null)
                Lf.Show();
        }
    }
}
