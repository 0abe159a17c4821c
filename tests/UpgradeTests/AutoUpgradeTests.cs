/*
 * Runs AutoUpgrade.exe against a StandIn web and database server and checks how each job ends: run
 * alone, refused user, unknown project, nothing newer, file-only mode, and failing downloads or
 * statements. Start launches it directly, or through Driver.exe's mainform when a test must read
 * the label texts it prints, and answers the first dialog titled "OK" before handing back the
 * process. ErrorLog reads the log the program leaves in its folder. Each test owns its StandIn in
 * a using block, so the server is killed when the test ends.
 */
using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace UpgradeTests
{
    /// <summary>The jobs of AutoUpgrade.exe, started as the main program starts it, against the stand-ins.</summary>
    public class AutoUpgradeTests
    {
        /// <summary>Starts AutoUpgrade.exe (or the driver's "mainform") and answers its first message, "kk".</summary>
        internal static Process Start(string dir, string args, bool driver = false)
        {
            // Only the driver run redirects standard output; reading StandardOutput of a direct
            // run would throw.
            Process p = driver ? ProgramRun.Start(dir, "Driver.exe", "mainform " + args, readOutput: true) : ProgramRun.Start(dir, "AutoUpgrade.exe", args);
            // Answer waits up to 60 s for the window and then for it to go, so a run that never
            // shows this dialog fails with a TimeoutException.
            ProgramRun.Answer("OK");
            return p;
        }

        internal static string ErrorLog(string dir)
        {
            // File.ReadAllText throws when no ErrorLog.Txt was written, so a run that logged
            // nothing fails the test.
            return File.ReadAllText(Path.Combine(dir, "ErrorLog.Txt"));
        }

        [Fact]
        public void A1_AloneItRefusesToRun()
        {
            // No StandIn and no arguments: the folder holds only the built exes and the shipped
            // ConfigInfo.xml.
            Process p = Start(ProgramRun.NewAppFolder(true), "");
            ProgramRun.Answer("提示");
            ProgramRun.AssertEnds(p);
        }

        [Fact]
        public void A2_ARefusedUserIsToldInTheLog()
        {
            using (var standIn = new StandIn())
            {
                Process p = Start(standIn.NewAppFolder(), "admin wrong Laundry", true);
                // ReadToEnd returns only when the driver closes its output, so it also waits for
                // the run to finish.
                string output = p.StandardOutput.ReadToEnd();
                Assert.Contains("用户检查没有通过：密码错误!", output);
                Assert.Contains("l_Ver=    版本比对", output);
            }
        }

        [Fact]
        public void A2_AServiceErrorIsLoggedAndEndsIt()
        {
            using (var standIn = new StandIn())
            {
                string dir = standIn.NewAppFolder();
                ProgramRun.AssertEnds(Start(dir, "admin 123 Nope"));
                // The StandIn configures only the project Laundry, so "Nope" gets this service
                // error.
                Assert.Contains("系统升级发生错误!项目“Nope”不存在!", ErrorLog(dir));
            }
        }

        [Fact]
        public void A3_NothingNewEndsQuietly()
        {
            using (var standIn = new StandIn("1.0.0.0"))
            {
                string dir = standIn.NewAppFolder();
                ProgramRun.AssertEnds(Start(dir, "admin 123 Laundry"));
                Assert.False(Directory.Exists(Path.Combine(dir, "1.0.0.0")));
                Assert.False(File.Exists(Path.Combine(dir, "LoadFile.Xml")));
            }
        }

        /// <summary>A local version listed in the upgrade file, and one that is not.</summary>
        [Theory]
        [InlineData("1.0.0.0")]
        [InlineData("0.9.0.0")]
        public void A5_FileOnlyModeStepsTheVersionAndLeavesTheDatabase(string localVersion)
        {
            using (var standIn = new StandIn())
            {
                // 版本位置 "F" is the mode the test name calls file-only, and 软件版本 sets the local
                // version the window must show.
                string dir = standIn.NewAppFolder(c => { c.SetAttribute("版本位置", "F"); c.SetAttribute("软件版本", localVersion); });
                string output = Start(dir, "admin 123 Laundry", true).StandardOutput.ReadToEnd();
                Assert.Contains("lblLocal=本地版本：" + localVersion, output);
                Assert.Contains("l_Complate=√ 完成", output);
                var config = new XmlDocument();
                config.Load(Path.Combine(dir, "ConfigInfo.xml"));
                Assert.Equal("1.0.2.0", config.DocumentElement.GetAttribute("软件版本"));
                Assert.StartsWith("1.0.0.0\n", ProgramRun.Drive(dir, "sql 001 \"select fVer from sys_ConfigInfo\""));
                Assert.Contains("no such table: t_Clothes", ProgramRun.Drive(dir, "sql 001 \"select * from t_Clothes\""));
            }
        }

        /// <summary>
        /// A missing LoadFile.Xml (the server's answer to its download), a missing project node and a failing statement
        /// followed by one that works each end the upgrade with their error.
        /// </summary>
        [Theory]
        [InlineData("ConfigFile/LoadFile.Xml", null, "(404) Not Found")]
        [InlineData("ConfigFile/LoadFile.Xml", "<升级><Other /></升级>", "缺少项目“Laundry”的配置信息!")]
        [InlineData("Upgrade/1.0.1.0/Sql/CreateClothes.sql", "CREATE TABLE t_Clothes (fName nvarchar(50)\nGO\nCREATE TABLE t_Clothes (ID int, fName nvarchar(50), fPrice nvarchar(20), fOld nvarchar(20))\n", "更新数据库错误!")]
        public void ErrorsEndTheUpgrade(string file, string content, string error)
        {
            using (var standIn = new StandIn())
            {
                string path = Path.Combine(standIn.Content, file);
                // The sample file is removed first; with null content it stays missing, so the
                // server answers its download with 404.
                File.Delete(path);
                if (content != null)
                {
                    // In the SQL case the first statement lacks its closing parenthesis and GO
                    // splits it from a valid second one, so the run must stop on the first.
                    File.WriteAllText(path, content);
                }
                string dir = standIn.NewAppFolder();
                ProgramRun.AssertEnds(Start(dir, "admin 123 Laundry"));
                Assert.Contains("系统升级发生错误!", ErrorLog(dir));
                Assert.Contains(error, ErrorLog(dir));
                Assert.False(File.Exists(Path.Combine(dir, "1.0.2.0", "OK.FLAG")));
            }
        }
    }
}
