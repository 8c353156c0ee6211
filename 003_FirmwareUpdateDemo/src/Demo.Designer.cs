namespace FirmwareUpdateDemo
{
    partial class Demo
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // serialPort1 is created inside components, so disposing the form also disposes the
            // port.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DemoBn1 = new System.Windows.Forms.Button();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.ComSel = new System.Windows.Forms.ComboBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.W78E365 = new System.Windows.Forms.Button();
            this.DemoKVM = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DemoBn1
            // 
            this.DemoBn1.Location = new System.Drawing.Point(139, 12);
            this.DemoBn1.Name = "DemoBn1";
            this.DemoBn1.Size = new System.Drawing.Size(75, 23);
            this.DemoBn1.TabIndex = 0;
            this.DemoBn1.Text = "MCU";
            this.DemoBn1.UseVisualStyleBackColor = true;
            this.DemoBn1.Click += new System.EventHandler(this.DemoBn1_Click);
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 115200;
            this.serialPort1.ReadTimeout = 2000;
            this.serialPort1.WriteBufferSize = 4096;
            this.serialPort1.WriteTimeout = 2000;
            // 
            // ComSel
            // 
            this.ComSel.FormattingEnabled = true;
            this.ComSel.Location = new System.Drawing.Point(12, 12);
            this.ComSel.Name = "ComSel";
            this.ComSel.Size = new System.Drawing.Size(121, 20);
            this.ComSel.TabIndex = 1;
            this.ComSel.SelectedIndexChanged += new System.EventHandler(this.ComSel_SelectedIndexChanged);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.Location = new System.Drawing.Point(12, 50);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(488, 204);
            this.richTextBox1.TabIndex = 2;
            this.richTextBox1.Text = "";
            // 
            // W78E365
            // 
            this.W78E365.Location = new System.Drawing.Point(425, 12);
            this.W78E365.Name = "W78E365";
            this.W78E365.Size = new System.Drawing.Size(75, 23);
            this.W78E365.TabIndex = 3;
            this.W78E365.Text = "W78E365";
            this.W78E365.UseVisualStyleBackColor = true;
            this.W78E365.Visible = false;
            this.W78E365.Click += new System.EventHandler(this.W78E365_Click);
            // 
            // DemoKVM
            // 
            this.DemoKVM.Location = new System.Drawing.Point(220, 12);
            this.DemoKVM.Name = "DemoKVM";
            this.DemoKVM.Size = new System.Drawing.Size(75, 23);
            this.DemoKVM.TabIndex = 4;
            this.DemoKVM.Text = "KVM";
            this.DemoKVM.UseVisualStyleBackColor = true;
            this.DemoKVM.Click += new System.EventHandler(this.DemoKVM_Click);
            // 
            // Demo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 266);
            this.Controls.Add(this.DemoKVM);
            this.Controls.Add(this.W78E365);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.ComSel);
            this.Controls.Add(this.DemoBn1);
            this.Name = "Demo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "KVM Firmware Update Tool  V1.0.0.3";
            this.Load += new System.EventHandler(this.Demo_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button DemoBn1;
        /// <summary>
        /// The port is public and shared by all update dialogs; its baud rate and timeouts are
        /// defaults that the handlers and dialogs may change.
        /// </summary>
        public System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.ComboBox ComSel;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button W78E365;
        private System.Windows.Forms.Button DemoKVM;
     }
}
