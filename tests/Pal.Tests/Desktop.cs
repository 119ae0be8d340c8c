using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Pal.Tests
{
	/// <summary>
	/// Runs a program the way its user does, in the test run's X display, and types into it with
	/// xdotool. Each program gets its own copy of its folder.
	/// </summary>
	static class Desktop
	{
		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "pal-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>The repository's top folder, above the test's output folder.</summary>
		public static readonly string Top = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Desktop).Assembly.Location), "../../../.."));

		/// <summary>Copies a part's build output (for example "Pal") into dir.</summary>
		public static string CopyProgram(string dir, string part)
		{
			foreach (string file in Directory.GetFiles(Path.Combine(Top, part, "bin", "Release")))
				if (!file.Contains("\\"))  // not the ActiveSync marker that start.sh leaves
					File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
			return dir;
		}

		public static Process Start(string exe, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments);
			info.UseShellExecute = false;
			info.WorkingDirectory = Path.GetDirectoryName(exe);
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["DECODE_SCAN_FILE"] = DeviceStandIn.ScanFile;
			return Process.Start(info);
		}

		public static string Run(string program, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo(program, arguments);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process p = Process.Start(info))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output.Trim();
			}
		}

		/// <summary>How many visible windows have exactly this title.</summary>
		public static int Windows(string title)
		{
			string found = Run("xdotool", "search --onlyvisible --name \"^" + title + "$\"");
			return found.Length == 0 ? 0 : found.Split('\n').Length;
		}

		public static bool WaitForWindows(string title, int count)
		{
			return DeviceStandIn.WaitFor(() => Windows(title) == count);
		}

		/// <summary>Types text, then presses the keys named after it (xdotool names: Return, Tab, space).</summary>
		public static void Type(string text, params string[] keys)
		{
			if (text.Length > 0)
				Run("xdotool", "type --delay 30 \"" + text + "\"");
			foreach (string key in keys)
			{
				Run("xdotool", "key " + key);
				Thread.Sleep(400);
			}
		}

		public static void Click(int x, int y)
		{
			Run("xdotool", "mousemove " + x + " " + y + " click 1");
			Thread.Sleep(400);
		}

		/// <summary>The top left corner of the first visible window with this title.</summary>
		public static int[] Position(string title)
		{
			string found = Run("xdotool", "search --onlyvisible --name \"^" + title + "$\" getwindowgeometry --shell");
			int x = 0, y = 0;
			foreach (string line in found.Split('\n'))
			{
				if (line.StartsWith("X=")) x = int.Parse(line.Substring(2));
				if (line.StartsWith("Y=")) y = int.Parse(line.Substring(2));
			}
			return new int[] { x, y };
		}

		/// <summary>Presses a visible button, found by its text (the first of them), without the keyboard.</summary>
		public static void Press(string button)
		{
			string search = "search --onlyvisible --name \"^" + button + "$\"";
			Assert.True(DeviceStandIn.WaitFor(() => Run("xdotool", search).Length > 0, 60), button);
			string id = Run("xdotool", search).Split('\n')[0];
			Run("xdotool", "mousemove --window " + id + " 10 10 click 1");
			Assert.True(DeviceStandIn.WaitFor(() => !Run("xdotool", search).Split('\n').Contains(id)), button);
		}

		public static void Stop(Process p)
		{
			if (!p.HasExited)
				p.Kill();
			p.WaitForExit();
		}
	}
}
