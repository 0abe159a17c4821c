/*
 * Calls the programs' own database and web service code through Driver.exe in a folder pointed at
 * a StandIn, and checks what it prints: the local version read through both 001 and 003, a failing
 * statement's message in sError, and the server version with a refused password.
 */
using Xunit;

namespace UpgradeTests
{
    /// <summary>The programs' own database and web service calls against the stand-ins.</summary>
    public class StandInTests
    {
        [Fact]
        public void LocalVersionIsReadByBothPrograms()
        {
            using (var standIn = new StandIn())
            {
                string dir = standIn.NewAppFolder();
                // The version is changed through 001, then read back through both 001 and 003,
                // which must agree.
                ProgramRun.Drive(dir, "sql 001 \"update sys_ConfigInfo set fVer='1.0.1.0'\"");
                Assert.StartsWith("1.0.1.0\nsError=\n", ProgramRun.Drive(dir, "sql 001 \"select top 1 fVer from sys_ConfigInfo\""));
                Assert.StartsWith("1.0.1.0\nsError=\n", ProgramRun.Drive(dir, "sql 003 \"select top 1 fVer from sys_ConfigInfo\""));
            }
        }

        [Fact]
        public void AWrongStatementGivesItsMessageInSError()
        {
            using (var standIn = new StandIn())
            {
                // (?s) lets .* cross lines, so sError must hold both the message and the failing
                // statement.
                Assert.Matches("(?s)^sError=.*no such table: sys_Nothing.*select \\* from sys_Nothing",
                    ProgramRun.Drive(standIn.NewAppFolder(), "sql 001 \"select * from sys_Nothing\""));
            }
        }

        [Fact]
        public void A2_ServerVersionAndARefusedPassword()
        {
            using (var standIn = new StandIn())
            {
                string output = ProgramRun.Drive(standIn.NewAppFolder(), "soap Laundry admin wrong");
                Assert.Contains("GetSoftVer=1.0.2.0 \n", output);
                Assert.Contains("UserCredentials=False\nsError=密码错误!", output);
            }
        }
    }
}
