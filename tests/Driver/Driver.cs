using System;
using System.Data;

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
            }
            Console.WriteLine("sError=" + sError);
        }
    }
}
