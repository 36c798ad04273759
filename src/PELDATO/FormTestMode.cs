/*
 * Lets the user pick a test mode: each button calls one method on the owning FormMain and then
 * closes, so the dialog must be shown with a FormMain owner or the casts throw.
 */
using System;
using System.Windows.Forms;

namespace PELDATO
{
    public partial class FormTestMode : Form
    {
        public FormTestMode()
        {
            InitializeComponent();

            // Hidden and disabled at construction, so the flash-read dialog cannot be reached by
            // clicking in this form.
            button_FlashRead.Enabled = false;
            button_FlashRead.Visible = false;
        }

        private void btn_ExecFCT_Click(object sender, EventArgs e)
        {
            ((FormMain)Owner).enableFCT();
            Close();
        }

        private void button_ProductTest_Click(object sender, EventArgs e)
        {
            ((FormMain)Owner).enableProductTest();
            Close();
        }

        private void button_End_Click(object sender, EventArgs e)
        {
            ((FormMain)Owner).disableAndHideTest();
            Close();
        }

        private void button_FlashRead_Click(object sender, EventArgs e)
        {
            FormFlashRead formFlashRead = new FormFlashRead();
            formFlashRead.Owner = Owner;
            formFlashRead.ShowDialog();
        }
    }
}
