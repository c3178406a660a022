/*
 * Small fixed-size dialog for switching the current operator. On load it creates a UserLogin
 * behind the Interface_Login field. OK trims both text boxes, checks the pair through CheckLogin,
 * then calls ChangUser with LoginForm.palmno and LoginForm.depid and stores the new name in
 * LoginForm.LoginName. Cancel only closes the form.
 */
using System;
using System.Windows.Forms;
using SmartInterFace_BLL;
using System.Drawing;
using SmartInterFace_BLL.Base_WR;
using SmartInterFace_BLL.BLL;
namespace AldeNix
{
    public class ChangeUserFrm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox txt_username;
        private TextBox txt_Psd;
        private Button btn_ok;
        private Button Btn_cancel;

        public static App_WR app = new App_WR();
        public ChangeUserFrm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txt_username = new TextBox();
            this.txt_Psd = new TextBox();
            this.btn_ok = new Button();
            this.Btn_cancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.label1.Location = new Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 20);
            this.label1.Text = "用户名：";
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.label2.Location = new Point(3, 49);
            this.label2.Name = "label2";
            this.label2.Size = new Size(69, 20);
            this.label2.Text = "密   码：";
            // 
            // txt_username
            // 
            this.txt_username.Location = new Point(60, 9);
            this.txt_username.Name = "txt_username";
            this.txt_username.Size = new Size(119, 23);
            this.txt_username.TabIndex = 2;
            // 
            // txt_Psd
            // 
            this.txt_Psd.Location = new Point(60, 46);
            this.txt_Psd.Name = "txt_Psd";
            this.txt_Psd.PasswordChar = '*';
            this.txt_Psd.Size = new Size(119, 23);
            this.txt_Psd.TabIndex = 5;
            // 
            // btn_ok
            // 
            this.btn_ok.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.btn_ok.Location = new Point(60, 76);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new Size(55, 20);
            this.btn_ok.TabIndex = 6;
            this.btn_ok.Text = "确定";
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            // 
            // Btn_cancel
            // 
            this.Btn_cancel.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.Btn_cancel.Location = new Point(124, 76);
            this.Btn_cancel.Name = "Btn_cancel";
            this.Btn_cancel.Size = new Size(55, 20);
            this.Btn_cancel.TabIndex = 7;
            this.Btn_cancel.Text = "取消";
            this.Btn_cancel.Click += new EventHandler(this.Btn_cancel_Click);
            // 
            // ChangeUserFrm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(198, 108);
            this.Controls.Add(this.txt_Psd);
            this.Controls.Add(this.txt_username);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeUserFrm";
            this.Text = "切换用户";
            this.Load += new EventHandler(this.ChangeUserFrm_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Assigned only in ChangeUserFrm_Load, so btn_ok_Click relies on the form having loaded
        /// first.
        /// </summary>
        Interface_Login I_Login;
        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // The cursor is reset on every exit path (failed check, success, exception) so the
                // wait cursor never stays on.
                Cursor.Current = Cursors.WaitCursor;
                //1、验证用户名密码
                if (!I_Login.CheckLogin(this.txt_username.Text.Trim(), this.txt_Psd.Text.Trim()))
                {
                    MessageBox.Show("用户名或密码错误，验证后从新登录!", "提示");
                    Cursor.Current = Cursors.Default;return; 
                }
                //2、手持机修改用户
                I_Login.ChangUser(LoginForm.palmno,this.txt_username.Text.Trim(), LoginForm.depid);
                // Reached only if ChangUser returns without throwing; otherwise the old name stays
                // and the dialog remains open.
                LoginForm.LoginName = this.txt_username.Text.Trim(); //保存当前操作变量值
                Cursor.Current = Cursors.Default;
                MessageBox.Show("用户切换成功！", "提示");
                this.Close();
            }
            catch(Exception ex)
            {
                // Errors are passed to Utility.WebException, and the form stays open for another
                // try.
                CyteNor.Utility.WebException(ex, "btn_ok_Click切换用户");
                Cursor.Current = Cursors.Default;
            }

        }

        private void ChangeUserFrm_Load(object sender, EventArgs e)
        {
            I_Login = new UserLogin();
        }

        private void Btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
