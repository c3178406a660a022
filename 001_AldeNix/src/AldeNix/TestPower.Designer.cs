namespace AldeNix
{
    partial class TestPower
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btn_star;
        private System.Windows.Forms.Button btn_end;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btn_online;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btn_wait;
        private System.Windows.Forms.Button btn_def;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button button5;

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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btn_star = new System.Windows.Forms.Button();
            this.btn_end = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.btn_online = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btn_wait = new System.Windows.Forms.Button();
            this.btn_def = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.button5 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_star
            // 
            this.btn_star.Location = new System.Drawing.Point(24, 166);
            this.btn_star.Name = "btn_star";
            this.btn_star.Size = new System.Drawing.Size(72, 20);
            this.btn_star.TabIndex = 0;
            this.btn_star.Text = "star";
            this.btn_star.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btn_end
            // 
            this.btn_end.Location = new System.Drawing.Point(127, 166);
            this.btn_end.Name = "btn_end";
            this.btn_end.Size = new System.Drawing.Size(72, 20);
            this.btn_end.TabIndex = 1;
            this.btn_end.Text = "end";
            this.btn_end.Click += new System.EventHandler(this.btnStopTimer_Click);
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(24, 62);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(175, 98);
            this.listBox1.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 193);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(72, 20);
            this.button1.TabIndex = 3;
            this.button1.Text = "关屏幕";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btn_online
            // 
            this.btn_online.Location = new System.Drawing.Point(127, 192);
            this.btn_online.Name = "btn_online";
            this.btn_online.Size = new System.Drawing.Size(72, 20);
            this.btn_online.TabIndex = 4;
            this.btn_online.Text = "IsOnline";
            this.btn_online.Click += new System.EventHandler(this.btn_online_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(24, 220);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(72, 20);
            this.button2.TabIndex = 5;
            this.button2.Text = "WIFI";
            // 
            // btn_wait
            // 
            this.btn_wait.Location = new System.Drawing.Point(127, 219);
            this.btn_wait.Name = "btn_wait";
            this.btn_wait.Size = new System.Drawing.Size(72, 20);
            this.btn_wait.TabIndex = 6;
            this.btn_wait.Text = "waiting";
            this.btn_wait.Click += new System.EventHandler(this.button3_Click);
            // 
            // btn_def
            // 
            this.btn_def.Location = new System.Drawing.Point(24, 247);
            this.btn_def.Name = "btn_def";
            this.btn_def.Size = new System.Drawing.Size(72, 20);
            this.btn_def.TabIndex = 7;
            this.btn_def.Text = "defult";
            this.btn_def.Click += new System.EventHandler(this.btn_def_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(127, 246);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(72, 20);
            this.button3.TabIndex = 8;
            this.button3.Text = "IOC";
            this.button3.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(24, 274);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(72, 20);
            this.button4.TabIndex = 9;
            this.button4.Text = "MC90";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(127, 274);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(72, 20);
            this.button5.TabIndex = 10;
            this.button5.Text = "button5";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // TestPower
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btn_def);
            this.Controls.Add(this.btn_wait);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btn_online);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.btn_end);
            this.Controls.Add(this.btn_star);
            this.Menu = this.mainMenu1;
            this.Name = "TestPower";
            this.Text = "TestPower";
            this.Closed += new System.EventHandler(this.TestPower_Closed);
            this.Load += new System.EventHandler(this.TestPower_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TestPower_Closing);
            this.ResumeLayout(false);
        }
    }
}
