using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Xunit;

namespace UpgradeTests
{
    /// <summary>An install upgraded once against its own stand-in, shared by the tests of one class.</summary>
    public abstract class UpgradeRun : System.IDisposable
    {
        public readonly StandIn StandIn = new StandIn();
        public string Dir;

        /// <summary>A statement run through the local database code of a program: "001" or "003".</summary>
        public string Sql(string program, string sql)
        {
            // The double quotes keep the statement as one argument; the rows come back one per
            // line with their values joined by "|", followed by an sError= line, and the
            // assertions below match that text.
            return ProgramRun.Drive(Dir, "sql " + program + " \"" + sql + "\"");
        }

        public void Dispose()
        {
            StandIn.Dispose();
        }
    }

    /// <summary>One upgrade of an old install (local version 1.0.0.0) to the sample's 1.0.2.0, with an unchanged and a changed file.</summary>
    public sealed class OldInstallUpgrade : UpgradeRun
    {
        public readonly string Output;

        public OldInstallUpgrade()
        {
            // The server gets two identical copies of one library, while the install has that
            // library as Same.dll and a different one as Changed.dll, so only Changed.dll differs
            // from the server's copy, which A4 checks.
            string library = Path.Combine(ProgramRun.Bin, "IWshRuntimeLibrary.dll");
            File.Copy(library, Path.Combine(StandIn.Content, "Laundry/Default/Same.dll"));
            File.Copy(library, Path.Combine(StandIn.Content, "Laundry/Default/Changed.dll"));
            Dir = StandIn.NewAppFolder();
            File.Copy(library, Path.Combine(Dir, "Same.dll"));
            File.Copy(Path.Combine(ProgramRun.Bin, "System.Buffers.dll"), Path.Combine(Dir, "Changed.dll"));
            // The words are user, password and project; ReadToEnd waits until the program closes
            // its output, so Output holds one complete run for every test of the class.
            Output = AutoUpgradeTests.Start(Dir, "admin 123 Laundry", true).StandardOutput.ReadToEnd();
        }
    }

    public class AutoUpgradeRunTests : IClassFixture<OldInstallUpgrade>
    {
        readonly OldInstallUpgrade run;

        public AutoUpgradeRunTests(OldInstallUpgrade run)
        {
            this.run = run;
        }

        [Fact]
        public void A2_ShowsBothVersions()
        {
            Assert.Contains("lblLocal=本地版本：1.0.0.0", run.Output);
            Assert.Contains("lblServer=最新版本：1.0.2.0", run.Output);
            Assert.Contains("l_Ver=√ 版本比对", run.Output);
        }

        [Fact]
        public void A4_DownloadsTheChangedFilesIntoTheVersionFolder()
        {
            // Downloads go to a folder named after the server's version, beside the install, and
            // Same.dll, which is alike on both sides, must be left out.
            string version = Path.Combine(run.Dir, "1.0.2.0");
            Assert.Contains("下载文件：ReadMe.txt（成功）", run.Output);
            Assert.Equal("Read me: the new version of the program.\n", File.ReadAllText(Path.Combine(version, "ReadMe.txt")));
            Assert.True(File.Exists(Path.Combine(version, "Help", "Help.txt")));
            Assert.True(File.Exists(Path.Combine(version, "Changed.dll")));
            Assert.False(File.Exists(Path.Combine(version, "Same.dll")));
            Assert.Contains("l_DownFile=√ 文件下载", run.Output);
        }

        [Fact]
        public void A5_UpgradesTheDatabaseThroughEachVersion()
        {
            Assert.StartsWith("1.0.2.0\n", run.Sql("001", "select fVer from sys_ConfigInfo"));
            Assert.StartsWith("ID INTEGER\nfClothesName nvarchar(50)\nfPrice decimal(18,2)\nfColor nvarchar(20)\nsError=",
                run.Sql("001", "select name || ' ' || type from pragma_table_info('t_Clothes')"));
            Assert.StartsWith("衬衫|10|白\n", run.Sql("001", "select fClothesName, fPrice, fColor from t_Clothes"));
            Assert.StartsWith("6F9619FF-8B86-D011-B42D-00C04FC964FF|收衣单|Y|店长签字\n",
                run.Sql("001", "select t.Guid, t.fName, t.fNeedSignature, s.fName from sys_Template t join sys_SignatureType s on s.GUID = t.fSignatureGUID"));
            Assert.StartsWith("全部|<工作列表>", run.Sql("001", "select fName, fModuleXml from sys_ModuleRole"));
            var config = new XmlDocument();
            config.Load(Path.Combine(run.Dir, "ConfigInfo.xml"));
            Assert.Equal("1.0.2.0", config.DocumentElement.GetAttribute("软件版本"));
            Assert.Contains("l_DataBase=√ 升级数据库", run.Output);
        }

        [Fact]
        public void A6_IsReadyToCopy()
        {
            // OK.FLAG marks the download as complete; CopyTests.ReadyInstall writes one by hand to
            // fake this state.
            Assert.True(File.Exists(Path.Combine(run.Dir, "1.0.2.0", "OK.FLAG")));
            Assert.Contains("可以开始更新程序了", run.Output);
            Assert.Contains("l_Complate=√ 完成", run.Output);
            Assert.Contains("button1=开始更新\n", run.Output);
            // An interval of 600000 ms is ten minutes, and on means the timer is running once the
            // window is shown.
            Assert.Contains("timer1=600000 on", run.Output);
        }
    }

    /// <summary>The copy window that a new start opens once the new version is ready.</summary>
    public class CopyTests
    {
        /// <summary>An install whose version 1.0.2.0 is downloaded and ready, with a main program that leaves a mark when started.</summary>
        static string ReadyInstall(StandIn standIn)
        {
            string dir = standIn.NewAppFolder(c => c.SetAttribute("软件版本", "1.0.2.0"));
            ProgramRun.Drive(dir, "sql 001 \"update sys_ConfigInfo set fVer='1.0.2.0'\"");
            string version = Path.Combine(dir, "1.0.2.0");
            Directory.CreateDirectory(Path.Combine(version, "Help"));
            File.WriteAllText(Path.Combine(version, "ReadMe.txt"), "new");
            File.WriteAllText(Path.Combine(version, "Help", "Help.txt"), "help");
            File.WriteAllText(Path.Combine(version, "OK.FLAG"), "");
            File.WriteAllText(Path.Combine(dir, "ReadMe.txt"), "old");
            File.WriteAllText(Path.Combine(dir, "LoadFile.Xml"), "<升级 />");
            // after.sh, which 升级后执行 names, and Associator.exe only touch a flag file, so a test
            // can see afterwards that each one was started.
            File.WriteAllText(Path.Combine(dir, "UpgradeConfig.xml"), "<升级配置><项 版本=\"1.0.2.0\" 升级后执行=\"\\after.sh\" /></升级配置>");
            Script(Path.Combine(dir, "after.sh"), "touch " + dir + "/after.flag");
            Script(Path.Combine(dir, "Associator.exe"), "touch " + dir + "/main.flag");
            return dir;
        }

        static void Script(string path, string command)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + command + "\n");
            Process.Start("chmod", "+x " + path).WaitForExit();
        }

        static void AssertCopied(string dir)
        {
            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "ReadMe.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "Help", "Help.txt")));
            Assert.False(Directory.Exists(Path.Combine(dir, "1.0.2.0")));
            Assert.False(File.Exists(Path.Combine(dir, "LoadFile.Xml")));
            Assert.False(File.Exists(Path.Combine(dir, "UpgradeConfig.xml")));
        }

        [Fact]
        public void A7_CopiesTheNewVersionRunsWhatFollowsAndRestartsTheMainProgram()
        {
            using (var standIn = new StandIn())
            {
                string dir = ReadyInstall(standIn);
                ProgramRun.AssertEnds(AutoUpgradeTests.Start(dir, "admin 123 Laundry"));
                AssertCopied(dir);
                // after.sh and the main program run as separate processes and may not have written
                // their flags when the upgrader ends, hence the one-second wait.
                Thread.Sleep(1000);
                Assert.True(File.Exists(Path.Combine(dir, "after.flag")), "升级后执行 did not run");
                Assert.True(File.Exists(Path.Combine(dir, "main.flag")), "the main program was not started");
            }
        }

        [Fact]
        public void A7_WaitsWhileTheMainProgramRunsUntil结束程序EndsIt()
        {
            using (var standIn = new StandIn())
            {
                string dir = ReadyInstall(standIn);
                File.Delete(Path.Combine(dir, "Associator.exe"));
                // A copy of /bin/sleep run for 600 seconds keeps the main program alive until
                // something ends it.
                File.Copy("/bin/sleep", Path.Combine(dir, "Associator.exe"));
                Process.Start("chmod", "+x " + Path.Combine(dir, "Associator.exe")).WaitForExit();
                Process main = Process.Start(Path.Combine(dir, "Associator.exe"), "600");
                Process p = AutoUpgradeTests.Start(dir, "admin 123 Laundry");
                // Three seconds on, both processes must still be running, which shows the copy
                // waits; after 结束程序 the main program must be gone and the copy done.
                Thread.Sleep(3000);
                Assert.False(p.HasExited || main.HasExited, "the copy did not wait for the main program");
                ProgramRun.Click("结束程序");
                ProgramRun.AssertEnds(p);
                Assert.True(main.HasExited);
                AssertCopied(dir);
            }
        }

        /// <summary>A program file that is in use (here a running native program, which can't be written) is not overwritten.</summary>
        [Fact]
        public void A7_AFileThatCannotBeCopiedKeepsTheVersionFolder()
        {
            using (var standIn = new StandIn())
            {
                string dir = ReadyInstall(standIn);
                File.WriteAllText(Path.Combine(dir, "1.0.2.0", "Helper"), "new");
                File.Copy("/bin/sleep", Path.Combine(dir, "Helper"));
                Process.Start("chmod", "+x " + Path.Combine(dir, "Helper")).WaitForExit();
                Process helper = Process.Start(Path.Combine(dir, "Helper"), "600");
                try
                {
                    Process p = AutoUpgradeTests.Start(dir, "admin 123 Laundry");
                    ProgramRun.Answer("提示");
                    ProgramRun.AssertEnds(p);
                    Assert.True(File.Exists(Path.Combine(dir, "1.0.2.0", "Helper")));
                }
                finally
                {
                    // Ends the 600-second sleep even when an assertion fails.
                    helper.Kill();
                }
            }
        }

        [Fact]
        public void A7_WithoutAMainProgramSettingItSaysSo()
        {
            using (var standIn = new StandIn())
            {
                string dir = ReadyInstall(standIn);
                // Without 执行程序 the program shows a box titled 错误 and ends without copying, so the
                // version folder stays.
                StandIn.EditConfig(dir, c => c.RemoveAttribute("执行程序"));
                Process p = AutoUpgradeTests.Start(dir, "admin 123 Laundry");
                ProgramRun.Answer("错误");
                ProgramRun.AssertEnds(p);
                Assert.True(Directory.Exists(Path.Combine(dir, "1.0.2.0")));
            }
        }

        [Fact]
        public void A8_TrayHidesShowsAndQuitsWhenAsked()
        {
            using (var standIn = new StandIn())
            {
                // The fifth word, tray, makes the driver run Tray after printing the window: it
                // closes the window, shows it again from the menu, then chooses 退出 twice.
                Process p = AutoUpgradeTests.Start(standIn.NewAppFolder(), "admin wrong Laundry tray", true);
                ProgramRun.Click("No", true);
                ProgramRun.Click("Yes", true);
                ProgramRun.AssertEnds(p);
                string output = p.StandardOutput.ReadToEnd();
                // After No the window stays visible; after Yes the program ends inside the second
                // 退出, so no line may follow the first 退出 line.
                Assert.Contains("closed, visible=False\n显示升级进度, visible=True\n退出, visible=True\n", output);
                Assert.DoesNotContain("退出, visible=True\n退出", output);
            }
        }
    }
}
