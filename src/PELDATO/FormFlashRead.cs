/*
 * Reads one flash page chosen by sector and page through the owning FormMain and shows it as hex.
 * The click handler starts the read, then gathers chunks into a fixed 256-byte array until it is
 * full or a chunk fails, and prints the whole array.
 */
using System;
using System.Windows.Forms;

namespace PELDATO
{
    public partial class FormFlashRead : Form
    {
        public FormFlashRead()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        void button_FlashRead_Click(object sender, EventArgs e)
        {
            ushort ReadLength = 0;
            byte[] ReadData = new byte[256];
            string stReadData;
            byte bSector = (byte)numericUpDown_FlashSect.Value;
            byte bPage = (byte)numericUpDown_FlashPage.Value;

            if (((FormMain)Owner).FlashReadStart(bSector, bPage))
            {
                while (ReadLength < 256)
                {
                    byte[] byGetData;
                    byte byLength;

                    if (!(((FormMain)Owner).FlashReadDataRcv(out byGetData, out byLength)))
                        break;
                    Array.Copy(byGetData, 0, ReadData, ReadLength, byLength);
                    ReadLength += byLength;
                }
            }
            // Bytes never received stay 0, so a short read ends in 00 values; bytes are shown as
            // pairs joined by dashes.
            stReadData = BitConverter.ToString(ReadData);
            richTextBox_ReadData.Clear();
            richTextBox_ReadData.AppendText(stReadData);
        }

    }
}
