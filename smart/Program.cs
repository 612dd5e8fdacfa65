/*
 * Queries WMI's Win32_DiskDrive class and writes the results to the console in one of three modes.
 * Scan prints a JSON list of every drive's device id, model and index. Info prints the upper-cased
 * status of one drive. Verbose prints every property of every drive. Main picks the mode from the
 * parsed options: scan goes first, then info, then verbose, and help text is printed when none of
 * them is set.
 */
using CommandLine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace smart
{
    class Program
    {
        static void doScan()
        {
            var searcher = new ManagementObjectSearcher("Select * from Win32_DiskDrive");
            var drives = searcher.Get();

            IList<string> drivesArray = new List<string>();

            foreach (ManagementObject drive in drives)
            {
                // Each object is built by hand. Model and device id have their backslashes
                // doubled, and the index is written as a quoted string rather than a number.
                drivesArray.Add(
                              "\t\t{\r\n" +
                              "\t\t\t\"{#DEVICEID}\": \"" + drive.Properties["DeviceId"].Value.ToString().Replace(@"\", @"\\") + "\",\r\n" + // convert backslashes to double backslashes to use in zabbix string functions
                              "\t\t\t\"{#MODEL}\": \"" + drive.Properties["Model"].Value.ToString().Replace(@"\", @"\\") + "\",\r\n" +
                              "\t\t\t\"{#INDEX}\": \"" + drive.Properties["Index"].Value +
                              "\"\r\n\t\t}"
                    );
            }

            

            Console.WriteLine("{\r\n" + "\t\"data\": [\r\n");
            // Joining with a separator leaves no comma after the last object. With no drives, the
            // output is an empty data array.
            Console.WriteLine(string.Join(",\r\n", drivesArray.ToArray()));
            Console.WriteLine("\r\n\t]\r\n}");

        }

        static void doVerbose()
        {
            var searcher = new ManagementObjectSearcher("Select * from Win32_DiskDrive");
            var drives = searcher.Get();

            IList<string> drivesArray = new List<string>();

            foreach (ManagementObject drive in drives)
            {
                drivesArray.Add(
                              "\t\t{ \"DeviceId\": \"" + drive.Properties["DeviceId"].Value + "\",\r\n" +
                              "\t\t{ \"Model\": \"" + drive.Properties["Model"].Value + "\" }"
                    );

                // Each property prints as its name, a tab and its value, one per line.
                foreach (PropertyData prop in drive.Properties)
                {
                    Console.WriteLine("{0} \t{1}", prop.Name, prop.Value);
                }
            }
        }

        static void doInfo(string deviceId)
        {
            int iDeviceId = -1;

            ManagementObjectSearcher searcher;
            // A numeric argument such as "1" selects the drive by Index. Anything else, such as a
            // device path, is matched against DeviceId, with backslashes doubled and double quotes
            // escaped so it fits inside the quoted WQL literal.
            if (Int32.TryParse(deviceId, out iDeviceId))
            {
                searcher = new ManagementObjectSearcher("Select * from Win32_DiskDrive WHERE Index=\"" + iDeviceId.ToString() + "\"");
            }
            else
            {
                searcher = new ManagementObjectSearcher("Select * from Win32_DiskDrive WHERE DeviceId=\"" + deviceId.Replace(@"\", @"\\").Replace("\"", "\\\"") + "\"");
            }


            var drives = searcher.Get();

            // With no match, the message is printed and the loop below writes nothing.
            if (drives.Count == 0)
            {
                Console.WriteLine("DRIVE NOT FOUND");
            }

            foreach (ManagementBaseObject drive in drives)
            {
                // One status line is printed for each matching drive.
                Console.WriteLine(drive.Properties["Status"].Value.ToString().ToUpper());
            }




        }


        static void Main(string[] args)
        {
            var options = new Options();
            var result = Parser.Default.ParseArguments<Options>(args);
            // On a parse failure none of the modes runs, and the library's default parser reports
            // its own errors.
            if (result is Parsed<Options> parsed)
            {
                options = parsed.Value;
                // This is stored so GetUsage can build help from the same result.
                options.LastParserState = result;
                if (options.Scan)
                {
                    doScan();
                }
                else
                {
                    if (options.Info != null) doInfo(options.Info);
                    else
                    {
                        if (options.Verbose) doVerbose();
                        else Console.WriteLine(options.GetUsage());
                    }
                }
            }
        }
    }
}
