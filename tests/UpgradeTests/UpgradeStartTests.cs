using System.Diagnostics;
using System.IO;
using Xunit;

namespace UpgradeTests
{
    /// <summary>The checks that Upgrade.exe makes before its window opens, and the window that it opens.</summary>
    public class UpgradeStartTests
    {
        [Fact]
        public void U1_WithoutConfigInfo_SaysSoAndEnds()
        {
            string dir = ProgramRun.NewAppFolder(false);
            var p = ProgramRun.Start(dir, "Upgrade.exe");
            ProgramRun.Answer("错误");
            ProgramRun.AssertEnds(p);
        }

        /// <summary>No 执行程序 setting, the main program running, or another upgrade running: each is refused.</summary>
        [Theory]
        [InlineData("no setting")]
        [InlineData("Associator.exe")]
        [InlineData("Upgrade.exe")]
        public void U1_RefusedStarts(string running)
        {
            string dir = ProgramRun.NewAppFolder(true);
            Process other = null;
            if (running == "no setting")
            {
                StandIn.EditConfig(dir, c => c.RemoveAttribute("执行程序"));
            }
            else
            {
                // a native program of that name stands for the running one
                string other_dir = ProgramRun.NewAppFolder(false);
                File.Copy("/bin/sleep", Path.Combine(other_dir, running), true);
                Process.Start("chmod", "+x " + Path.Combine(other_dir, running)).WaitForExit();
                other = Process.Start(Path.Combine(other_dir, running), "600");
            }
            try
            {
                var p = ProgramRun.Start(dir, "Upgrade.exe");
                ProgramRun.Answer("错误");
                ProgramRun.AssertEnds(p);
            }
            finally
            {
                other?.Kill();
            }
        }

        /// <summary>用户名 and 服务器 come from ConfigInfo.xml; the argument chooses the update, but 全部 when 应用层 has no 软件版本.</summary>
        [Theory]
        [InlineData("部分", "1.0.0.0", "rbSelectUpdate=True rbAllUpdate=False")]
        [InlineData("全部", "1.0.0.0", "rbSelectUpdate=False rbAllUpdate=True")]
        [InlineData("部分", null, "rbSelectUpdate=False rbAllUpdate=True")]
        public void U2_TheWindowIsFilledFromTheSettings(string argument, string appLevelVersion, string radios)
        {
            string dir = ProgramRun.NewAppFolder(true);
            StandIn.EditConfig(dir, c =>
            {
                ((System.Xml.XmlElement)c.SelectSingleNode("本地数据")).SetAttribute("登录名", "店员");
                if (appLevelVersion != null)
                {
                    ((System.Xml.XmlElement)c.SelectSingleNode("应用层")).SetAttribute("软件版本", appLevelVersion);
                }
            });
            Assert.Equal("txtUserName=店员\ntbAppServer=http://127.0.0.1:8080\n" + radios + "\nsError=\n", ProgramRun.Drive(dir, "upgradeform " + argument));
        }
    }
}
