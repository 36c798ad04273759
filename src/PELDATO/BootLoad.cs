using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyUSB;

namespace PELDATO
{
    /// <summary>
    /// Programs the device firmware through the bootloader DLL over the USB HID device that matches
    /// m_uiVendorID and m_uiProductID. It also keeps bConnectStatus in step with attach and removal
    /// events.
    /// </summary>
    public class BootLoad
    {
        private enum CyBootloadAction { PROGRAM, ERASE, VERIFY }

        public CyHidDevice BootloaderHIDDevice;
        public USBDeviceList usbHIDDevices;
        private Bootload_Utils.CyBtldr_CommunicationsData comm_data;
        public bool bConnectStatus;

        public ushort m_uiVendorID;
        public ushort m_uiProductID;
        public double m_dProgressStep;
        public double m_dProgressBar;
        public FormUpdate m_Form;       //FormUpdateサブクラスのインスタンスを作成

        internal const int ERR_SUCCESS = (0x00);
        internal const int ERR_OPEN = (0x01);
        internal const int ERR_CLOSE = (0x02);
        internal const int ERR_READ = (0x03);
        internal const int ERR_WRITE = (0x04);

        /******************************************************************************
        * Function Name: BootLoad
        *******************************************************************************
        * Summary:
        *   The constructor for this BootLoad class.
        *
        * Parameters:  
        *   None
        *
        * Return: 
        *   None
        *
        ******************************************************************************/
        public BootLoad()
        {
            /* Create one instance of the USBDeviceList class 
             * to manage USB Device attached/removed events*/
            usbHIDDevices = new USBDeviceList(CyConst.DEVICES_CYHID);

            /* Add an event handler to register for device connection and removal events. 
             * These events will be triggered when a USB device is connected, 
             * disconnected or during the initial instantiation of the USBDeviceList.  
             */
            usbHIDDevices.DeviceAttached += new EventHandler(usbHIDDevices_DeviceAttached);
            usbHIDDevices.DeviceRemoved += new EventHandler(usbHIDDevices_DeviceRemoved);

            // With the parameterless constructor, the IDs are still 0 at this point.
            GetHidDevice();


        }
        /// <summary>
        /// The IDs are assigned before the USBDeviceList is built, so the attach events and the
        /// lookup below search for the right device.
        /// </summary>
        public BootLoad(FormUpdate form, ushort uiVendorID, ushort uiProductID)
        {

            m_Form = form;
            m_uiVendorID = uiVendorID;
            m_uiProductID = uiProductID;
            /* Create one instance of the USBDeviceList class 
             * to manage USB Device attached/removed events*/
            usbHIDDevices = new USBDeviceList(CyConst.DEVICES_CYHID);

            /* Add an event handler to register for device connection and removal events. 
             * These events will be triggered when a USB device is connected, 
             * disconnected or during the initial instantiation of the USBDeviceList.  
             */
            usbHIDDevices.DeviceAttached += new EventHandler(usbHIDDevices_DeviceAttached);
            usbHIDDevices.DeviceRemoved += new EventHandler(usbHIDDevices_DeviceRemoved);

            GetHidDevice();

        }

        /// <summary>
        /// Returns ERR_SUCCESS (0), -1 if the device is absent, or the status code from the DLL.
        /// </summary>
        public int BootLoadProgram(string strFile)
        {

            int status;

            Bootload_Utils.CyBtldr_ProgressUpdate prog_update = new Bootload_Utils.CyBtldr_ProgressUpdate(ProgressUpdate);

            // The progress bar starts at 80 and adds 20 over the rows. For example, a 101-line
            // file gives steps of 20/100 = 0.2. A one-line file divides by zero, which gives an
            // infinite step.
            int iAllLines = File.ReadAllLines(strFile).Length;
            m_dProgressStep = (double)20 / (iAllLines - 1);
            m_dProgressBar = 80;

            if (GetHidDevice() == false)
                return -1;

            // These delegates are stored in a field, so they stay alive while the DLL calls back
            // through them during CyBtldr_Program.
            comm_data.OpenConnection = new Bootload_Utils.OpenConnection_USB(OpenConnection);
            comm_data.CloseConnection = new Bootload_Utils.CloseConnection_USB(CloseConnection);
            comm_data.ReadData = new Bootload_Utils.ReadData_USB(ReadData);
            comm_data.WriteData = new Bootload_Utils.WriteData_USB(WriteData);

            // Fixed at 64 to match the 64-byte buffer in WriteData, not read from MaxTransferSize.
            comm_data.MaxTransferSize = 64;

            status = Bootload_Utils.CyBtldr_Program(strFile, ref comm_data, prog_update);
            if (status == ERR_SUCCESS)
                return ERR_SUCCESS;
            else
                return status;
        }


        /******************************************************************************
        * Function Name: GetHidDevice
        *******************************************************************************
        * Summary:
        *   Looks up a specific device in the USBDeviceList using the VID/PID. 
        *   Finally the function ensures a valid device was obtained from the lookup.
        *
        * Parameters:  
        *   None
        *
        * Return: 
        *   bool - true if the device was found
        *
        ******************************************************************************/
        public bool GetHidDevice()
        {
            bool bReturn = false;

            try
            {
                BootloaderHIDDevice = usbHIDDevices[m_uiVendorID, m_uiProductID] as CyHidDevice;

                if (BootloaderHIDDevice != null)
                {
                    bReturn = true;
                }
                else
                {
                    bReturn = false;
                }
            }
            catch
            {
                MessageBox.Show(" Device not connected");
            }
            finally
            {
                // Runs in the finally block, so a lookup that throws still leaves the status
                // false.
                bConnectStatus = bReturn;
            }
            return bReturn;
        }


        /******************************************************************************
        * Function Name: usbHIDDevice_DeviceRemoved
        *******************************************************************************
        * Summary:
        *   The DeviceRemoved event is fired when USB devices are detached.
        *   Clears the connection status.
        *
        * Parameters:  
        *   None
        *
        * Return: 
        *   None
        *
        ******************************************************************************/
        void usbHIDDevices_DeviceRemoved(object sender, EventArgs e)
        {
            bConnectStatus = false;

        }


        /******************************************************************************
        * Function Name: usbHIDDevice_DeviceAttached
        *******************************************************************************
        * Summary:
        *   The DeviceAttached event is fired when USB devices are attached.
        *   This function looks up the device by VendorID&ProductId and 
        *   sets the connection status.
        *                           
        * Parameters:  
        *   None
        *
        * Return: 
        *   None
        *
        ******************************************************************************/
        void usbHIDDevices_DeviceAttached(object sender, EventArgs e)
        {

            BootloaderHIDDevice = usbHIDDevices[m_uiVendorID, m_uiProductID] as CyHidDevice;

            if (BootloaderHIDDevice != null)
            {
                bConnectStatus = true;
            }
            else
            {
                bConnectStatus = false;
            }


        }


        /******************************************************************************
        * Function Name: MaxTransferSize
        *******************************************************************************
        * Summary:
        *   Get the size read/write packet size.
        *
        * Parameters:  
        *   None
        *
        * Return: 
        *   int - 
        *
        ******************************************************************************/
        public uint MaxTransferSize
        {
            get
            {
                return (uint)BootloaderHIDDevice.Features.RptByteLen;
            }
        }
        /******************************************************************************
        * Function Name: OpenConnection
        *******************************************************************************
        * Summary:
        *   .Open bootlaoder device.
		*	
		* Parameters:  
        *   None
        *
        * Return: 
        *   int - status
        *
        ******************************************************************************/
        public int OpenConnection()
        {
            if (!GetHidDevice())
            {
                return ERR_OPEN;
            }
            return ERR_SUCCESS;
        }
        /******************************************************************************
        * Function Name: CloseConnection
        *******************************************************************************
        * Summary:
        *   .Close bootlaoder device.
		*	
		* Parameters:  
        *   None
        *
        * Return: 
        *   int - status
        *
        ******************************************************************************/
        public int CloseConnection()
        {
            // This only drops the reference. The next ReadData or WriteData looks the device up
            // again through GetHidDevice.
            BootloaderHIDDevice = null;
            return ERR_SUCCESS;
        }

        /******************************************************************************
        * Function Name: ReadData
        *******************************************************************************
        * Summary:
        *   .Read input packets by packets size.
		*	
		* Parameters:  
        *   IntPtr buffer, IntPtr
        *   size : int
        *
        * Return: 
        *   int - status
        *
        ******************************************************************************/
        public int ReadData(IntPtr buffer, int size)
        {
            byte[] buf = new byte[size];
            int status;
            if (GetHidDevice())
            {
                bool bDone = BootloaderHIDDevice.ReadInput();

                // Byte 0 of the input report is the report ID, so copying starts at offset 1. size
                // must be below DataBuf.Length, or Marshal.Copy runs past the end of the source
                // array.
                buf = BootloaderHIDDevice.Inputs.DataBuf;
                /* Copy the read data into the buffer input */
                Marshal.Copy(buf, 1, buffer, Math.Min(size,buf.Length));
                if (bDone)
                {
                    status = ERR_SUCCESS;
                }
                else
                    status = ERR_READ;
            }
            else
            {
                status = ERR_READ;
            }
            return status;
        }

        public int WriteData(IntPtr buffer, int size)
        {
            // size must be 64 or less. Byte 0 of the output report holds the report ID, and the
            // payload is shifted up by one.
            byte[] local_write = new byte[64];
            Marshal.Copy(buffer, local_write, 0, size);
            if (GetHidDevice())
            {

                BootloaderHIDDevice.Outputs.DataBuf[0] = BootloaderHIDDevice.Outputs.ID;
                for (int i = 1; i <= size; i++)
                {
                    BootloaderHIDDevice.Outputs.DataBuf[i] = local_write[i-1];
                }
                if (BootloaderHIDDevice.WriteOutput())
                {
                    return ERR_SUCCESS;
                }
                else
                    return ERR_WRITE;
            }
            return ERR_WRITE;
        }

        /******************************************************************************
        * Function Name: ProgressUpdate
        *******************************************************************************
        * Summary:
        *	This function gets called in the Bootloader DLL by the CyBtldr_TransferData 
        *	after it sends a row of data. This function allows the calling application to 
        *	update its progress indicator. The font defintion is the cdecl calling convention, 
        *	using this calling convention the caller cleans up the stack. This is required due 
        *	to the fact that there are two different calling conventions in use between the DLL 
        *	and C#. 
        * Parameters:  
        *	arrayID: The ID of the array involved
        *	rowNum: The number of the row sent
        * Return: 
        *	None
        *
        ******************************************************************************/
        public void ProgressUpdate(byte arrayID, ushort rowNum)
        {
            // The DLL calls this once per row sent. DoEvents keeps the UI responsive while the DLL
            // call blocks this thread.
            m_dProgressBar += m_dProgressStep;
            m_Form.worker.ReportProgress((int)m_dProgressBar);
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
