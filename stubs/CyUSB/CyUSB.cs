// Stand-in for Cypress's CyUSB library and the HID device behind it, with only what BootLoad
// uses. The attached devices come from CYUSB_HID_DEVICES ("04B4:B71D", several joined by
// commas). Each device answers an output report: the next ReadInput gives back the same bytes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CyUSB
{
    public static class CyConst
    {
        public const byte DEVICES_CYHID = 0x04;
    }

    public class USBDevice
    {
        public ushort VendorID { get; internal set; }
        public ushort ProductID { get; internal set; }
    }

    public class CyHidReport
    {
        public byte ID { get; internal set; }
        public int RptByteLen { get; internal set; }
        public byte[] DataBuf { get; internal set; }

        internal CyHidReport()
        {
            RptByteLen = 64;
            DataBuf = new byte[RptByteLen + 1];
        }
    }

    public class CyHidDevice : USBDevice
    {
        private readonly Queue<byte[]> answers = new Queue<byte[]>();

        public CyHidReport Features { get; private set; }
        public CyHidReport Inputs { get; private set; }
        public CyHidReport Outputs { get; private set; }

        internal CyHidDevice()
        {
            Features = new CyHidReport();
            Inputs = new CyHidReport();
            Outputs = new CyHidReport();
        }

        public bool WriteOutput()
        {
            answers.Enqueue((byte[])Outputs.DataBuf.Clone());
            return true;
        }

        /// <summary>
        /// False when no output report is waiting for its answer.
        /// </summary>
        public bool ReadInput()
        {
            if (answers.Count == 0)
            {
                return false;
            }
            Inputs.DataBuf = answers.Dequeue();
            return true;
        }
    }

    public class USBDeviceList
    {
        private readonly List<USBDevice> devices = new List<USBDevice>();

        // No device is attached or removed after the list is made.
        public event EventHandler DeviceAttached { add { } remove { } }
        public event EventHandler DeviceRemoved { add { } remove { } }

        public USBDeviceList(byte deviceMask)
        {
            string attached = Environment.GetEnvironmentVariable("CYUSB_HID_DEVICES") ?? "";
            foreach (string entry in attached.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] ids = entry.Trim().Split(':');
                ushort vendorID, productID;
                if (ids.Length == 2
                    && ushort.TryParse(ids[0], NumberStyles.HexNumber, null, out vendorID)
                    && ushort.TryParse(ids[1], NumberStyles.HexNumber, null, out productID))
                {
                    devices.Add(new CyHidDevice { VendorID = vendorID, ProductID = productID });
                }
            }
        }

        public USBDevice this[int vendorID, int productID]
        {
            get
            {
                return devices.Find(d => d.VendorID == vendorID && d.ProductID == productID);
            }
        }
    }
}
