/*
 * Runs Setup.exe install and uninstall with HOME set to a fresh folder, so the desktop shortcuts
 * land in HOME/Desktop, and checks the shortcut files by their TargetPath and IconLocation lines.
 * Install answers three "OK" dialogs and then requires the program to end. Start-menu shortcuts go
 * to the fixed folder StartMenuFolder, which every run shares.
 */
using System.IO;
using Xunit;

namespace UpgradeTests
{
    /// <summary>UnInstall driven as the setup program drives it (examples/Setup), with HOME at a scratch folder.</summary>
    public class SetupTests
    {
        /// <summary>
        /// Two desktop and three start-menu names: the five shortcuts I1 checks and I2 expects
        /// gone.
        /// </summary>
        static readonly string[] Desktop = { "千丝洁洗衣店管理系统.lnk", "软件离线升级.lnk" };
        static readonly string[] StartMenu = { "数据备份还原.lnk", "千丝洁洗衣店管理系统.lnk", "软件离线升级.lnk" };
        // Mono has no programs menu: Environment.GetFolderPath(Programs) is "", so the start-menu path leads here
        const string StartMenuFolder = "/洗衣店管理系统";

        static string Install(string home, string target)
        {
            var p = ProgramRun.Start(ProgramRun.Bin, "Setup.exe", "install " + target, home);
            // Fewer than three dialogs makes the next Answer time out and fail the test.
            for (int i = 0; i < 3; i++)
            {
                ProgramRun.Answer("OK");
            }
            ProgramRun.AssertEnds(p);
            return Path.Combine(home, "Desktop");
        }

        [Fact]
        public void I1_InstallMakesTheFiveShortcuts()
        {
            // Both folders serve only as fresh scratch paths; the exes copied into them are not
            // used.
            string home = ProgramRun.NewAppFolder(false), target = ProgramRun.NewAppFolder(false);
            string desktop = Install(home, target);

            string main = File.ReadAllText(Path.Combine(desktop, "千丝洁洗衣店管理系统.lnk"));
            // The expected text joins the Unix target path with backslash parts, as the shortcut
            // file holds it.
            Assert.Contains("TargetPath=" + target + "/洗衣店系统\\Associator.exe", main);
            Assert.Contains("IconLocation=" + target + "/洗衣店系统\\SystemPic\\1\\AppInfo.ico", main);
            Assert.Contains("TargetPath=" + target + "/洗衣店系统\\SoftUpGrade.exe", File.ReadAllText(Path.Combine(desktop, "软件离线升级.lnk")));
            Assert.Contains("TargetPath=" + target + "/洗衣店系统\\BackupData.exe", File.ReadAllText(Path.Combine(StartMenuFolder, "数据备份还原.lnk")));
            foreach (string name in StartMenu)
            {
                // Each start-menu shortcut must point into this run's target, not an earlier
                // run's.
                Assert.Contains(target, File.ReadAllText(Path.Combine(StartMenuFolder, name)));
            }
        }

        [Fact]
        public void I2_UninstallRemovesThem()
        {
            string home = ProgramRun.NewAppFolder(false), target = ProgramRun.NewAppFolder(false);
            string desktop = Install(home, target);

            // Uninstall shows no dialog here; it must end within AssertEnds' 60 s.
            ProgramRun.AssertEnds(ProgramRun.Start(ProgramRun.Bin, "Setup.exe", "uninstall " + target, home));
            foreach (string name in Desktop)
            {
                Assert.False(File.Exists(Path.Combine(desktop, name)), name);
            }
            foreach (string name in StartMenu)
            {
                Assert.False(File.Exists(Path.Combine(StartMenuFolder, name)), name);
            }
        }
    }
}
