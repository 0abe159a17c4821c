// Does the setup program's part for UnInstall, which Mono cannot do: its installutil fails on the class and
// its Installer.Install raises nothing. Usage: Setup.exe install|uninstall <targetDir>
using System.Collections;
using System.Configuration.Install;
using System.Reflection;

namespace Setup
{
    static class Program
    {
        static void Main(string[] args)
        {
            UnInstallDll.UnInstall installer = new UnInstallDll.UnInstall();
            installer.Context = new InstallContext(null, new[] { "targetDir=" + args[1] + "/" });
            IDictionary state = new Hashtable();
            if (args[0] == "uninstall")
            {
                installer.Uninstall(state);
                return;
            }
            installer.Install(state);
            // as the .NET Framework's Installer.Install does after a successful install
            typeof(Installer).GetMethod("OnAfterInstall", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(installer, new object[] { state });
        }
    }
}
