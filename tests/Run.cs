using System;
using System.Diagnostics;
using System.IO;

namespace tests
{
    static class Run
    {
        /// <summary>
        /// Climbs from bin/&lt;configuration&gt;/&lt;framework&gt; of the tests project to the
        /// folder that holds stubs.
        /// </summary>
        static readonly string Stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs"));

        // Runs a built program as its users do (dotnet PROGRAM.dll ARGS), on the sample machine of
        // stubs/data with stubs/ at the front of PATH, and gives back its standard output and error.
        public static (string Out, string Error) Program(string dll, string input, params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
            foreach (string arg in args) start.ArgumentList.Add(arg);
            start.Environment["STUB_DATA"] = Path.Combine(Stubs, "data");
            start.Environment["PATH"] = Stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            using (var process = Process.Start(start))
            {
                if (input != null) process.StandardInput.Write(input);
                // Closing input ends it even when none is given, so a program reading to the end
                // does not wait forever.
                process.StandardInput.Close();
                // Standard error is read concurrently with standard output, so a full pipe on
                // either cannot block the child.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (output, error.Result);
            }
        }
    }
}
