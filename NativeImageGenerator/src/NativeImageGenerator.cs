using System;
using System.Diagnostics;

namespace NativeImageGenerator
{
	class NativeImageGenerator
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Console.WriteLine("Printer Peer Native Image Generator");
			Console.WriteLine("Copyright (C)2003-2006 Sam Porter <sam.porter@mail.example>\r\n");

			string fileName=System.IO.Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(),"Ngen.exe");
			string[] Files={"PrinterPeer.exe","PrinterControl.dll","PrinterPeerService.exe","ReportBuilder.dll"};

			try
			{
				// One exception ends the loop, skipping later files.
				for(int i=0;i<Files.Length;i++)
				{
					Console.WriteLine("Generating native image for {0}...",Files[i]);
					string parameters=" /nologo /silent \""+AppDomain.CurrentDomain.BaseDirectory+Files[i]+"\"";
					// Each Ngen run is waited for, so Done. prints after the last one.
					Process.Start(fileName,parameters).WaitForExit();
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine("Error: "+ex.Message);
			}

			Console.WriteLine("Done.");
		}
	}
}
