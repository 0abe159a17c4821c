using Xunit;

namespace UpgradeTests
{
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
    }
}
