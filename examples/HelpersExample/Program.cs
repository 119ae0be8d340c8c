using System;
using DLHelperClasses;

// Usage: HelpersExample <settings file> <setting name> <device id file>
// Prints the setting, then saves the device id file with that setting on its second line.
class Program
{
	static void Main(string[] args)
	{
		CESettings settings = new CESettings(args[0]);
		string value = settings.getsetting(args[1]);
		Console.WriteLine(args[1] + " = " + value);
		Console.WriteLine("Velrara device: " + Platform.IsVelrara());
		LoadID.SaveIDOnFile(args[2], new string[] { args[1] + " = " + value });
		Console.WriteLine("Serial number " + new LoadID().serialNumber + " saved in " + args[2]);
	}
}
