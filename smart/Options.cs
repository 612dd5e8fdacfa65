/*
 * Declares the command-line switches and builds help text from the stored parse result. Scan and
 * verbose share one option set and info has another, so the parser rejects scan or verbose given
 * together with info.
 */
using CommandLine;
using CommandLine.Text;

namespace smart
{
    class Options
    {
        [Option('s', "scan", Default = false, HelpText = "Scans for drives.", SetName = "scan")]
        public bool Scan { get; set; }

        [Option('v', "verbose", Default = false, HelpText = "Scans for drives.", SetName = "scan")]
        public bool Verbose { get; set; }

        [Option('i', "info", HelpText = "Shows info for drive.", SetName = "info")]
        public string Info { get; set; }

        public ParserResult<Options> LastParserState { get; set; }

        /// <summary>
        /// Call only after LastParserState is assigned, which Main does after a successful parse.
        /// </summary>
        public string GetUsage()
        {
            return HelpText.AutoBuild(
              LastParserState,
              current => HelpText.DefaultParsingErrorsHandler(LastParserState, current),
              e => e
              );
        }
    }
}
