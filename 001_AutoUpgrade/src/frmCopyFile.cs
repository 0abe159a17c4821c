/*
 * Applies a downloaded upgrade in a Windows Forms dialog. When the form is first shown, it reads
 * the settings element from Common.GetSystemSetXml and waits until no process of the main program
 * is running. It then copies every file from a folder under the startup directory, named after the
 * configured version, over the application's own files. Copying runs in two passes:
 * CopyDirectoryFile walks the folder and fills the parallel alSource and alDest path lists, then
 * CopyNewFile copies the pairs in order and updates the progress bar. Afterwards it runs
 * post-upgrade programs listed in UpgradeConfig.xml, restarts the main program and ends the
 * process.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace AutoUpgrade
{
	/// <summary>
	/// Summary description for frmCopyFile.
	/// </summary>
	public class frmCopyFile : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Set by CheckAppIsRun to the main program's file name without directory or extension;
        /// button1_Click uses it as the process name and does nothing while it is still empty.
        /// </summary>
        private string sApplicationName = "";
        /// <summary>
        /// alSource and alDest are kept in step: entry i of alSource is copied to entry i of
        /// alDest. Nothing in this class clears them.
        /// </summary>
        private ArrayList alSource = new ArrayList();
        private ArrayList alDest = new ArrayList();
        private Button button1;

        public frmCopyFile()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Drives the whole upgrade from the Shown event, so the dialog is already on screen while
        /// the work below blocks the UI thread. A missing config element or a missing required
        /// attribute shows an error and stops the program.
        /// </summary>
        private void frmCopyFile_Shown(object sender, EventArgs e)
        {
            this.Visible = true;

            XmlElement xGetSysXml = Common.GetSystemSetXml();
            if (xGetSysXml == null)
            { MessageBox.Show("系统缺少配置文件“ConfigInfo”!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); Application.Exit(); return; }

            string RunAppName = xGetSysXml.GetAttribute("执行程序");
            if (RunAppName == "")
            { MessageBox.Show("系统配置文件“ConfigInfo”节点“配置信息”中缺少“执行程序”属性!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); Application.ExitThread(); Environment.Exit(0); return; }

            string RunUpgradeName = xGetSysXml.GetAttribute("升级程序");
            if (RunUpgradeName == "")
            { MessageBox.Show("系统配置文件“ConfigInfo”节点“配置信息”中缺少“升级程序”属性!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); Application.ExitThread(); Environment.Exit(0); return; }

            string sAppCaption = xGetSysXml.GetAttribute("软件名称");

            //判断应用程序是否还在运行，如果还在运行，则等待其关闭
            if (!CheckAppIsRun(RunAppName, RunUpgradeName, sAppCaption))
            {
                return;
            }

            UpdateSystemFile(RunAppName, RunUpgradeName, xGetSysXml, sAppCaption);
        }

        /// <summary>
        /// 更新目录内的文件
        /// </summary>
        /// <param name="RunAppName">执行启动的应用程序名称</param>
        /// <param name="RunUpgradeName">执行的升级应用程序名称</param>
        /// <param name="xGetSysXml"></param>
        /// <param name="sAppCaption"></param>
        private void UpdateSystemFile(string RunAppName, string RunUpgradeName, XmlElement xGetSysXml ,string sAppCaption)
        {
            // The upgrade folder is named after the 软件版本 attribute. An empty value ends the
            // process without copying anything or restarting the main program.
            string sVer = "";
            //1.获取升级的目录
            try
            {
                sVer = xGetSysXml.GetAttribute("软件版本");
            }
            catch { }

            if (sVer == "")
            {
                Application.ExitThread();
                Environment.Exit(0);
                return;
            }

            // For example, a startup path C:\App and version 2.1 give C:\App\2.1. If this folder
            // exists but has no OK.FLAG file, the download counts as incomplete and the process
            // exits. If the folder does not exist, CopyFileToApp copies nothing and the program
            // goes straight on to restart.
            string sVerPath = Application.StartupPath + "\\" + sVer;
            if (System.IO.Directory.Exists(sVerPath))
            {
                //判断如果文件下载没有完成也不允许更新
                if (!System.IO.File.Exists(sVerPath+ "\\OK.FLAG"))
                {
                    Common.ErrorLog.CreatErrorFile("文件下载不完整，无法更新!\n缺少文件" + sVerPath + "\\OK.FLAG");
                    MessageBox.Show("文件下载不完整，无法更新!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Application.ExitThread();
                    Environment.Exit(0);
                    return;
                }
            }

            //2.对该目录进行遍历，将文件一个个copy到执行程序目录中
            if (CopyFileToApp(sVer))
            {
                //3.复制成功后，删除该目录

                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(sVerPath);
                // The version folder is deleted only when every file was copied. After a failed
                // copy it stays in place.
                if (di.Exists)
                {
                    di.Delete(true);
                }
            }

            //清理升级后运行的日志文件
            string LoadFilePath = Application.StartupPath + "\\LoadFile.Xml";
            // LoadFile.Xml is deleted whether or not the copy succeeded.
            string Upgrade_AutoRunDll = Application.StartupPath + "\\UpgradeConfig.xml";
            if (System.IO.File.Exists(LoadFilePath))
                System.IO.File.Delete(LoadFilePath);

            // RunAppName is appended to the startup path with no separator, so the configured
            // value has to start with a backslash, for example \Main.exe. The 升级后执行 entries below
            // are joined the same way.
            string sFilePath = Application.StartupPath + RunAppName;
            if (System.IO.File.Exists(Upgrade_AutoRunDll))
            {
                //删除了原来升级时候创建的判断文件
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(Upgrade_AutoRunDll);

                // Selects the 项 element whose 版本 attribute equals the version just installed.
                XmlElement xEle = (System.Xml.XmlElement)xDoc.DocumentElement.SelectSingleNode("项[@版本='" + sVer + "']");

                if (xEle != null && xEle.GetAttribute("升级后执行") != "")
                {
                    // The post-upgrade list may be separated by semicolons or commas.
                    string[] sDlls = xEle.GetAttribute("升级后执行").Split(new char[] { ';', ',' });
                    foreach (string sDll in sDlls)
                    {
                        string sRunFile = Application.StartupPath + sDll;
                        if (System.IO.File.Exists(sRunFile))
                        {
                            string sError = "";
                            // A failing post-upgrade program only triggers a warning. The
                            // remaining entries still run.
                            if (!Common.RunApplication(sRunFile, "", false, "", false, out sError))
                            {
                                MessageBox.Show(this, "升级后执行文件【" + sDll + "】出错!\n可能部分功能使用会有问题!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, "升级后缺少执行文件【" + sDll + "】!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                // UpgradeConfig.xml is deleted after processing, whether or not a matching 项
                // element was found.
                System.IO.File.Delete(Upgrade_AutoRunDll);
            }
            {
                //重新启动应用程序
                if (System.IO.File.Exists(sFilePath))
                {
                    // After the restart attempt, the process exits whether or not the main program
                    // file was found.
                    System.Diagnostics.Process.Start(sFilePath);
                }
                else
                {
                    MessageBox.Show("客户端执行文件" + sFilePath + "没有找到!\n请重新下载安装客户端程序!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                //关闭升级程序
                Application.ExitThread();
                Environment.Exit(0);
                return;
            }
        }

        /// <summary>
        /// 判断程序是否还在运行
        /// </summary>
        /// <param name="RunAppName">需要启动的应用程序名称</param>
        /// <param name="RunUpgradeName">需要运行的升级程序名称</param>
        /// <param name="sAppCaption">启动应用程序的开始名称</param>
        private bool CheckAppIsRun(string RunAppName, string RunUpgradeName, string sAppCaption)
        {
            // Reduces a configured path to a bare process name. For example, \Bin\Main.exe gives
            // Main, which is what GetProcessesByName expects.
            System.IO.FileInfo fiMainfile = new System.IO.FileInfo(RunAppName.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            System.IO.FileInfo fiUpgradefile = new System.IO.FileInfo(RunUpgradeName.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            RunAppName = fiMainfile.Name.Replace(fiMainfile.Extension, "");
            RunUpgradeName = fiUpgradefile.Name.Replace(fiUpgradefile.Extension, "");
            sApplicationName = RunAppName;

            this.Visible = true;
            this.Refresh();

            //判断应用程序是否还在运行
            int iProcessCount = 0;
            iProcessCount = System.Diagnostics.Process.GetProcessesByName(RunAppName).Length;

            // Polls the process list continuously with no delay. DoEvents keeps the label
            // repainting and lets the user press button1 to kill the remaining instances. The
            // method only returns once the count reaches zero.
            while (iProcessCount > 0)
            {
                if (sAppCaption == "")
                {
                    sAppCaption = RunAppName;
                }
                label1.Text = "还有" + iProcessCount.ToString() + "个“" + sAppCaption + "”应用程序需要关闭才可以开始更新程序......";
                System.Windows.Forms.Application.DoEvents();

                iProcessCount = System.Diagnostics.Process.GetProcessesByName(RunAppName).Length;
            }
            return true;
        }

        /// <summary>
        /// 拷贝文件到该应用程序目录中
        /// </summary>
        private bool CopyFileToApp(string sVer)
        {
            string sError = "";
            // If the version folder does not exist, this returns true without copying anything.
            string sSource = System.Windows.Forms.Application.StartupPath + "\\" + sVer;
            System.IO.DirectoryInfo dirSource = new System.IO.DirectoryInfo(sSource);

            //执行文件的目录
            if (dirSource.Exists)
            {
                label1.Text = "文件复制准备中.....";
                label1.Refresh();
                // The recursive scan only collects path pairs and creates target folders. The
                // actual copying happens afterwards in CopyNewFile.
                if (!CopyDirectoryFile(dirSource, sVer, out sError))
                { return false; }

                //复制文件
                if (!CopyNewFile()) { return false; }
            }
            return true;
        }

        /// <summary>
        /// 复制新文件
        /// </summary>
        private bool CopyNewFile()
        {
            // The lists must have equal length because the files are paired by index.
            if (alSource.Count != alDest.Count)
            {
                MessageBox.Show("文件数量不匹配!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            int n = alSource.Count;
            for (int i = 0; i < n; i++)
            {
                string s = alSource[i].ToString();
                string d = alDest[i].ToString();
                try
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.IO.FileInfo fi = new System.IO.FileInfo(d);
                    // Clearing the read-only flag on an existing target lets File.Copy overwrite
                    // it.
                    if (fi.Exists)
                    {
                        fi.IsReadOnly = false;
                    }
                    
                    System.IO.File.Copy(s, d, true);

                    // Progress is taken before the file counts as done. With n = 4 the bar shows
                    // 0, 25, 50, 75, so it never reaches 100 here. With n = 0 the loop does not
                    // run, so there is no division by zero.
                    int x = ((i * 100) / n);
                    progressBar1.Value = x;
                    label1.Text = "文件复制已完成" + x.ToString() + "%";
                    label1.Refresh();
                }
                catch (Exception ex)
                {
                    // The first failing file aborts the loop. Files copied before it stay
                    // replaced, and the caller keeps the version folder.
                    MessageBox.Show("文件" + d + "复制失败!\n" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 复制目录中的所有文件
        /// </summary>
        /// <param name="diDirectoryName">目录名称</param>
        /// <param name="sVer">版本</param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool CopyDirectoryFile(System.IO.DirectoryInfo diDirectoryName, string sVer, out string sError)
        {
            // Visits subfolders first and then this folder's own files, so deeper files come
            // earlier in the lists. Any error from a subfolder stops the whole scan.
            sError = "";
            //复制子目录中的文件
            System.IO.DirectoryInfo[] diSubDir = diDirectoryName.GetDirectories();
            if (diSubDir.Length > 0)
            {
                foreach (System.IO.DirectoryInfo dirSubDir in diSubDir)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (!CopyDirectoryFile(dirSubDir, sVer, out  sError))
                    { return false; }
                }
            }

            //copy  目录中的文件
            string sNewDir = diDirectoryName.FullName.Replace(System.IO.Path.DirectorySeparatorChar + sVer, "");
            System.IO.DirectoryInfo diNewDir = new System.IO.DirectoryInfo(sNewDir);
            if (!diNewDir.Exists)
            {
                // Target folders are created during the scan, before any file is copied.
                diNewDir.Create();
            }

            System.IO.FileInfo[] diFile = diDirectoryName.GetFiles();
            foreach (System.IO.FileInfo file in diFile)
            {
                try
                {
                    System.Windows.Forms.Application.DoEvents();
                    // Each file adds one entry to each list, which keeps the two lists the same
                    // length.
                    this.alSource.Add(file.FullName);
                    this.alDest.Add(sNewDir + "\\" + file.Name);
                }
                catch (Exception ex)
                {
                    sError = ex.Message;
                    return false;
                }
            }
            return true;
        }

  #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Builds a fixed-size dialog with no control box, so the window offers no close button in
		/// its title bar. It also hooks the Shown and VisibleChanged events.
		/// </summary>
		private void InitializeComponent()
		{
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(4, 33);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(465, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "文件复制中....";
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button1.Location = new System.Drawing.Point(383, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 21);
            this.button1.TabIndex = 2;
            this.button1.Text = "结束程序";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // frmCopyFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 67);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmCopyFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "开始更新文件";
            this.VisibleChanged += new System.EventHandler(this.frmCopyFile_VisibleChanged);
            this.Shown += new System.EventHandler(this.frmCopyFile_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Kills instances of the main program one at a time and requeries the list after each
        /// kill. The first Kill that throws ends the loop. The click only takes effect while
        /// CheckAppIsRun is pumping messages through DoEvents.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (sApplicationName == "")
            {
                MessageBox.Show("没有定义进程的名称，无法正确结束程序!");
                return;
            }
            System.Diagnostics.Process[] gp = System.Diagnostics.Process.GetProcessesByName(sApplicationName);
            while (gp.Length > 0)
            {
                try
                {
                    gp[0].Kill();
                }
                catch { return; }

                System.Windows.Forms.Application.DoEvents();
                gp = System.Diagnostics.Process.GetProcessesByName(sApplicationName);
            }
        }

        private void frmCopyFile_VisibleChanged(object sender, EventArgs e)
        {

        }
    }
}
