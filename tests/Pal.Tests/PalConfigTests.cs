using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using DLHelperClasses;
using Xunit;

namespace Pal.Tests
{
	[Collection("Device")]
	public class PalConfigTests : IDisposable
	{
		readonly string dir = Desktop.NewFolder();
		readonly Process config;
		readonly int[] at;

		public PalConfigTests()
		{
			Desktop.CopyProgram(dir, "PalConfig");
			string xml = Path.Combine(dir, "Pal.xml");
			// The shipped Pal.xml points at /tmp/Pal/. Rewriting it makes PalConfig read and save
			// inside this test's own folder.
			File.WriteAllText(xml, File.ReadAllText(xml).Replace("/tmp/Pal/", dir + "/"));
			config = Desktop.Start(Path.Combine(dir, "PalConfig.exe"), "");
			Assert.True(Desktop.WaitForWindows("Settings", 1));
			Thread.Sleep(1000);
			// The position is read only once. Every Click offset is relative to it, so the window
			// must not move after this.
			at = Desktop.Position("Settings");
		}

		public void Dispose()
		{
			Desktop.Stop(config);
		}

		void Click(int x, int y)
		{
			Desktop.Click(at[0] + x, at[1] + y);
		}

		string Setting(string name)
		{
			return new CESettings(Path.Combine(dir, "Pal.xml")).getsetting(name);
		}

		string Applications()
		{
			return File.ReadAllText(Path.Combine(dir, "ApplicationList.xml"));
		}

		/// <summary>A value in one of the XML files beside PalConfig, found by an XPath.</summary>
		string Saved(string file, string xpath)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(dir, file));
			// When the XPath matches nothing, SelectSingleNode returns null and InnerText throws.
			return doc.SelectSingleNode(xpath).InnerText;
		}

		[Fact]
		public void GeneralSavesTitleAndPasswordWhenTheyLeaveFocus()
		{
			Click(300, 62);
			Desktop.Type("", "ctrl+a");
			Desktop.Type("Shop", "Tab");
			// The value is saved when the field loses focus. The Tab moves focus away, so the file
			// is polled rather than read at once.
			Assert.True(DeviceStandIn.WaitFor(() => Setting("MenuHead") == "Shop"));
			Click(300, 160);
			Desktop.Type("", "ctrl+a");
			Desktop.Type("4321", "Tab");
			Assert.True(DeviceStandIn.WaitFor(() => Setting("AdminPass") == "4321"));
			Assert.Equal("Pal Applications 1.0", Setting("ApplicationsVersionLine1"));
		}

		[Fact]
		public void ApplicationsAddDeleteAndDisplayCheck()
		{
			Click(91, 11);                 // Apps List, Inventory selected
			Click(17, 69);                 // Price Check's Display check box
			Assert.True(DeviceStandIn.WaitFor(() => Saved("ApplicationList.xml", "//Application[Name='Price Check']/Display") == "False"));
			Assert.Equal("True", Saved("ApplicationList.xml", "//Application[Name='Inventory']/Display"));

			Click(60, 69);                 // Price Check, a Pal application
			Click(193, 711);               // Delete
			Thread.Sleep(500);
			Desktop.Type("", "Return");
			// Confirming the delete of a Pal application leaves it in the list.
			Assert.Contains("Price Check", Applications());

			Click(43, 711);                // Add
			Assert.True(Desktop.WaitForWindows("Application", 1));
			Desktop.Type("Notes", "Tab", "Tab");
			Desktop.Type("notes.exe", "Tab", "Tab");
			Desktop.Type("NOTES", "Return");
			Assert.True(DeviceStandIn.WaitFor(() => Applications().Contains("<Name>Notes</Name>")));
			Assert.Contains("<CmndArgs>NOTES</CmndArgs>", Applications());

			Click(60, 85);                 // Notes
			Click(193, 711);               // Delete, confirmed
			Thread.Sleep(500);
			Desktop.Type("", "Return");
			Assert.True(DeviceStandIn.WaitFor(() => !Applications().Contains("Notes")));
			// The list is redrawn after a delete. Clicking where Notes stood must not end the
			// program.
			Click(60, 52);                 // Inventory, then where Notes stood: the list was redrawn
			Click(60, 85);
			Thread.Sleep(1000);
			Assert.False(config.HasExited);
		}

		[Fact]
		public void FieldEditorSavesRequiredAndOutputThatTheCodeChanges()
		{
			Click(154, 11);                // Pal Apps: Inventory
			Click(70, 547);                // Fields: Location selected, Required
			Click(993, 646);               // Type
			Click(148, 709);               // Yes/No clears Required
			string location = "//CollectField[Transaction='INV' and Name='Location']/";
			Assert.True(DeviceStandIn.WaitFor(() => Saved("Pal.xml", location + "Type") == "Yes/No"));
			Assert.Equal("False", Saved("Pal.xml", location + "Required"));

			Click(23, 595);                // Item's Display check box clears Output
			Assert.True(DeviceStandIn.WaitFor(() => Saved("Pal.xml", "//CollectField[Transaction='INV' and Name='Item']/Output") == "False"));
		}

		[Fact]
		public void PalAppsPageIsGuardedWhileOutgoingDataWaits()
		{
			string outgoing = Path.Combine(dir, "Outgoing");
			Directory.CreateDirectory(outgoing);
			File.WriteAllText(Path.Combine(outgoing, "Inventory.txt"), "\"A1\"\n");
			Click(154, 11);                // Pal Apps: the prompt, No by default
			Assert.True(Desktop.WaitForWindows("Settings", 2));
			// Return takes the prompt's default, No, so the waiting data is kept.
			Desktop.Type("", "Return");
			Assert.True(File.Exists(Path.Combine(outgoing, "Inventory.txt")));
			Click(30, 11);                 // General
			Click(154, 11);                // Pal Apps again, and Yes
			Assert.True(Desktop.WaitForWindows("Settings", 2));
			// Tab moves to Yes and space presses it, which discards the waiting file.
			Desktop.Type("", "Tab", "space");
			Assert.True(DeviceStandIn.WaitFor(() => !File.Exists(Path.Combine(outgoing, "Inventory.txt"))));
		}
	}
}
