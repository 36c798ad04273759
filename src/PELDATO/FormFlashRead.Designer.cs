namespace PELDATO
{
    partial class FormFlashRead
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_FlashRead;
        private System.Windows.Forms.NumericUpDown numericUpDown_FlashSect;
        private System.Windows.Forms.NumericUpDown numericUpDown_FlashPage;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RichTextBox richTextBox_ReadData;
        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button_FlashRead = new System.Windows.Forms.Button();
            this.numericUpDown_FlashSect = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FlashPage = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.richTextBox_ReadData = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FlashSect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FlashPage)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "00h";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 355);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "FFh";
            // 
            // button_FlashRead
            // 
            this.button_FlashRead.Location = new System.Drawing.Point(253, -1);
            this.button_FlashRead.Name = "button_FlashRead";
            this.button_FlashRead.Size = new System.Drawing.Size(75, 23);
            this.button_FlashRead.TabIndex = 3;
            this.button_FlashRead.Text = "Read";
            this.button_FlashRead.UseVisualStyleBackColor = true;
            this.button_FlashRead.Click += new System.EventHandler(this.button_FlashRead_Click);
            // 
            // numericUpDown_FlashSect
            // 
            this.numericUpDown_FlashSect.Location = new System.Drawing.Point(67, 2);
            this.numericUpDown_FlashSect.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_FlashSect.Name = "numericUpDown_FlashSect";
            this.numericUpDown_FlashSect.Size = new System.Drawing.Size(60, 19);
            this.numericUpDown_FlashSect.TabIndex = 4;
            // 
            // numericUpDown_FlashPage
            // 
            this.numericUpDown_FlashPage.Location = new System.Drawing.Point(175, 1);
            this.numericUpDown_FlashPage.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_FlashPage.Name = "numericUpDown_FlashPage";
            this.numericUpDown_FlashPage.Size = new System.Drawing.Size(60, 19);
            this.numericUpDown_FlashPage.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "Sector";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(135, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "Page";
            // 
            // richTextBox_ReadData
            // 
            this.richTextBox_ReadData.Location = new System.Drawing.Point(42, 33);
            this.richTextBox_ReadData.Name = "richTextBox_ReadData";
            this.richTextBox_ReadData.ReadOnly = true;
            this.richTextBox_ReadData.Size = new System.Drawing.Size(300, 344);
            this.richTextBox_ReadData.TabIndex = 8;
            this.richTextBox_ReadData.Text = "";
            // 
            // FormFlashRead
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 405);
            this.Controls.Add(this.richTextBox_ReadData);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDown_FlashPage);
            this.Controls.Add(this.numericUpDown_FlashSect);
            this.Controls.Add(this.button_FlashRead);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFlashRead";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "FlashRead";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FlashSect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FlashPage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
