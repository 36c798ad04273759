namespace PELDATO
{
    partial class FormMain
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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem_Update = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TestMode = new System.Windows.Forms.ToolStripMenuItem();
            this.label_Status = new System.Windows.Forms.Label();
            this.groupBox_Test = new System.Windows.Forms.GroupBox();
            this.label_Address = new System.Windows.Forms.Label();
            this.textBox_Address = new System.Windows.Forms.TextBox();
            this.button_Measure = new System.Windows.Forms.Button();
            this.textBox_Result = new System.Windows.Forms.TextBox();
            this.menuStrip.SuspendLayout();
            this.groupBox_Test.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Update,
            this.toolStripMenuItem_TestMode});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(384, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // toolStripMenuItem_Update
            // 
            this.toolStripMenuItem_Update.Name = "toolStripMenuItem_Update";
            this.toolStripMenuItem_Update.Size = new System.Drawing.Size(64, 20);
            this.toolStripMenuItem_Update.Text = "Update...";
            this.toolStripMenuItem_Update.Click += new System.EventHandler(this.toolStripMenuItem_Update_Click);
            // 
            // toolStripMenuItem_TestMode
            // 
            this.toolStripMenuItem_TestMode.Name = "toolStripMenuItem_TestMode";
            this.toolStripMenuItem_TestMode.Size = new System.Drawing.Size(80, 20);
            this.toolStripMenuItem_TestMode.Text = "Test Mode...";
            this.toolStripMenuItem_TestMode.Click += new System.EventHandler(this.toolStripMenuItem_TestMode_Click);
            // 
            // label_Status
            // 
            this.label_Status.AutoSize = true;
            this.label_Status.Location = new System.Drawing.Point(12, 36);
            this.label_Status.Name = "label_Status";
            this.label_Status.Size = new System.Drawing.Size(77, 12);
            this.label_Status.TabIndex = 1;
            this.label_Status.Text = "Not connected";
            // 
            // groupBox_Test
            // 
            this.groupBox_Test.Controls.Add(this.label_Address);
            this.groupBox_Test.Controls.Add(this.textBox_Address);
            this.groupBox_Test.Controls.Add(this.button_Measure);
            this.groupBox_Test.Controls.Add(this.textBox_Result);
            this.groupBox_Test.Enabled = false;
            this.groupBox_Test.Location = new System.Drawing.Point(12, 60);
            this.groupBox_Test.Name = "groupBox_Test";
            this.groupBox_Test.Size = new System.Drawing.Size(360, 84);
            this.groupBox_Test.TabIndex = 2;
            this.groupBox_Test.TabStop = false;
            this.groupBox_Test.Text = "Test";
            this.groupBox_Test.Visible = false;
            // 
            // label_Address
            // 
            this.label_Address.AutoSize = true;
            this.label_Address.Location = new System.Drawing.Point(6, 24);
            this.label_Address.Name = "label_Address";
            this.label_Address.Size = new System.Drawing.Size(48, 12);
            this.label_Address.TabIndex = 0;
            this.label_Address.Text = "Address";
            // 
            // textBox_Address
            // 
            this.textBox_Address.Location = new System.Drawing.Point(60, 21);
            this.textBox_Address.Name = "textBox_Address";
            this.textBox_Address.Size = new System.Drawing.Size(200, 19);
            this.textBox_Address.TabIndex = 1;
            // 
            // button_Measure
            // 
            this.button_Measure.Location = new System.Drawing.Point(272, 19);
            this.button_Measure.Name = "button_Measure";
            this.button_Measure.Size = new System.Drawing.Size(75, 23);
            this.button_Measure.TabIndex = 2;
            this.button_Measure.Text = "Measure";
            this.button_Measure.UseVisualStyleBackColor = true;
            this.button_Measure.Click += new System.EventHandler(this.button_Measure_Click);
            // 
            // textBox_Result
            // 
            this.textBox_Result.Location = new System.Drawing.Point(6, 52);
            this.textBox_Result.Name = "textBox_Result";
            this.textBox_Result.ReadOnly = true;
            this.textBox_Result.Size = new System.Drawing.Size(341, 19);
            this.textBox_Result.TabIndex = 3;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 156);
            this.Controls.Add(this.groupBox_Test);
            this.Controls.Add(this.label_Status);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.Text = "PELDATO";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.groupBox_Test.ResumeLayout(false);
            this.groupBox_Test.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Update;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TestMode;
        private System.Windows.Forms.Label label_Status;
        private System.Windows.Forms.GroupBox groupBox_Test;
        private System.Windows.Forms.Label label_Address;
        private System.Windows.Forms.TextBox textBox_Address;
        private System.Windows.Forms.Button button_Measure;
        private System.Windows.Forms.TextBox textBox_Result;
    }
}
