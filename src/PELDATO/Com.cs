/*
 * Finds serial ports that belong to USB devices with a given vendor and product ID, opens one of
 * them and exchanges length-framed binary packets with it. Find queries WMI for USB Plug and Play
 * entries, parses the IDs out of each device ID and fills findPortInfoList, whose index Open then
 * takes to pick the port. A DataReceived handler on a SerialPort thread appends incoming bytes to
 * serialRcvBin, and Read or ReadNoTimeOut poll that list until a whole packet is present. Open
 * creates the receive list, so Find, then Open, must come before any Read or Write; Write empties
 * the list before each send so the next read sees only the reply.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Timers;

namespace PELDATO
{
    /// <summary>
    /// USBデバイス情報クラス
    /// </summary>
    internal class USBDeviceInfo
    {
        /// <summary>
        /// Holds the three WMI property strings of one device as they were read; nothing is parsed
        /// here.
        /// </summary>
        public USBDeviceInfo(string deviceID, string caption, string description)
        {
            this.DeviceID = deviceID;
            this.Caption = caption;
            this.Description = description;
        }

        public string DeviceID { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>
    /// 制御対象IDリスト取得結果保持クラス
    /// </summary>
    internal class FindPortInfo
    {
        /// <summary>
        /// PortNum holds the name found between the parentheses of the device caption, SerialNum
        /// the third backslash-separated part of the device ID.
        /// </summary>
        public string PortNum { get; private set; }
        public string SerialNum { get; private set; }
        public FindPortInfo(string portNum, string serialNum)
        {
            PortNum = portNum;
            SerialNum = serialNum;
        }
    }

    internal class Com
    {
        private const int NUM_TARGET_CONNECTION_MAX = 8;
        
        /// <summary>
        /// Fires once the 5-second interval passes during Read and only sets isSerialTimeout; Read
        /// starts and stops it around each wait.
        /// </summary>
        private System.Timers.Timer timer;
        private List<FindPortInfo> findPortInfoList;
        private SerialPort comPort;
        private List<byte> serialRcvBin;
        /// <summary>
        /// Volatile because Read and ReadNoTimeOut spin on it; they set it themselves when a packet
        /// is complete and clear it before returning.
        /// </summary>
        private volatile bool isRecvDone;
        /// <summary>
        /// Set from the timer thread by OnElapsedTimer and cleared by Open and at the start of each
        /// Read.
        /// </summary>
        private bool isSerialTimeout;

        public Com()
        {
            findPortInfoList = new List<FindPortInfo>();
            comPort = new SerialPort();
            
            timer = new System.Timers.Timer();
            timer.Elapsed += new ElapsedEventHandler(OnElapsedTimer);
            timer.Interval = 5000;   // Timeout 5sec
        }

        /// <summary>
        /// 検索
        /// </summary>
        /// <param name="uiVendorID"></param>
        /// <param name="uiProductID"></param>
        /// <returns></returns>
        public int Find(ushort uiVendorID, ushort uiProductID)
        {
            // Each search starts from an empty list, so indexes passed to Open refer to the latest
            // Find.
            findPortInfoList.Clear();

            // USBデバイス情報取得
            var usbDeviceInfoCollection = GetUSBDevices();


            foreach (var usbDeviceInfo in usbDeviceInfoCollection)
            {
                // USBデバイスの製造者とデバイス固有のIDを取得する
                var splitDeviceID = usbDeviceInfo.DeviceID.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                // A device ID such as USB\VID_1234&PID_ABCD\SN01 splits on backslashes into three
                // parts, the last being kept as the serial number; IDs of any other shape are
                // skipped.
                if (splitDeviceID.Length != 3)
                {
                    continue;
                }

                var splitVendorProductID = splitDeviceID[1].Split('&');
                // The middle part must split on '&' into exactly two pieces, so IDs carrying more
                // fields there are skipped.
                if (splitVendorProductID.Length != 2)
                {
                    continue;
                }

                ushort vendorID, productID;
                // The text after the first underscore is read as hex, so VID_1234 gives 0x1234; if
                // parsing fails TryParse leaves 0, which matches only a requested ID of zero.
                ushort.TryParse(splitVendorProductID[0].Split('_')[1], System.Globalization.NumberStyles.HexNumber, null, out vendorID);
                ushort.TryParse(splitVendorProductID[1].Split('_')[1], System.Globalization.NumberStyles.HexNumber, null, out productID);

                if ((vendorID == uiVendorID) && (productID == uiProductID))
                {
                    var serialNum = splitDeviceID[2];

                    // COMポート名を抽出する
                    var splitComport = usbDeviceInfo.Caption.Split(new char[] { '(', ')' });
                    // A caption such as USB Serial Device (COM3) splits on the parentheses into
                    // three pieces, the second being COM3; a caption without parentheses gives one
                    // piece and the device is skipped.
                    if (splitComport.Length < 2)
                    {
                        continue;
                    }
                    var findPortInfo = new FindPortInfo(splitComport[1], serialNum);
                    findPortInfoList.Add(findPortInfo);

                }
            }
            // The count is also the number of valid indexes for Open, from 0 to count minus 1.
            return findPortInfoList.Count;
        }

        private static List<USBDeviceInfo> GetUSBDevices()
        {
            var devices = new List<USBDeviceInfo>();

            // The LIKE pattern keeps only entries whose DeviceID starts with USB.
            using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_PnPEntity where DeviceID Like 'USB%'"))
            using (var usbDevices = searcher.Get())
            {
                foreach (var device in usbDevices)
                {
                    devices.Add(new USBDeviceInfo(
                    (string)device.GetPropertyValue("DeviceID")
                    , (string)device.GetPropertyValue("Caption")
                    , (string)device.GetPropertyValue("Description")
                    ));
                }
                usbDevices.Dispose();
            }
            return devices;
        }

        /// <summary>
        /// デバイスリストを取得
        /// </summary>
        /// <returns></returns>
        public List<FindPortInfo> GetFindPortInfoList()
        {
            return findPortInfoList;
        }

        /// <summary>
        /// ポートを開く
        /// 制御対象機器を直接接続していないと、例外が発生する
        /// </summary>
        /// <param name="devIdx"></param>
        public void Open(int devIdx)
        {
            isRecvDone = false;
            isSerialTimeout = false;
            // A new list is made on each Open, discarding bytes left from an earlier session;
            // Read, Write and the receive handler all use this list, so none of them may run
            // before the first Open.
            serialRcvBin = new List<byte>();

            // devIdx indexes the list from the last Find; an index outside it throws before the
            // port is touched.
            comPort.PortName = findPortInfoList[devIdx].PortNum;
            comPort.BaudRate = 115200;
            comPort.DataBits = 8;
            comPort.Parity = Parity.None;
            comPort.StopBits = StopBits.One;
            comPort.NewLine = Environment.NewLine;
            // The handler of an earlier Open is removed first, so a reopened Com appends each
            // chunk of data once.
            comPort.DataReceived -= new SerialDataReceivedEventHandler(serialPortDataReceived);
            comPort.DataReceived += new SerialDataReceivedEventHandler(serialPortDataReceived);
            // Throws if the port cannot be opened, and the exception reaches the caller.
            comPort.Open();
        }

        /// <summary>
        /// ポート接続の有無を返送する
        /// </summary>
        /// <returns></returns>
        public bool isOpen()
        {
            return comPort.IsOpen;
        }

        /// <summary>
        /// ポートを閉じる
        /// </summary>
        public void Close()
        {
            comPort.Close();
        }

        /// <summary>
        /// ポートからの受信データ取得
        /// </summary>
        /// <returns></returns>
        private int getBinaryfromRcvBin(ref byte[] byBuff)
        {
            // Copying and clearing happen under one lock, so bytes appended by the receive handler
            // in between are neither lost nor returned twice.
            lock (serialRcvBin)
            {
                int cnt = serialRcvBin.Count;
                // When the list is empty byBuff is left as passed in and 0 is returned.
                if (serialRcvBin.Count > 0) {
                    byBuff = serialRcvBin.ToArray();
                    serialRcvBin.Clear();
                }
                return cnt;
            }
        }

        /// <summary>
        /// ポート読込み
        /// </summary>
        /// <returns></returns>
        public int Read(ref byte[] byBuff)
        {
            int retVal = 0;

            // The flag is reset before the timer starts, so a timeout left from an earlier call
            // cannot end this one at once.
            isSerialTimeout = false;
            timer.Start();
            while (false == isRecvDone)
            {
                if (isSerialTimeout)
                    break;

                int count = serialRcvBin.Count;
                // The fifth byte holds the payload length and a packet is that many bytes plus the
                // five leading bytes: with 0x10 at index 4 the loop waits for 21 bytes.
                if (count >= 5)
                {
                    int dataLength = serialRcvBin[4] + 5;
                    if (count >= dataLength)
                        isRecvDone = true;
                }
            }
            timer.Stop();
            // Cleared so the next Read or ReadNoTimeOut waits for a new packet.
            isRecvDone = false;

            // On timeout -1 is returned and the bytes received so far stay in the list until the
            // next Write or Open empties it.
            if (!isSerialTimeout)
            {
                // If more bytes than one packet have arrived, all of them are returned together.
                retVal = getBinaryfromRcvBin(ref byBuff);
            }
            else
            {
                retVal = -1;
            }
            return retVal;
        }

        /******************************************************************************
         * Function Name: ReadNoTimeOut
         *******************************************************************************
         * Summary:
         *   Waits without timeout until a whole packet has been received.
         *
         * Parameters:  
         *   byBuff : received data
         *
         * Return: 
         *   int32 - number of received bytes
         *
         ******************************************************************************/
        public int ReadNoTimeOut(ref byte[] byBuff)
        {
            // Same completeness test as Read, but with no timer the loop runs until the packet
            // arrives.
            while (false == isRecvDone)
            {
                int count = serialRcvBin.Count;
                if (count >= 5)
                {
                    int dataLength = serialRcvBin[4] + 5;
                    if (count >= dataLength)
                        isRecvDone = true;

                }
            }
            isRecvDone = false;

            return getBinaryfromRcvBin(ref byBuff);
        }

        public bool Write(byte[] binData)
        {
            try
            {
                lock (serialRcvBin)
                {
                    // The receive list is emptied before sending so leftover bytes cannot be taken
                    // as the start of the reply.
                    serialRcvBin.Clear();
                }
                comPort.Write(binData, 0, binData.Length);
                return true;
            }
            catch (Exception)
            {
                // Any exception from the lock or the port, for example a closed port, is turned
                // into false.
                return false;
            }
        }

        /// <summary>
        /// ポートに書込み
        /// </summary>
        /// <param name="dataStr"></param>
        /// <returns></returns>
        private bool writeData(string dataStr)
        {
            try
            {
                lock (serialRcvBin)
                {
                    serialRcvBin.Clear();
                }
                // Writes the string in the port's encoding; the receive list is cleared first, as
                // in Write.
                comPort.Write(dataStr);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// ポート読込みイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Runs on a SerialPort worker thread: the List is locked while it grows, is copied
                // or is cleared.
                var readBuffer = new byte[comPort.BytesToRead];
                // BytesToRead is sampled once for the size, so bytes arriving after that are taken
                // by a later event.
                comPort.Read(readBuffer, 0, readBuffer.GetLength(0));
                lock (serialRcvBin)
                {
                    serialRcvBin.AddRange(readBuffer);
                }
            }
            catch (Exception)
            {

            }
        }

        private void OnElapsedTimer(System.Object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread; Read sees the flag on its next loop pass and returns
            // -1.
            isSerialTimeout = true;
        }
    }
}
