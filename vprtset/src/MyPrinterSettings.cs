using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace vprtset
{
	public class MyPrinterSettings
	{
		#region Structures

		/// <summary>
		/// PRINTER_INFO_2 structure used in the SetPrinter function.
		/// Where a zero value is specified for any particular member (strings, pointer)
		/// the function does not update that member.
		/// </summary>
		private struct PRINTER_INFO_2 {
			[MarshalAs(UnmanagedType.LPStr)] public string pServerName;
			[MarshalAs(UnmanagedType.LPStr)]public string pPrinterName;
			[MarshalAs(UnmanagedType.LPStr)]public string pShareName;
			[MarshalAs(UnmanagedType.LPStr)]public string pPortName;
			[MarshalAs(UnmanagedType.LPStr)]public string pDriverName;
			[MarshalAs(UnmanagedType.LPStr)]public string pComment;
			[MarshalAs(UnmanagedType.LPStr)]public string pLocation;
			public IntPtr pDevMode;
			[MarshalAs(UnmanagedType.LPStr)]public string pSepFile;
			[MarshalAs(UnmanagedType.LPStr)]public string pPrintProcessor;
			[MarshalAs(UnmanagedType.LPStr)]public string pDatatype;
			[MarshalAs(UnmanagedType.LPStr)]public string pParameters;
			public IntPtr pSecurityDescriptor;
			public Int32 Attributes;
			public Int32 Priority;
			public Int32 DefaultPriority;
			public Int32 StartTime;
			public Int32 UntilTime;
			public Int32 Status;
			public Int32 cJobs;
			public Int32 AveragePPM;
		}

	
		/// <summary>
		/// PRINTER_INFO_9 structure used in the SetPrinter API function.
		/// Where a zero value is specified for any particular member (pointer)
		/// the function does not update that member.
		/// </summary>
		private struct PRINTER_INFO_9 {
			public IntPtr pDevMode;
		}

		/// <summary>
		/// DEVMODE structure used in the PRINTER_INFO_2 structure.
		/// </summary>
		public struct DEVMODE {
			// Standard fields
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
				public string dmDeviceName;
			public short dmSpecVersion;
			public short dmDriverVersion;
			public short dmSize;
			public short dmDriverExtra;
			public int dmFields;
			public short dmOrientation;
			public short dmPaperSize;
			public short dmPaperLength;
			public short dmPaperWidth;
			public short dmScale;
			public short dmCopies;
			public short dmDefaultSource;
			public short dmPrintQuality;
			public short dmColor;
			public short dmDuplex;
			public short dmYResolution;
			public short dmTTOption;
			public short dmCollate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
			public string dmFormName;
			public short dmUnusedPadding;
			public short dmBitsPerPel;
			public int dmPelsWidth ;
			public int dmPelsHeight ;
			public int dmDisplayFlags;
			public int dmDisplayFrequency;
		}

		/// <summary>
		/// PRINTER_DEFAULTS structure used in the OpenPrinter function.
		/// </summary>
		public struct PRINTER_DEFAULTS {
			public int pDatatype;
			public int pDevMode;
			public int DesiredAccess;
		}

		#endregion

		#region DLL Imports

		/// <summary>
		/// GetLastError return the last error status if Win32 API functions failed
		/// </summary>
		/// <returns></returns>
		[DllImport("kernel32.dll",ExactSpelling = true,CallingConvention = CallingConvention.StdCall)]
		private static extern int GetLastError();

		/// <summary>
		/// The ClosePrinter function closes an open printer object and releases the context handle.
		/// </summary>
		/// <param name="hPrinter">Handle to the printer object to be closed</param>
		/// <returns>Returns true on success and returns false on failure.</returns>
		[DllImport("winspool.Drv",EntryPoint="ClosePrinter",SetLastError=true,
		ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		private static extern bool ClosePrinter(IntPtr hPrinter);

		/// <summary>
		/// The DocumentProperties function retrieves or modifies printer initialization information or displays
		///  a printer-properties dialog box for a specified printer. 
		/// </summary>
		/// <param name="hwnd">Window handle to the parent window of a printer-properties dialog box</param>
		/// <param name="hPrinter">Handle to the printer object for which to retrieve or modify information</param>
		/// <param name="pDeviceName">Pointer to a null-terminated string that specifies the name of the device for which the DEVMODE structure should be retrieved or modified</param>
		/// <param name="pDevModeOutput">Pointer to a DEVMODE structure to contain the DEVMODE structure to retrieved on output returns</param>
		/// <param name="pDevModeInput">Pointer to a DEVMODE structure to contain the DEVMODE structure to modified on input</param>
		/// <param name="fMode">Bit-field of Flags( DM_IN_BUFFER,DM_IN_PROMPT,DM_OUT_BUFFER,DM_OUT_DEFAULT or DM_UPDATE)</param>
		/// <returns>If the function succeeds, the return value is IDOK.
		/// If the return value is less than zero, it indicates an error code. 
		/// If the fuction fails, the return value is IDCANCEL</returns>
		[DllImport("winspool.Drv", EntryPoint="DocumentPropertiesA", SetLastError=true, 
		ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		private static extern int DocumentProperties(IntPtr hwnd,IntPtr hPrinter,
		[MarshalAs(UnmanagedType.LPStr)] string pDeviceName,
		IntPtr pDevModeOutput,ref IntPtr pDevModeInput, int fMode );

		/// <summary>
		/// The GetPrinter function retrieves information about a specified printer.
		/// </summary>
		/// <param name="hPrinter">Handle to the printer object for which to set data</param>
		/// <param name="dwLevel">Specifies the version of the structure to which pPrinter points</param>
		/// <param name="pPrinter">Pointer to PRINTER_INFO_x structure that receives the information returned. This parameter can be NULL if cbBuf is zero.</param>
		/// <param name="cbBuf">Specifies the size, in bytes, of the array pointed to by the pPrinter parameter. If this value is less than the number of bytes required, the function fails and GetPrinter returns the required size, in bytes.</param>
		/// <param name="pcbNeeded">Pointer to a DWORD value that receives the number of bytes copied if the function succeeds or the number of bytes required if the cbBuf parameter is too small. </param>
		/// <returns>Returns true on success and returns false on failure</returns>
		[DllImport("winspool.Drv",EntryPoint="GetPrinterA",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		private static extern bool GetPrinter(
		IntPtr hPrinter,
		Int32 dwLevel,
		IntPtr pPrinter,
		Int32 dwBuf,
		out int dwNeeded);

		/// <summary>
		/// The OpenPrinter function retrieves a handle to the default printer, a specified local printer, 
		/// a specified remote printer, or a specified print server. 
		/// </summary>
		/// <param name="szPrinter">Pointer to a null-terminated string that specifies the name of the printer or print server whose handle is being requested. </param>
		/// <param name="hPrinter">Pointer a buffer that receives a handle identifying the open printer or print server. </param>
		/// <param name="pd">Pointer to a PRINTER_DEFAULTS structure whose members are used to specify the data type used to record print jobs queued to the printer, its device mode, and its desired access.</param>
		/// <returns>If the function succeeds, the return value is true.
		/// If the fuction fails, the return value is false.</returns>
		[DllImport("winspool.Drv",EntryPoint="OpenPrinterA",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		private static extern bool OpenPrinter(
		[MarshalAs(UnmanagedType.LPStr)] string szPrinter,
		out IntPtr hPrinter,
		ref PRINTER_DEFAULTS  pd
		);
		
		/// <summary>
		/// The SetPrinter function specifies or changes printer state information and printer settings, 
		/// pauses, resumes, or deletes a printer, or changes the print job order.
		/// </summary>
		/// <param name="hPrinter">Handle to the printer object for which to set data.</param>
		/// <param name="Level">Specifies the structure version contained in the buffer that pPrinter points to. The value determines the data type of pPrinter. </param>
		/// <param name="pPrinter">Pointer to a structure. The structure type depends on the value contained in the Level parameter; you can supply a NULL value as explained in the Remarks section.</param>
		/// <param name="Command">indicates the action to be taken by SetPrinter<br>Specifies the action to be taken by the printer (other than to update printer or job settings). Windows NT/2000/2003 only. Can be one of the following values:<br>0 Indicates that only the settings or job settings are to be updated.<br>PRINTER_CONTROL_PAUSE Pauses the printer. All jobs are stalled. New jobs can be added.<br>PRINTER_CONTROL_PURGE Purges all of the jobs currently in the printer's queue. New jobs can be added.<br>PRINTER_CONTROL_RESUME Restarts a printer that has been paused. Windows NT/2000/2003: Consider using the ResumePrinter function instead of using this function with the PRINTER_CONTROL_RESUME value.<br>PRINTER_CONTROL_SET_STATUS Sets the printer status according to the value of dwStatus in the PRINTER_INFO_2, PRINTER_INFO_4, or PRINTER_INFO_6 structure (depending on the value of the Level parameter). This allows private, printer-defined status values to be set. </param>
		/// <returns>If the function succeeds, the return value is nonzero</returns>
		[DllImport("winspool.drv",EntryPoint="SetPrinter",SetLastError=true,CharSet=CharSet.Ansi)]
		private static extern bool SetPrinter(
		IntPtr hPrinter, 
		int Level, 
		IntPtr pPrinter, 
		int Command);

		#endregion

		#region public functions

		/// <summary>
		/// Changing the specified printer's setting
		/// </summary>
		/// <param name="PrinterName">Printer name want to change</param>
		/// <param name="PS">The PrinterData class that collects various changing printer properties </param>
		/// <param name="iLevel">2: operation as Administrator   9: Common operation as User </param>
		/// <returns>If the function succeeds, the return value is true.
		/// If the fuction fails, the return value is false.</returns>
		public bool ChangePrinterSetting(String PrinterName,PrinterData PS,int iLevel)
		{
			if (PS.Duplex < 1||PS.Duplex > 3)
			{
				throw new ArgumentOutOfRangeException("nDuplexSetting","nDuplexSetting is incorrect.");
			}
			
			dm=GetPrinterSettings(PrinterName,iLevel);
			dm.dmDefaultSource = (Int16)PS.Source;
			dm.dmOrientation = (Int16)PS.Orientation;
			if ( PS.Size != Convert.ToInt32(PaperSize.DMPAPER_USER) )
                dm.dmPaperSize = (Int16)PS.Size;
			else
			{
				dm.dmPaperSize = 0;
                dm.dmPaperWidth = 2032;		// Paper Width : in 0.1 mm => 203.2 mm = 8.0 inch
                dm.dmPaperLength = 2875;	// Paper Height: in 0.1 mm => 287.5 mm = 11.5 inch

			}

			dm.dmDuplex = (Int16)PS.Duplex;
			dm.dmPrintQuality = (Int16)PS.Resolution;
			dm.dmYResolution = (Int16)PS.Resolution;
			Marshal.StructureToPtr(dm, yDevModeData, true);

			if (iLevel == 2)
			{
				pinfo2.pDevMode = yDevModeData;
				pinfo2.pSecurityDescriptor = IntPtr.Zero;
				Marshal.StructureToPtr(pinfo2,ptrPrinterInfo, false);
				lastError = Marshal.GetLastWin32Error();
				nRet = Convert.ToInt16(SetPrinter(hPrinter, 2, ptrPrinterInfo, 0));
				if ( nRet == 0 )
				{
					lastError = Marshal.GetLastWin32Error();
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
			}
			else
			{
				if(iLevel == 8 || iLevel == 9)
				{
					pinfo9.pDevMode = yDevModeData;
					Marshal.StructureToPtr(pinfo9,ptrPrinterInfo, true);
					lastError = Marshal.GetLastWin32Error();
					nRet = Convert.ToInt16(SetPrinter(hPrinter, iLevel, ptrPrinterInfo, 0));
					if ( nRet == 0 )
					{
						lastError = Marshal.GetLastWin32Error();
						throw new Win32Exception(Marshal.GetLastWin32Error());
					}
				}
			}
			if ( hPrinter != IntPtr.Zero ) 
				ClosePrinter(hPrinter);

			return Convert.ToBoolean(nRet);
		}
		#endregion 
		
		#region Enumerators

		public enum PaperSource
		{
			DMBIN_UPPER = 1,
			DMBIN_LOWER,
			DMBIN_MIDDLE,
			DMBIN_MANUAL,
			DMBIN_ENVELOPE,
			DMBIN_ENVMANUAL,
			DMBIN_AUTO,
			DMBIN_TRACTOR,
			DMBIN_SMALLFMT,
			DMBIN_LARGEFMT,
			DMBIN_LARGECAPACITY,
			DMBIN_CASSETTE = 14,
			DMBIN_FORMSOURCE = 15,
			DMRES_DRAFT = -1,
			DMRES_LOW = -2,
			DMRES_MEDIUM = -3,
			DMRES_HIGH = -4
		}

		public enum PageOrientation
		{
			DMORIENT_PORTRAIT = 1,
			DMORIENT_LANDSCAPE = 2
		}

		public enum PaperSize
		{
			DMPAPER_LETTER = 1,
			DMPAPER_LETTERSMALL = 2,
            DMPAPER_TABLOID = 3,
			DMPAPER_LEDGER = 4,
			DMPAPER_LEGAL = 5,
			DMPAPER_STATEMENT = 6,
			DMPAPER_EXECUTIVE = 7,
			DMPAPER_A3 = 8,
			DMPAPER_A4 = 9,
			DMPAPER_A4SMALL = 10,
			DMPAPER_A5 = 11,
			DMPAPER_B4 = 12,
			DMPAPER_B5 = 13,
			DMPAPER_FOLIO = 14,
			DMPAPER_QUARTO = 15,
			DMPAPER_10X14 = 16,
			DMPAPER_11X17 = 17,
			DMPAPER_NOTE = 18,
			DMPAPER_ENV_9 = 19,
			DMPAPER_ENV_10 = 20,
			DMPAPER_ENV_11 = 21,
			DMPAPER_ENV_12 = 22,
			DMPAPER_ENV_14 = 23,
			DMPAPER_CSHEET = 24,
			DMPAPER_DSHEET = 25,
			DMPAPER_ESHEET = 26,
			DMPAPER_ENV_DL = 27,
			DMPAPER_ENV_C5 = 28,
			DMPAPER_ENV_C3 = 29,
			DMPAPER_ENV_C4 = 30,
			DMPAPER_ENV_C6 = 31,
			DMPAPER_ENV_C65 = 32,
			DMPAPER_ENV_B4 = 33,
			DMPAPER_ENV_B5 = 34,
			DMPAPER_ENV_B6 = 35,
			DMPAPER_ENV_ITALY = 36,
			DMPAPER_ENV_MONARCH = 37,
			DMPAPER_ENV_PERSONAL = 38,
			DMPAPER_FANFOLD_US = 39,
			DMPAPER_FANFOLD_STD_GERMAN = 40,
			DMPAPER_FANFOLD_LGL_GERMAN = 41,
			DMPAPER_USER = 256,
			DMPAPER_FIRST = DMPAPER_LETTER,  
			DMPAPER_LAST  = DMPAPER_USER
		}

		public enum PageDuplex
		{
			DMDUP_HORIZONTAL = 3,
			DMDUP_SIMPLEX = 1,
			DMDUP_VERTICAL = 2,
		}

		#endregion

		#region Constructors

		public MyPrinterSettings()
		{
			hPrinter=new IntPtr();
			PrinterValues=new PRINTER_DEFAULTS();
			pinfo2=new PRINTER_INFO_2();
			pinfo9=new PRINTER_INFO_9();
			sizeOfDevMode=0;
		}
		#endregion
		#region Unit Constants

		private const Int16 CCDEVICENAME = 32;
		private const Int16 CCFORMNAME = 32;
		private const int DM_DUPLEX = 0x1000; // Enable duplexing 
		private const int DM_IN_BUFFER = 8;
		private const int DM_OUT_BUFFER = 2;
		const int PRINTER_ACCESS_ADMINISTER = 0x00000004; // Permission to configure the printer 
		const int PRINTER_ACCESS_USE = 0x00000008; // Permission to submit print jobs.
		const int STANDARD_RIGHTS_REQUIRED = 0x000F0000;
		const int READ_CONTROL = 0x00020000;
		const int WRITE_DAC = 0x00040000;
		const int WRITE_OWNER = 0x00080000;
		const int SERVER_ACCESS_ADMINISTER = 0x00000001; // Server Administrator 
		const int SERVER_ACCESS_ENUMERATE = 0x00000002; // Server Enumeration
		const int SERVER_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED | SERVER_ACCESS_ADMINISTER | SERVER_ACCESS_ENUMERATE;
		const int PRINTER_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED | PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE;
		#endregion

		#region Private variables

		private IntPtr hPrinter;
		private PRINTER_DEFAULTS PrinterValues;
		private PRINTER_INFO_2 pinfo2;
		private PRINTER_INFO_9 pinfo9;
		private DEVMODE dm;
		private IntPtr ptrDM;
		private IntPtr ptrPrinterInfo;
		private int sizeOfDevMode;
		private int lastError;
		private int nBytesNeeded;
		private long nRet;
		private int intError;
		private int nJunk ;
		private IntPtr yDevModeData;
		#endregion 

		#region private functions

		private MyPrinterSettings.DEVMODE GetPrinterSettings(string PrinterName,int iLevel)
		{
			PrinterData PS =new PrinterData();
			MyPrinterSettings.DEVMODE returnDM = new DEVMODE();

			PrinterValues.pDatatype = 0;
			PrinterValues.pDevMode = 0;

			if (iLevel == 2 || iLevel == 8)
				PrinterValues.DesiredAccess = PRINTER_ALL_ACCESS;
			else
			{
				if(iLevel == 9)
					PrinterValues.DesiredAccess = PRINTER_ACCESS_USE;
			}
			nRet = Convert.ToInt32(OpenPrinter(PrinterName,out hPrinter,ref PrinterValues));
			if ( nRet == 0 ) 
			{
				lastError = Marshal.GetLastWin32Error();
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}

			GetPrinter(hPrinter, iLevel, IntPtr.Zero, 0, out nBytesNeeded);	
			if(nBytesNeeded <=0)
			{
				throw new Exception("Unable to allocate memory");
			}
			ptrPrinterInfo = Marshal.AllocCoTaskMem(nBytesNeeded);
			ptrPrinterInfo = Marshal.AllocHGlobal(nBytesNeeded);

			nRet = Convert.ToInt32(GetPrinter(hPrinter, iLevel, ptrPrinterInfo, nBytesNeeded, out nJunk));

			if (  nRet	== 0 )
			{
				lastError = Marshal.GetLastWin32Error();
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}

			if (iLevel == 2)
				pinfo2 = (PRINTER_INFO_2)Marshal.PtrToStructure(ptrPrinterInfo, typeof(PRINTER_INFO_2));
			else
			{
                if (iLevel == 8 || iLevel == 9)
                    pinfo9 = (PRINTER_INFO_9)Marshal.PtrToStructure(ptrPrinterInfo, typeof(PRINTER_INFO_9));
			}

			IntPtr ptrZero = new IntPtr(0);
			if (iLevel == 2)
			{
				if (pinfo2.pDevMode == IntPtr.Zero)
				{
					//If pinfo2.pDevMode is not set, then allocate memory and set it.
					IntPtr ptrZero2 = IntPtr.Zero;
					sizeOfDevMode = DocumentProperties(IntPtr.Zero,hPrinter,PrinterName, ptrZero2,ref ptrZero2,0);
					ptrDM = Marshal.AllocCoTaskMem(sizeOfDevMode);
					int i = DocumentProperties(IntPtr.Zero,hPrinter,PrinterName,ptrDM,ref ptrZero2,DM_OUT_BUFFER);
					if (i < 0 || ptrDM == IntPtr.Zero)
					{
						throw new Exception("Cannot get DEVMODE data");
					}
					pinfo2.pDevMode = ptrDM;
				}
				intError = DocumentProperties(IntPtr.Zero, hPrinter, PrinterName, IntPtr.Zero, ref ptrZero, 0);
				yDevModeData = Marshal.AllocHGlobal(intError);
				intError = DocumentProperties(IntPtr.Zero, hPrinter, PrinterName, yDevModeData, ref ptrZero, DM_OUT_BUFFER);
				returnDM = (DEVMODE)Marshal.PtrToStructure(yDevModeData,typeof(DEVMODE));
				if (  nRet	== 0 || hPrinter == IntPtr.Zero)
				{
					lastError =Marshal.GetLastWin32Error();
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
			}
			else
			{
                if (iLevel == 8 || iLevel == 9)
				{
					if (pinfo9.pDevMode == IntPtr.Zero)
					{
						//If pinfo9.pDevMode is not set, then allocate memory and set it.
						IntPtr ptrZero2 = IntPtr.Zero;
						sizeOfDevMode = DocumentProperties(IntPtr.Zero,hPrinter,PrinterName, ptrZero2,ref ptrZero2,0);
						ptrDM = Marshal.AllocCoTaskMem(sizeOfDevMode);
						int i = DocumentProperties(IntPtr.Zero,hPrinter,PrinterName,ptrDM,ref ptrZero2,DM_OUT_BUFFER);
						if (i < 0 || ptrDM == IntPtr.Zero)
						{
							throw new Exception("Cannot get DEVMODE data");
						}
						pinfo9.pDevMode = ptrDM;
					}
					intError = DocumentProperties(IntPtr.Zero, hPrinter, PrinterName, IntPtr.Zero, ref ptrZero, 0);
					yDevModeData = Marshal.AllocHGlobal(intError);
					intError = DocumentProperties(IntPtr.Zero, hPrinter, PrinterName, yDevModeData, ref ptrZero, DM_OUT_BUFFER);
					returnDM = (DEVMODE)Marshal.PtrToStructure(yDevModeData,typeof(DEVMODE));
                    if (nRet == 0 || hPrinter == IntPtr.Zero)
					{
						lastError =Marshal.GetLastWin32Error();
						throw new Win32Exception(Marshal.GetLastWin32Error());
					}
				}
			}
			return returnDM;
		}
		#endregion

	}
}
