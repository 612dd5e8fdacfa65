using System;
using System.Text;
using System.IO;
using System.Globalization;

namespace zabbixdate
{
    class Program
    {
        /// <summary>
        /// Prints seconds since 1970-01-01 UTC as a double; fractions of a second show as decimals.
        /// </summary>
        static void getZabbixDatetime(String s)
        {
            //remove newline character at end of piped string
            s = s.Trim(Environment.NewLine.ToCharArray()).Trim();

            //parse date logic
            //en-US culture
            CultureInfo cultureEnUS = new CultureInfo("en-US");
            DateTime d;

            // The current culture is tried first and en-US only on failure, so a date like
            // 01/02/2020 can read differently across machines.
            if (DateTime.TryParse(s, out d))
            {
                DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // A time without a zone has kind Unspecified and is taken as local time here.
                Console.WriteLine((d.ToUniversalTime() - unixEpoch).TotalSeconds);
            }
            else //let's try parsing it to en-us
            {
                if (DateTime.TryParse(s, cultureEnUS, DateTimeStyles.None, out d))
                {
                    DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    Console.WriteLine((d.ToUniversalTime() - unixEpoch).TotalSeconds);
                }
                else
                {
                    // 0 means the text could not be read as a date.
                    Console.WriteLine("0");
                }
            }
        }//end getZabbixDatetime

        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                //piped string wants to parse date that cultureinfo.currentculture can deal with
                StringBuilder sb = new StringBuilder();
                string line;
                // Lines are joined with no separator, so a date split over lines runs together.
                while ((line = Console.ReadLine()) != null)
                {
                    sb.Append(line);
                }
                line = sb.ToString();  //temp variable line is a constructed string
                getZabbixDatetime(line);
            }
            else
            {
                //date string from argument to parse
                string s = args[0]; //string s temp variable is argument args[0]
                // Any first argument starting with -f, such as -foo, reads the date from the file
                // named by the second argument.
                if (s.StartsWith("-f"))
                {
                    if (args.Length > 1)
                    {
                        String fileName = args[1];
                        if (System.IO.File.Exists(fileName))
                        {
                            s = File.ReadAllText(fileName);
                            getZabbixDatetime(s);
                        }
                        else
                        {
                            Console.WriteLine("file does not exist");
                        }
                    }//end if args length
                    else
                    {
                        Console.WriteLine("missing file name");
                    }
                }//end starts with -f
                else
                {
                    // "now" is matched in any case, then formatted in the current culture and
                    // parsed again as local time.
                    if (s.ToLower().Equals("now"))
                    {
                        s = DateTime.Now.ToString();
                    }
                    getZabbixDatetime(s);
                }
            }
        }//end main
    }//end Program
}//end namespace
