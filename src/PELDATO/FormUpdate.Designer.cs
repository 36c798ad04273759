namespace PELDATO
{
    partial class FormUpdate
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButton_Sub = new System.Windows.Forms.RadioButton();
            this.radioButton_Main = new System.Windows.Forms.RadioButton();
            this.groupBox_Sub = new System.Windows.Forms.GroupBox();
            this.txtFilePath2 = new System.Windows.Forms.TextBox();
            this.btnFileSelect2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox_Main = new System.Windows.Forms.GroupBox();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnFileSelect = new System.Windows.Forms.Button();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.progressBarUpdate = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.groupBox_Sub.SuspendLayout();
            this.groupBox_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton_Sub
            // 
            this.radioButton_Sub.AutoSize = true;
            this.radioButton_Sub.Location = new System.Drawing.Point(10, 125);
            this.radioButton_Sub.Name = "radioButton_Sub";
            this.radioButton_Sub.Size = new System.Drawing.Size(14, 13);
            this.radioButton_Sub.TabIndex = 11;
            this.radioButton_Sub.TabStop = true;
            this.radioButton_Sub.UseVisualStyleBackColor = true;
            this.radioButton_Sub.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_Main
            // 
            this.radioButton_Main.AutoSize = true;
            this.radioButton_Main.Location = new System.Drawing.Point(10, 47);
            this.radioButton_Main.Name = "radioButton_Main";
            this.radioButton_Main.Size = new System.Drawing.Size(14, 13);
            this.radioButton_Main.TabIndex = 12;
            this.radioButton_Main.TabStop = true;
            this.radioButton_Main.UseVisualStyleBackColor = true;
            this.radioButton_Main.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // groupBox_Sub
            // 
            this.groupBox_Sub.Controls.Add(this.txtFilePath2);
            this.groupBox_Sub.Controls.Add(this.btnFileSelect2);
            this.groupBox_Sub.Controls.Add(this.label1);
            this.groupBox_Sub.Location = new System.Drawing.Point(42, 90);
            this.groupBox_Sub.Name = "groupBox_Sub";
            this.groupBox_Sub.Size = new System.Drawing.Size(472, 73);
            this.groupBox_Sub.TabIndex = 15;
            this.groupBox_Sub.TabStop = false;
            this.groupBox_Sub.Text = "USB";
            // 
            // txtFilePath2
            // 
            this.txtFilePath2.AllowDrop = true;
            this.txtFilePath2.Location = new System.Drawing.Point(38, 32);
            this.txtFilePath2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtFilePath2.Name = "txtFilePath2";
            this.txtFilePath2.Size = new System.Drawing.Size(356, 19);
            this.txtFilePath2.TabIndex = 1;
            this.txtFilePath2.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFilePath2_DragDrop);
            this.txtFilePath2.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFilePath_DragEnter);
            // 
            // btnFileSelect2
            // 
            this.btnFileSelect2.BackColor = System.Drawing.SystemColors.Control;
            this.btnFileSelect2.Location = new System.Drawing.Point(403, 28);
            this.btnFileSelect2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnFileSelect2.Name = "btnFileSelect2";
            this.btnFileSelect2.Size = new System.Drawing.Size(53, 29);
            this.btnFileSelect2.TabIndex = 2;
            this.btnFileSelect2.Text = "...";
            this.btnFileSelect2.UseVisualStyleBackColor = true;
            this.btnFileSelect2.Click += new System.EventHandler(this.btnFileSelect2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 35);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "File";
            // 
            // groupBox_Main
            // 
            this.groupBox_Main.Controls.Add(this.txtFilePath);
            this.groupBox_Main.Controls.Add(this.btnFileSelect);
            this.groupBox_Main.Controls.Add(this.lblFilePath);
            this.groupBox_Main.Location = new System.Drawing.Point(42, 11);
            this.groupBox_Main.Name = "groupBox_Main";
            this.groupBox_Main.Size = new System.Drawing.Size(472, 73);
            this.groupBox_Main.TabIndex = 14;
            this.groupBox_Main.TabStop = false;
            this.groupBox_Main.Text = "Soft/FPGA";
            // 
            // txtFilePath
            // 
            this.txtFilePath.AllowDrop = true;
            this.txtFilePath.Location = new System.Drawing.Point(38, 32);
            this.txtFilePath.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(356, 19);
            this.txtFilePath.TabIndex = 1;
            this.txtFilePath.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFilePath_DragDrop);
            this.txtFilePath.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFilePath_DragEnter);
            // 
            // btnFileSelect
            // 
            this.btnFileSelect.BackColor = System.Drawing.SystemColors.Control;
            this.btnFileSelect.Location = new System.Drawing.Point(403, 28);
            this.btnFileSelect.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnFileSelect.Name = "btnFileSelect";
            this.btnFileSelect.Size = new System.Drawing.Size(53, 29);
            this.btnFileSelect.TabIndex = 2;
            this.btnFileSelect.Text = "...";
            this.btnFileSelect.UseVisualStyleBackColor = true;
            this.btnFileSelect.Click += new System.EventHandler(this.btnFileSelect_Click);
            // 
            // lblFilePath
            // 
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new System.Drawing.Point(7, 35);
            this.lblFilePath.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(24, 12);
            this.lblFilePath.TabIndex = 4;
            this.lblFilePath.Text = "File";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(11, 176);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(24, 12);
            this.lblStatus.TabIndex = 13;
            this.lblStatus.Text = "File";
            this.lblStatus.Visible = false;
            // 
            // progressBarUpdate
            // 
            this.progressBarUpdate.Location = new System.Drawing.Point(-3, 193);
            this.progressBarUpdate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.progressBarUpdate.Name = "progressBarUpdate";
            this.progressBarUpdate.Size = new System.Drawing.Size(531, 27);
            this.progressBarUpdate.TabIndex = 10;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Location = new System.Drawing.Point(262, 235);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(167, 31);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.SystemColors.Control;
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(72, 235);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(167, 31);
            this.btnUpdate.TabIndex = 9;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // FormUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 276);
            this.Controls.Add(this.radioButton_Sub);
            this.Controls.Add(this.radioButton_Main);
            this.Controls.Add(this.groupBox_Sub);
            this.Controls.Add(this.groupBox_Main);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBarUpdate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUpdate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUpdate";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update";
            this.Load += new System.EventHandler(this.FormUpdate_Load);
            this.groupBox_Sub.ResumeLayout(false);
            this.groupBox_Sub.PerformLayout();
            this.groupBox_Main.ResumeLayout(false);
            this.groupBox_Main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButton_Sub;
        private System.Windows.Forms.RadioButton radioButton_Main;
        private System.Windows.Forms.GroupBox groupBox_Sub;
        private System.Windows.Forms.TextBox txtFilePath2;
        private System.Windows.Forms.Button btnFileSelect2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox_Main;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Button btnFileSelect;
        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.Label lblStatus;
        public System.Windows.Forms.ProgressBar progressBarUpdate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUpdate;
        private System.ComponentModel.BackgroundWorker bgWorker;
    }
}
