using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UpgradeTests
{
    /// <summary>Starts the built programs as a user does (mono, MONO_IOMAP=all, the X display of the run) and answers their dialogs.</summary>
    static class ProgramRun
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>A new program folder holding the built exes, with or without the shipped ConfigInfo.xml.</summary>
        public static string NewAppFolder(bool withConfig)
        {
            string dir = Path.Combine(Path.GetTempPath(), "upgrade-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(Bin))
            {
                string name = Path.GetFileName(file);
                if (name.EndsWith(".exe") || name.StartsWith("System.") || (withConfig && name == "ConfigInfo.xml"))
                {
                    File.Copy(file, Path.Combine(dir, name));
                }
            }
            return dir;
        }

        public static Process Start(string dir, string exe, string args = "", string home = null, bool readOutput = false)
        {
            var psi = new ProcessStartInfo("mono", exe + " " + args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = readOutput };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (home != null)
            {
                psi.EnvironmentVariables["HOME"] = home;
            }
            return Process.Start(psi);
        }

        /// <summary>Runs the test driver in a program folder, so that it calls the programs' own methods there, and returns what it prints.</summary>
        public static string Drive(string dir, string args)
        {
            return Run("mono", "Driver.exe " + args, dir);
        }

        static string Run(string file, string args, string dir = null)
        {
            var psi = new ProcessStartInfo(file, args) { WorkingDirectory = dir ?? Bin, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = false, StandardOutputEncoding = System.Text.Encoding.UTF8 };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>The id of the first window with that title, waiting for it to come up.</summary>
        public static string WaitWindow(string title, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                foreach (string id in Run("xdotool", "search --onlyvisible --name .").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (Run("xdotool", "getwindowname " + id).Trim() == title)
                    {
                        return id;
                    }
                }
                Thread.Sleep(300);
            }
            throw new TimeoutException("no window “" + title + "”");
        }

        /// <summary>Answers the dialog with that title by keys (Return presses its first button); a dialog without a title is found by its button "OK".</summary>
        public static void Answer(string title, string keys = "Return")
        {
            string id = WaitWindow(title);
            Thread.Sleep(300);
            Run("xdotool", "windowfocus --sync " + id + " key " + keys);
            WaitGone(id);
        }

        /// <summary>Waits for an answered dialog's window to go, so that the next one is not taken for it.</summary>
        static void WaitGone(string id)
        {
            for (int i = 0; i < 50 && Run("xdotool", "search --onlyvisible --name .").Contains(id); i++)
            {
                Thread.Sleep(200);
            }
        }

        /// <summary>Clicks the button (or other window) with that title; a dialog's button is waited on until its dialog goes.</summary>
        public static void Click(string title, bool closesDialog = false)
        {
            string id = WaitWindow(title);
            Thread.Sleep(300);
            Run("xdotool", "mousemove --window " + id + " 10 8 click 1");
            if (closesDialog)
            {
                WaitGone(id);
            }
        }

        /// <summary>Presses keys, or types text, into the focused window.</summary>
        public static void Keys(string keys, string text = "")
        {
            Run("xdotool", "key " + keys);
            if (text != "")
            {
                Run("xdotool", "type " + text);
            }
        }

        public static void AssertEnds(Process p, int seconds = 60)
        {
            Assert.True(p.WaitForExit(seconds * 1000), "the program did not end");
        }
    }
}
