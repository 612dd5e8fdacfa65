using CommandLine;
using CommandLine.Text;

namespace smart
{
    class Options
    {
        [Option('s', "scan", DefaultValue = false, HelpText = "Scans for drives.", MutuallyExclusiveSet = "scan")]
        public bool Scan { get; set; }

        [Option('v', "verbose", DefaultValue = false, HelpText = "Scans for drives.", MutuallyExclusiveSet = "scan")]
        public bool Verbose { get; set; }

        [Option('i', "info", HelpText = "Shows info for drive.", MutuallyExclusiveSet = "info")]
        public string Info { get; set; }

        [ParserState]
        public IParserState LastParserState { get; set; }

        [HelpOption]
        public string GetUsage()
        {
            return HelpText.AutoBuild(
              this,
              current => HelpText.DefaultParsingErrorsHandler(this, current)
              );
        }
    }
}
