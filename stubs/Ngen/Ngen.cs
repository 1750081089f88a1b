// Stands in for the .NET Framework's Ngen.exe: Ngen [/nologo] [/silent] "assembly" runs
// `mono --aot` on the assembly (quietly with /silent), which leaves its native image beside it (X.exe.so).
using System;
using System.Diagnostics;
using System.IO;

class Ngen
{
	static int Main(string[] args)
	{
		string path = args[args.Length - 1];
		if (!File.Exists(path))
		{
			Console.Error.WriteLine("Ngen: file not found: " + path);
			return 1;
		}
		bool silent = Array.IndexOf(args, "/silent") >= 0;
		Process p = Process.Start(new ProcessStartInfo("mono", "--aot \"" + path + "\"") { UseShellExecute = false, RedirectStandardOutput = silent });
		if (silent) p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return p.ExitCode;
	}
}
