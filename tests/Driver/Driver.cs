using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace Driver
{
    /// <summary>
    /// Calls the programs' own methods in a process started in a program folder, so that their Application.StartupPath
    /// (and so ConfigInfo.xml) is that folder, and prints what they return.
    /// </summary>
    static class Driver
    {
        [STAThread]
        static void Main(string[] args)
        {
            string sError = "";
            switch (args[0])
            {
                case "sql":
                    DataSet ds = args[1] == "001" ? AutoUpgrade.Common.LocalDataBase.GetDataSet(args[2], out sError) : Upgrade.Common.LocalDataBase.GetDataSet(args[2], out sError);
                    if (ds != null)
                    {
                        foreach (DataTable table in ds.Tables)
                        {
                            foreach (DataRow row in table.Rows)
                            {
                                Console.WriteLine(string.Join("|", row.ItemArray));
                            }
                        }
                    }
                    break;
                case "soap":
                    AutoUpgrade.CropWeb.GarroToService ws = AutoUpgrade.Common.GetWebServerSet(out sError);
                    Console.WriteLine("GetSoftVer=" + ws.GetSoftVer(args[1], null, out sError) + " " + sError);
                    Console.WriteLine("UserCredentials=" + ws.UserCredentials(args[2], args[3], args[1], out sError));
                    break;
                case "mainform":
                    // the tray program's window, with the arguments that the main program gives AutoUpgrade.exe; once it is
                    // shown, what it shows is printed, then "tray" goes on with its tray menu
                    AutoUpgrade.Common.UserName = args[1];
                    AutoUpgrade.Common.PassWord = args[2];
                    AutoUpgrade.Common.ProjectNodeName = args[3];
                    AutoUpgrade.MainForm form = new AutoUpgrade.MainForm();
                    form.Shown += (s, e) =>
                    {
                        foreach (string name in new[] { "richTextBox1", "lblLocal", "lblServer", "l_Ver", "l_DownFile", "l_DataBase", "l_Complate", "button1" })
                        {
                            Control control = (Control)Field(form, name);
                            Console.WriteLine(name + "=" + control.Text + (control.Visible ? "" : " (hidden)"));
                        }
                        Console.WriteLine("timer1=" + ((Timer)Field(form, "timer1")).Interval + (((Timer)Field(form, "timer1")).Enabled ? " on" : " off"));
                        if (args.Length > 4)
                        {
                            form.BeginInvoke(new Action(() => Tray(form)));
                            return;
                        }
                        Environment.Exit(0);
                    };
                    Application.Run(form);
                    break;
                case "upgradeform":
                    // the manual upgrade window as Upgrade.exe opens it with that argument
                    Upgrade.UpgradeMainForm upgrade = new Upgrade.UpgradeMainForm(args[1]);
                    foreach (string name in new[] { "txtUserName", "tbAppServer" })
                    {
                        Console.WriteLine(name + "=" + ((Control)Field(upgrade, name)).Text);
                    }
                    Console.WriteLine("rbSelectUpdate=" + ((RadioButton)Field(upgrade, "rbSelectUpdate")).Checked + " rbAllUpdate=" + ((RadioButton)Field(upgrade, "rbAllUpdate")).Checked);
                    break;
            }
            Console.WriteLine("sError=" + sError);
        }

        static object Field(object form, string name)
        {
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Closes the window, then uses the tray menu: 显示升级进度, then 退出 twice (the test answers No, then Yes).</summary>
        static void Tray(AutoUpgrade.MainForm form)
        {
            form.Close();
            Console.WriteLine("closed, visible=" + form.Visible);
            foreach (string item in new[] { "显示升级进度", "退出", "退出" })
            {
                form.GetType().GetMethod(item + "ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Console.WriteLine(item + ", visible=" + form.Visible);
            }
        }
    }
}
