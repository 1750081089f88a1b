/*
 * Wraps the Windows print spooler through winspool.drv P/Invoke calls. It lists printers and the
 * jobs queued on each, copying every native record into a managed PrinterInfo or JobInfo, and
 * sends pause, resume or delete commands to single jobs. Each public call opens and closes its own
 * printer handle, and each enumeration calls the spooler twice: once to learn the buffer size,
 * then to fill an unmanaged buffer that is freed before returning. No state is kept between calls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace PrinterControl
{
	/// <summary>
	/// The print spooler (winspool.drv): printers, their jobs, and job control.
	/// </summary>
	public class PrinterSpooler
	{
		private const int PRINTER_ENUM_LOCAL = 0x2;
		private const int PRINTER_ENUM_CONNECTIONS = 0x4;
		private const int PRINTER_ATTRIBUTE_NETWORK = 0x10;
		private const int JOB_CONTROL_PAUSE = 1;
		private const int JOB_CONTROL_RESUME = 2;
		private const int JOB_CONTROL_DELETE = 5;

		/// <summary>
		/// Managed copy of one queued job; Copies and Duplex are 1 and PrintQuality and Color are 0
		/// when the job carries no DEVMODE.
		/// </summary>
		public class JobInfo
		{
			public int JobId;
			public string PrinterName;
			public string HostName;
			public string UserName;
			public string Document;
			public string DataType;
			public int Status;
			public int Priority;
			public int TotalPages;
			public int PagesPrinted;
			public int JobSize;
			public int Copies;
			public int PrintQuality;
			public int Color;
			public int Duplex;
			public DateTime Submitted;

			// Set by PrinterMonitor while it checks the job.
			public bool Analyzed;
			public bool Denied;
			public string DenialReason;
			public double JobCost;
			public uint Hash;
		}

		public class PrinterInfo
		{
			public string PrinterName;
			public string ServerName;
			public int Attributes;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct SYSTEMTIME
		{
			public short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
		}

		/// <summary>
		/// Field order and types must match the native JOB_INFO_2 exactly, because PtrToStructure
		/// reads fields by position; a missing or reordered field shifts every field after it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct JOB_INFO_2
		{
			public int JobId;
			public IntPtr pPrinterName, pMachineName, pUserName, pDocument, pNotifyName,
				pDatatype, pPrintProcessor, pParameters, pDriverName, pDevMode, pStatus,
				pSecurityDescriptor;
			public int Status, Priority, Position, StartTime, UntilTime, TotalPages, Size;
			public SYSTEMTIME Submitted;
			public int Time, PagesPrinted;
		}

		// The leading part of DEVMODE, up to the fields read here.
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct DEVMODE
		{
			/// <summary>
			/// With CharSet.Auto on Windows this is a 32-character Unicode field, 64 bytes, which
			/// puts the fields after it at their native offsets.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string dmDeviceName;
			public short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
			public int dmFields;
			public short dmOrientation, dmPaperSize, dmPaperLength, dmPaperWidth, dmScale,
				dmCopies, dmDefaultSource, dmPrintQuality, dmColor, dmDuplex;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct PRINTER_INFO_4
		{
			public IntPtr pPrinterName, pServerName;
			public int Attributes;
		}

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

		[DllImport("winspool.drv", SetLastError = true)]
		private static extern bool ClosePrinter(IntPtr hPrinter);

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool EnumJobs(IntPtr hPrinter, int FirstJob, int NoJobs, int Level,
			IntPtr pJob, int cbBuf, out int pcbNeeded, out int pcReturned);

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool SetJob(IntPtr hPrinter, int JobId, int Level, IntPtr pJob, int Command);

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool EnumPrinters(int Flags, string Name, int Level, IntPtr pPrinterEnum,
			int cbBuf, out int pcbNeeded, out int pcReturned);

		/// <summary>
		/// Throws Win32Exception with the spooler's error code when the printer cannot be opened; a
		/// returned handle must be passed to ClosePrinter by the caller.
		/// </summary>
		private static IntPtr Open(string PrinterName)
		{
			IntPtr hPrinter;
			if (!OpenPrinter(PrinterName, out hPrinter, IntPtr.Zero))
			{
				throw new Win32Exception(Marshal.GetLastWin32Error(), "Could not open printer '" + PrinterName + "'.");
			}
			return hPrinter;
		}

		/// <summary>
		/// Every job in the printer's queue.
		/// </summary>
		public static ArrayList GetJobs(string PrinterName)
		{
			ArrayList Jobs = new ArrayList();
			IntPtr hPrinter = Open(PrinterName);
			IntPtr Buffer = IntPtr.Zero;
			try
			{
				int Needed, Returned;
				// First call passes no buffer only to learn the needed size in Needed; its false
				// result is expected and ignored.
				EnumJobs(hPrinter, 0, int.MaxValue, 2, IntPtr.Zero, 0, out Needed, out Returned);
				// Needed of 0 means an empty queue; the return still runs the finally block, which
				// closes the printer.
				if (Needed == 0)
				{
					return Jobs;
				}
				Buffer = Marshal.AllocHGlobal(Needed);
				if (!EnumJobs(hPrinter, 0, int.MaxValue, 2, Buffer, Needed, out Needed, out Returned))
				{
					// Fails when the queue grew between the two calls and the buffer is now too
					// small.
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				// The records lie back to back at the start of the buffer, so record i starts Size
				// bytes times i in; with Size 100, record 2 would start at byte 200.
				int Size = Marshal.SizeOf(typeof(JOB_INFO_2));
				for (int i = 0; i < Returned; i++)
				{
					JOB_INFO_2 ji2 = (JOB_INFO_2)Marshal.PtrToStructure(new IntPtr(Buffer.ToInt64() + i * Size), typeof(JOB_INFO_2));
					JobInfo JI = new JobInfo();
					JI.JobId = ji2.JobId;
					// The string pointers point into the same buffer, so each string is copied out
					// here, before the buffer is freed.
					JI.PrinterName = Marshal.PtrToStringAuto(ji2.pPrinterName);
					JI.HostName = Marshal.PtrToStringAuto(ji2.pMachineName);
					JI.UserName = Marshal.PtrToStringAuto(ji2.pUserName);
					JI.Document = Marshal.PtrToStringAuto(ji2.pDocument);
					JI.DataType = Marshal.PtrToStringAuto(ji2.pDatatype);
					JI.Status = ji2.Status;
					JI.Priority = ji2.Priority;
					JI.TotalPages = ji2.TotalPages;
					JI.PagesPrinted = ji2.PagesPrinted;
					JI.JobSize = ji2.Size;
					JI.Copies = 1;
					JI.Duplex = 1;
					if (ji2.pDevMode != IntPtr.Zero)
					{
						DEVMODE dm = (DEVMODE)Marshal.PtrToStructure(ji2.pDevMode, typeof(DEVMODE));
						JI.Copies = dm.dmCopies;
						JI.PrintQuality = dm.dmPrintQuality;
						JI.Color = dm.dmColor;
						JI.Duplex = dm.dmDuplex;
					}
					SYSTEMTIME st = ji2.Submitted;
					// The spooler reports the submission time in UTC, so the value is marked Utc
					// and needs converting before it is shown as local time.
					JI.Submitted = new DateTime(st.wYear, st.wMonth, st.wDay, st.wHour, st.wMinute,
						st.wSecond, st.wMilliseconds, DateTimeKind.Utc);
					Jobs.Add(JI);
				}
			}
			finally
			{
				if (Buffer != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(Buffer);
				}
				ClosePrinter(hPrinter);
			}
			return Jobs;
		}

		/// <summary>
		/// Level 0 with no job data makes SetJob carry out only Command on JobId.
		/// </summary>
		private static void ControlJob(string PrinterName, int JobId, int Command)
		{
			IntPtr hPrinter = Open(PrinterName);
			try
			{
				SetJob(hPrinter, JobId, 0, IntPtr.Zero, Command);
			}
			finally
			{
				ClosePrinter(hPrinter);
			}
		}

		public static void PauseJob(string PrinterName, int JobId)
		{
			ControlJob(PrinterName, JobId, JOB_CONTROL_PAUSE);
		}

		public static void ResumeJob(string PrinterName, int JobId)
		{
			ControlJob(PrinterName, JobId, JOB_CONTROL_RESUME);
		}

		public static void CancelJob(string PrinterName, int JobId)
		{
			ControlJob(PrinterName, JobId, JOB_CONTROL_DELETE);
		}

		/// <summary>
		/// The local printers, and with LocalOnly false the network printers too.
		/// </summary>
		public static ArrayList GetPrinters(bool LocalOnly)
		{
			ArrayList Printers = new ArrayList();
			// Connections adds the network printers this user has connected to; local alone lists
			// only printers installed on this machine.
			int Flags = LocalOnly ? PRINTER_ENUM_LOCAL : PRINTER_ENUM_LOCAL | PRINTER_ENUM_CONNECTIONS;
			int Needed, Returned;
			EnumPrinters(Flags, null, 4, IntPtr.Zero, 0, out Needed, out Returned);
			if (Needed == 0)
			{
				return Printers;
			}
			IntPtr Buffer = Marshal.AllocHGlobal(Needed);
			try
			{
				// If the filling call fails, the list comes back empty rather than throwing.
				if (EnumPrinters(Flags, null, 4, Buffer, Needed, out Needed, out Returned))
				{
					int Size = Marshal.SizeOf(typeof(PRINTER_INFO_4));
					for (int i = 0; i < Returned; i++)
					{
						PRINTER_INFO_4 pi4 = (PRINTER_INFO_4)Marshal.PtrToStructure(new IntPtr(Buffer.ToInt64() + i * Size), typeof(PRINTER_INFO_4));
						PrinterInfo PI = new PrinterInfo();
						PI.PrinterName = Marshal.PtrToStringAuto(pi4.pPrinterName);
						PI.ServerName = Marshal.PtrToStringAuto(pi4.pServerName);
						PI.Attributes = pi4.Attributes;
						Printers.Add(PI);
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(Buffer);
			}
			return Printers;
		}

		/// <summary>
		/// A printer is local when its network attribute bit (0x10) is clear.
		/// </summary>
		public static bool IsLocalPrinter(PrinterInfo Printer)
		{
			return (Printer.Attributes & PRINTER_ATTRIBUTE_NETWORK) == 0;
		}

		/// <summary>
		/// Looks the name up among local and connected printers with an exact, case-sensitive
		/// match. A name that is not listed counts as local unless it starts with two backslashes:
		/// "\\srv\laser" unlisted gives false, "Laser" unlisted gives true.
		/// </summary>
		public static bool IsLocalPrinter(string PrinterName)
		{
			foreach (PrinterInfo p in GetPrinters(false))
			{
				if (p.PrinterName == PrinterName)
				{
					return IsLocalPrinter(p);
				}
			}
			return !PrinterName.StartsWith(@"\\");
		}
	}
}
