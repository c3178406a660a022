/*
 * A fixed dialog for the service address. On load it shows the WebService value stored in
 * LoginForm.app. Save writes the trimmed text back, rebuilds LoginForm.WebServiceUrl from it and
 * calls LoginForm.ResetWebservice before closing. Cancel only closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SmartInterFace_BLL.Base_WR;

namespace AldeNix
{
    /// <summary>
    /// 配置服务地址：保存到app.xml并重新连接服务
    /// </summary>
    public class ConfigForm : Form
    {
        private Label label1;
        private TextBox txt_WebService;
        private Button btn_save;
        private Button btn_cancel;

        public ConfigForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txt_WebService = new TextBox();
            this.btn_save = new Button();
            this.btn_cancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.label1.Location = new Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "服务地址：";
            // 
            // txt_WebService
            // 
            this.txt_WebService.Location = new Point(75, 9);
            this.txt_WebService.Name = "txt_WebService";
            this.txt_WebService.Size = new Size(150, 23);
            // 
            // btn_save
            // 
            this.btn_save.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.btn_save.Location = new Point(75, 46);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new Size(55, 20);
            this.btn_save.Text = "保存";
            this.btn_save.Click += new EventHandler(this.btn_save_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.btn_cancel.Location = new Point(140, 46);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(55, 20);
            this.btn_cancel.Text = "取消";
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_WebService);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ConfigForm";
            this.Text = "配置";
            this.Load += new EventHandler(this.ConfigForm_Load);
            this.ResumeLayout(false);
        }

        private void ConfigForm_Load(object sender, EventArgs e)
        {
            txt_WebService.Text = LoginForm.app.Read("WebService");
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            string address = txt_WebService.Text.Trim();
            LoginForm.app.UpdataXml("WebService", address);
            // The stored text is only the host part, because the scheme and the service folder are
            // added here, so it must carry neither.
            LoginForm.WebServiceUrl = "http://" + address + "/Pelvalio_PDAService/";
            LoginForm.ResetWebservice();
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
