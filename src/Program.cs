using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace DOSBOXBATLauncher
{
    class Program
    {
        public static string nl = Environment.NewLine;
        //Variables
        public static string tempPath = Path.GetTempPath(); //in case you want to put the error file in the user temp folder
        public static string videoPath = Environment.CurrentDirectory; //if it's already in folder, not real reason to specify folder
        public static string video = "AL.AVI";
        /// <summary>
        /// GetTempPath already ends in a separator, so this path carries a doubled backslash, which
        /// Windows accepts.
        /// </summary>
        public static string ErrLog = tempPath + @"\" + video + "_ERR.LOG"; // if including error file in user temp folder ("tempPath +") that's the only thing that should be in user temp folder.
        public static string videoBAT = "exposed.bat";
        /// <summary>
        /// Both paths are built from the working directory at startup, not the executable's folder,
        /// so the batch file is only found when the launcher is started from the folder holding it.
        /// </summary>
        public static string batPath = Environment.CurrentDirectory + @"\" + videoBAT;
        //END Variables

        static void Main(string[] args)
        {
            // Launch a process
            if (File.Exists(batPath))
            {
                //runs the bat and waits for it to exit
                Process p = new Process();
                try
                {
                    p.StartInfo.FileName = batPath;
                    // Starting a batch file directly with CreateNoWindow needs UseShellExecute
                    // off; the shell route ignores CreateNoWindow.
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.Start();
                    // Blocks until the batch file exits, so the launcher stays open while the
                    // video plays.
                    p.WaitForExit();
                }
                catch (System.ComponentModel.Win32Exception w32)
                {
                    // Only a Win32Exception from starting the batch file is logged; any other
                    // exception ends the program unhandled.
                    using (StreamWriter w = new StreamWriter(ErrLog, true)) //appending file because one error is fine but multiple errors we want
                    {
                        w.WriteLine("Error: " + DateTime.Now.ToString("MM/dd/yyyy, h:mm:ss tt") + " " + w32.Message);
                    }
                }
            } else
            {
                MessageBox.Show(videoBAT + " not found. Please reinstall.");
            }
        }
    }
}
