namespace PELDATO
{
    partial class FormTestMode
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.button_End = new System.Windows.Forms.Button();
            this.button_ProductTest = new System.Windows.Forms.Button();
            this.btn_ExecFCT = new System.Windows.Forms.Button();
            this.button_FlashRead = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_End
            // 
            this.button_End.Location = new System.Drawing.Point(76, 111);
            this.button_End.Name = "button_End";
            this.button_End.Size = new System.Drawing.Size(75, 23);
            this.button_End.TabIndex = 5;
            this.button_End.Text = "END";
            this.button_End.UseVisualStyleBackColor = true;
            this.button_End.Click += new System.EventHandler(this.button_End_Click);
            // 
            // button_ProductTest
            // 
            this.button_ProductTest.Location = new System.Drawing.Point(122, 17);
            this.button_ProductTest.Name = "button_ProductTest";
            this.button_ProductTest.Size = new System.Drawing.Size(75, 77);
            this.button_ProductTest.TabIndex = 4;
            this.button_ProductTest.Text = "Product Test";
            this.button_ProductTest.UseVisualStyleBackColor = true;
            this.button_ProductTest.Click += new System.EventHandler(this.button_ProductTest_Click);
            // 
            // btn_ExecFCT
            // 
            this.btn_ExecFCT.Location = new System.Drawing.Point(19, 17);
            this.btn_ExecFCT.Name = "btn_ExecFCT";
            this.btn_ExecFCT.Size = new System.Drawing.Size(75, 77);
            this.btn_ExecFCT.TabIndex = 3;
            this.btn_ExecFCT.Text = "FCT";
            this.btn_ExecFCT.UseVisualStyleBackColor = true;
            this.btn_ExecFCT.Click += new System.EventHandler(this.btn_ExecFCT_Click);
            // 
            // button_FlashRead
            // 
            this.button_FlashRead.Location = new System.Drawing.Point(157, 111);
            this.button_FlashRead.Name = "button_FlashRead";
            this.button_FlashRead.Size = new System.Drawing.Size(75, 23);
            this.button_FlashRead.TabIndex = 6;
            this.button_FlashRead.Text = "Flash Read";
            this.button_FlashRead.UseVisualStyleBackColor = true;
            this.button_FlashRead.Click += new System.EventHandler(this.button_FlashRead_Click);
            // 
            // FormTestMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 146);
            this.Controls.Add(this.button_FlashRead);
            this.Controls.Add(this.button_End);
            this.Controls.Add(this.button_ProductTest);
            this.Controls.Add(this.btn_ExecFCT);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTestMode";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TestMode";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_End;
        private System.Windows.Forms.Button button_ProductTest;
        private System.Windows.Forms.Button btn_ExecFCT;
        private System.Windows.Forms.Button button_FlashRead;
    }
}
