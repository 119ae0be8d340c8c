using System;
using System.IO;
using DLHelperClasses;
using Xunit;

namespace Pal.Tests
{
	public class CESettingsTests
	{
		static string Write(string rows)
		{
			// Each call gets a new file name, so tests running side by side never share a settings
			// file.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, "<config>" + rows + "</config>");
			return path;
		}

		static string Row(string name, string value)
		{
			return "<CESetting><name>" + name + "</name><value>" + value + "</value></CESetting>";
		}

		[Fact]
		public void ReadsSetsAndWritesBackKeepingTheFileRows()
		{
			string path = Write(Row("MenuHead", "Pal") + Row("AdminPass", "1234"));
			CESettings settings = new CESettings(path);
			Assert.Equal("Pal", settings.getsetting("MenuHead"));
			Assert.Null(settings.getsetting("Missing"));
			Assert.True(settings.setsetting("AdminPass", "9999"));
			Assert.False(settings.setsetting("Missing", "x"));
			settings.writeSettings(path);

			CESettings again = new CESettings(path);
			Assert.Equal("9999", again.getsetting("AdminPass"));
			Assert.Equal("Pal", again.getsetting("MenuHead"));
			Assert.Null(again.getsetting("Missing"));
			// Writing back keeps the rows in file order, so MenuHead still comes before AdminPass.
			Assert.True(File.ReadAllText(path).IndexOf("MenuHead") < File.ReadAllText(path).IndexOf("AdminPass"));
		}

		[Fact]
		public void MissingFileAndRepeatedNameFailToLoad()
		{
			// Assert.Throws matches the exact type, so these calls must throw plain Exception and
			// not a subclass such as FileNotFoundException.
			Assert.Throws<Exception>(() => new CESettings("/nonexistent/Pal.xml"));
			// A repeated name makes loading fail with ArgumentException.
			Assert.Throws<ArgumentException>(() => new CESettings(Write(Row("A", "1") + Row("A", "2"))));
			CESettings settings = new CESettings(Write(Row("A", "1")));
			Assert.Throws<Exception>(() => settings.writeSettings("/nonexistent/Pal.xml"));
		}
	}
}
