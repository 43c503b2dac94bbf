using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows;

namespace BingDownloaderInterface
{
    class DownloadBot
    {

        /// <summary>
        /// Runs the download script with the interpreter path saved by SavePath and blocks until
        /// the script exits. The message box appears once the process has ended, so the caller
        /// waits on this call.
        /// </summary>
        public static void Download(string query, int amount)
        {
            string pathToPython = GetPath();

            // GetPath returns "" when no path is saved. File.Exists("") is false, so a missing
            // setting takes this branch.
            if (!File.Exists(pathToPython))
            {
                // if the path is invalid say so
                System.Windows.Forms.MessageBox.Show("Invalid Python path");
            }
            else
            {
                // start a python process for the download script
                ProcessStartInfo start = new ProcessStartInfo();
                start.FileName = pathToPython;
                // GetFullPath(@"..\") resolves against the current working directory, not the exe
                // location, so the script is found only when the app is launched from its expected
                // folder.
                string pathToScript = Path.GetFullPath(@"..\") + @"\BingDownloader.py";
                // The amount is an int and needs no quoting. The query is quoted so spaces and
                // quotes reach the script as one argument.
                start.Arguments = string.Format("{0} {1} {2}", QuoteArgument(pathToScript), QuoteArgument(query), amount);
                start.UseShellExecute = false;
                start.CreateNoWindow = true;
                start.WorkingDirectory = Path.GetDirectoryName(pathToScript);
                start.RedirectStandardOutput = true;
                start.RedirectStandardError = true;
                string error = "";
                string results = "";
                int exitCode = 0;
                using (Process process = Process.Start(start))
                {
                    // Stdout is read asynchronously while stderr is read synchronously. If both
                    // were read in sequence, a child that fills the unread pipe would block, and
                    // both processes would wait forever.
                    Task<string> outputTask = process.StandardOutput.ReadToEndAsync();
                    error = process.StandardError.ReadToEnd();
                    results = outputTask.Result;

                    // just helps debugging in Visual Studio
                    Console.WriteLine("ERRORS:");
                    Console.Write(error);
                    Console.WriteLine(" ");
                    Console.WriteLine("RESULTS:");
                    Console.Write(results);
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                }

                // tell the user it is done, or that it failed and why
                System.Windows.Forms.MessageBox.Show(exitCode == 0 ? "Download Complete!" : "Download Failed!\n\n" + error, "Downloader");
            }
        }

        /// <summary>
        /// Returns the first line of PythonPath.txt, or "" when the file is missing or empty.
        /// SavePath writes exactly one line, so lines beyond the first are never used.
        /// </summary>
        private static string GetPath()
        {
            // makes the path to the pythonpath.txt file
            var path = Path.GetFullPath(@"..\") + @"Documents\PythonPath.txt";
            if (!File.Exists(path))
                return "";
            string[] lines = System.IO.File.ReadAllLines(path);

            return lines.Length > 0 ? lines[0] : "";
        }

        public static void InstallModule()
        {
            string pathToPython = GetPath();

            if (!File.Exists(pathToPython))
            {
                // If the path is invalid say so
                System.Windows.Forms.MessageBox.Show("Invalid Python path");
            }
            else
            {
                // Start the python process for the setup file
                ProcessStartInfo start = new ProcessStartInfo();
                start.FileName = pathToPython;
                string pathToScript = Path.GetFullPath(@"..\") + @"\bing_image_downloader-1.0.3\setup.py";
                start.Arguments = QuoteArgument(pathToScript) + " install";
                start.UseShellExecute = false;
                start.CreateNoWindow = true;
                start.WorkingDirectory = Path.GetDirectoryName(pathToScript);
                start.RedirectStandardOutput = true;
                start.RedirectStandardError = true;
                string error = "";
                string results = "";
                int exitCode = 0;
                // Same read order as in Download, to avoid a pipe deadlock during a long install.
                using (Process process = Process.Start(start))
                {
                    Task<string> outputTask = process.StandardOutput.ReadToEndAsync();
                    error = process.StandardError.ReadToEnd();
                    results = outputTask.Result;

                    // Helps in debugging by adding the proccess log to the visual studio output
                    Console.WriteLine("ERRORS:");
                    Console.Write(error);
                    Console.WriteLine(" ");
                    Console.WriteLine("RESULTS:");
                    Console.Write(results);
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                }

                // Tell the user it is done, or that it failed and why
                System.Windows.Forms.MessageBox.Show(exitCode == 0 ? "Install Complete!" : "Install Failed!\n\n" + error, "Downloader");
            }
        }

        // Wraps a value in quotes so it is passed to the process as a single argument
        private static string QuoteArgument(string value)
        {
            // Escapes a value so that a Windows command-line parser reads it back unchanged.
            // Backslashes are counted and only matter when a quote follows.
            StringBuilder builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? "")
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes before a literal quote are doubled, plus one more to escape the
                // quote. For example, a\"b becomes "a\\\"b".
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled because the closing quote follows. For example,
            // C:\dir\ becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            return builder.Append('"').ToString();
        }
    }
}
