/*
 * Runs ZabbixSmart with no arguments and checks its discovery JSON, pairing each disk's name with
 * its SMART enabled flag in the order they are listed.
 */
using System.Linq;
using System.Text.Json;
using Xunit;

namespace tests
{
    public class ZabbixSmartTests
    {
        [Fact]
        public void DiscoveryListsHardDisksWithTheirSmartState()
        {
            string json = Run.Program("ZabbixSmart.dll", null).Out;
            var disks = JsonDocument.Parse(json).RootElement.GetProperty("data").EnumerateArray()
                .Select(d => d.GetProperty("{#DISKNAME}").GetString() + "|" + d.GetProperty("{#SMART_ENABLED}").GetString());
            Assert.Equal(new[] { "/dev/hda|1", "/dev/hdb|0" }, disks);
        }
    }
}
