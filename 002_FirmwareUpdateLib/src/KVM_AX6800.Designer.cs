using System;

namespace FirmwareUpdateLib
{
    partial class KVM_AX6800
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.GroupKvmFlash = new System.Windows.Forms.GroupBox();
            this.BN_App = new System.Windows.Forms.Button();
            this.Path_AppCode = new System.Windows.Forms.TextBox();
            this.CB_AppCode = new System.Windows.Forms.CheckBox();
            this.BN_Boot = new System.Windows.Forms.Button();
            this.Path_Boot = new System.Windows.Forms.TextBox();
            this.BN_Burn = new System.Windows.Forms.Button();
            this.BN_HWConfig = new System.Windows.Forms.Button();
            this.Path_HWConfig = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CB_HWConfig = new System.Windows.Forms.CheckBox();
            this.CB_BootLoader = new System.Windows.Forms.CheckBox();
            this.OpenFWFile = new System.Windows.Forms.OpenFileDialog();
            this.StatusInfo = new System.Windows.Forms.Label();
            this.Status = new System.Windows.Forms.Label();
            this.FW_ProgressBar = new System.Windows.Forms.ProgressBar();
            this.GroupKvmFlash.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupKvmFlash
            // 
            this.GroupKvmFlash.Controls.Add(this.FW_ProgressBar);
            this.GroupKvmFlash.Controls.Add(this.BN_App);
            this.GroupKvmFlash.Controls.Add(this.Path_AppCode);
            this.GroupKvmFlash.Controls.Add(this.CB_AppCode);
            this.GroupKvmFlash.Controls.Add(this.BN_Boot);
            this.GroupKvmFlash.Controls.Add(this.Path_Boot);
            this.GroupKvmFlash.Controls.Add(this.BN_Burn);
            this.GroupKvmFlash.Controls.Add(this.BN_HWConfig);
            this.GroupKvmFlash.Controls.Add(this.Path_HWConfig);
            this.GroupKvmFlash.Controls.Add(this.label1);
            this.GroupKvmFlash.Controls.Add(this.CB_HWConfig);
            this.GroupKvmFlash.Controls.Add(this.CB_BootLoader);
            this.GroupKvmFlash.Location = new System.Drawing.Point(12, 13);
            this.GroupKvmFlash.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GroupKvmFlash.Name = "GroupKvmFlash";
            this.GroupKvmFlash.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GroupKvmFlash.Size = new System.Drawing.Size(525, 285);
            this.GroupKvmFlash.TabIndex = 0;
            this.GroupKvmFlash.TabStop = false;
            this.GroupKvmFlash.Text = "Flash Programming Setting";
            // 
            // BN_App
            // 
            this.BN_App.Location = new System.Drawing.Point(457, 101);
            this.BN_App.Name = "BN_App";
            this.BN_App.Size = new System.Drawing.Size(34, 30);
            this.BN_App.TabIndex = 10;
            this.BN_App.Text = "...";
            this.BN_App.UseVisualStyleBackColor = true;
            this.BN_App.Click += new System.EventHandler(this.BN_App_Click);
            // 
            // Path_AppCode
            // 
            this.Path_AppCode.Location = new System.Drawing.Point(39, 106);
            this.Path_AppCode.Name = "Path_AppCode";
            this.Path_AppCode.ReadOnly = true;
            this.Path_AppCode.Size = new System.Drawing.Size(412, 23);
            this.Path_AppCode.TabIndex = 9;
            // 
            // CB_AppCode
            // 
            this.CB_AppCode.AutoSize = true;
            this.CB_AppCode.Location = new System.Drawing.Point(39, 81);
            this.CB_AppCode.Name = "CB_AppCode";
            this.CB_AppCode.Size = new System.Drawing.Size(102, 19);
            this.CB_AppCode.TabIndex = 8;
            this.CB_AppCode.Text = "Runtime Code";
            this.CB_AppCode.UseVisualStyleBackColor = true;
            // 
            // BN_Boot
            // 
            this.BN_Boot.Location = new System.Drawing.Point(457, 47);
            this.BN_Boot.Name = "BN_Boot";
            this.BN_Boot.Size = new System.Drawing.Size(34, 30);
            this.BN_Boot.TabIndex = 7;
            this.BN_Boot.Text = "...";
            this.BN_Boot.UseVisualStyleBackColor = true;
            this.BN_Boot.Click += new System.EventHandler(this.BN_Boot_Click);
            // 
            // Path_Boot
            // 
            this.Path_Boot.Location = new System.Drawing.Point(39, 52);
            this.Path_Boot.Name = "Path_Boot";
            this.Path_Boot.ReadOnly = true;
            this.Path_Boot.Size = new System.Drawing.Size(412, 23);
            this.Path_Boot.TabIndex = 6;
            // 
            // BN_Burn
            // 
            this.BN_Burn.Location = new System.Drawing.Point(399, 205);
            this.BN_Burn.Name = "BN_Burn";
            this.BN_Burn.Size = new System.Drawing.Size(92, 36);
            this.BN_Burn.TabIndex = 5;
            this.BN_Burn.Text = "Burn!";
            this.BN_Burn.UseVisualStyleBackColor = true;
            this.BN_Burn.Click += new System.EventHandler(this.BN_Burn_Click);
            // 
            // BN_HWConfig
            // 
            this.BN_HWConfig.Location = new System.Drawing.Point(457, 158);
            this.BN_HWConfig.Name = "BN_HWConfig";
            this.BN_HWConfig.Size = new System.Drawing.Size(34, 30);
            this.BN_HWConfig.TabIndex = 4;
            this.BN_HWConfig.Text = "...";
            this.BN_HWConfig.UseVisualStyleBackColor = true;
            this.BN_HWConfig.Click += new System.EventHandler(this.BN_HWConfig_Click);
            // 
            // Path_HWConfig
            // 
            this.Path_HWConfig.Location = new System.Drawing.Point(39, 162);
            this.Path_HWConfig.Name = "Path_HWConfig";
            this.Path_HWConfig.ReadOnly = true;
            this.Path_HWConfig.Size = new System.Drawing.Size(412, 23);
            this.Path_HWConfig.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(161, 137);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "(In flash information memory)";
            // 
            // CB_HWConfig
            // 
            this.CB_HWConfig.AutoSize = true;
            this.CB_HWConfig.Location = new System.Drawing.Point(39, 137);
            this.CB_HWConfig.Name = "CB_HWConfig";
            this.CB_HWConfig.Size = new System.Drawing.Size(115, 19);
            this.CB_HWConfig.TabIndex = 1;
            this.CB_HWConfig.Text = "HW Config. Data";
            this.CB_HWConfig.UseVisualStyleBackColor = true;
            // 
            // CB_BootLoader
            // 
            this.CB_BootLoader.AutoSize = true;
            this.CB_BootLoader.Location = new System.Drawing.Point(39, 27);
            this.CB_BootLoader.Name = "CB_BootLoader";
            this.CB_BootLoader.Size = new System.Drawing.Size(90, 19);
            this.CB_BootLoader.TabIndex = 0;
            this.CB_BootLoader.Text = "Boot Loader";
            this.CB_BootLoader.UseVisualStyleBackColor = true;
            // 
            // StatusInfo
            // 
            this.StatusInfo.AutoSize = true;
            this.StatusInfo.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusInfo.ForeColor = System.Drawing.Color.Black;
            this.StatusInfo.Location = new System.Drawing.Point(80, 315);
            this.StatusInfo.Name = "StatusInfo";
            this.StatusInfo.Size = new System.Drawing.Size(0, 17);
            this.StatusInfo.TabIndex = 15;
            // 
            // Status
            // 
            this.Status.AutoSize = true;
            this.Status.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Status.ForeColor = System.Drawing.Color.Black;
            this.Status.Location = new System.Drawing.Point(22, 314);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(50, 17);
            this.Status.TabIndex = 14;
            this.Status.Text = "Status :";
            // 
            // FW_ProgressBar
            // 
            this.FW_ProgressBar.Location = new System.Drawing.Point(14, 265);
            this.FW_ProgressBar.Name = "FW_ProgressBar";
            this.FW_ProgressBar.Size = new System.Drawing.Size(502, 14);
            this.FW_ProgressBar.TabIndex = 20;
            // 
            // KVM_AX6800
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 362);
            this.Controls.Add(this.StatusInfo);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.GroupKvmFlash);
            this.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "KVM_AX6800";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "KVM_AX6800";
            this.GroupKvmFlash.ResumeLayout(false);
            this.GroupKvmFlash.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox GroupKvmFlash;
        
        private System.Windows.Forms.Button BN_HWConfig;
        private System.Windows.Forms.TextBox Path_HWConfig;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox CB_HWConfig;
        private System.Windows.Forms.CheckBox CB_BootLoader;
        private System.Windows.Forms.OpenFileDialog OpenFWFile;
        private System.Windows.Forms.Button BN_Burn;
        private System.Windows.Forms.Label StatusInfo;
        private System.Windows.Forms.Label Status;
        private System.Windows.Forms.Button BN_Boot;
        private System.Windows.Forms.TextBox Path_Boot;
        private System.Windows.Forms.Button BN_App;
        private System.Windows.Forms.TextBox Path_AppCode;
        private System.Windows.Forms.CheckBox CB_AppCode;
        private System.Windows.Forms.ProgressBar FW_ProgressBar;

    }
}
