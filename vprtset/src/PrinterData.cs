namespace vprtset
{
	/// <summary>
	/// Plain holder passed to ChangePrinterSetting. The setters accept any int without checking, so
	/// callers must store the enum values converted with Convert.ToInt32.
	/// </summary>
	public class PrinterData
	{
		private int iDuplex;
		private int iSource;
		private int iOrient;
		private int iSize;
		private int iRes;

		/// <summary>
		/// duplex should be one of the MyPrinterSettings.PageDuplex
		/// </summary>
		public int Duplex
		{
			get{return iDuplex;}
			set{iDuplex=value;}
		}

		/// <summary>
		///source should be one of the MyPrinterSettings.PaperSource
		/// </summary>
		public int Source
		{
			get{return iSource;}
			set{iSource=value;}
		}

		/// <summary>
		/// orientation should be one of the MyPrinterSettings.PageOrientation
		/// </summary>
		public int Orientation
		{
			get{return iOrient;}
			set{iOrient=value;}
		}

		/// <summary>
		/// size should be one of the MyPrinterSettings.PaperSize
		/// </summary>
		public int Size
		{
			get{return iSize;}
			set{iSize=value;}
		}

		/// <summary>
		/// resolution should be the resolution wanted.
		/// </summary>
		public int Resolution
		{
			// Resolution is stored as given, with no range check.
			get{return iRes;}
			set{iRes=value;}
		}
    }
}
