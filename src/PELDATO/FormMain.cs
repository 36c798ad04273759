using System;
using System.IO;
using System.Windows.Forms;

namespace PELDATO
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// USB IDs in hex. Only the first entry of each list is used: PRODUCT_IDS while the device
        /// runs, PRODUCT_IDS_BOOT while it waits as the USB HID bootloader.
        /// </summary>
        public string[] VENDOR_IDS = { "04B4" };
        public string[] PRODUCT_IDS = { "F232" };
        public string[] PRODUCT_IDS_BOOT = { "B71D" };

        // 更新ダイアログで最後に使ったフォルダ
        public string updateFilePath = "";

        /// <summary>
        /// Command codes of the frames to the device. Bits 16-19 stay zero, so that none equals a
        /// panel event code from Udp or WebSock.
        /// </summary>
        private const int CMD_UPDATE_FPGA = 0x0001;
        private const int CMD_FPGA_DATA = 0x0002;
        private const int CMD_FPGA_DATA_COMPLETE = 0x0003;
        private const int CMD_UPDATE_FW = 0x0004;
        private const int CMD_FLASH_READ = 0x0005;

        // The largest payload that the length byte of a frame can give.
        private const int FRAME_PAYLOAD_MAX = 255;

        // Commands to the test peer.
        private const string TEST_CMD_FCT = "FCT";
        private const string TEST_CMD_PRODUCT = "PRODUCT";

        private Com com;
        private Udp udp;
        private WebSock webSock;
        private bool isFCT;

        public FormMain()
        {
            InitializeComponent();
            com = new Com();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            ConnectDevice();

            // パネルコマンドの受信開始
            udp = new Udp(UdpRx);
            udp.StartRx();
            webSock = new WebSock(WebSockRx);
            webSock.StartRx();
        }

        /// <summary>
        /// Opens the first port that Com finds for the running device. Com.Open throws when no
        /// device is attached, which means not connected.
        /// </summary>
        private void ConnectDevice()
        {
            string status = "Not connected";

            if (com.isOpen())
            {
                com.Close();
            }
            if (com.Find(Convert.ToUInt16(VENDOR_IDS[0], 16), Convert.ToUInt16(PRODUCT_IDS[0], 16)) > 0)
            {
                try
                {
                    com.Open(0);
                    FindPortInfo info = com.GetFindPortInfoList()[0];
                    status = "Connected: " + info.PortNum + " (S/N " + info.SerialNum + ")";
                }
                catch (Exception)
                {
                }
            }
            label_Status.Text = status;
        }

        private void toolStripMenuItem_Update_Click(object sender, EventArgs e)
        {
            using (FormUpdate formUpdate = new FormUpdate())
            {
                // The device restarts after an update.
                if (formUpdate.ShowDialog(this) == DialogResult.OK)
                {
                    ConnectDevice();
                }
            }
        }

        private void toolStripMenuItem_TestMode_Click(object sender, EventArgs e)
        {
            using (FormTestMode formTestMode = new FormTestMode())
            {
                formTestMode.ShowDialog(this);
            }
        }

        /// <summary>
        /// Writes one frame: the 4-byte little-endian code, 1 byte of payload length, the payload.
        /// False while no port is open.
        /// </summary>
        private bool WriteFrame(int code, byte[] payload)
        {
            if (!com.isOpen())
            {
                return false;
            }
            byte[] frame = new byte[5 + payload.Length];
            BitConverter.GetBytes(code).CopyTo(frame, 0);
            frame[4] = (byte)payload.Length;
            payload.CopyTo(frame, 5);
            return com.Write(frame);
        }

        /// <summary>
        /// Reads one frame; null on a timeout or a frame shorter than its header.
        /// </summary>
        private byte[] ReadFrame(bool noTimeOut)
        {
            byte[] frame = new byte[0];
            int length = noTimeOut ? com.ReadNoTimeOut(ref frame) : com.Read(ref frame);
            return (length < 5) ? null : frame;
        }

        /// <summary>
        /// Writes a frame and reads the device's answer; null when the write fails or no answer
        /// comes.
        /// </summary>
        private byte[] Exchange(int code, byte[] payload, bool noTimeOut = false)
        {
            return WriteFrame(code, payload) ? ReadFrame(noTimeOut) : null;
        }

        /// <summary>
        /// Writes a command and waits for the device's answer, which carries the same code.
        /// </summary>
        private bool ExecDeviceCommand(int code, byte[] payload, bool noTimeOut = false)
        {
            byte[] answer = Exchange(code, payload, noTimeOut);
            return (answer != null) && (BitConverter.ToInt32(answer, 0) == code);
        }

        public bool UpdateFPGA()
        {
            return ExecDeviceCommand(CMD_UPDATE_FPGA, new byte[0]);
        }

        public bool SendFPGAData(string file)
        {
            byte[] data = File.ReadAllBytes(file);

            for (int offset = 0; offset < data.Length; offset += FRAME_PAYLOAD_MAX)
            {
                byte[] chunk = new byte[Math.Min(FRAME_PAYLOAD_MAX, data.Length - offset)];
                Array.Copy(data, offset, chunk, 0, chunk.Length);
                if (!ExecDeviceCommand(CMD_FPGA_DATA, chunk))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The device writes its flash before it answers, so the answer is awaited without a
        /// timeout.
        /// </summary>
        public bool SendFPGADataComplete(string file)
        {
            int length = (int)new FileInfo(file).Length;
            return ExecDeviceCommand(CMD_FPGA_DATA_COMPLETE, BitConverter.GetBytes(length), true);
        }

        /// <summary>
        /// Once answered, the port is closed: the device restarts as the USB HID bootloader.
        /// </summary>
        public bool UpdateFW()
        {
            if (!ExecDeviceCommand(CMD_UPDATE_FW, new byte[0]))
            {
                return false;
            }
            com.Close();
            return true;
        }

        public bool FlashReadStart(byte sector, byte page)
        {
            return WriteFrame(CMD_FLASH_READ, new byte[] { sector, page });
        }

        public bool FlashReadDataRcv(out byte[] data, out byte length)
        {
            data = null;
            length = 0;
            byte[] frame = com.isOpen() ? ReadFrame(false) : null;
            if (frame == null)
            {
                return false;
            }
            length = frame[4];
            data = new byte[length];
            Array.Copy(frame, 5, data, 0, length);
            return true;
        }

        /// <summary>
        /// Raised on Udp's receive task. The event goes to the device, and its answer back to the
        /// local sender.
        /// </summary>
        private void UdpRx(int eventCode, ulong eventData)
        {
            byte[] answer = Exchange(eventCode, BitConverter.GetBytes(eventData));
            if (answer != null)
            {
                udp.Send(answer);
            }
        }

        private void WebSockRx(int eventCode)
        {
            byte[] answer = Exchange(eventCode, new byte[0]);
            if (answer != null)
            {
                webSock.Send(answer);
            }
        }

        public void enableFCT()
        {
            isFCT = true;
            groupBox_Test.Text = "FCT";
            groupBox_Test.Visible = true;
            groupBox_Test.Enabled = true;
        }

        public void enableProductTest()
        {
            isFCT = false;
            groupBox_Test.Text = "Product Test";
            groupBox_Test.Visible = true;
            groupBox_Test.Enabled = true;
        }

        public void disableAndHideTest()
        {
            groupBox_Test.Visible = false;
            groupBox_Test.Enabled = false;
        }

        /// <summary>
        /// With the address empty (engineer use) nothing is sent, and "" is parsed.
        /// </summary>
        private void button_Measure_Click(object sender, EventArgs e)
        {
            Tcp tcp = new Tcp();
            string address = textBox_Address.Text;
            string error = tcp.Open(address);

            if (error != "")
            {
                textBox_Result.Text = error;
            }
            else
            {
                string command = isFCT ? TEST_CMD_FCT : TEST_CMD_PRODUCT;
                string answer = (address != "") ? tcp.ExecCommand(command).Trim() : "";
                if (isFCT)
                {
                    textBox_Result.Text = string.Join(", ", tcp.getStringsFromRcvMsg(answer));
                }
                else
                {
                    textBox_Result.Text = tcp.getStringFromRcvMsg(answer);
                }
            }
            tcp.Close();
        }
    }
}
