// An example of the library's use: writes a file with one group and two channels, then opens it
// read-only and prints what it holds.
using System;
using System.IO;
using NI_DDC_NET_DLL;

// The path is fixed in the temporary folder, so every run writes the same file.
string path = Path.Combine(Path.GetTempPath(), "ni_ddc_example.tdms");
// The create constructor refuses an existing path, so any earlier run's file goes first;
// File.Delete does nothing when the file is absent.
File.Delete(path);
NI_DDCFile file = new NI_DDCFile(path, "TDMS", "Example", "Values and their times", "Example file", "NI_DDC_NET_DLL");
file.CreateProperty("operator", "example");
NI_DDCChannelGroup group = file.AddChannelGroup("Measurements", "One run");
NI_DDCChannel voltage = group.AddChannel(NI_DDCDatatype.DDC_DataTypeFloat64, "Voltage", "Input voltage", "V");
voltage.CreateProperty("gain", 2.5);
NI_DDCChannel time = group.AddChannel(NI_DDCDatatype.DDC_DataTypeTimestamp, "Time", "Time of each value", "");
unsafe
{
    // stackalloc puts the three doubles at a fixed address, so a raw pointer and the count 3 can
    // go to AppendRange.
    double* values = stackalloc double[] { 0.5, 1.25, -0.75 };
    voltage.AppendRange(values, 3);
    for (int i = 0; i < 3; i++)
    {
        // Each pass is 1500 ms later than the one before: i = 1 gives 12:00:01.500 and i = 2 gives
        // 12:00:03.000.
        DateTime t = new DateTime(2026, 12, 13, 12, 0, 0).AddMilliseconds(1500 * i);
        uint year = (uint)t.Year, month = (uint)t.Month, day = (uint)t.Day, hour = (uint)t.Hour, minute = (uint)t.Minute, second = (uint)t.Second;
        double milliSecond = t.Millisecond;
        // Each pass hands over the addresses of the single locals filled just above.
        time.AppendTimestamp(&year, &month, &day, &hour, &minute, &second, &milliSecond);
    }
}
file.Write();
file.Close();

// The using closes the read-only handle when the block ends, even if printing throws.
using (NI_DDCFile reopened = new NI_DDCFile(path, "TDMS", true))
{
    Print("File", reopened);
    foreach (NI_DDCChannelGroup g in reopened.ChannelGroups)
    {
        Print("Group", g);
        foreach (NI_DDCChannel c in g.Channels)
        {
            Print("Channel", c);
            Console.WriteLine("    data type: " + c.GetDataType());
            // The example wrote three values to each channel.
            foreach (object value in c.GetValues(0, 3))
            {
                // A DateTime prints with its milliseconds, e.g. 12:00:01.500; any other value uses
                // its own ToString.
                Console.WriteLine("    value: " + (value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff") : value));
            }
        }
    }
}

static void Print(string AIKind, NI_DDCProperties AIObject)
{
    Console.WriteLine(AIKind);
    // Taking the NI_DDCProperties base lets one helper print the file, each group and each
    // channel.
    foreach (string name in AIObject.GetPropertyNames())
    {
        Console.WriteLine("    " + name + " = " + AIObject.GetProperty(name));
    }
}
