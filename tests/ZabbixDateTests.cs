/*
 * Runs zabbixdate with a date taken from an argument, the word now, standard input or a file named
 * after -f, and checks the Unix seconds it prints or the message it gives when it cannot read a
 * date.
 */
using System;
using System.IO;
using Xunit;

namespace tests
{
    public class ZabbixDateTests
    {
        [Fact]
        public void DateArgumentGivesUnixSeconds()
        {
            // Midnight UTC on 2020-01-01 is 18262 days after the epoch, and 18262 × 86400 =
            // 1577836800.
            Assert.Equal("1577836800", Run.Program("zabbixdate.dll", null, "2020-01-01T00:00:00Z").Out.Trim());
        }

        [Fact]
        public void NowGivesTheCurrentUnixTime()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // The window allows for the time the child process takes to start before it reads the
            // clock.
            Assert.InRange(long.Parse(Run.Program("zabbixdate.dll", null, "now").Out), now - 1, now + 60);
        }

        [Fact]
        public void PipedDateGivesUnixSeconds()
        {
            Assert.Equal("1577836800", Run.Program("zabbixdate.dll", "2020-01-01T00:00:00Z\n").Out.Trim());
        }

        [Fact]
        public void DateInFileGivesUnixSeconds()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "2020-01-01T00:00:00Z\n");
            Assert.Equal("1577836800", Run.Program("zabbixdate.dll", null, "-f", file).Out.Trim());
            File.Delete(file);
        }

        [Theory]
        [InlineData("file does not exist", "-f", "/no/such/file")]
        [InlineData("missing file name", "-f")]
        [InlineData("0", "no date")]
        public void WhatItCannotReadIsSaid(string said, params string[] args)
        {
            Assert.Equal(said, Run.Program("zabbixdate.dll", null, args).Out.Trim());
        }
    }
}
