public class Shell
{
	// Runs the program with those arguments, waits for it and returns what it printed.
	public static string shell(string command, string arguments)
	{
		System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(command, arguments);
		info.UseShellExecute = false;
		info.RedirectStandardOutput = true;
		System.Diagnostics.Process process = System.Diagnostics.Process.Start(info);
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}
}
