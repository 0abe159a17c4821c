/*
 * Drives Upgrade.exe's window through xdotool as a user would. OldInstall prepares a folder whose
 * ReadMe.txt says "old" and whose Associator.exe is a shell script touching main.flag, so tests
 * can see whether files were replaced and whether the main program was started. SignIn clicks the
 * field showing "admin", tabs to the password, optionally replaces the server address and presses
 * 开始更新; "部分" starts a selective run and "全部" a full one. SelectiveManualUpgrade performs one
 * selective upgrade in its constructor, and xunit's IClassFixture builds it once and shares it
 * among all SelectiveManualUpgradeTests, each checking one result on that same folder.
 */
using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace UpgradeTests
{
    /// <summary>Upgrade.exe run as a user runs it: the password typed, 开始更新 pressed, against the stand-ins.</summary>
    public class ManualUpgradeTests
    {
        /// <summary>An old install with an old ReadMe.txt and a main program that leaves a mark when started.</summary>
        internal static string OldInstall(StandIn standIn, System.Action<XmlElement> change = null)
        {
            string dir = standIn.NewAppFolder(change);
            File.WriteAllText(Path.Combine(dir, "ReadMe.txt"), "old");
            // The script takes the main program's name, so starting it leaves main.flag in the
            // folder; the shebang lets it run as an executable.
            File.WriteAllText(Path.Combine(dir, "Associator.exe"), "#!/bin/sh\ntouch " + dir + "/main.flag\n");
            // WaitForExit makes the execute bit set before the upgrade can try to start the
            // script.
            Process.Start("chmod", "+x " + Path.Combine(dir, "Associator.exe")).WaitForExit();
            return dir;
        }

        /// <summary>Types the password (and the server, when given) into the window and presses 开始更新.</summary>
        internal static Process SignIn(string dir, string argument, string password, string server = null)
        {
            Process p = ProgramRun.Start(dir, "Upgrade.exe", argument);
            ProgramRun.Click("admin");
            ProgramRun.Keys("Tab", password);
            if (server != null)
            {
                ProgramRun.Click("http://127.0.0.1:" + server.Substring(server.IndexOf(':') + 1));
                ProgramRun.Keys("End");
                // End then 40 BackSpaces clear the field before the new address is typed; an old
                // value longer than 40 characters would leave a remainder.
                ProgramRun.Keys("--repeat 40 BackSpace", server);
            }
            ProgramRun.Click("开始更新 &U");
            return p;
        }

        [Fact]
        public void U3_AnEmptyUserNameIsAskedFor()
        {
            using (var standIn = new StandIn())
            {
                // An empty 登录名 must bring the 信息 dialog before any download starts, hence no
                // LoadFile.Xml afterwards.
                string dir = standIn.NewAppFolder(c => ((XmlElement)c.SelectSingleNode("本地数据")).SetAttribute("登录名", ""));
                Process p = ProgramRun.Start(dir, "Upgrade.exe");
                ProgramRun.Click("开始更新 &U");
                ProgramRun.Answer("信息");
                // The window stays open after the dialog, so the test ends the process itself.
                p.Kill();
                Assert.False(File.Exists(Path.Combine(dir, "LoadFile.Xml")));
            }
        }

        [Fact]
        public void U3_AWrongPasswordIsRefused()
        {
            using (var standIn = new StandIn())
            {
                string dir = OldInstall(standIn);
                Process p = SignIn(dir, "部分", "wrong");
                ProgramRun.Answer("OK");
                p.Kill();
                Assert.False(File.Exists(Path.Combine(dir, "LoadFile.Xml")));
                // ReadMe.txt still reading "old" shows no file was replaced.
                Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "ReadMe.txt")));
            }
        }

        [Fact]
        public void U3_AnUnreachableServerIsToldAndTheWindowStays()
        {
            string dir = ProgramRun.NewAppFolder(true);
            // No StandIn is started; the address points at port 1 on the loopback.
            StandIn.EditConfig(dir, c => ((XmlElement)c.SelectSingleNode("应用层")).SetAttribute("名称", "http://127.0.0.1:1"));
            Process p = SignIn(dir, "部分", "123");
            ProgramRun.Answer("信息");
            // The window must still be running after the dialog is answered.
            Assert.False(p.HasExited);
            p.Kill();
        }

        [Fact]
        public void U4_TheSameVersionAsksWhetherToGoOn()
        {
            using (var standIn = new StandIn())
            {
                string dir = OldInstall(standIn, c => c.SetAttribute("软件版本", "1.0.2.0"));
                Process p = SignIn(dir, "全部", "123");
                ProgramRun.Click("No", true);
                ProgramRun.AssertEnds(p);
                Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "ReadMe.txt")));
                Assert.False(Directory.Exists(Path.Combine(dir, "Help")));
            }
        }

        /// <summary>An unversioned file, and a file of the same version as the server's.</summary>
        [Fact]
        public void U5_AllTakesTheFilesThatSelectiveSkips()
        {
            using (var standIn = new StandIn())
            {
                string dir = OldInstall(standIn);
                string library = Path.Combine(ProgramRun.Bin, "IWshRuntimeLibrary.dll");
                // Same.dll exists on both sides with the library's version, but the local copy has
                // "old" appended, so only its length differs.
                File.Copy(library, Path.Combine(standIn.Content, "Laundry/Default/Same.dll"));
                File.Copy(library, Path.Combine(dir, "Same.dll"));
                File.AppendAllText(Path.Combine(dir, "Same.dll"), "old");
                ProgramRun.AssertEnds(SignIn(dir, "全部", "123"));
                Assert.Equal("Read me: the new version of the program.\n", File.ReadAllText(Path.Combine(dir, "ReadMe.txt")));
                // Equal lengths show the full run replaced Same.dll despite the matching version,
                // and ReadMe.txt was replaced too.
                Assert.Equal(new FileInfo(library).Length, new FileInfo(Path.Combine(dir, "Same.dll")).Length);
            }
        }

        /// <summary>
        /// A file that the server does not serve (the stand-in serves no dot-file), and a failing statement followed by one that works: each stops the
        /// upgrade with its message, and the main program is not started.
        /// </summary>
        [Theory]
        [InlineData("Laundry/Default/.Refused.txt", "refused", "Error")]
        [InlineData("Upgrade/1.0.1.0/Sql/CreateClothes.sql", "CREATE TABLE t_Clothes (fName nvarchar(50)\nGO\nCREATE TABLE t_Clothes (ID int, fName nvarchar(50), fPrice nvarchar(20), fOld nvarchar(20))\n", null)]
        public void U6_ErrorsStopTheUpgrade(string file, string content, string firstDialog)
        {
            using (var standIn = new StandIn())
            {
                // The extra file is written into the server's content before the program folder is
                // made, so the upgrade lists it.
                File.WriteAllText(Path.Combine(standIn.Content, file), content);
                string dir = OldInstall(standIn);
                Process p = SignIn(dir, "全部", "123");
                // The refused download shows an "Error" dialog before 提示; the failing statement
                // shows only 提示.
                if (firstDialog != null)
                {
                    ProgramRun.Answer(firstDialog);
                }
                ProgramRun.Answer("提示");
                p.Kill();
                // main.flag appears only if the upgrade started Associator.exe.
                Assert.False(File.Exists(Path.Combine(dir, "main.flag")), "the main program was started");
            }
        }
    }

    /// <summary>One selective manual upgrade of an old install (local version 1.0.0.0) to the sample's 1.0.2.0.</summary>
    public sealed class SelectiveManualUpgrade : UpgradeRun
    {
        /// <summary>
        /// Runs once for the whole test class; every SelectiveManualUpgradeTests test reads the
        /// folder this leaves.
        /// </summary>
        public SelectiveManualUpgrade()
        {
            // 选择性更新 needs a 软件版本 in 应用层
            Dir = ManualUpgradeTests.OldInstall(StandIn, c => ((XmlElement)c.SelectSingleNode("应用层")).SetAttribute("软件版本", "1.0.0.0"));
            ProgramRun.AssertEnds(ManualUpgradeTests.SignIn(Dir, "部分", "123", "127.0.0.1:" + StandIn.WebPort));
        }
    }

    public class SelectiveManualUpgradeTests : IClassFixture<SelectiveManualUpgrade>
    {
        readonly SelectiveManualUpgrade run;

        public SelectiveManualUpgradeTests(SelectiveManualUpgrade run)
        {
            this.run = run;
        }

        [Fact]
        public void U3_TheServerIsSavedWithHttp()
        {
            var config = new XmlDocument();
            config.Load(Path.Combine(run.Dir, "ConfigInfo.xml"));
            Assert.Equal("http://127.0.0.1:" + run.StandIn.WebPort, ((XmlElement)config.DocumentElement.SelectSingleNode("应用层")).GetAttribute("名称"));
        }

        [Fact]
        public void U5_SelectiveSkipsAnUnchangedFileAndTakesNewOnes()
        {
            // Selective mode leaves the unchanged ReadMe.txt as "old" but brings Help/Help.txt
            // from the new version.
            Assert.Equal("old", File.ReadAllText(Path.Combine(run.Dir, "ReadMe.txt")));
            Assert.Equal("Help of the new version.\n", File.ReadAllText(Path.Combine(run.Dir, "Help", "Help.txt")));
        }

        [Fact]
        public void U6_UpgradesTheDatabaseThroughEachVersion()
        {
            Assert.StartsWith("1.0.2.0\n", run.Sql("003", "select fVer from sys_ConfigInfo"));
            // Each row is a column name and its type; the driver's output ends with the sError=
            // line, which is why StartsWith ends there.
            Assert.StartsWith("ID INTEGER\nfClothesName nvarchar(50)\nfPrice nvarchar(20)\nfColor nvarchar(20)\nsError=",
                run.Sql("003", "select name || ' ' || type from pragma_table_info('t_Clothes')"));
            Assert.StartsWith("收衣单\n", run.Sql("003", "select fName from sys_Template"));
            Assert.StartsWith("全部\n", run.Sql("003", "select fName from sys_ModuleRole"));
            var config = new XmlDocument();
            config.Load(Path.Combine(run.Dir, "ConfigInfo.xml"));
            Assert.Equal("1.0.2.0", config.DocumentElement.GetAttribute("软件版本"));
        }

        [Fact]
        public void U7_CleansUpAndStartsTheMainProgram()
        {
            Assert.False(File.Exists(Path.Combine(run.Dir, "LoadFile.Xml")));
            Assert.False(File.Exists(Path.Combine(run.Dir, "UpgradeConfig.xml")));
            // The script is started by the upgrade as it ends, so the test gives it a second to
            // create main.flag.
            System.Threading.Thread.Sleep(1000);
            Assert.True(File.Exists(Path.Combine(run.Dir, "main.flag")), "the main program was not started");
        }
    }
}
