/*
 * Runs a tray-resident updater that compares the server's software version with the local one and
 * prepares a new version for a separate copy step. The load handler checks that it is the only
 * instance, gets the server version and credentials from the web service returned by
 * Common.GetWebServerSet, and reads the local version from ConfigInfo.xml or the sys_ConfigInfo
 * table. BeginUpDate then downloads the remote LoadFile.Xml and every file it lists into a folder
 * named after the server version, runs the per-version file and SQL steps from the downloaded
 * UpgradeConfig.xml, and writes an OK.FLAG marker. GetNeedDownFileList must run before the
 * database steps, because it fills the fields sUpGradeFile, sDownWebFilePath, sDownWebServerName
 * and xDownWebFileXml that those steps read. Once preparation succeeds, sShowTipFormFlag switches
 * to "复制", so tray clicks open frmCopyFile instead of this form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;
using Upgrade;

namespace AutoUpgrade
{
    /// <summary>
    /// Most of the time the form stays hidden behind notifyIcon1; its controls serve only as a
    /// progress display. It writes every status change straight to the controls on the UI thread
    /// and keeps the window responsive with Application.DoEvents during long loops.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Created on first use in ShowUpgradeForm and reused after that, so the copy form is built
        /// only once per process.
        /// </summary>
        private frmCopyFile fcfForm;
        /// <summary>
        /// The "版本升级" element of the project configuration, kept by GetNeedDownFileList so
        /// UpGradeVerFile can later list the files for each version step.
        /// </summary>
        private XmlElement xDownWebFileXml;
        private System.ComponentModel.IContainer components;
        public NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 显示升级进度ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        private ProgressBar pbDownFile;
        private Label label1;
        private RichTextBox richTextBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox1;
        private StatusBarPanel statusBarPanel1;
        private StatusBarPanel statusBarPanel2;
        private StatusBar statusBar1;
        private Label label2;
        private Panel panel2;
        private PictureBox pictureBox1;
        private Button button1;
        private System.Windows.Forms.Timer timer1;
        private Label lblServer;
        private Label lblLocal;
        private Panel panel3;
        private TableLayoutPanel tableLayoutPanel2;
        private Label l_Ver;
        private Label l_DownFile;
        private Label l_DataBase;
        private Label l_Complate;
        private Panel panel4;
        /// <summary>
        /// Has the same signature as WebClient.DownloadFile, so DownWebFile can wrap that method
        /// and start it with BeginInvoke while it polls the partial file.
        /// </summary>
        public delegate void OnDownLoadFile(string URL, string Path);
        private string sNotifyIconText = "系统升级中，双击查看升级进度...";
        /// <summary>
        /// Selects what ShowUpgradeForm opens: "下载" shows this progress form and "复制" opens
        /// frmCopyFile. RunUpGrade and Form1_Load switch it to "复制" once a prepared version folder
        /// exists.
        /// </summary>
        private string sShowTipFormFlag = "下载";
        private string sUpGradeTitle = "已经准备好为您的系统做更新!\n请先退出系统，然后单击此处开始更新系统!";
        /// <summary>
        /// Set together with sDownWebFilePath only when the project has a "版本升级" element; it is the
        /// server base that UpGradeVerFile passes to GetWebDownLoadFileArray.
        /// </summary>
        private string sDownWebServerName = "";
        /// <summary>
        /// Server folder of the per-version files. While it is empty, UpGradeVerFile returns true
        /// without downloading anything.
        /// </summary>
        private string sDownWebFilePath = "";
        /// <summary>
        /// Relative server path of the upgrade configuration, taken from the project's "升级文件"
        /// attribute. BeginUpdateDataBase fails if it is still empty, so GetNeedDownFileList has to
        /// run first.
        /// </summary>
        private string sUpGradeFile = "";
        /// <summary>
        /// Server base taken from the "名称" attribute. DownWebFile joins it with sGetServiceName to
        /// strip that prefix from download URLs before it checks file versions.
        /// </summary>
        private string sGetServerName = "";
        private string sProjectName = "";
        /// <summary>
        /// Cache for GetServiceName. The first value computed is returned on every later call,
        /// whatever argument is passed.
        /// </summary>
        public string sGetServiceName = "";
        /// <summary>
        /// Filled from the root attribute "重复更新" of UpgradeConfig.xml when BeginUpdateDataBase
        /// loads that document.
        /// </summary>
        private string sReLoadFileExtensionName="";
        /// <summary>
        /// Builds the controls and hides the window at once. The tray icon, visible from
        /// InitializeComponent onward, is the user's way in.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.Hide();
        }

        /// <summary>
        /// Closing by the user only hides the window and shows the balloon again, so the updater
        /// keeps running in the tray. The window really closes only on Application.Exit or a
        /// Windows shutdown.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.ApplicationExitCall && e.CloseReason != CloseReason.WindowsShutDown)
            {
                e.Cancel = true;
                this.Visible = false;
                notifyIcon1.ShowBalloonTip(0);
                return;
            }
        }

        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            ShowUpgradeForm();
        }
        /// <summary>
        /// Opens the view that fits the current stage. For any flag value other than the two
        /// handled cases it does nothing.
        /// </summary>
        private void ShowUpgradeForm()
        {
            switch (sShowTipFormFlag)
            {
                case "下载":
                    this.Visible = true;
                    break;
                // On the first call ShowDialog blocks here until frmCopyFile closes. Later calls
                // only make the existing instance visible again.
                case "复制":
                    this.Visible = false;
                    if (fcfForm == null)
                    {
                        fcfForm = new frmCopyFile();
                        fcfForm.ShowDialog();
                    }
                    else
                    {
                        fcfForm.Visible = true;
                    }
                    break;
                default:
                    break;
            }
        }

        //notifyIcon1右键菜单
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //询问框的返回结果: 只要返回结果是DialogResult.Yes 表示要退出程序
            System.Windows.Forms.DialogResult dr =
                MessageBox.Show(
                  "你确定要退出当前的升级程序吗？",
                "询问",
                 MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            // The icon is hidden before the process is killed, because Kill ends at once and no
            // cleanup or Dispose runs after it.
            if (dr == System.Windows.Forms.DialogResult.Yes) 
            {
                notifyIcon1.Visible = false;
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }

        private void 显示升级进度ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
           
        }


        /// <summary>
        /// Startup sequence: single-instance check, then the user check, server version,
        /// credentials and local version, and finally RunUpGrade. A failure in the early checks
        /// kills the process. A failed credential check leaves the window open with the reason in
        /// the log box and stops there.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            MessageBox.Show("kk");
            // Processes are matched by name, so a second launch sees two entries (its own and the
            // running one) and exits before it does any work.
            System.Diagnostics.Process[] myProcesses = System.Diagnostics.Process.GetProcessesByName("AutoUpgrade");
            if (myProcesses.Length > 1)
            {
                Application.ExitThread();
                Environment.Exit(0);
                return;
            }
            string sError="";
            notifyIcon1.Text = sNotifyIconText;
            statusBar1.Panels[0].Text = "软件版本检测中....";
            statusBar1.Refresh();
            // Common.UserName must already be filled in from outside. If it is empty, the updater
            // warns and ends the process.
            if (Common.UserName == "")
            {
                MessageBox.Show("该程序无法单独执行!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                return;

            }
            l_Ver.Font = new Font("微软雅黑", l_Ver.Font.Size, FontStyle.Italic);
            // Any error reported while reading the server version is only logged, and the process
            // ends. No message is shown to the user.
            string sServerVer = GetServerVer(out sError);
            if (sError != "")
            {
               
                    Common.ErrorLog.AppendErrorInfo("系统升级发生错误!" + sError);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                    return;
                
            }

            // The service object is fetched again here. Its credential check uses the same user,
            // password and project node that Common holds.
            AutoUpgrade.CropWeb.GarroToService Garroto = Common.GetWebServerSet(out sError);
            if (!Garroto.UserCredentials(Common.UserName, Common.PassWord, Common.ProjectNodeName,out sError))
            {
                richTextBox1.Text += "\n\r用户检查没有通过：" + sError;
                return;
            }

            string sCurrentVer = GetCurrentVer(out sError);
            if (sServerVer == sCurrentVer)
            {
                string SavePatch = Application.StartupPath + "\\" + sServerVer;
                DirectoryInfo di = new DirectoryInfo(SavePatch);
                // The OK.FLAG marker is written only after BeginUpDate has finished every download
                // and database step. A folder without it counts as incomplete, and the process
                // ends instead.
                if (di.Exists == true && File.Exists(SavePatch + "\\OK.FLAG") == true)
                {
                    sShowTipFormFlag = "复制";
                    // After the copy form returns, execution still reaches RunUpGrade below. There
                    // BeginUpDate finds OK.FLAG and returns true at once, so nothing is downloaded
                    // again.
                    ShowUpgradeForm();
                }
                else
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                    return;
                }
            }
            l_Ver.Font = new Font("微软雅黑", l_Ver.Font.Size, FontStyle.Regular);
            // The label's Tag holds its plain caption; a "√" or "╳" prefix marks each stage as
            // done or failed.
            l_Ver.Text = "√ " + l_Ver.Tag.ToString();
            lblServer.Text = "最新版本：" + sServerVer;
            lblLocal.Text = "本地版本：" + sCurrentVer;

            notifyIcon1.ShowBalloonTip(0);

            // Runs synchronously inside Load. The window stays responsive only through the
            // DoEvents calls made during downloads.
            RunUpGrade(sCurrentVer, sServerVer);

        }



        /// <summary>
        /// Runs BeginUpDate and turns any exception into a failure. On success it shows the start
        /// button, switches to copy mode and starts the reminder timer. On failure it logs the
        /// collected error text and kills the process.
        /// </summary>
        private void RunUpGrade(string sCurrentVer, string sServerVer)
        {
            string sError = "";

            bool IsRun = true;
            //开始升级
            try
            {
                // Common.GetSystemSetXml supplies the local configuration element. BeginUpDate and
                // the methods it calls change its attributes and save its owner document as
                // ConfigInfo.xml.
                IsRun = BeginUpDate(sCurrentVer, Common.GetSystemSetXml(), sServerVer, out sError);
            }
            catch (Exception ex)
            {
                sError += ex.Message;
                IsRun = false;
            }
            if (IsRun == true)
            {
                button1.Visible = true;
                richTextBox1.Text += "\n\r可以开始更新程序了......";
                richTextBox1.SelectionStart = richTextBox1.Text.Length;
                richTextBox1.ScrollToCaret();
                sShowTipFormFlag = "复制";
                notifyIcon1.BalloonTipText = sUpGradeTitle;
                notifyIcon1.Visible = true;
                // Shows the balloon at once; timer1 repeats it at the interval set in BeginUpDate
                // until the user acts.
                notifyIcon1.ShowBalloonTip(0);
                notifyIcon1.Text = "已经准备好为您的系统做更新!\n双击此处开始更新系统文件!";
                timer1.Enabled = true;
                l_Complate.Font = new Font("微软雅黑", l_Complate.Font.Size, FontStyle.Regular);
                l_Complate.Text = "√ " + l_Complate.Tag.ToString();
            }
            else
            {
                l_Complate.Font = new Font("微软雅黑", l_Complate.Font.Size, FontStyle.Regular);
                l_Complate.Text = "╳ " + l_Complate.Tag.ToString();
                notifyIcon1.Text = "系统升级发生错误!";
                Common.ErrorLog.AppendErrorInfo("系统升级发生错误!" + sError);
                // Kill ends the process right after the error is logged, so the "╳" label set just
                // above is unlikely to be seen.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }


        /// <summary>
        /// 开始进行更新
        /// </summary>
        /// <param name="NowVer">当前地方版本</param>
        /// <param name="sServerVer">远程最大版本</param>
        /// <returns></returns>
        private bool BeginUpDate(string NowVer, XmlElement xConfigXml, string sServerVer, out string sError)
        {
            sError = "";
            // The "提示间隔" attribute is read in milliseconds. A missing or non-numeric value falls
            // back to 600000 ms, which is ten minutes.
            string sInterval = xConfigXml.GetAttribute("提示间隔");
            int iInterval;
            if (!int.TryParse(sInterval, out iInterval))
            {
                iInterval = 600000;
            }
            timer1.Interval = iInterval;
            string ProgramePath = Application.StartupPath + "\\" + sServerVer;
            if (File.Exists(ProgramePath + "\\OK.FLAG"))
            {
                return true;
            }
            // "应用层" is looked up as a child element of the configuration element. Its attributes
            // give the project node, the server base and the service path.
            XmlElement xAppLevel = (XmlElement)xConfigXml.SelectSingleNode("应用层");
            if (xAppLevel == null)
            {
                sError = "本地配置信息有错误!";
                return false;
            }
            if (!Directory.Exists(ProgramePath))
            {
                Directory.CreateDirectory(ProgramePath);
            }
            sProjectName = xAppLevel.GetAttribute("项目");
            sGetServerName = xAppLevel.GetAttribute("名称");
            // Substring(1) drops the first character, and GetServiceName keeps the text before the
            // next "/". For example "/svc/x" becomes "svc/x" and then "svc". An empty value, or
            // one with no later "/", throws here, and RunUpGrade treats that as a failure.
            string GetServiceTempName = xAppLevel.GetAttribute("服务").Substring(1);
            string sGetServiceName = GetServiceName(GetServiceTempName);

            string serverXmlConfig = "/ConfigFile/LoadFile.Xml";

            AutoUpgrade.CropWeb.GarroToService Garroto = Common.GetWebServerSet(out sError);

            // Every download URL below starts with this server-and-service prefix.
            string sXmlHttp = sGetServerName + "/" + sGetServiceName;
            l_DownFile.Font = new Font("微软雅黑", l_DownFile.Font.Size, FontStyle.Italic);
            // LoadFile.Xml is always downloaded fresh (IsMustDown true) into the program folder,
            // and any older copy there is replaced.
            if (!DownWebFile(sXmlHttp + serverXmlConfig, Application.StartupPath, "", "", true, out sError))
            {
                return false;
            }
            string XmlSavePath = Application.StartupPath + "\\LoadFile.Xml";
            if (!File.Exists(XmlSavePath))
            {
                sError = "远程缺少LoadFile这个配置文件!";
                return false;
            }
            XmlDocument xBeginCopyFile = new XmlDocument();
            xBeginCopyFile.Load(XmlSavePath);

            // The project name is used directly as an XPath child name under the document root. It
            // must therefore be a valid element name that appears in LoadFile.Xml.
            XmlElement NodeProject = (XmlElement)xBeginCopyFile.DocumentElement.SelectSingleNode(sProjectName);
            if (NodeProject == null)
            {
                sError = "缺少项目“" + sProjectName + "”的配置信息!";
                return false;
            }
            // These two lists run in parallel: entry i of the first is a download URL and entry i
            // of the second is the local folder it is saved into. GetNeedDownFileList fills them
            // and also sets the version-step and upgrade-file fields.
            ArrayList GetNeedLoadFilesName = new ArrayList();
            ArrayList GetDownLoadFilesName = new ArrayList();
            //获取服务器数据列表
            if (!GetNeedDownFileList(NodeProject, sXmlHttp, ref GetNeedLoadFilesName, ref GetDownLoadFilesName, sServerVer, out sError))
            {
                return false;
            }
            statusBar1.Panels[0].Text = "正在更新系统文件...";
            this.Refresh();
            // The local version is passed so that CheckFileVer can skip unversioned files when the
            // local and server versions already match.
            string sLocalVer=xConfigXml.GetAttribute("软件版本");
            // IsMustDown false lets CheckFileVer skip files whose versions already match. A failed
            // file does not stop the loop, but the method then returns false and no database step
            // runs.
            if (!BeginLoadWebFile(GetNeedLoadFilesName, GetDownLoadFilesName, sServerVer,sLocalVer, false, out sError))
            {
                return false;
            }
            l_DownFile.Font = new Font("微软雅黑", l_DownFile.Font.Size, FontStyle.Regular);
            l_DownFile.Text = "√ " + l_DownFile.Tag.ToString();

            //正在更新数据库数据
            bool isReturn=true;
            // UpdateDataBase throws when a version step fails. The catch turns that into a false
            // result and marks the database stage with "╳".
            try
            {
                l_DataBase.Font = new Font("微软雅黑", l_DataBase.Font.Size, FontStyle.Italic);
                isReturn= UpdateDataBase(xConfigXml, sServerVer);
                if (isReturn)
                {
                    // The marker folder is named after "软件版本" as it stands after the update, which
                    // BeginUpdateDataBase has usually set to the server version. That matches the
                    // folder that Form1_Load and the start of this method check.
                    string sVer = xConfigXml.GetAttribute("软件版本");
                    if (!Directory.Exists(Application.StartupPath + "\\" + sVer))
                    {
                        Directory.CreateDirectory(Application.StartupPath + "\\" + sVer);
                    }
                    string savePath = Application.StartupPath + "\\" + sVer + "\\OK.FLAG";
                    // OK.FLAG is written as an empty file; only its existence is checked anywhere.
                    StreamWriter writer = new StreamWriter(savePath);
                    writer.Close();
                }
                l_DataBase.Font = new Font("微软雅黑", l_DataBase.Font.Size, FontStyle.Regular);
                l_DataBase.Text = "√ " + l_DataBase.Tag.ToString();
            }
            catch (Exception ex)
            {
                    sError = "更新数据库错误!\n" + ex.Message;
                  isReturn=  false;
                   l_DataBase.Font = new Font("微软雅黑", l_DataBase.Font.Size, FontStyle.Regular);
                l_DataBase.Text = "╳ " + l_DataBase.Tag.ToString();
            }
            
            return isReturn;
        }


        /// <summary>
        /// 获取平台上的项目名称
        /// </summary>
        /// <param name="sServerTempName"></param>
        /// <returns></returns>
        private string GetServiceName(string sServerTempName)
        {
            int iIndex;
            if (sGetServiceName != "")
            {
                return sGetServiceName;
            }
            iIndex = sServerTempName.IndexOf("/");
            sGetServiceName = sServerTempName.Substring(0, iIndex);

            return sGetServiceName;

        }

      
        /// <summary>
        /// 开始更新数据库
        /// </summary>
        private bool UpdateDataBase(XmlElement TempSystemSetXml, string sServerVer)
        {
            //是否存数据库
            string sError="";
            string NowVer=TempSystemSetXml.GetAttribute("软件版本");

            try
            {
                // Reads as: use the database unless the version is kept in the file (F) without
                // the database-update switch. For example, F with "Y" still reads sys_ConfigInfo.
                if (TempSystemSetXml.GetAttribute("版本位置").ToUpper()!="F"||(TempSystemSetXml.GetAttribute("版本位置").ToUpper()=="F" && TempSystemSetXml.GetAttribute("更新数据库")=="Y"))
                {
                    // Only the first row's first column matters. If the table has no rows, NowVer
                    // keeps the configuration value.
                    DataSet myDs = Common.LocalDataBase.GetDataSet("select top 1 fVer from sys_ConfigInfo", out sError);
                    if (myDs != null && myDs.Tables.Count > 0 && myDs.Tables[0].Rows.Count > 0)
                    {
                        NowVer = myDs.Tables[0].Rows[0][0].ToString();
                    }
                }
            }
            catch
            {   
            }
            // An exception from the query is swallowed and leaves sError empty, so the upgrade
            // goes on with the configuration version.
            if (sError == "")
            {
                if (!BeginUpdateDataBase(NowVer, sServerVer, TempSystemSetXml, out sError))
                {
                    Common.ErrorLog.CreatErrorFile(sError);
                    throw new Exception(sError);
                }
            }
            else
            {
                Common.ErrorLog.CreatErrorFile(sError);
                return false;
            }
           
            // This status text is written only after a successful run; every failure path leaves
            // or throws before it.
            statusBar1.Panels[0].Text = "软件更新完成";
            this.Refresh();
            return true;
        }


        /// <summary>
        /// 导入数据库
        /// </summary>
        /// <param name="NowVer"></param>
        /// <param name="sServerVer"></param>
        private bool BeginUpdateDataBase(string NowVer, string sServerVer,XmlElement xConfigXml, out string sError)
        {
            sError = "";
            if (NowVer == sServerVer)
            {
                xConfigXml.SetAttribute("软件版本", NowVer);
                xConfigXml.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");
                return true;
            }
            XmlElement xAppLevel = (XmlElement)xConfigXml.SelectSingleNode("应用层");
            if (xAppLevel == null)
            {
                sError = "本地配置信息有错误!";
                return false;
            }
            if (sUpGradeFile == "")
            {
                sError = "服务器升级配置信息中，缺少升级文件路径!";
                return false;
            }
          
            if (NowVer == sServerVer)
            {
                return true;
            }
            string Sever = xAppLevel.GetAttribute("名称");
            string GetServiceTempName = xAppLevel.GetAttribute("服务").Substring(1);
            string sGetServiceName = GetServiceName(GetServiceTempName);
            string dirPath = sUpGradeFile;
            // DownWebFile names the saved file after the last URL segment, so this check passes
            // only when sUpGradeFile ends in UpgradeConfig.xml.
            string UpGradeFile = Application.StartupPath + "\\UpgradeConfig.xml";
            Sever = Sever + "/" + sGetServiceName;
            //下载配置文件到本地运行
           
            if (!DownWebFile(Sever + dirPath, Application.StartupPath, "", "", true, out sError))
            {
                return false;
            }

            if (!File.Exists(UpGradeFile))
            {
                sError = "升级配置信息下载失败!";
                return false;
            }
            //载入升配置信息
            XmlDocument xUpgradeDoc = new XmlDocument();

            // A malformed download is reported as the same "升级配置信息下载失败" error as a missing one.
            try
            {
                xUpgradeDoc.Load(UpGradeFile);
                //重新升级文件的扩展名
                sReLoadFileExtensionName = xUpgradeDoc.DocumentElement.GetAttribute("重复更新");
            }
            catch
            {
                sError = "升级配置信息下载失败!";
                return false;
            }
            //添加升级文件不切换版本

            XmlNode xUpGradConfig = null;
            if (NowVer == "")
            {
                NowVer = "1.0.0.0";
            }

            // File-only mode: the version is kept in ConfigInfo.xml and database updates are off,
            // so only the version files are fetched.
            if (xConfigXml.GetAttribute("版本位置").ToUpper()=="F" && xConfigXml.GetAttribute("更新数据库")!="Y")
            {
                if (!UpGradeFileAppSystem(xConfigXml, xUpgradeDoc, sServerVer, NowVer, out sError))
                {
                    return false;
                }

                return true;
            }


            // Looks for the step whose "版本" equals the current version. For that step only the
            // files are fetched; database changes start with the next sibling step.
            xUpGradConfig = xUpgradeDoc.DocumentElement.SelectSingleNode("项[@版本='" + NowVer + "']");

            if (xUpGradConfig == null)
            {
                if (sServerVer != "")
                {
                    // The version is written with its quotes doubled by QuoteSql, so a quote
                    // inside the value cannot end the SQL literal.
                    Common.LocalDataBase.GetDataSet("update sys_ConfigInfo set fVer='"+QuoteSql(sServerVer)+"'", out sError);
                    if (sError != "")
                    {
                        Common.ErrorLog.CreatErrorFile(sError);
                        return false;
                    }
                    xConfigXml.SetAttribute("软件版本", sServerVer);
                    xConfigXml.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");
                }
                return true;
            }
            if (!UpGradeVerFile(((XmlElement)xUpGradConfig), sServerVer, out sError))
            {
                return false;
            }
            xUpGradConfig = xUpGradConfig.NextSibling;

            // Walks the later sibling steps in document order and skips non-element nodes such as
            // comments and whitespace. A failing file or database step stops the walk, and the
            // version reached so far is not written.
            while (xUpGradConfig != null)
            {
                if (xUpGradConfig.NodeType == XmlNodeType.Element)
                {
                    if (!UpGradeVerFile(((XmlElement)xUpGradConfig), sServerVer, out sError))
                    {
                        return false;
                    }
                    // NowVer is passed by reference and advances to each step's "版本" only after
                    // that step's database changes succeed.
                    if (!UpGradeVerDataBase(((XmlElement)xUpGradConfig), xConfigXml, ref NowVer, sServerVer, out sError))
                    {
                        sError = "升级失败!" + sError;
                        return false;
                    }
                }
                if (xUpGradConfig.NextSibling == null)
                {
                    break;
                }
                xUpGradConfig = xUpGradConfig.NextSibling;

            }
            // The stored version is the last step applied, which is sServerVer only if the list
            // ends with that step.
            Common.LocalDataBase.GetDataSet("update sys_ConfigInfo set fVer='" + QuoteSql(NowVer) + "'", out sError);
            if (sError != "")
            {
                Common.ErrorLog.CreatErrorFile(sError);
                return false;
            }
            xConfigXml.SetAttribute("软件版本", NowVer);
            xConfigXml.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");

            return true;

        }

        /// <summary>
        /// Doubles every single quote for use inside a SQL string literal and maps null to an empty
        /// string; for example a'b becomes a''b.
        /// </summary>
        private static string QuoteSql(string sValue)
        {
            if (sValue == null)
            {
                return "";
            }
            return sValue.Replace("'", "''");
        }

        /// <summary>
        /// 升级到某个软件版本
        /// </summary>
        /// <param name="TempSystemSetXml"></param>
        /// <param name="xUpgradeDoc"></param>
        /// <param name="sServerVer"></param>
        /// <param name="sVer"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool UpGradeFileAppSystem(XmlElement TempSystemSetXml, XmlDocument xUpgradeDoc, string sServerVer, string sVer, out string sError)
        {
            sError = "";
            XmlNode xUpGradConfig = null;
            if (sVer == "")
            {

                sVer = "1.0.0.0";

            }
            xUpGradConfig = xUpgradeDoc.DocumentElement.SelectSingleNode("项[@版本='" + sVer + "']");
            // With no matching step there is nothing to fetch, and the configuration is set to the
            // server version right away.
            if (xUpGradConfig == null)
            {
                TempSystemSetXml.SetAttribute("软件版本", sServerVer);
                TempSystemSetXml.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");
                return true;
            }

            if (!UpGradeVerFile(((XmlElement)xUpGradConfig), sServerVer, out sError))
            {
                return false;
            }

            TempSystemSetXml.SetAttribute("软件版本", ((XmlElement)xUpGradConfig).GetAttribute("版本"));
            TempSystemSetXml.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");
            xUpGradConfig = xUpGradConfig.NextSibling;

            while (xUpGradConfig != null)
            {
                if (xUpGradConfig.NodeType == XmlNodeType.Element)
                {
                    if (!UpGradeVerFile(((XmlElement)xUpGradConfig), sServerVer, out sError))
                    {
                        return false;
                    }
                    TempSystemSetXml.SetAttribute("软件版本", ((XmlElement)xUpGradConfig).GetAttribute("版本"));
                    TempSystemSetXml.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");
                }
                if (xUpGradConfig.NextSibling == null)
                {
                    break;
                }
                xUpGradConfig = xUpGradConfig.NextSibling;
            }
            TempSystemSetXml.SetAttribute("软件版本", sServerVer);
            TempSystemSetXml.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");
            return true;
        }

        /// <summary>
        /// 根据升级文件进行配置
        /// </summary>
        /// <param name="xVerXml"></param>
        /// <param name="sServer"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool UpGradeVerFile(XmlElement xVerXml, string sServer, out string sError)
        {
            sError = "";
            if (sDownWebFilePath == "")
            {
                return true;
            }
            ArrayList GetNeedLoadFilesName = new ArrayList();
            ArrayList GetDownLoadFilesName = new ArrayList();

            string PathFiles = sDownWebFilePath + "\\"+xVerXml.GetAttribute("版本");
            //获取服务器上更新文件列表
            GetWebDownLoadFileArray(PathFiles, sDownWebServerName, xDownWebFileXml, ref GetNeedLoadFilesName, ref GetDownLoadFilesName, sServer, out sError);

            //开始报服务器上的文件拷贝到本地
            statusBar1.Panels[0].Text = "正在更新版本系统文件...";
            this.Refresh();
            // Any error from the listing just above is replaced by this call's result; only the
            // download outcome decides the return value.
            if (!BeginLoadWebFile(GetNeedLoadFilesName, GetDownLoadFilesName, "","", true, out sError))
            {
                return false;
            }
            statusBar1.Panels[0].Text = "版本更新完成!";
            this.Refresh();
            return true;
        }


        /// <summary>
        /// 更新数据库里的数据
        /// </summary>
        /// <returns></returns>
        private bool UpGradeVerDataBase(XmlElement xUpGradConfig, XmlElement xConfigXml, ref string xNowVer, string sServerVer, out string sError)
        {
            sError = "";
            int len = xUpGradConfig.ChildNodes.Count;
            for (int i = 0; i < len; i++)
            {
                XmlNode xEachNode = xUpGradConfig.ChildNodes[i];
                if (xEachNode.NodeType == XmlNodeType.Element)
                {
                    XmlElement xValue = (XmlElement)xEachNode;

                    switch (xValue.Name)
                    {
                        case "数据库":
                            if (!UpDataDataBase(xValue, sServerVer, out sError))
                            {
                                return false;
                            }
                            break;
                        default:
                            break;
                    }

                }
            }
            //更新本地配置信息
            xNowVer = xUpGradConfig.GetAttribute("版本");
            return true;
        }


        /// <summary>
        /// 根据升级配置信息来更新数据库
        /// </summary>
        /// <param name="xDataBase"></param>
        /// <returns></returns>
        private bool UpDataDataBase(XmlElement xDataBase, string sServerVer, out string sError)
        {
            sError = "";
            int iLen = xDataBase.ChildNodes.Count;
            XmlDocument xSqlConfig = new XmlDocument();
            xSqlConfig.LoadXml("<项 />");
            XmlElement xRunSql = xSqlConfig.DocumentElement;
            for (int i = 0; i < iLen; i++)
            {
                XmlNode xEachChild = xDataBase.ChildNodes[i];
                if (xEachChild.NodeType == XmlNodeType.Element)
                {
                    // Names are upper-cased before matching, so "sql" also matches the SQL case;
                    // the Chinese names are unaffected by ToUpper.
                    switch (xEachChild.Name.ToUpper())
                    {
                        case "模板":
                            if (!AppendTemplate(ref xRunSql, (XmlElement)xEachChild, sServerVer, out sError))
                            {
                                return false;
                            }
                            break;
                        case "SQL":
                            if (!CreateSql(ref xRunSql, (XmlElement)xEachChild, sServerVer, out sError))
                            {
                                return false;
                            }
                            break;
                        case "表":
                            if (!CreateAlterTableSql(ref xRunSql, (XmlElement)xEachChild, sServerVer, out sError))
                            {
                                return false;
                            }
                            break;
                    }
                }
            }
            int iLen1 = xRunSql.ChildNodes.Count;
            if (iLen1 < 0)
            {
               
                return true;
            }
            // Each statement is sent through GetDataSet, which reports failures through sError and
            // not by throwing here.
            for (int i = 0; i < iLen1; i++)
            {
                XmlNode xEachChild = xRunSql.ChildNodes[i];
                if (xEachChild.NodeType == XmlNodeType.Element)
                {
                    if (xEachChild.InnerText.Trim() != "")
                    {
                        Common.LocalDataBase.GetDataSet(xEachChild.InnerText, out sError);
                        if (sError != "")
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        private bool AppendTemplate(ref XmlElement xRunSql, XmlElement xSqlConfig, string sServerVer, out string sError)
        {
            sError = "";
            if (xSqlConfig.GetAttribute("目录") != "")
            {
                string FilePath = Application.StartupPath + "\\" + sServerVer + xSqlConfig.GetAttribute("目录");
                if (Directory.Exists(FilePath))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(FilePath);
                    FileInfo[] eachFile = dirInfo.GetFiles();

                    foreach (FileInfo file in eachFile)
                    {
                        if (!file.Exists)
                        {
                            continue;
                        }
                        // Clears the read-only attribute before the file is loaded.
                        file.IsReadOnly = false;
                        XmlDocument xTemplateDoc = new XmlDocument();
                        xTemplateDoc.Load(file.FullName);
                        if(file.Name.ToUpper()=="系统_工作列表.XML")
                        {
                            TemplateHelp.SaveFunctionToServer(xTemplateDoc.DocumentElement.OuterXml, false, false, out sError);
                            if (sError == "")
                            {
                                continue;
                            }
                            else
                            {
                                 MessageBox.Show("导入工作列表出现错误!\n" + sError);
                                return false;
                            }
                        }
                        // A failed frame only shows a message and the loop goes on. Because every
                        // call rewrites sError, the check after the loop sees only the result of
                        // the last file processed.
                        if (!TemplateHelp.SaveFrameToServer(xTemplateDoc.DocumentElement, false, false, out sError))
                        {
                            MessageBox.Show("模板“" + file.Name + "”保存失败!\n" + sError);
                        }
                    }
                }
                if (sError != "")
                {
                    return false;
                }
            }
            return true;
        }
        //更新数据表格
        private bool CreateAlterTableSql(ref XmlElement xRunSql, XmlElement xTableConfig, string sServerVer, out string sError)
        {
            sError = "";
            int iLen = xTableConfig.ChildNodes.Count;
            string sName = xTableConfig.GetAttribute("名称");
            for (int i = 0; i < iLen; i++)
            {
                if (xTableConfig.ChildNodes[i].NodeType == XmlNodeType.Element)
                {
                    XmlElement xTemp = (XmlElement)xTableConfig.ChildNodes[i];
                    DataSet ds = Common.LocalDataBase.GetDataSet("Select * from " + sName + " where 1=0", out sError);
                    if (ds == null)
                    {
                        return false;
                    }
                    // A result with no tables is reported as the table not existing. A null
                    // DataSet returns false with whatever error GetDataSet reported.
                    if (ds.Tables.Count <= 0)
                    {
                        sError = "数据表“" + sName + "”不存在!";
                        return false;
                    }
                    switch (xTemp.Name)
                    {
                        case "添加字段":
                            if (!AddTableColumn(ref xRunSql, xTemp, sName, ds.Tables[0], out sError))
                            {
                                return false;
                            }
                            break;
                        case "删除字段":
                            if (!DeleteTableColumn(ref xRunSql, xTemp, sName, ds.Tables[0], out sError))
                            {
                                return false;
                            }
                            break;
                        case "修改字段":
                            if (!AlterTableColumn(ref xRunSql, xTemp, sName, ds.Tables[0], out sError))
                            {
                                return false;
                            }
                            break;
                        case "SQL":
                            if (!CreateSql(ref xRunSql, xTemp, sServerVer, out sError))
                            {
                                return false;
                            }
                            break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Queues one ALTER TABLE ADD for each column definition that has a name and is not yet in
        /// the table. For example, name C1, type int, no length, default 0 and any "允许空" other than
        /// N gives "ALTER TABLE T ADD C1 int null DEFAULT 0 WITH VALUES". With "允许空" N, no
        /// nullability keyword is added.
        /// </summary>
        private bool AddTableColumn(ref XmlElement xRunSql, XmlElement xColumnConfig, string TableName, DataTable dtTable, out string sError)
        {
            sError = "";
            int iLen = xColumnConfig.ChildNodes.Count;
            for (int s = 0; s < iLen; s++)
            {
                if (xColumnConfig.ChildNodes[s].NodeType == XmlNodeType.Element)
                {
                    XmlElement xTemp1 = (XmlElement)xColumnConfig.ChildNodes[s];
                    string cName = xTemp1.GetAttribute("名称");
                    string cType = xTemp1.GetAttribute("类型");
                    string cLong = xTemp1.GetAttribute("长度");
                    string cDefalt = xTemp1.GetAttribute("默认值");
                    string cEmep = "";
                    if (xTemp1.GetAttribute("允许空").ToUpper() != "N")
                    {
                        cEmep = "null";
                    }
                    if (cName == "")
                    {
                        continue;
                    }
                    //判断是否存在,不存在才创建
                    if (dtTable.Columns.Contains(cName))
                    {
                        // Existing columns are skipped, so running the same step again does not
                        // fail on columns it has already added.
                        continue;
                    }
                    string xFiledSql = "";
                    if (cName != "" && cType != "")
                    {
                        xFiledSql = "ALTER TABLE " + TableName + " ADD " + cName + " " + cType;
                    }
                    if (cLong != "")
                    {
                        xFiledSql += "(" + cLong + ") " + cEmep;
                    }
                    else
                    {
                        xFiledSql += " " + cEmep;
                    }
                    if (cDefalt != "")
                    {
                        xFiledSql += " DEFAULT " + cDefalt + " WITH VALUES";
                    }
                    XmlElement xRun = xRunSql.OwnerDocument.CreateElement("项");
                    xRun.InnerText = xFiledSql;
                    xRunSql.AppendChild(xRun);
                }
            }
            return true;
        }
        /// <summary>
        /// Queues a DROP COLUMN for each named column that exists in the table. When "约束" is set,
        /// it first drops that SQL Server default constraint (sysobjects xtype 'D'), but only if it
        /// exists; otherwise a dropped column's bound default could block the DROP.
        /// </summary>
        private bool DeleteTableColumn(ref XmlElement xRunSql, XmlElement xColumnConfig, string TableName, DataTable dtTable, out string sError)
        {
            sError = "";
            int iLen = xColumnConfig.ChildNodes.Count;
            for (int s = 0; s < iLen; s++)
            {
                if (xColumnConfig.ChildNodes[s].NodeType == XmlNodeType.Element)
                {
                    XmlElement xTemp1 = (XmlElement)xColumnConfig.ChildNodes[s];
                    string cName = xTemp1.GetAttribute("名称");
                    string Yue = xTemp1.GetAttribute("约束");
                    string xFiledSql = "";
                    if (cName == "")
                    {
                        continue;
                    }
                    if (!dtTable.Columns.Contains(cName))
                    {
                        continue;
                    }

                    if (cName != "")
                    {
                        if (Yue != "")
                        {
                            xFiledSql = "if exists(select 1 from sysobjects where name='" + Yue + "' and xtype='D ') begin "
                                + "ALTER TABLE " + TableName + " Drop constraint " + Yue + " end ";
                        }
                        xFiledSql = xFiledSql + "\n    ALTER TABLE " + TableName + " DROP COLUMN " + cName;
                    }
                    XmlElement xRun = xRunSql.OwnerDocument.CreateElement("项");
                    xRun.InnerText = xFiledSql;
                    xRunSql.AppendChild(xRun);

                }
            }
            return true;
        }
        /// <summary>
        /// With "新名称", queues two sp_rename calls, old name to Tmp_d_7 and then to the new name.
        /// The rename is skipped when the old column is missing or the new one already exists.
        /// Without it, queues an optional default-constraint drop and an ALTER COLUMN. For example,
        /// C1, int, "允许空" N gives "ALTER TABLE T ALTER COLUMN C1 int not null". Any "允许空" other
        /// than Y or N adds no nullability clause.
        /// </summary>
        private bool AlterTableColumn(ref XmlElement xRunSql, XmlElement xColumnConfig, string TableName, DataTable dtTable, out string sError)
        {
            sError = "";
            int iLen = xColumnConfig.ChildNodes.Count;
            for (int s = 0; s < iLen; s++)
            {
                if (xColumnConfig.ChildNodes[s].NodeType == XmlNodeType.Element)
                {
                    XmlElement xTemp1 = (XmlElement)xColumnConfig.ChildNodes[s];
                    string cName = xTemp1.GetAttribute("名称");
                    string cNameNew = xTemp1.GetAttribute("新名称");
                    string xFiledSql = "";

                    if (cNameNew != "")
                    {
                        if (cName == "")
                        {
                            continue;
                        }
                        if (cName == "" || cNameNew == "")
                        {
                            continue;
                        }
                        if (!dtTable.Columns.Contains(cName))
                        {
                            continue;
                        }
                        if (dtTable.Columns.Contains(cNameNew))
                        {
                            continue;
                        }

                        if (cName != "")
                        {
                            xFiledSql = "EXECUTE sp_rename N'dbo." + TableName + "." + cName + "', N'Tmp_d_7', 'COLUMN';" +
                                     "EXECUTE sp_rename N'dbo." + TableName + ".Tmp_d_7', N'" + cNameNew + "', 'COLUMN'";
                        }
                    }
                    else
                    {
                        string Yue = xTemp1.GetAttribute("约束");
                        string cType = xTemp1.GetAttribute("类型");
                        string cLong = xTemp1.GetAttribute("长度");
                        string cEmep = "";
                        if (xTemp1.GetAttribute("允许空").ToUpper() == "Y")
                        {
                            cEmep = "null";
                        }
                        if (xTemp1.GetAttribute("允许空").ToUpper() == "N")
                        {
                            cEmep = "not null";
                        }

                        if (cName != "" && cType != "")
                        {
                            if (Yue != "")
                            {
                                xFiledSql = "if exists(select 1 from sysobjects where name='" + Yue + "' and xtype='D ') begin "
                                 + "ALTER TABLE " + TableName + " Drop constraint " + Yue + " end ";
                            }
                            xFiledSql = xFiledSql + "\n ALTER TABLE " + TableName + " ALTER COLUMN " + cName + " " + cType;
                        }
                        if (cLong != "")
                        {
                            xFiledSql += "(" + cLong + ") ";
                        }
                        xFiledSql += " " + cEmep;
                    }
                    XmlElement xRun = xRunSql.OwnerDocument.CreateElement("项");
                    xRun.InnerText = xFiledSql;
                    xRunSql.AppendChild(xRun);

                }
            }
            return true;
        }
        //根据文件生成更新语句
        private bool CreateSql(ref XmlElement xRunSql, XmlElement xSqlConfig, string sServer, out string sError)
        {
            sError = "";
            int iLen = xSqlConfig.ChildNodes.Count;
            if (xSqlConfig.GetAttribute("执行文本") != "")
            {
                string FilePath = Application.StartupPath + "\\" + sServer + xSqlConfig.GetAttribute("执行文本");
                if (!ExecuteSqlFile(FilePath, out sError))
                {
                    return false;
                }
                if (sError != "")
                {
                    return false;
                }
            }

            for (int i = 0; i < iLen; i++)
            {
                if (xSqlConfig.ChildNodes[i].NodeType == XmlNodeType.Text)
                {
                    string xSql = xSqlConfig.ChildNodes[i].Value;
                    if (xSql == "")
                    {
                        continue;
                    }
                    // Multiline mode lets ^ and $ match at each line, so a line holding only GO
                    // (any case) becomes a space. "select 1\nGO\nselect 2" becomes one batch,
                    // "select 1\n \nselect 2".
                    xSql = Regex.Replace(xSql, @"^\s*GO\s*$", " ", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    XmlElement xRunTextSql = xRunSql.OwnerDocument.CreateElement("项");
                    xRunTextSql.InnerText = xSql;
                    xRunSql.AppendChild(xRunTextSql);
                }
            }
            return true;
        }
        /// <summary>
        /// Splits a SQL script into batches at lines that read GO after trimming, drops empty
        /// lines, and runs the batches in order through ExecuteCommand. For example, the lines "a",
        /// "GO", "b" give the batches "a\r\n" and "b\r\n". File.OpenText reads the file as UTF-8.
        /// </summary>
        public static bool ExecuteSqlFile(String varFileName, out string sError)
        {
            sError = "";
            if (!File.Exists(varFileName))
            {
                sError = "SQL执行文件" + varFileName + "没有找到!";
                return false;
            }
            StreamReader objStreamSqlFile = File.OpenText(varFileName);
            ArrayList arSqlList = new ArrayList();
            string strSql = "";
            string strTempSql = "";
            while (objStreamSqlFile.Peek() > -1)
            {
                strTempSql = objStreamSqlFile.ReadLine();
                if (strTempSql == "")
                {
                    continue;
                }
                if (strTempSql.Trim().ToUpper() != "GO")
                {
                    strSql += strTempSql;
                    strSql += "\r\n";//在最后还是要加一个换行，要不然都在n一行中，如果SQL语句中有整行注释"--..."将全部后面语句构成注释，导至不能和起来;
                }
                else
                {
                    arSqlList.Add(strSql);
                    strSql = "";
                }
            }
            objStreamSqlFile.Close();
            // Text after the last GO line becomes the final batch, so a script without any GO runs
            // as a single batch.
            if (strSql != "")
            {
                arSqlList.Add(strSql);
            }
            try
            {
                ExecuteCommand(arSqlList, out sError);
                return sError == "";
            }
            catch (Exception e)
            {
                sError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs the batches in list order and stops at the first one that reports an error. If a
        /// batch throws, the statement that was running is written to the error file along with the
        /// message.
        /// </summary>
        private static void ExecuteCommand(ArrayList varSqlList, out string sError)
        {
            sError = "";
            string strSql = "";
            try
            {
                foreach (string strItemSql in varSqlList)
                {
                    strSql = strItemSql;
                    Common.LocalDataBase.GetDataSet(strItemSql, out sError);//执行SQL
                    if (sError != "")
                    {
                        return;
                    }
                }
            }catch(Exception eError)
            {
                sError = eError.Message;
                Common.ErrorLog.CreatErrorFile(eError.Message+"\n执行的语句:"+strSql+" 可能有误!");
            }
        }


        /// <summary>
        /// 开始将服务器上的文件拷贝到指定地方
        /// </summary>
        private bool BeginLoadWebFile(ArrayList GetNeedLoadFilesName, ArrayList GetDownLoadFilesName, string sServerVer, string sLocalVer, bool IsMustDown,  out string sError)
        {
            sError = "";
            bool isSucess = true;
            int LoadFileIndex = 0;
            int LoadFileSum = GetNeedLoadFilesName.Count;
            if (GetNeedLoadFilesName.Count == GetDownLoadFilesName.Count)
            {
                foreach (Object SaveFileFlag in GetNeedLoadFilesName)
                {
                    LoadFileIndex = LoadFileIndex + 1;
                    // If the log box has already been disposed, the loop stops with false and an
                    // empty error.
                    if (richTextBox1.IsDisposed)
                    {
                        sError = "";
                        return false;
                    }
                    richTextBox1.Text = richTextBox1.Text + "下载文件：" + Path.GetFileName(GetNeedLoadFilesName[LoadFileIndex - 1].ToString());
                    richTextBox1.SelectionStart = richTextBox1.Text.Length;
                    richTextBox1.ScrollToCaret();
                    // Integer percentage of files started: with 3 files the bar shows 33, 66 and
                    // then 100. An empty list never enters the loop, so there is no division by
                    // zero.
                    pbDownFile.Value = (LoadFileIndex * 100) / LoadFileSum;
                    label1.Text = "更新进度:" + pbDownFile.Value.ToString() + "%　目前正在更新文件：" + Path.GetFileName(GetNeedLoadFilesName[LoadFileIndex - 1].ToString());
                    notifyIcon1.Text = sNotifyIconText + "\n更新已经完成：" + pbDownFile.Value.ToString() + "%";
                    Application.DoEvents();
                    if (SaveFileFlag != null)
                    {

                        if (DownWebFile(GetNeedLoadFilesName[LoadFileIndex - 1].ToString(), GetDownLoadFilesName[LoadFileIndex - 1].ToString(), sServerVer,sLocalVer,IsMustDown, out sError))
                        {
                            richTextBox1.Text = richTextBox1.Text + "（成功）\n\r";
                            richTextBox1.SelectionStart = richTextBox1.Text.Length;
                            richTextBox1.ScrollToCaret();

                        }
                        else
                        {
                            richTextBox1.Text = richTextBox1.Text + "（失败）\n\r";
                            richTextBox1.SelectionStart = richTextBox1.Text.Length;
                            richTextBox1.ScrollToCaret();
                            isSucess = false;
                        }
                    }
                }
            }
            return isSucess;
        }

        /// <summary>
        /// 获取需要下载的文件
        /// </summary>
        /// <param name="xProject"></param>
        /// <param name="ServerName"></param>
        /// <param name="GetNeedLoadFilesName"></param>
        /// <param name="GetDownLoadFilesName"></param>
        /// <returns></returns>
        private bool GetNeedDownFileList(XmlElement xProject, string ServerName, ref ArrayList GetNeedLoadFilesName, ref ArrayList GetDownLoadFilesName, string sServerVer,out string sError)
        {
            sError = "";
            sUpGradeFile = xProject.GetAttribute("升级文件");
            foreach (XmlNode FolderXmlNode in xProject.ChildNodes)
            {
                if (FolderXmlNode.NodeType == XmlNodeType.Element)
                {
                    XmlElement FolderXmlElement = (XmlElement)FolderXmlNode;
                    string FolderName = FolderXmlElement.GetAttribute("文件夹");
                    switch (FolderXmlElement.Name)
                    {
                        case "公共项":
                            break;
                        default:
                            // Except for "公共项", elements not marked "指定路径" read their server files
                            // from a "Default" subfolder, for example "\bin" becomes
                            // "\bin\Default".
                            switch (FolderXmlElement.GetAttribute("保存类型"))
                            {
                                case "指定路径":
                                    break;
                                default:
                                    if(FolderXmlElement.Name !="版本升级")
                                    {
                                    FolderName += "\\Default";
                                    }
                                    break;
                            }
                            break;
                    }
                    if (FolderXmlElement.Name == "版本升级")
                    {
                        sDownWebFilePath = FolderName;
                        sDownWebServerName = ServerName;
                        xDownWebFileXml = FolderXmlElement;
                    }
                    else
                    {
                        GetWebDownLoadFileArray(FolderName, ServerName, FolderXmlElement, ref GetNeedLoadFilesName, ref GetDownLoadFilesName, sServerVer,  out sError);
                        if (sError != "")
                        {
                            return false;
                        }
                    }


                }
            }
            return true;
        }


        /// <summary>
        /// 获取本地服务器上相应文件列表
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="ServerName"></param>
        /// <param name="GetNeedLoadFilesName"></param>
        /// <param name="GetDownLoadFilesName"></param>
        /// <returns></returns>
        private void GetWebDownLoadFileArray(string FilePath, string ServerName, XmlElement TempXml, ref ArrayList GetNeedLoadFilesName, ref ArrayList GetDownLoadFilesName, string sServerVer, out string sError)
        {
            sError = "";

            AutoUpgrade.CropWeb.GarroToService Garroto = Common.GetWebServerSet(out sError);
            string LocalPath = Garroto.GetLocalPath();
      

            string SavePath = Application.StartupPath;

            string[] GetAllFiles = new string[0];
            //获取文件列表
            try
            {
                 // A listing error is logged and returned in sError while the list stays empty.
                 // The caller decides whether that stops the upgrade.
                 GetAllFiles = Garroto.GetPathFiles(FilePath, out sError);
                if (sError != "")
                {
                    Common.ErrorLog.AppendErrorInfo(sError);
                }
            }
            catch (Exception ex)
            {
                sError = ex.Message;
                Common.ErrorLog.AppendErrorInfo(ex.Message);
            }

            foreach (string ServerTempFile in GetAllFiles)
            {
                string ServerFile = ServerTempFile.Replace(LocalPath, ServerName);
                string LocalFile = ServerFile.Replace(ServerName+ FilePath, "");
                switch (TempXml.Name)
                {
                    case "公共项":
                        break;
                    case "版本升级":
                        break;
                    default:
                        switch (TempXml.GetAttribute("保存类型"))
                        {
                            case "程序路径":
                                break;
                            case "指定路径":
                                string FilePatch = TempXml.GetAttribute("路径");
                                LocalFile = FilePatch + LocalFile;
                                break;
                            case "":
                                LocalFile = "\\Default" + LocalFile;
                                break;
                            default:
                                break;
                        }
                        break;

                }
                // Keeps only the folder part, because DownWebFile takes a directory and adds the
                // file name from the URL. For example "\Default\a.dll" becomes "\Default".
                int end = LocalFile.LastIndexOf("\\");
                LocalFile = LocalFile.Substring(0, end);
                ServerFile = ServerFile.Replace("\\", "/");
                GetNeedLoadFilesName.Add(ServerFile);//加到人列表中
                // An empty version, as used by UpGradeVerFile, saves straight under the program
                // folder and not under a version folder.
                if (sServerVer != "")
                {
                    GetDownLoadFilesName.Add(SavePath + "\\" + sServerVer + LocalFile);
                }
                else
                {
                    GetDownLoadFilesName.Add(SavePath +"\\"+ LocalFile);
                    
                }
            }

        }


        /// <summary>
        /// 获取本地版本号
        /// </summary>
        /// <returns></returns>
        private string GetCurrentVer(out string sError)
        {
            sError = "";
            //获取版本
            string sReturnVer = "1.0.0.0";
            XmlElement xSystemSetXml = Common.GetSystemSetXml();
            if (xSystemSetXml.GetAttribute("版本位置").ToUpper()=="F")
            {
                sReturnVer=xSystemSetXml.GetAttribute("软件版本");
            }else
            {
            try
            {
                DataSet myDs = Common.LocalDataBase.GetDataSet("select top 1 fVer from sys_ConfigInfo", out sError);
                if (myDs != null && myDs.Tables.Count > 0 && myDs.Tables[0].Rows.Count > 0)
                {
                    sReturnVer = myDs.Tables[0].Rows[0][0].ToString();
                }
            }
            catch
            {   }
            }
            return sReturnVer;
        }

        /// <summary>
        /// 获取服务器上版本
        /// </summary>
        /// <returns></returns>
        private string GetServerVer(out string sError)
        {
            sError = "";
            AutoUpgrade.CropWeb.GarroToService Garroto = Common.GetWebServerSet(out sError);
            if (Garroto == null)
            {
                return "";
            }
            return Garroto.GetSoftVer(Common.ProjectNodeName, null, out sError);
        }

        /// <summary>
        ///  下载文件
        /// 
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="Dir"></param>
        /// <returns></returns>
        public bool DownWebFile(string URL, string Dir, string sServerVer, string sLocalVer,  bool IsMustDown, out string sError)
        {
            sError = "";
            int Index = URL.LastIndexOf('/');
            string fileName = URL.Substring(Index + 1, URL.Length - Index - 1);
            if (fileName.ToUpper() == "THUMBS.DB")
            {
                return true;
            }
            string FileSavePath = Dir + '\\' + fileName;
            WebClient wc = new WebClient();
            try
            {
                // Only a WebException from building the request is caught here. Other exceptions
                // reach the caller.
                WebRequest.Create(URL);
            }
            catch (WebException ex)
            {
                sError = ex.Message;
                Common.ErrorLog.CreatErrorFile("数据同步出现错误：" + sError + "\n" + URL + "下载出错!");
                return false;
            }
            try
            {
                int end = FileSavePath.LastIndexOf("\\");
                string SavePath = FileSavePath.Substring(0, end);
       
                if (!Directory.Exists(SavePath))
                {
                    if (File.Exists(SavePath))
                    {
                        File.Delete(SavePath);
                    }
                    Directory.CreateDirectory(SavePath);
                }
                //判断文件是否和服务器上一致，不一致才进行下载


                if (!IsMustDown)
                {
                    // Unless the download is forced, the server-and-service prefix is replaced by
                    // a backslash so CheckFileVer gets a server-relative path. For example
                    // "S/svc/bin/a.dll" becomes "\bin/a.dll".
                    bool IsNeedDown = CheckFileVer(URL.Replace(sGetServerName+"/"+sGetServiceName+"/", "\\") , sServerVer, sLocalVer,FileSavePath);
                    if (!IsNeedDown)
                    {
                        Application.DoEvents();
                        return true;
                    }
                }
                if (File.Exists(FileSavePath))
                {
                    File.Delete(FileSavePath);
                }
                string SaveE = FileSavePath + "_E";
                if (File.Exists(SaveE))
                {
                    File.Delete(SaveE);
                }
                OnDownLoadFile odlFile = new OnDownLoadFile(wc.DownloadFile);
                // DownloadFile runs on a pool thread while this loop polls the size of the
                // temporary file. DoEvents keeps the window painting until the transfer ends.
                IAsyncResult Iar = odlFile.BeginInvoke(URL, SaveE, null, null);
                while (!Iar.IsCompleted)
                {
                    decimal ChangeByte = 0;//已下载的字节数
                    if (File.Exists(SaveE))
                    {
                        FileInfo dlFile = new FileInfo(SaveE);
                        if (dlFile.Exists)
                        {
                            // Shown in thousands of bytes; for example 2048 bytes display as
                            // 2.048.
                            ChangeByte = ((decimal)dlFile.Length) / 1000;
                        }
                    }
                    statusBarPanel2.Text = "已下载：" + ChangeByte.ToString() + "K字节";
                    Application.DoEvents();
                }
                // EndInvoke rethrows any exception from DownloadFile. Only a WebException is
                // turned into false here, and others propagate to the caller.
                odlFile.EndInvoke(Iar);
                FileInfo MoveFile = new FileInfo(SaveE);
                MoveFile.MoveTo(FileSavePath);
            }
            catch (WebException ex)
            {
                sError = ex.Message;
                Common.ErrorLog.CreatErrorFile("数据同步出现错误：下载" + URL + "出现错误!\n" + sError);
                return false;
            }
            finally
            {
                wc.Dispose();
            }
            return true;
        }
        /// <summary>
        /// 检查文件
        /// </summary>
        /// <returns></returns>
        private bool CheckFileVer(string URL, string sServerVer, string sLocalVer, string Path)
        {
            string sError = "";
            bool sIsNeedDown = true;
            AutoUpgrade.CropWeb.GarroToService Garroto = Common.GetWebServerSet(out sError);

            string sWebVer;

            string SeverFile = URL;
            if (URL.IndexOf("/" + sGetServiceName+"/") > 0 && URL.IndexOf("http://") >= 0)
            {
                SeverFile = SeverFile.Substring(SeverFile.IndexOf("/" + sGetServiceName + "/") + ("/" + sGetServiceName + "/").Length);
            }
            SeverFile = SeverFile.Replace("/", "\\");
            sWebVer = Garroto.GetFileVer(SeverFile, out sError);
            if (sWebVer == null)
            {
                sWebVer = "";
            }
            if (File.Exists(Path))
            {
                if (sWebVer == "" && sLocalVer == sServerVer && sLocalVer != "" && sServerVer != "")
                {
                    sIsNeedDown = false;
                }
                else
                {
                    System.Diagnostics.FileVersionInfo LVer = System.Diagnostics.FileVersionInfo.GetVersionInfo(Path);
                    if (sWebVer == LVer.FileVersion || LVer.FileVersion == null)    //判断是否可以升级
                    {
                        sIsNeedDown = false;
                    }
                }
            }
            else
            {
                if (sServerVer != "")
                {
                    string sLocalFileName = Path.Replace("\\" + sServerVer, "");
                    if (File.Exists(sLocalFileName))
                    {
                        System.Diagnostics.FileVersionInfo LVer = System.Diagnostics.FileVersionInfo.GetVersionInfo(sLocalFileName);
                        if (sWebVer == LVer.FileVersion && sWebVer != "")
                        {
                            sIsNeedDown = false;
                        }
                        if (sWebVer == "" && sLocalVer == sServerVer && sLocalVer != "" && sServerVer != "")
                        {
                            sIsNeedDown = false;
                        }
                    }
                }
            }
            return sIsNeedDown;
        }
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            ShowUpgradeForm();
        }

        private void notifyIcon1_MouseMove(object sender, MouseEventArgs e)
        {
            
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            ShowUpgradeForm();
        }

        /// <summary>
        /// Shows the ready balloon again each time the timer interval passes, until the process
        /// ends.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            notifyIcon1.ShowBalloonTip(0);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tray icon, the menu and the progress layout. Here it sets the defaults that
        /// the code above changes later: the icon is visible, button1 is hidden until RunUpGrade
        /// succeeds, and the timer's 600000 ms is replaced in BeginUpDate. It also wires Load and
        /// FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.显示升级进度ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pbDownFile = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.l_Ver = new System.Windows.Forms.Label();
            this.l_DownFile = new System.Windows.Forms.Label();
            this.l_DataBase = new System.Windows.Forms.Label();
            this.l_Complate = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblServer = new System.Windows.Forms.Label();
            this.lblLocal = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "系统文件正在下载中，点击查看下载进度!";
            this.notifyIcon1.BalloonTipTitle = "版本更新";
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "系统升级中，双击查看升级进度...";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.BalloonTipClicked += new System.EventHandler(this.notifyIcon1_BalloonTipClicked);
            this.notifyIcon1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseMove);
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.显示升级进度ToolStripMenuItem,
            this.toolStripSeparator1,
            this.退出ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(147, 54);
            // 
            // 显示升级进度ToolStripMenuItem
            // 
            this.显示升级进度ToolStripMenuItem.Name = "显示升级进度ToolStripMenuItem";
            this.显示升级进度ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.显示升级进度ToolStripMenuItem.Text = "显示升级进度";
            this.显示升级进度ToolStripMenuItem.Click += new System.EventHandler(this.显示升级进度ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // pbDownFile
            // 
            this.pbDownFile.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbDownFile.Location = new System.Drawing.Point(0, 21);
            this.pbDownFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pbDownFile.Name = "pbDownFile";
            this.pbDownFile.Size = new System.Drawing.Size(333, 22);
            this.pbDownFile.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("宋体", 9F);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(333, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "更新进度";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.richTextBox1.Location = new System.Drawing.Point(158, 18);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(333, 173);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.statusBarPanel1.MinWidth = 100;
            this.statusBarPanel1.Name = "statusBarPanel1";
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel2.MinWidth = 100;
            this.statusBarPanel2.Name = "statusBarPanel2";
            this.statusBarPanel2.Width = 384;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 66);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(500, 281);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // groupBox1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 3);
            this.groupBox1.Controls.Add(this.richTextBox1);
            this.groupBox1.Controls.Add(this.panel4);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(3, 4);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(494, 238);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "下载信息";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.pbDownFile);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(158, 191);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(333, 43);
            this.panel4.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tableLayoutPanel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(3, 18);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(155, 216);
            this.panel3.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.Controls.Add(this.l_Ver, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.l_DownFile, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.l_DataBase, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.l_Complate, 0, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(155, 216);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // l_Ver
            // 
            this.l_Ver.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_Ver.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_Ver.ForeColor = System.Drawing.Color.RoyalBlue;
            this.l_Ver.Location = new System.Drawing.Point(3, 0);
            this.l_Ver.Name = "l_Ver";
            this.l_Ver.Size = new System.Drawing.Size(149, 51);
            this.l_Ver.TabIndex = 1;
            this.l_Ver.Tag = "版本比对";
            this.l_Ver.Text = "    版本比对";
            this.l_Ver.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_DownFile
            // 
            this.l_DownFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_DownFile.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_DownFile.ForeColor = System.Drawing.Color.RoyalBlue;
            this.l_DownFile.Location = new System.Drawing.Point(3, 51);
            this.l_DownFile.Name = "l_DownFile";
            this.l_DownFile.Size = new System.Drawing.Size(149, 51);
            this.l_DownFile.TabIndex = 1;
            this.l_DownFile.Tag = "文件下载";
            this.l_DownFile.Text = "    文件下载";
            this.l_DownFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_DataBase
            // 
            this.l_DataBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_DataBase.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_DataBase.ForeColor = System.Drawing.Color.RoyalBlue;
            this.l_DataBase.Location = new System.Drawing.Point(3, 102);
            this.l_DataBase.Name = "l_DataBase";
            this.l_DataBase.Size = new System.Drawing.Size(149, 51);
            this.l_DataBase.TabIndex = 1;
            this.l_DataBase.Tag = "升级数据库";
            this.l_DataBase.Text = "    升级数据库";
            this.l_DataBase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_Complate
            // 
            this.l_Complate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_Complate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_Complate.ForeColor = System.Drawing.Color.RoyalBlue;
            this.l_Complate.Location = new System.Drawing.Point(3, 153);
            this.l_Complate.Name = "l_Complate";
            this.l_Complate.Size = new System.Drawing.Size(149, 51);
            this.l_Complate.TabIndex = 1;
            this.l_Complate.Tag = "完成";
            this.l_Complate.Text = "    完成";
            this.l_Complate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button1.Location = new System.Drawing.Point(421, 250);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(76, 27);
            this.button1.TabIndex = 4;
            this.button1.Text = "开始更新";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 347);
            this.statusBar1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.statusBarPanel2});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(500, 23);
            this.statusBar1.TabIndex = 11;
            this.statusBar1.Text = "statusBar1";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 20F);
            this.label2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label2.Location = new System.Drawing.Point(139, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(244, 27);
            this.label2.TabIndex = 1;
            this.label2.Text = "软 件 自 动 更 新";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblServer);
            this.panel2.Controls.Add(this.lblLocal);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(500, 66);
            this.panel2.TabIndex = 9;
            // 
            // lblServer
            // 
            this.lblServer.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(304, 42);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(68, 17);
            this.lblServer.TabIndex = 2;
            this.lblServer.Text = "最新版本：";
            // 
            // lblLocal
            // 
            this.lblLocal.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblLocal.AutoSize = true;
            this.lblLocal.Location = new System.Drawing.Point(136, 42);
            this.lblLocal.Name = "lblLocal";
            this.lblLocal.Size = new System.Drawing.Size(68, 17);
            this.lblLocal.TabIndex = 2;
            this.lblLocal.Text = "本地版本：";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(60, 8);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 600000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 370);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动更新";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
 
    }
}
