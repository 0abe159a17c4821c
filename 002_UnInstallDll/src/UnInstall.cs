/*
 * Runs as an installer custom action that adds shortcuts after installation and removes them on
 * uninstall. Each shortcut points at an executable and icon under the folder passed in the
 * `targetDir` context parameter. Desktop shortcuts go straight into the desktop folder, and Start
 * menu ones go into a fixed subfolder of Programs. Uninstall deletes the same file names from the
 * same places.
 */
using System;
using System.Collections.Generic;

using System.Collections;
using System.ComponentModel;

using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace UnInstallDll
{
    /// <summary>
    /// With this attribute set to true, installer tools and setup custom actions pick up this class
    /// and call its overrides.
    /// </summary>
    [RunInstaller(true)]
    public class UnInstall : Installer
    {
        private IWshRuntimeLibrary.WshShellClass WshShell;

        public override void Install(System.Collections.IDictionary stateSaver)
        {
           string workingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            MessageBox.Show(workingDirectory);

            base.Install(stateSaver);
        }

        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);
            // Any exception ends the remaining shortcut calls silently, so installation still
            // reports success with only the earlier shortcuts present.
            try
            {
                //客户端快捷方式
                CreateDeskTopShortcutFile(@"洗衣店系统\Associator.exe", @"\千丝洁洗衣店管理系统.lnk", @"洗衣店系统\SystemPic\1\AppInfo.ico", "千丝洁洗衣店管理系统");
                //离线升级(桌面)
                CreateDeskTopShortcutFile(@"洗衣店系统\SoftUpGrade.exe", @"\软件离线升级.lnk", @"洗衣店系统\SystemPic\Run.ico", "软件离线升级");
                //数据备份
                CreateStartShortcutFile(@"洗衣店系统\BackupData.exe", @"数据备份还原.lnk", @"洗衣店系统\SystemPic\backup.ico", "数据备份还原");
                //客户端（开始菜单启动项）
                CreateStartShortcutFile(@"洗衣店系统\Associator.exe", @"千丝洁洗衣店管理系统.lnk", @"洗衣店系统\SystemPic\1\AppInfo.ico", "千丝洁洗衣店管理系统");
                //软件离线升级
                CreateStartShortcutFile(@"洗衣店系统\SoftUpGrade.exe", @"软件离线升级.lnk", @"洗衣店系统\SystemPic\Run.ico", "软件离线升级");
            }
            catch { }
        }

        /// <summary>
        /// 创建桌面快捷方式文件
        /// </summary>
        /// <param name="ExeName">所执行的应用程序名</param>
        private void CreateDeskTopShortcutFile(string ExeName, string sShortName, string icoPath, string sDescript)
        {
            // 创建一个快捷对象
            IWshRuntimeLibrary.IWshShortcut shellShortcut;
            MessageBox.Show(Context.Parameters["targetDir"] + ExeName + "       " + Context.Parameters["targetDir"] + icoPath);
            WshShell = new IWshRuntimeLibrary.WshShellClass();

            // The shortcut exists only in memory until `Save`. The path is built by plain
            // concatenation, so the name carries its own backslash: "C:\Desk" + "\软件离线升级.lnk"
            // gives "C:\Desk\软件离线升级.lnk".
            shellShortcut = (IWshRuntimeLibrary.IWshShortcut)
             WshShell.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + sShortName);
            // `ExeName` has no leading separator, so `targetDir` must end with one: "C:\App\" +
            // "洗衣店系统\Associator.exe" gives "C:\App\洗衣店系统\Associator.exe".
            shellShortcut.TargetPath = Context.Parameters["targetDir"] + ExeName;
            shellShortcut.Description = sDescript;
            shellShortcut.IconLocation = Context.Parameters["targetDir"] + icoPath;
            shellShortcut.Save();
        }

        private void CreateStartShortcutFile(string ExeName, string sShortName, string icoPath, string sDescript)
        {
            // 创建一个快捷对象
            IWshRuntimeLibrary.IWshShortcut shellShortcut;
            WshShell = new IWshRuntimeLibrary.WshShellClass();

            // Here the subfolder string already ends in a backslash, so names passed in must not
            // start with one, unlike the desktop names.
            shellShortcut = (IWshRuntimeLibrary.IWshShortcut)
              WshShell.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.Programs) + @"\洗衣店管理系统\" + sShortName);
            shellShortcut.TargetPath = Context.Parameters["targetDir"] + ExeName;
            shellShortcut.Description = sDescript;
            shellShortcut.IconLocation = Context.Parameters["targetDir"] + icoPath;
            shellShortcut.Save();
        }

        private void CreateStartShortcutFile_Del(string sShortName)
        {
            FileInfo delFile = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.Programs) + @"\洗衣店管理系统\" + sShortName);
            // The existence check turns a missing shortcut into a no-op, so uninstall still
            // completes after a partial install or after the user deletes a shortcut.
            if (delFile.Exists)
            {
                delFile.Delete();
            }
        }

        private void CreateDeskTopShortcutFile_Del(string sShortName)
        {
            FileInfo delFile = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + sShortName);
            if (delFile.Exists)
            {
                delFile.Delete();
            }
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            // Only the .lnk files are deleted; the Start menu subfolder itself is left in place.
            // The names must match those used in `OnAfterInstall`, including the leading backslash
            // for desktop names.
            base.Uninstall(savedState);
            CreateStartShortcutFile_Del("千丝洁洗衣店管理系统.lnk");
            CreateStartShortcutFile_Del("软件离线升级.lnk");
            CreateStartShortcutFile_Del("数据备份还原.lnk");

            CreateDeskTopShortcutFile_Del(@"\千丝洁洗衣店管理系统.lnk");
            CreateDeskTopShortcutFile_Del(@"\软件离线升级.lnk");
        }

        /// <summary>
        /// Runs the given file in `workingDirectory` with no visible window and blocks until it
        /// exits. Nothing happens if the file does not exist.
        /// </summary>
        private void RunBatchFile(string workingDirectory, string batchFile)
        {
            if (File.Exists(batchFile))
            {
                ProcessStartInfo psi = new ProcessStartInfo(batchFile);
                psi.WorkingDirectory = workingDirectory;
                // `CreateNoWindow` only takes effect when the shell is bypassed, and
                // `WorkingDirectory` then becomes the child process's current directory.
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                Process p = new Process();
                p.StartInfo = psi;

                try
                {
                    p.Start();
                    p.WaitForExit();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Runs whether the start or the wait succeeded or failed, releasing the
                    // process handle.
                    p.Close();
                }
            }
        }
    }
}
