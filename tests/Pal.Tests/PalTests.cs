using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Pal.Tests
{
	[Collection("Device")]
	public class PalTests : IDisposable
	{
		readonly string dir = Desktop.NewFolder();
		readonly string outgoing;
		Process pal;

		public PalTests()
		{
			Desktop.CopyProgram(dir, "Pal");
			string xml = Path.Combine(dir, "Pal.xml");
			File.WriteAllText(xml, File.ReadAllText(xml).Replace("/tmp/Pal/", dir + "/"));
			outgoing = Path.Combine(dir, "Outgoing");
			Directory.CreateDirectory(Path.Combine(dir, "Incoming"));
			File.Copy(Path.Combine(Desktop.Top, "Pal/data/Products.txt"), Path.Combine(dir, "Incoming", "Products.txt"));
		}

		public void Dispose()
		{
			if (pal != null)
				Desktop.Stop(pal);
		}

		Process Start(string arguments)
		{
			return Desktop.Start(Path.Combine(dir, "Pal.exe"), arguments);
		}

		/// <summary>Gives the entry field the focus back after a message box.</summary>
		static void ClickField(string title)
		{
			int[] form = Desktop.Position(title);
			Desktop.Click(form[0] + 300, form[1] + 50);
		}

		/// <summary>Scans each code into the current field, giving the form time to move on.</summary>
		static void Scan(params string[] codes)
		{
			foreach (string code in codes)
			{
				DeviceStandIn.Scan(code);
				Thread.Sleep(1500);
			}
		}

		string[] Output(string file)
		{
			string path = Path.Combine(outgoing, file);
			return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
		}

		[Fact]
		public void StartRefusesNoArgumentUnknownCodeAndSecondInstance()
		{
			foreach (string arguments in new[] { "", "NOPE" })
			{
				using (Process p = Start(arguments))
				{
					Assert.False(p.WaitForExit(3000));
					Desktop.Press("OK");
					Assert.True(p.WaitForExit(5000));
				}
			}
			Assert.True(File.Exists(Path.Combine(dir, "DeviceId.txt")));
			Assert.StartsWith(DeviceStandIn.Serial, File.ReadAllText(Path.Combine(dir, "DeviceId.txt")));

			pal = Start("inv");
			Assert.True(Desktop.WaitForWindows("Output file - INV", 1));
			using (Process second = Start("INV"))
			{
				Assert.True(second.WaitForExit(5000));
			}
		}

		[Fact]
		public void CollectsRecordsFieldByFieldWithChecksLoopAndScan()
		{
			pal = Start("INV");
			Assert.True(Desktop.WaitForWindows("Output file - INV", 1));
			Desktop.Type("", "Return");
			Assert.True(Desktop.WaitForWindows("Inventory", 1));

			Desktop.Type("", "Return");
			Assert.True(Desktop.WaitForWindows("Inventory", 2)); // the field is required
			Desktop.Type("", "Return");
			ClickField("Inventory");
			Desktop.Type("A1", "Return");
			Desktop.Type("WIDGET", "Return");
			Desktop.Type("x", "Return");
			Assert.True(Desktop.WaitForWindows("Invalid Input", 1));
			Desktop.Type("", "Return");
			ClickField("Inventory");
			Desktop.Type("", "BackSpace");
			Desktop.Type("5", "Return");
			Thread.Sleep(1000);
			Desktop.Type("", "Return");   // Expiry by the keyboard: today
			// Scans take each field's value as it stands: Damaged unchecked; Cases 3.
			Scan("ANY", "3");
			Assert.True(DeviceStandIn.WaitFor(() => Output("Inventory.txt").Length == 1));
			string today = DateTime.Today.ToString("M/d/yyyy");
			Assert.Matches("^\"A1\",\"WIDGET\",5," + Regex.Escape(today) + ",False,3,[^,]+,\"INV\"$", Output("Inventory.txt")[0]);

			// The loop field comes back with the header field kept.
			foreach (string item in new[] { "GADGET", "GIZMO" })
				Scan(item, "2", "ANY", "ANY", "4");
			Assert.True(DeviceStandIn.WaitFor(() => Output("Inventory.txt").Length == 3));
			Assert.StartsWith("\"A1\",\"GADGET\",2," + today + ",False,4,", Output("Inventory.txt")[1]);

			// After three records Back is still where the designer put it, and returns to the header field.
			int[] form = Desktop.Position("Inventory");
			Desktop.Click(form[0] + 950, form[1] + 100);
			Desktop.Type("B2", "Return");
			Scan("BOLT", "1", "ANY", "ANY", "1");
			Assert.True(DeviceStandIn.WaitFor(() => Output("Inventory.txt").Length == 4));
			Assert.StartsWith("\"B2\",\"BOLT\",1,", Output("Inventory.txt")[3]);
		}

		[Fact]
		public void LookupFillsDisplayFieldsAndChecksReferences()
		{
			// Lines with fewer fields than the first: their last columns are empty.
			File.AppendAllText(Path.Combine(dir, "Incoming", "Products.txt"), "555,Eraser\r\n777\r\n");
			pal = Start("PRICE");  // DontAsk: straight to the default file
			Assert.True(Desktop.WaitForWindows("Price Check", 1));
			Desktop.Type("111", "Return");
			Assert.True(Desktop.WaitForWindows("Lookup Table", 1));
			Desktop.Type("", "Return");
			ClickField("Price Check");
			Desktop.Type("", "BackSpace", "BackSpace", "BackSpace");
			Scan("96385074");   // looked up as a typed code is; Description comes through the keyboard wedge
			Desktop.Type("9", "Return");          // Price must match the reference file
			Thread.Sleep(1000);
			Desktop.Type("", "Return");
			ClickField("Price Check");
			Desktop.Type("", "BackSpace");
			Desktop.Type("3.50", "Return");
			Desktop.Type("", "Return");           // Count: default 1
			Assert.True(DeviceStandIn.WaitFor(() => Output("PriceCheck.txt").Length == 1));
			Assert.Equal("\"96385074\"\t\"Notebook A5\"\t\"3.50\"\t1", Output("PriceCheck.txt")[0]);

			Scan("555");                          // Description typed by the wedge
			Desktop.Type("", "Return");           // Price: empty in the reference file
			Desktop.Type("", "Return");
			Assert.True(DeviceStandIn.WaitFor(() => Output("PriceCheck.txt").Length == 2));
			Assert.Equal("\"555\"\t\"Eraser\"\t\"\"\t1", Output("PriceCheck.txt")[1]);
		}

		[Fact]
		public void MissingReferenceFileIsReportedAndEntryGoesOnWithoutLookups()
		{
			File.Delete(Path.Combine(dir, "Incoming", "Products.txt"));
			pal = Start("PRICE");
			Desktop.Press("OK");   // "... Products.txt not Found"
			Assert.True(Desktop.WaitForWindows("Price Check", 1));
			ClickField("Price Check");
			Desktop.Type("111", "Return");
			Desktop.Type("Pencil", "Return");
			Desktop.Type("0.80", "Return");
			Desktop.Type("", "Return");
			Assert.True(DeviceStandIn.WaitFor(() => Output("PriceCheck.txt").Length == 1));
			Assert.Equal("\"111\"\t\"Pencil\"\t\"0.80\"\t1", Output("PriceCheck.txt")[0]);
		}

		[Fact]
		public void ReviewDeletesASavedRecord()
		{
			Directory.CreateDirectory(outgoing);
			File.WriteAllLines(Path.Combine(outgoing, "Inventory.txt"), new[] { "\"A1\",\"ONE\",1", "\"A1\",\"TWO\",2" });
			pal = Start("INV");
			Assert.True(Desktop.WaitForWindows("Output file - INV", 1));
			Desktop.Type("", "Return");
			Assert.True(Desktop.WaitForWindows("Inventory", 1));
			int[] form = Desktop.Position("Inventory");
			Desktop.Click(form[0] + 820, form[1] + 100);  // Review
			Assert.True(Desktop.WaitForWindows("Review - INV", 1));
			int[] review = Desktop.Position("Review - INV");
			Desktop.Click(review[0] + 30, review[1] + 245); // Delete (the first record is selected)
			Desktop.Type("", "Tab", "space");              // Yes
			Desktop.Click(review[0] + 100, review[1] + 245); // Save
			Assert.True(DeviceStandIn.WaitFor(() => Output("Inventory.txt").Length == 1));
			Assert.Equal("\"A1\",\"TWO\",2", Output("Inventory.txt")[0]);
		}
	}
}
