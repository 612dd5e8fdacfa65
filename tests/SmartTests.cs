/*
 * Runs the built smart program through Run.Program against the sample data in stubs/data and
 * checks each mode of its command line: the --scan discovery JSON, the -v listing, the --info
 * status lookup, the usage shown with no option, and how rejected options are reported.
 */
using System.Linq;
using System.Text.Json;
using Xunit;

namespace tests
{
    public class SmartTests
    {
        [Fact]
        public void ScanGivesDiscoveryJsonOfEveryDrive()
        {
            string scan = Run.Program("smart.dll", null, "--scan").Out;
            // Each drive is flattened to DeviceID|model|index, so one sequence comparison checks
            // both the values and the order the drives come out in.
            var drives = JsonDocument.Parse(scan).RootElement.GetProperty("data").EnumerateArray()
                .Select(d => d.GetProperty("{#DEVICEID}").GetString() + "|" + d.GetProperty("{#MODEL}").GetString() + "|" + d.GetProperty("{#INDEX}").GetString());
            Assert.Equal(new[] { @"\\.\PHYSICALDRIVE0|Samsung SSD 860 EVO 500GB|0", @"\\.\PHYSICALDRIVE1|WDC WD10EZEX-08WN4A0|1", @"\\.\PHYSICALDRIVE2|SanDisk Cruzer Blade USB Device|2" }, drives);
        }

        [Fact]
        public void VerbosePrintsEveryPropertyOfEveryDrive()
        {
            string[] lines = Run.Program("smart.dll", null, "-v").Out.Trim().Split('\n');
            Assert.Equal(15, lines.Length);
            Assert.Contains("Status \tPred Fail", lines);
            Assert.Contains("DeviceID \t\\\\.\\PHYSICALDRIVE2", lines);
        }

        /// <summary>
        /// A drive can be named by its index or by its DeviceID, and a name that matches no drive
        /// prints DRIVE NOT FOUND instead of failing.
        /// </summary>
        [Theory]
        [InlineData("1", "PRED FAIL")]
        [InlineData(@"\\.\PHYSICALDRIVE1", "PRED FAIL")]
        [InlineData(@"\\.\PHYSICALDRIVE9", "DRIVE NOT FOUND")]
        public void InfoPrintsTheDrivesStatus(string drive, string status)
        {
            Assert.Equal(status, Run.Program("smart.dll", null, "--info", drive).Out.Trim());
        }

        [Fact]
        public void NoOptionPrintsTheUsage()
        {
            Assert.Contains("-i, --info", Run.Program("smart.dll", null).Out);
        }

        [Theory]
        [InlineData("Option 'bogus' is unknown.", "--bogus")]
        [InlineData("Option: 's, scan' is not compatible with: 'i, info'.", "-s", "-i", "1")]
        public void WrongOptionsPrintTheErrorWithTheHelp(string error, params string[] args)
        {
            // A rejected option leaves standard output empty and sends the error together with the
            // help text to standard error.
            var run = Run.Program("smart.dll", null, args);
            Assert.Equal("", run.Out);
            Assert.Contains(error, run.Error);
            Assert.Contains("-i, --info", run.Error);
        }
    }
}
