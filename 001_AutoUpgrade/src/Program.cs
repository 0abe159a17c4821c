/*
 * Copies optional user name, password and project node arguments into Common, then shows MainForm
 * unless another process named AutoUpgrade is running.
 */
using System;
using System.Windows.Forms;

namespace AutoUpgrade
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main( string[] UpgradeParament )
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A single argument is ignored, and the third is read only when both credentials are
            // given.
            if (UpgradeParament.Length >= 2)
            {
                Common.UserName = UpgradeParament[0];
                Common.PassWord = UpgradeParament[1];
                if (UpgradeParament.Length >= 3)
                {
                    Common.ProjectNodeName = UpgradeParament[2];
                }
            }

            System.Diagnostics.Process[] MyProcess = System.Diagnostics.Process.GetProcessesByName("AutoUpgrade");
            int NumProcess = MyProcess.Length;
            // The count includes this process, so more than one means another instance exists.
            if (NumProcess > 1)
            {
                return;
            }

            Application.Run(new MainForm());
        }
    }
}
