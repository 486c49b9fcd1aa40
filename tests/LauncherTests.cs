/*
 * Runs the built launcher under mono in a fresh temporary directory and checks three outcomes: it
 * waits for an executable batch file to finish, it shows a dialog when the file is absent, and it
 * logs an error when the file can't be started. Launch points both the working directory and
 * TMPDIR at that directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DOSBOXBATLauncher.Tests
{
    public class LauncherTests
    {
        static readonly string exe = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory,
            "../../../../src/bin/Debug/net48/DOSBOXBATLauncher.exe"));
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty directory.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory().FullName;

        // Starts the launcher as a user does, from dir, with its temp folder in dir too.
        Process Launch()
        {
            var info = new ProcessStartInfo("mono", exe) { WorkingDirectory = dir };
            info.Environment["MONO_IOMAP"] = "all";
            info.Environment["TMPDIR"] = dir;
            return Process.Start(info);
        }

        static void Run(Process p)
        {
            Assert.True(p.WaitForExit(60000));
            Assert.Equal(0, p.ExitCode);
        }

        // Writes exposed.bat into dir, without its run bit.
        string WriteBat(string text)
        {
            string bat = Path.Combine(dir, "exposed.bat");
            File.WriteAllText(bat, "#!/bin/sh\n" + text + "\n");
            return bat;
        }

        [Fact]
        public void WaitsForTheBatchFile()
        {
            File.SetUnixFileMode(WriteBat("sleep 1; touch played"),
                UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            Run(Launch());
            Assert.True(File.Exists(Path.Combine(dir, "played")));
        }

        [Fact]
        public void MissingBatchFileShowsMessageBox()
        {
            var p = Launch();
            // Waits up to 30 seconds for a window titled exactly OK and presses Return to close
            // it; the launcher must then exit with code 0.
            Run(Process.Start("timeout", "30 xdotool search --sync --name ^OK$ key Return"));
            Run(p);
        }

        [Fact]
        public void StartFailureAppendsToErrorLog()
        {
            // Without the run bit, starting the script fails, and two launches must leave two
            // error lines in the log.
            WriteBat("true");
            Run(Launch());
            Run(Launch());
            var lines = File.ReadAllLines(Path.Combine(dir, "AL.AVI_ERR.LOG"));
            Assert.Equal(2, lines.Length);
            Assert.All(lines, l => Assert.StartsWith("Error: ", l));
        }
    }
}
