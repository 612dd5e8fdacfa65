/*
 * Lists disk drives through WMI and runs smartctl -i on each one whose media type contains "hard
 * disk". For each such drive it prints a JSON entry with the drive name and a flag for whether
 * SMART appears enabled. Main builds one JSON fragment per drive, then joins and prints them all
 * at the end.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Management;

namespace zabbixsmart
{
    class Program
    {
        static string runSmart(string drive)
        {
            Process process = new Process{
                StartInfo = {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    FileName = "smartctl.exe",
                    Arguments =  string.Format("-i {0}",drive),
                }
            };
            
            process.Start();
            // The output is read to the end before WaitForExit, so a full output pipe cannot stall
            // the child process.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            return output;

        }
        static void Main(string[] args)
        {
            IList<string> jsondata = new List<string>();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_DiskDrive");
            
            foreach (ManagementObject wmi_HD in searcher.Get())
            {
                // A null MediaType falls back to "", which makes the check false rather than
                // throwing.
                if ( ((System.String)(wmi_HD.Properties["MediaType"].Value ?? "")).ToLower().Contains("hard disk") ){
                    // The index is added to 'a', so index 0 gives /dev/hda and index 2 gives
                    // /dev/hdc.
                    string drive = "/dev/hd" + (Char)('a' + (System.UInt32)wmi_HD.Properties["Index"].Value);
                    string output = runSmart(drive);
                    // A match needs "smart" and then "enabled" on the same line, in any case,
                    // because "." does not cross newlines.
                    Regex rgx = new Regex(@"smart.*enabled",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    MatchCollection matches = rgx.Matches(output);
                    bool enabled = false;
                    if (matches.Count > 0) {
                        enabled = true;
                    }
                    
                    string temp =  "\t\t{\r\n"+
                                "\t\t\t\"{#DISKNAME}\":\"" + drive +"\",\r\n"+
                                "\t\t\t\"{#SMART_ENABLED}\":\"" + ( enabled ? "1" : "0") + "\" \r\n"+
                                "\t\t}";
                    jsondata.Add(temp);
                }
            }
            // With no matching drives, the "data" array comes out empty.
            Console.WriteLine("{\r\n"+
                                "\t\"data\": [\r\n" + string.Join(", \r\n",jsondata.ToArray()) + "\r\n"+
                                "\t]\r\n" +
                                "}");
        }
    }
}
