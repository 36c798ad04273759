using System;
using System.Runtime.InteropServices;

namespace PELDATO
{
    /// <summary>
    /// P/Invoke bindings to BootLoad_Utils.dll. Every export and callback uses Cdecl to match the
    /// DLL.
    /// </summary>
    class Bootload_Utils
    {
        /******************************************************************************
         * Function Name: CyBtldr_Program
         *******************************************************************************
         * Summary:
         *	Program a hex file.
         *
         * Parameters:  
         *	file: 
         *	comm:
         *	update: 
         * Return:  
         *	int - status
         *******************************************************************************/
        [DllImport("BootLoad_Utils.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CyBtldr_Program(string file
            , ref CyBtldr_CommunicationsData comm, CyBtldr_ProgressUpdate update);

        /******************************************************************************
         * Function Name: CyBtldr_Erase
         *******************************************************************************
         * Summary:
         *	Erases device based on a hex.
         *
         * Parameters:  
         *	file: .cyacd file
         *	comm:
         *	update: 
		 * Return:
		 *	int - status
         *******************************************************************************/
        [DllImport("BootLoad_Utils.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CyBtldr_Erase(string file
            , ref CyBtldr_CommunicationsData comm, CyBtldr_ProgressUpdate update);

        /******************************************************************************
		 * Function Name: CyBtldr_Verify
		 *******************************************************************************
		 * Summary:
		 *	Verify a  hex file.
 		 *
		 * Parameters:  
		 *	file: .cyacd file
 		 *	comm: 
 		 *	update: 
		 * Return:
		 *	int - status
         *******************************************************************************/
        [DllImport("BootLoad_Utils.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CyBtldr_Verify(string file
            , ref CyBtldr_CommunicationsData comm, CyBtldr_ProgressUpdate update);


        /******************************************************************************
		 * Function Name: CyBtldr_Abort
		 *******************************************************************************
		 * Summary:
		 *	Closes the bootloader file.
 		 *
		 * Return: 
		 *	int - status
       	 *******************************************************************************/ 
        [DllImport("BootLoad_Utils.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CyBtldr_Abort();

        /******************************************************************************
         * Function Name: CyBtldr_CyBtldrCommunicationsStruct
         *******************************************************************************
         * Summary:
         *	Define format of the Communication between open connection, close connection, 
         *	read and write.
         *	format will be compatible with the VC++ dll function structure
 	     *
	     * Parameters:  
         *  OpenConnection_MethodInvoker
         *  CloseConnection_MethodInvoker
         *  ReadData_MethodInvoker
         *  WriteData_MethodInvoker
	     *  MaxTransferSize: specifies the size in bytes of the input/output report 
		 
		 * Return:
		 *	int - status
         *******************************************************************************/
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int OpenConnection_USB();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int CloseConnection_USB();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int ReadData_USB(IntPtr buffer, int size);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int WriteData_USB(IntPtr buffer, int size);

        /// <summary>
        /// The DLL calls back through these fields, so the field order and types must match its
        /// structure. Delegates are marshalled as function pointers.
        /// </summary>
        public struct CyBtldr_CommunicationsData
        {
            public OpenConnection_USB OpenConnection;			//!< Pointer to method for opening communication connection
            public CloseConnection_USB CloseConnection;			//!< Pointer to method for closing communication connection
            public ReadData_USB ReadData;						//!< Pointer to method for reading data
            public WriteData_USB WriteData;						//!< Pointer to method for writing data

 	        public UInt32 MaxTransferSize;						//!< Specifies the size in bytes of the input/output reports
        }
        /******************************************************************************
         * Function Name: CyBtldr_ProgressUpdate
         *******************************************************************************
         * Summary:
         * Define sprog_update()
         * This function gets called in the Bootloader DLL by the CyBtldr_TransferData 
         * after it sends a row of data. This function allows the calling application to 
         * update its progress indicator. The font defintion is the cdecl calling convention, 
         * using this calling convention the caller cleans up the stack. This is required due 
         * to the fact that there are two different calling conventions in use between the DLL 
         * and C#. Example usage, if a progress bar is the status box, the range should be from 0 to 
         * 100. ArrayID indicates which array this row is in, and RowNum is which row just finished.  
 	     *
	     * Parameters:  
		 *   ArrayId: [IN]
         *            ID of the Array
		 *
         *   RowNum: [IN]
         *           Number of the Row sent
		 * Return:
		 *   none        
         *******************************************************************************/
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CyBtldr_ProgressUpdate(byte arrayID, ushort rowNum);
    }
}
