/*
 * Runs a manual software update from a web server. Main checks the local configuration and running
 * processes before it shows the form. The button handler stores the credentials in Common, checks
 * the login through the CropWeb service and calls UpDataSoft. UpDataSoft downloads LoadFile.Xml,
 * turns its nodes into two parallel lists (web URLs and local folders) and downloads each file
 * through DownWebFile. BeginUpdateDataBase then replays version entries from the upgrade config,
 * each with its own files and SQL. UpDataSoft fills the fields that GetServiceName, UpGradeVerFile
 * and BeginUpdateDataBase later read, so it must run first. rbSelectUpdate decides whether
 * CheckFileVer can skip a file whose version is unchanged.
 */
namespace Upgrade
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Xml;
    using System.Windows.Forms;
    using System.Data;
    using System.Collections;
    using Upgrade.CropWeb;
    using System.Net;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class UpgradeMainForm : System.Windows.Forms.Form
    {
        //定义输入参数
        private string UpdataTypeName="部分";
        //下载文件程序
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// When checked, DownWebFile asks CheckFileVer whether each file really needs downloading.
        /// rbAllUpdate sits in the same group box, so the two are mutually exclusive. The designer
        /// checks this one by default, and InitForm may switch to rbAllUpdate.
        /// </summary>
        private System.Windows.Forms.RadioButton rbSelectUpdate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbAllUpdate;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel2;
        /// <summary>
        /// Service folder name cached by GetServiceName on its first call and kept for the life of
        /// the form. It stays empty until UpDataSoft calls GetServiceName, and CheckFileVer and
        /// DownWebFile build URL fragments from it.
        /// </summary>
        public string sGetServiceName = "";
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar pbDownFile;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbAppServer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPassWord;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Server URL, folder and node of the "版本升级" entry in LoadFile.Xml. All three are set
        /// together in UpDataSoft and read by UpGradeVerFile, which does nothing while
        /// sDownWebFilePath is still empty.
        /// </summary>
        private string  sDownWebServerName = "";
        private string sDownWebFilePath = "";
        private XmlElement xDownWebFileXml = null;
        private int iSpeed = 0;
        /// <summary>
        /// The "项目" attribute of the "应用层" node. When it is non-empty, UpDataSoft reads the child
        /// of LoadFile.Xml with that name instead of the root.
        /// </summary>
        private string sProjectName = "";
        /// <summary>
        /// The "升级文件" attribute of the selected LoadFile.Xml node. BeginUpdateDataBase appends it
        /// to the server URL and fails with a message when it is empty.
        /// </summary>
        private string sUpGradeFile = "";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The argument is the update mode, passed on from Main's first command-line argument or
        /// "部分" by default.
        /// </summary>
        public UpgradeMainForm(string updatatypename)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // InitForm writes into controls, so it must run after InitializeComponent has created
            // them.
            InitForm(updatatypename);

        }
        //初始化程序
        private void InitForm(string updatatypename)
        {
            // Only the exact text "部分" selects the selective update; any other value, for example
            // "全部", selects the full update.
            UpdataTypeName = updatatypename;
            if (UpdataTypeName=="部分")
            {
                rbSelectUpdate.Checked=true;
                rbAllUpdate.Checked=false;
            }
            else
            {
                rbAllUpdate.Checked=true;
                rbSelectUpdate.Checked=false;

            }
            XmlElement xSysSet=Common.GetSystemSetXml();
            if (xSysSet!=null)
            {
                // The saved login name prefills the user box, so only the password has to be
                // typed.
                XmlElement x=(XmlElement)xSysSet.SelectSingleNode("本地数据");
                if (x!=null)
                {
                    txtUserName.Text=x.GetAttribute("登录名");
                }
                XmlElement xAppLay=(XmlElement)xSysSet.SelectSingleNode("应用层");
                if (xAppLay!=null)
                {
                    // The saved server address prefills the box. SaveUserInputServerName writes it
                    // back after a successful login.
                    tbAppServer.Text=xAppLay.GetAttribute("名称");
                    // An empty "软件版本" means no version has been recorded locally. This overrides
                    // the mode chosen from the argument and forces a full update.
                    if (xAppLay.GetAttribute("软件版本")=="")
                    {
                        rbAllUpdate.Checked=true;
                        rbSelectUpdate.Checked=false;            
                    }
                }
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are disposed only on an explicit Dispose call, not during
            // finalization.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeMainForm));
            this.button1 = new System.Windows.Forms.Button();
            this.rbSelectUpdate = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pbDownFile = new System.Windows.Forms.ProgressBar();
            this.rbAllUpdate = new System.Windows.Forms.RadioButton();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbAppServer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(391, 38);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(81, 24);
            this.button1.TabIndex = 3;
            this.button1.Text = "开始更新 &U";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // rbSelectUpdate
            // 
            this.rbSelectUpdate.Checked = true;
            this.rbSelectUpdate.Location = new System.Drawing.Point(10, 20);
            this.rbSelectUpdate.Name = "rbSelectUpdate";
            this.rbSelectUpdate.Size = new System.Drawing.Size(112, 24);
            this.rbSelectUpdate.TabIndex = 1;
            this.rbSelectUpdate.TabStop = true;
            this.rbSelectUpdate.Text = "选择性更新";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pbDownFile);
            this.groupBox1.Controls.Add(this.rbAllUpdate);
            this.groupBox1.Controls.Add(this.rbSelectUpdate);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(475, 93);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "更新选择";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "更新进度";
            // 
            // pbDownFile
            // 
            this.pbDownFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDownFile.Location = new System.Drawing.Point(6, 66);
            this.pbDownFile.Name = "pbDownFile";
            this.pbDownFile.Size = new System.Drawing.Size(461, 16);
            this.pbDownFile.TabIndex = 3;
            // 
            // rbAllUpdate
            // 
            this.rbAllUpdate.Location = new System.Drawing.Point(122, 20);
            this.rbAllUpdate.Name = "rbAllUpdate";
            this.rbAllUpdate.Size = new System.Drawing.Size(112, 24);
            this.rbAllUpdate.TabIndex = 2;
            this.rbAllUpdate.Text = "全部更新";
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 230);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.statusBarPanel2});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(475, 22);
            this.statusBar1.TabIndex = 3;
            this.statusBar1.Text = "statusBar1";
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
            this.statusBarPanel2.Width = 359;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(475, 93);
            this.panel1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(475, 64);
            this.panel2.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("隶书", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label2.Location = new System.Drawing.Point(128, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(213, 33);
            this.label2.TabIndex = 1;
            this.label2.Text = "软件手动更新";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(32, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // tbAppServer
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.tbAppServer, 3);
            this.tbAppServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbAppServer.Location = new System.Drawing.Point(56, 38);
            this.tbAppServer.Name = "tbAppServer";
            this.tbAppServer.Size = new System.Drawing.Size(329, 21);
            this.tbAppServer.TabIndex = 2;
            this.tbAppServer.Text = "http://127.0.0.1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 38);
            this.label3.TabIndex = 7;
            this.label3.Text = "服务器";
            // 
            // txtPassWord
            // 
            this.txtPassWord.AcceptsReturn = true;
            this.txtPassWord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPassWord.Location = new System.Drawing.Point(240, 13);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new System.Drawing.Size(145, 21);
            this.txtPassWord.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 138F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 151F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtPassWord, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbAppServer, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtUserName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.button1, 4, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 157);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(475, 73);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "用户名";
            // 
            // txtUserName
            // 
            this.txtUserName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtUserName.Location = new System.Drawing.Point(56, 13);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(132, 21);
            this.txtUserName.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(194, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "密码";
            // 
            // UpgradeMainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(475, 252);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgradeMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "手动更新";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread] static void  Main(string[] UpgradeParament)
        {
            //校验软件更新
            XmlElement xSysSet = Common.GetSystemSetXml();
            // A missing configuration stops the updater before any form is created.
            if (xSysSet == null)
            {
                MessageBox.Show("系统缺少配置文件“ConfigInfo”!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Application.Exit does not leave Main, so each failed check also returns straight
                // away.
                Application.Exit();
                return;
            }
            else
            {
                //判断主程序是否已经运行
                string sMainProcessName = xSysSet.GetAttribute("执行程序");
                // "执行程序" names the main program that is launched after a successful update.
                // Without it, the running-process check below has nothing to test.
                if (sMainProcessName == "")
                {
                    MessageBox.Show("系统配置文件“ConfigInfo”节点“配置信息”中缺少“执行程序”属性!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
                else
                {
                    string sUpGradeProcessName = xSysSet.GetAttribute("升级程序");
                    if (sUpGradeProcessName == "")
                    {
                       MessageBox.Show("系统配置文件“ConfigInfo”节点“配置信息”中缺少“升级程序”属性!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                        return;
                    }
                    // Backslashes become the platform separator so FileInfo can split the path.
                    // The name without its extension is what GetProcessesByName expects, for
                    // example "\Bin\App.exe" gives "App".
                    FileInfo fileMainPath = new FileInfo(sMainProcessName.Replace('\\', Path.DirectorySeparatorChar));
                    FileInfo fileUpgradePath=new FileInfo(sUpGradeProcessName.Replace('\\', Path.DirectorySeparatorChar));
                    sMainProcessName = fileMainPath.Name.Replace(fileMainPath.Extension, "");
                    sUpGradeProcessName = fileUpgradePath.Name.Replace(fileUpgradePath.Extension, "");

                    //判断主程序是否被启动
                    Process[] p = System.Diagnostics.Process.GetProcessesByName(sMainProcessName);
                    // One or more running instances of the main program stop the updater.
                    if (p.Length >= 1)
                    {
                        MessageBox.Show("系统检测到应用程序正在执行!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                        return;
                    }

                    // When "升级程序" names this executable, this instance is counted itself. A count
                    // of 1 therefore means no other updater is running, and 2 or more means one
                    // already is.
                    Process[] pUpgradeprocess = System.Diagnostics.Process.GetProcessesByName(sUpGradeProcessName);

                    if (pUpgradeprocess.Length <= 1)
                    {//升级程序只启动开启一个

                        string sUpdatename = "部分";

                        // Only the first argument is used; without one the selective mode "部分"
                        // applies.
                        if (UpgradeParament.Length > 0)
                        {
                            sUpdatename = UpgradeParament[0];
                        }

                        UpgradeMainForm frmUpgrade = new UpgradeMainForm(sUpdatename);
                        // Application.Run blocks until the form closes, so Main returns only after
                        // the update form is gone.
                        Application.Run(frmUpgrade);
                        return;
                    }
                    else
                    {
                        MessageBox.Show("系统检测到升级程序已经在执行!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                        return;
                    }
                }
            }//end
        }//endMain


        /// <summary>
        /// 软件更新
        /// </summary>
        #region 订阅事件
        //定义
        public delegate void OnDownLoadFile(string URL, string Path);	   //声明委托 
        #endregion

        #region 开始更新
        /// <summary>
        /// The credentials go into Common before BeginUpdata runs. Common.PassWord holds the 3DES
        /// form keyed by the user name, while the login check sends the plain text separately.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Common.UserName = txtUserName.Text;
            Common.PassWord = Common.String.Encrypt3DES(txtPassWord.Text, Common.UserName);
            Common.DataServer = tbAppServer.Text;

            // On success BeginUpdata has already asked the application to exit. Otherwise control
            // returns here with the inputs still locked.
            BeginUpdata();
            // The controls are re-enabled whatever the outcome, so after a failed login or update
            // the user can correct the input and try again.
            button1.Enabled = true;
            rbAllUpdate.Enabled = true;
            rbSelectUpdate.Enabled = true;
            tbAppServer.Enabled = true;
            txtUserName.Enabled = true;
            txtPassWord.Enabled = true;
        }
        /// <summary>
        /// Validates the input, checks the login against the web service and saves the server
        /// address. Each failing step shows a message and returns false, and nothing is saved in
        /// that case.
        /// </summary>
        private bool SaveUserInputServerName()
        {
            // Whitespace-only entries count as empty. The focus moves to the offending box so the
            // user can correct it directly.
            if (txtUserName.Text.Trim() == "")			 
            {
                MessageBox.Show("请输入用户名!","信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
                txtUserName.Select();
                return false;
            }
            if (tbAppServer.Text.Trim() == "")			 
            {
                MessageBox.Show("请输入连接的服务器地址!","信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
                tbAppServer.Select();
                return false;
            }
            // The configuration is read again here rather than reused from InitForm, so the save
            // below writes back the current file contents.
            XmlElement xSysSet=Common.GetSystemSetXml();
            if (xSysSet==null)
            {
                MessageBox.Show("缺少系统本地配置文件ConfigInfo.Xml!请重新下载客户端程序!","信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
                return false;			
            }
 
            XmlElement xAppLay=(XmlElement)xSysSet.SelectSingleNode("应用层");
            if (xAppLay==null)
            {
                MessageBox.Show("本地配置文件ConfigInfo.Xml有错误!请重新下载客户端程序!","信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
                return false;			
 
            }
            // The project node name must be set before the service call, because it is passed to
            // GetServerConnectString.
            Common.ProjectNodeName = xAppLay.GetAttribute("项目");

            string sError = "";
            string sPwd = "";
            try
            {
                // Any exception from building the service or calling it is reported as a network
                // failure. sError may already carry text from GetWebServerSet.
                CropWeb.GarroToService server = Common.GetWebServerSet(out sError);
                sPwd = server.GetServerConnectString(Common.UserName, txtPassWord.Text, Common.ProjectNodeName, out sError);
            }
            catch
            {
                MessageBox.Show("未能正确连接到WEB服务器!\n请检查网络是否通畅!" + sError, "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // A non-empty error from the service counts as a login failure even when a connection
            // string came back.
            if (sError != "")
            {
                MessageBox.Show("用户名或密码错误!\n" + sError);
                return false;			
            }
            // An empty connection string with no error also counts as wrong credentials.
            if (sPwd == "")
            {
                MessageBox.Show("输入的用户名或密码错误!");
                return false;			
            }
 
            if (tbAppServer.Text.Trim().IndexOf("http://") != 0)
            {
                tbAppServer.Text = "http://" + tbAppServer.Text.Trim();
            }
            // The address is stored in ConfigInfo.xml under the startup folder, so InitForm shows
            // it next time and UpDataSoft builds its URLs from it.
            xAppLay.SetAttribute("名称",tbAppServer.Text.Trim());
            xAppLay.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");
            return true;			
        }
        /// <summary>
        /// Order matters here: the login is checked, then the inputs are locked, then UpDataSoft
        /// runs. Only when UpDataSoft returns without throwing are the temporary files removed and
        /// the main program started. An early plain return from UpDataSoft, such as the user
        /// answering No to the "already latest" question, also reaches the launch step.
        /// </summary>
        private void BeginUpdata()
        {
            if (!SaveUserInputServerName())
            {
                return;
            }
            button1.Enabled = false;
            rbAllUpdate.Enabled = false;
            rbSelectUpdate.Enabled = false;
            tbAppServer.Enabled = false;
            txtUserName.Enabled = false;
            txtPassWord.Enabled = false;
            try
            {
                // Download, connection and database failures surface as exceptions, either thrown
                // by UpDataSoft itself or passed up from the helpers. Each one is shown here and
                // stops the launch.
                UpDataSoft();
            }
            catch (Exception UpdataErr)
            {
                System.Windows.Forms.MessageBox.Show("软件更新出现错误!\n" + UpdataErr.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //更新完成,执行web上的文件系统.exe文件
            string sUpPath = Application.StartupPath;
            string sPhotoNo = Common.GetNo();//取相馆编号
            XmlElement xConfigXml = Common.GetSystemSetXml();
            if (xConfigXml == null)
            {
                MessageBox.Show("缺少系统本地配置文件ConfigInfo.Xml!请重新下载客户端程序!", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string sFile = "";
            if (xConfigXml != null)
            {
                // The path is a plain concatenation, so "执行程序" is expected to start with a
                // separator, for example StartupPath + "\App.exe".
                sFile = Application.StartupPath + xConfigXml.GetAttribute("执行程序");
                if (xConfigXml.GetAttribute("类型") == "相馆")
                {
                    sFile = Application.StartupPath + xConfigXml.GetAttribute("执行程序");
                }
            }

            // LoadFile.Xml comes from UpDataSoft and UpgradeConfig.xml from BeginUpdateDataBase.
            // Both are deleted so that the next run downloads fresh copies.
            string sLoadFileXml = Application.StartupPath + "\\LoadFile.Xml";
            string sUpgradeConfigXml = Application.StartupPath + "\\UpgradeConfig.xml";
            if (System.IO.File.Exists(sLoadFileXml))
            {
                System.IO.File.Delete(sLoadFileXml);
            }
            if (System.IO.File.Exists(sUpgradeConfigXml))
            {
                System.IO.File.Delete(sUpgradeConfigXml);
            }
            // The main program is started and the updater asks to exit only when the executable
            // exists. Otherwise the form stays open with an error message.
            if (System.IO.File.Exists(sFile))
            {
                System.Diagnostics.Process.Start(sFile);
                Application.Exit();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("客户端执行文件" + sFile + "没有找到!\n请重新下载或许能修复该错误!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Returns the text before the first "/" of its argument and caches it in sGetServiceName.
        /// Callers pass the "服务" attribute without its first character, so
        /// "/WebService/GarroToService.asmx" gives "WebService/GarroToService.asmx" and then
        /// "WebService". Later calls return the cached value whatever they pass. An argument with
        /// no "/" makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private string GetServiceName(string sServerTempName)
        {
            //去掉服务名称后，得到原始服务名称
            //"/WebService/GarroToService.asmx"
            
            if (sGetServiceName != "")
            {
                return sGetServiceName;
            }
             
            int iIndex = sServerTempName.IndexOf("/");
            sGetServiceName = sServerTempName.Substring(0, iIndex);
            return sGetServiceName;
        }
        #region UpDataSoft
        /// <summary>
        /// Main update routine. It compares versions, downloads and reads LoadFile.Xml, collects
        /// every file to fetch from its element nodes and downloads them. It then reads the local
        /// database version and hands over to BeginUpdateDataBase. Download and database failures
        /// are thrown as exceptions for BeginUpdata to report.
        /// </summary>
        private void UpDataSoft()
        {
            statusBar1.Panels[0].Text = "软件版本更新检测中.....";
            // All work runs on the UI thread, so Refresh is needed for the status text to paint
            // before the next blocking step.
            this.Refresh();
            string sError = "";
            string sUpPath = Application.StartupPath;

            string sPhotoNo = Common.GetNo();//取相馆编号
             


            //开始子更新主程序
            //读取更新配置文件
            XmlElement xConfigXml1 = Common.GetSystemSetXml();
            if (xConfigXml1 == null)
            {
                MessageBox.Show("缺少系统本地配置文件ConfigInfo.Xml!请重新下载客户端程序!", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A configuration without "应用层" ends the routine silently, and BeginUpdata then goes
            // on to launch the main program.
            XmlElement xConfigXml = (XmlElement)xConfigXml1.SelectSingleNode("应用层");
            if (xConfigXml == null)
            {
                return;
            }
            sProjectName = xConfigXml.GetAttribute("项目");
            string sUpDataServer = xConfigXml.GetAttribute("名称");//变化的WEB升级文件路径
            string sFile = "/ConfigFile/LoadFile.Xml";
            string sLoadFile = sUpPath + "\\LoadFile.Xml";
            //服务器端文件路径
            string sWebPath = "";
            sUpDataServer = sUpDataServer + "/" + GetServiceName(xConfigXml.GetAttribute("服务").Substring(1));

            XmlElement xConfigXml2 = Common.GetSystemSetXml();
            if (xConfigXml2 != null)
            {
                sWebPath = System.Windows.Forms.Application.StartupPath + xConfigXml2.GetAttribute("执行程序");//当前类型相馆或UMS种子版：用来更新的执行文件
            }
            else
            {
                sError = "缺少系统文件ConfigInfo.XML";
                return;
            }
            //检验权限
            string sNowSoftVer = xConfigXml2.GetAttribute("软件版本");

            bool bCheack = true;
            string sType = xConfigXml2.GetAttribute("类型");
            // Configurations of type "相馆" pass false to GetVerNo and all others pass true.
            if (sType == "相馆")
            {
                bCheack = false;
            }
            string sServerVer = "";
 
            sServerVer = Common.GetVerNo(sPhotoNo, bCheack);
            #region 升级权限判断
            if (sNowSoftVer != "")
            {
                if (sNowSoftVer.Trim().ToUpper() == sServerVer.Trim().ToUpper())
                {
                    System.Windows.Forms.DialogResult iDler;
                    iDler = System.Windows.Forms.MessageBox.Show("已经是最新的软件，是否需要继续更新？", "询问", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    if (iDler == DialogResult.No)
                    {
                        return;
                    }
                }
                bool bIsUpDataAll = Common.CheackUpDataAll(sNowSoftVer, sServerVer);
            }
            #endregion

            statusBar1.Panels[0].Text = "软件版本检测完成,准备开始更新文件...";
            this.Refresh();
            // Deleting the old copy means CheckFileVer finds no local file and always asks for a
            // download. Without this, selective mode could keep a stale LoadFile.Xml.
            if (System.IO.File.Exists(sLoadFile))
            {
                System.IO.File.Delete(sLoadFile);
            }
            //取得配置文件，加载对比出升级的文件
            if (!DownWebFile(sUpDataServer + sFile, sUpPath, sPhotoNo, out sError))
            {
                return;
            }
            XmlDocument xDocNew = new XmlDocument();
            // A missing or malformed download throws here, and BeginUpdata reports the exception.
            xDocNew.Load(sLoadFile);

            //加载整个需要更新的文件
            ArrayList GetNeedLoadFilesName = new ArrayList();//需要更新的文件
            ArrayList GetDownLoadFilesName = new ArrayList();

            //更新文件
            XmlElement xFileXml = xDocNew.DocumentElement;
            // With a project name, only that named child of the root is used. Without one, the
            // root's children are walked directly.
            if (sProjectName != "")
            {
                xFileXml = (XmlElement)xDocNew.DocumentElement.SelectSingleNode(sProjectName);
                if (xFileXml == null)
                {
                    MessageBox.Show("缺少项目“" + sProjectName + "”的配置信息!");
                    return;
                }
            }

            sUpGradeFile = xFileXml.GetAttribute("升级文件");
            foreach (XmlNode node in xFileXml.ChildNodes)
            {
                #region 判断节点类型
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                XmlElement xNode = (XmlElement)node;
                string sPath = xNode.GetAttribute("文件夹");
                string sUpType = xNode.Name;
                // Target folders depend on the photo number. Without one, nodes other than "公共项"
                // and "版本升级" get "\Default" unless their "保存类型" is "指定路径". With one, those nodes
                // get the number, for example "\Skin" and "A01" give "\Skin\A01".
                if (sPhotoNo == "")
                {
                    if (xNode.Name != "公共项")
                    {
                        switch (xNode.GetAttribute("保存类型"))
                        {
                            case "指定路径":
                                break;
                            default:
                                if (xNode.Name != "版本升级")
                                {
                                    sPath = sPath + "\\Default";
                                }
                                break;
                        }
                    }
                }
                else
                {
                    if (xNode.Name != "公共项")
                    {
                        if (xNode.Name != "版本升级")
                        {
                            sPath = sPath + "\\" + sPhotoNo;
                        }
                    }
                }
                // The "版本升级" node is not downloaded here. Its unchanged "文件夹" value, the server
                // URL and the node itself are kept for UpGradeVerFile, which adds a version folder
                // for each entry.
                if (xNode.Name == "版本升级")
                {
                    //version in config file
                    sDownWebFilePath = sPath;
                    sDownWebServerName = sUpDataServer;
                    xDownWebFileXml = xNode;
                    continue;
                }
                #endregion
                //获得需要更新的文件名称

                GetWebDownLoadFileArray(sPath, sUpDataServer, xNode, "", ref GetNeedLoadFilesName, ref GetDownLoadFilesName, out sError);
            }
            //更新文件
            statusBar1.Panels[0].Text = "正在更新系统文件...";
            this.Refresh();
            //加载字符串
            if (!BeginLoadWebFile(GetNeedLoadFilesName, GetDownLoadFilesName, sPhotoNo, out sError))
            {
                throw new Exception(sError);
            }
            //更改版本数据
            //改为本地数据库版本修改
            string sCurrVer = sNowSoftVer;
            try
            {
                DataSet dsVer = Common.LocalDataBase.GetDataSet("select top 1 fVer from sys_ConfigInfo", out sError);
                if (dsVer != null)
                {
                    if (dsVer.Tables.Count > 0)
                    {
                        if (dsVer.Tables[0].Rows.Count > 0)
                        {
                            sCurrVer = dsVer.Tables[0].Rows[0][0].ToString();
                        }
                    }
                }
            }
            catch { }
            
            // The database upgrade runs only when the version query reported no error. Otherwise
            // the error is logged and the file update still counts as complete.
            if (sError == "")
            {
                if (!BeginUpdateDataBase(sCurrVer, xConfigXml2, out sError))
                {
                    Common.ErrorLog.CreatErrorFile(sError);
                    throw new Exception(sError);
                }
            }
            else
            {
                Common.ErrorLog.CreatErrorFile(sError);
            }

            statusBar1.Panels[0].Text = "软件更新完成";
            this.Refresh();
        }
        /// <summary>
        /// Lists every file the service reports under FilePath and adds two matching entries per
        /// file: its web URL and the local folder to save it in. The lists stay index-aligned for
        /// BeginLoadWebFile. A failure to connect throws. A failure to list is only logged, leaves
        /// the array empty and adds nothing.
        /// </summary>
        private void GetWebDownLoadFileArray(string FilePath
                    , string ServerName
                    , XmlElement TempXml
                    , string PhotoNo
                    , ref System.Collections.ArrayList GetNeedLoadFilesName
                    , ref System.Collections.ArrayList GetDownLoadFilesName
                    , out string sError)
        {
            string sServerLocalPath = "";
            sError = "";
            //字符串数组
            CropWeb.GarroToService ERS = null;
            try
            {
                ERS = Common.GetWebServerSet(out sError);
                // The server's physical root is needed to turn the returned file paths into URLs.
                sServerLocalPath = ERS.GetLocalPath();
            }
            catch
            {
                throw new Exception("未能正确连接到WEB服务器!\n请检查网络是否通畅!" + sError);
            }
            string sAppPath = Application.StartupPath;//及当前相对应的本地路径
            //取得WEB服务器上指定文件夹下的所有文件名称 //没文件时默认为空数组
            string[] webfiles = new string[0];
            //需要下载的文件
            try
            {
                webfiles = ERS.GetPathFiles(FilePath, out sError);
                if (sError != "")
                {
                    Common.ErrorLog.AppendErrorInfo(sError);
                }
            }
            catch (Exception err)
            {
                Common.ErrorLog.AppendErrorInfo(err.Message);
            }

            //获得更新文件名称
            foreach (string sfilename in webfiles)
            {
                string sWebFile = sfilename.Replace(sServerLocalPath, ServerName);//目前的WEB路径
                //去掉相对固定的文件目录
                string sLocalPath = sWebFile.Replace(ServerName + FilePath, "");

                // With a photo number, and for any node other than "公共项", the number prefixes the
                // local path. For "指定路径" the "路径" attribute follows the number. Other "保存类型"
                // values leave the path unchanged.
                switch (PhotoNo == "" || TempXml.Name == "公共项")
                {
                    case false:
                        switch (TempXml.GetAttribute("保存类型"))
                        {
                            case "":
                                sLocalPath = "\\" + PhotoNo + sLocalPath;
                                break;
                            case "指定路径":
                                sLocalPath = "\\" + PhotoNo + TempXml.GetAttribute("路径") + sLocalPath;
                                break;
                        }
                        break;
                    // Without a number, or for "公共项": "公共项" and "版本升级" keep the relative path.
                    // Other nodes keep it for "程序路径", get "路径" for "指定路径" and get "\Default" when
                    // the type is empty, so "\a.png" becomes "\Default\a.png".
                    default:
                        switch (TempXml.Name == "公共项" || TempXml.Name == "版本升级")
                        {
                            case false:
                                switch (TempXml.GetAttribute("保存类型"))
                                {
                                    case "程序路径":
                                        break;
                                    case "指定路径":
                                        string sSaveFileCurPath = TempXml.GetAttribute("路径");
                                        sLocalPath = sSaveFileCurPath + sLocalPath;
                                        break;
                                    case "":
                                        sLocalPath = "\\Default" + sLocalPath;
                                        break;
                                }
                                break;
                        }
                        break;
                }

                //去掉IIS中所在路径后缀

                int iEnd = sLocalPath.LastIndexOf("\\");


                // Cutting at the last backslash drops the file name, so "\Default\a.png" becomes
                // "\Default". A path with no backslash left makes Substring throw.
                sLocalPath = sLocalPath.Substring(0, iEnd);


                // Backslashes become slashes to form a usable URL, for example
                // ".../WebService/Skin/Default/a.png". The local entry is the startup folder plus
                // the trimmed path.
                sWebFile = sWebFile.Replace("\\", "/");
                GetNeedLoadFilesName.Add(sWebFile);
                GetDownLoadFilesName.Add(sAppPath + sLocalPath);
                
            }
        }
        #endregion
        #region 数据库升级
        /// <summary>
        /// Downloads the upgrade control file and finds the entry whose "版本" equals the current
        /// version. It downloads that entry's files, then applies files and database steps for each
        /// later sibling in document order. Finally it writes the last applied version to
        /// sys_ConfigInfo and to ConfigInfo.xml. It returns false with sError set at the first
        /// failure.
        /// </summary>
        private bool BeginUpdateDataBase(string NowVer, XmlElement xConfigXml,out string sError)
        {
            XmlElement xAppCon = (XmlElement)xConfigXml.SelectSingleNode("应用层");
            if (xAppCon == null)
            {
                sError = "本地配置信息有错误!";
                return false;
            }
            //读取升级控制文件
            if (sUpGradeFile == "")
            {
                sError = "服务器升级配置信息中，缺少升级文件路径!";
                return false;
            }
            //本次是文件服务器的IIS名称 

            string sUpDataServer = xAppCon.GetAttribute("名称");
            string sUpDataSoftXml = sUpGradeFile;
            string sLoadFile = Application.StartupPath + "\\UpgradeConfig.xml";

            // Same URL building as in UpDataSoft. sUpGradeFile is appended as a path below the
            // service folder.
            sUpDataServer = sUpDataServer + "/" + GetServiceName(xAppCon.GetAttribute("服务").Substring(1));
            if (!DownWebFile(sUpDataServer + sUpDataSoftXml, Application.StartupPath, "", out sError))
            {
                return false;
            }
            // DownWebFile saves under the URL's file name, so this check only passes when that
            // file name is UpgradeConfig.xml.
            if (!File.Exists(sLoadFile))
            {
                sError = "升级配置信息下载失败!";
                return false;
            }
            XmlDocument xDocNew = new XmlDocument();
            try
            {
                xDocNew.Load(sLoadFile);
            }
            catch
            {
                sError = "升级配置信息下载失败!";
                return false;
            }
            XmlNode CurrentNode = null;
            if (NowVer == "")
            {
                NowVer = "1.0.0.0";
            }
            // When no entry matches the current version, nothing is upgraded and the call counts
            // as a success with the version unchanged.
            CurrentNode = xDocNew.DocumentElement.SelectSingleNode("项[@版本='" + NowVer + "']");
            if (CurrentNode == null)
            {
                return true;
            }
            //更新文件及数据库
            if (!UpGradeVerFile((XmlElement)CurrentNode, out sError))
            {
                return false;
            }
            CurrentNode = CurrentNode.NextSibling;
            while (CurrentNode != null)
            {
                if (CurrentNode.NodeType == XmlNodeType.Element)
                {
                    Common.ErrorLog.CreatErrorFile("版本："+((XmlElement)CurrentNode).GetAttribute("版本"));
                    //更新文件
                    if (!UpGradeVerFile((XmlElement)CurrentNode, out sError))
                    {
                        return false;
                    }
                    //更新数据库
                    if (!UpGradeVerDataBase((XmlElement)CurrentNode, xConfigXml, ref NowVer, out sError))
                    {
                        sError = "升级失败!" + sError;
                        return false;
                    }
                }
                // The walk stops after the last sibling. Non-element siblings such as comments are
                // stepped over without any action.
                if (CurrentNode.NextSibling != null)
                {
                    CurrentNode = CurrentNode.NextSibling;
                }
                else
                {
                    break;
                }
            }
            // Single quotes are doubled so the version text stays inside its SQL string literal.
            Common.LocalDataBase.GetDataSet("update sys_ConfigInfo set fVer='" + NowVer.Replace("'", "''") + "'", out sError);
            if (sError != "")
            {
                Common.ErrorLog.CreatErrorFile(sError);
                return false;
            }
            //修改本地配置文件
            xConfigXml.SetAttribute("软件版本", NowVer);
            // The root element passed in belongs to the loaded ConfigInfo document, so saving its
            // owner document stores the new "软件版本".
            xConfigXml.OwnerDocument.Save(Application.StartupPath + "\\ConfigInfo.xml");
            return true;
        }
        /// <summary>
        /// 下载升级文件
        /// </summary>
        /// <param name="xVer"></param>
        /// <returns></returns>
        private bool UpGradeVerFile(XmlElement xVerXml, out string sError)
        {
            sError = "";
            // No "版本升级" node was seen in LoadFile.Xml, so there are no version files and the call
            // succeeds.
            if (sDownWebFilePath == "")
            {
                return true;
            }

            ArrayList GetNeedLoadFilesName = new ArrayList();//需要更新的文件
            ArrayList GetDownLoadFilesName = new ArrayList();

            //本次是更改的VER的路径: 理应如此，本次是改动的地方:加上版本号
            string sFilePath = sDownWebFilePath + "\\" + xVerXml.GetAttribute("版本");

            //加载整个需要更新的文件
            GetWebDownLoadFileArray(sFilePath, sDownWebServerName, xDownWebFileXml, "", ref GetNeedLoadFilesName, ref GetDownLoadFilesName, out sError);
            statusBar1.Panels[0].Text = "正在更新版本系统文件...";
            this.Refresh();
            if (!BeginLoadWebFile(GetNeedLoadFilesName, GetDownLoadFilesName, "", out sError))
            {
                return false;
            }
            else
            {
                statusBar1.Panels[0].Text = "版本更新完成!";
                this.Refresh();
            }
            return true;
        }
        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="xVer"></param>
        /// <returns></returns>
        private bool UpGradeVerDataBase(XmlElement xUpGradConfig, XmlElement xConfigXml, ref string xNowVer, out string sError)
        {
            sError = "";
            int iCount = xUpGradConfig.ChildNodes.Count;
            for (int i = 0; i < iCount; i++)
            {
                XmlNode xUpCon = xUpGradConfig.ChildNodes[i];
                if (xUpCon.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                XmlElement xUpElement = (XmlElement)xUpCon;
                switch (xUpElement.Name)
                {
                    case "数据库":
                        if (!UpDataDataBase(xUpElement, xNowVer, out sError))
                        {
                            return false;
                        }
                        break;
                }
            }
            xNowVer = xUpGradConfig.GetAttribute("版本");
            return true;
        }
        /// <summary>
        /// 数据库升级
        /// </summary>
        /// <param name="xDataBase"></param>
        /// <param name="sServerVer"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool UpDataDataBase(XmlElement xDataBase, string sServerVer, out string sError)
        {
            sError = "";
            int iCount = xDataBase.ChildNodes.Count;
            XmlDocument xRunDoc = new XmlDocument();
            xRunDoc.LoadXml("<项 />");
            XmlElement xRunSql = xRunDoc.DocumentElement;
            

            for (int i = 0; i < iCount; i++)
            {
                XmlNode ChildNode = xDataBase.ChildNodes[i];
                if (ChildNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                // ToUpper lets a lowercase "sql" element match. The Chinese names are unaffected.
                string sName=ChildNode.Name.ToUpper();
                switch(sName)
                {
                    case "模板":
                        if(!AppendTemplate(ref xRunSql,(XmlElement)ChildNode, sServerVer, out sError))
                        {
                            return false;
                        }
                        break;
                    case "SQL":
                        if(!CreateSql(ref xRunSql,(XmlElement)ChildNode,  out sError))
                        {
                            return false;
                        }
                        break;
                    case "表":
                        if(!CreateAlterTableSql(ref xRunSql,(XmlElement)ChildNode,  out sError))
                        {
                            return false;
                        }
                        break;
                }
            }
            //执行SQL
            Int32 count = xRunSql.ChildNodes.Count;
            if (count < 0)
            {
                return true;
            }
             
            // Statements run in the order the handlers appended them. Blank ones, such as the
            // empty entries AddTableColumn writes when type or length is missing, are skipped.
            for (int i = 0; i < count; i++)
            {                
                XmlNode ChildNode = xRunSql.ChildNodes[i];
                if (ChildNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (ChildNode.InnerText.Trim() != "")
                {
                    Common.LocalDataBase.GetDataSet(ChildNode.InnerText, out sError);
                    if (sError != "")
                    {
                        return false;
                    }
                }
                
            }

            return true;
        }
        /// <summary>
        /// 追加模板
        /// </summary>
        /// <param name="xRunSql"></param>
        /// <param name="xSqlConfig"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool AppendTemplate(ref XmlElement xRunSql, XmlElement xSqlConfig, string sServerVer, out string sError)
        {
            sError = "";
            if (xSqlConfig.GetAttribute("目录") != "")
            {
                string FilePath = System.Windows.Forms.Application.StartupPath + xSqlConfig.GetAttribute("目录");
                if (Directory.Exists(FilePath))
                {
                    DirectoryInfo f = new DirectoryInfo(FilePath);
                    //文件夹信息
                    FileInfo[] TempFiles = f.GetFiles();
                    foreach (FileInfo fileDoc in TempFiles)
                    {
                        if(fileDoc.Exists==false)continue;
                        // The read-only flag is cleared on each file before it is loaded.
                        fileDoc.IsReadOnly = false;
                        XmlDocument xDoc = new XmlDocument();
                        // A file that is not well-formed XML throws here, and the exception leaves
                        // through UpDataDataBase.
                        xDoc.Load(fileDoc.FullName);
                        if (fileDoc.Name.ToUpper() == "系统_工作列表.XML")
                        {
                            TemplateHelp.SaveFunctionToServer(xDoc.DocumentElement.OuterXml, false, false, out sError);
                            if (sError != "")
                            {
                                MessageBox.Show("导入工作列表出现错误!\n"+sError);
                                return false;
                            }
                        }
                        else
                        {

                            bool bResult = TemplateHelp.SaveFrameToServer(xDoc.DocumentElement, false, false, out sError);
                            if (!bResult)
                            {
                                MessageBox.Show("模板“"+fileDoc.Name+"”保存失败!\n"+sError);
                            }
                        }
                    }
                }
                // sError is overwritten for each file, so only the error left by the last
                // processed file decides the result.
                if (sError != "")
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 创建更新表SQL
        /// </summary>
        /// <param name="xRunSql"></param>
        /// <param name="xTableConfig"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool CreateAlterTableSql(ref XmlElement xRunSql, XmlElement xTableConfig, out string sError)
        {
            sError = "";
            int iCount = xTableConfig.ChildNodes.Count;
            string sTableName = xTableConfig.GetAttribute("名称");
            //1:判断是否需要添加,修改,删除 字段
            for (int i = 0; i < iCount; i++)
            {
                if (xTableConfig.ChildNodes[i].NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                XmlElement xTableConfigChild =(XmlElement)xTableConfig.ChildNodes[i];
                //先判断表是否存在
                DataSet dsColumn = Common.LocalDataBase.GetDataSet("Select * from " + sTableName + " where 1=0", out sError);
                // A null result means the query failed, and sError already holds the database
                // error.
                if (dsColumn == null)
                {
                    return false;
                }
                if (dsColumn.Tables.Count <= 0)
                {
                    sError = "数据表“" + sTableName + "”不存在!";
                    return false;
                }
                // Child names other than the four handled ones are ignored.
                switch (xTableConfigChild.Name)
                {
                    case "添加字段":
                        if (!AddTableColumn(ref xRunSql, xTableConfigChild, sTableName, dsColumn.Tables[0], out sError))
                        {
                            return false;
                        }
                        break;
                    case "删除字段":
                        if (!DeleteTableColumn(ref xRunSql, xTableConfigChild, sTableName, dsColumn.Tables[0], out sError))
                        {
                            return false;
                        }
                        break;
                    case "修改字段":
                        if (!AlterTableColumn(ref xRunSql, xTableConfigChild, sTableName, dsColumn.Tables[0], out sError))
                        {
                            return false;
                        }
                        break;
                    case "SQL":
                        if (!CreateSql(ref xRunSql, xTableConfigChild, out sError))
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// 添加字段
        /// </summary>
        /// <param name="xRunSql"></param>
        /// <param name="xColumnConfig"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool AddTableColumn(ref XmlElement xRunSql, XmlElement xColumnConfig, string TableName, DataTable dtTable, out string sError)
        {
            sError = "";
            int iCount = xColumnConfig.ChildNodes.Count;
            //1:判断是否需要添加,修改,删除 字段
            for (int i = 0; i < iCount; i++)
            {
                if (xColumnConfig.ChildNodes[i].NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                XmlElement xColumnConfigChild = (XmlElement)xColumnConfig.ChildNodes[i];
                //列
                string sName = xColumnConfigChild.GetAttribute("名称");
                string sType = xColumnConfigChild.GetAttribute("类型");
                string sWidth = xColumnConfigChild.GetAttribute("长度");
                string sIsNull = "";
                if (xColumnConfigChild.GetAttribute("允许空").ToUpper() == "N")
                {
                    sIsNull = " not null";
                }
                if (sName == "")
                {
                    continue;
                }
                if (dtTable.Columns.Contains(sName))
                {
                    continue;
                }
                //否则添加列
                string sSql = "";
                if (sName != "" && sType != "" && sWidth != "")
                {
                    sSql = "ALTER TABLE " + TableName + " ADD " + sName + " " + sType + "(" + sWidth + ")" + sIsNull;
                }
                XmlElement xRun = xRunSql.OwnerDocument.CreateElement("项");
                xRun.InnerText = sSql;
                xRunSql.AppendChild(xRun);

            }
            return true;
        }
        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="xRunSql"></param>
        /// <param name="xColumnConfig"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool DeleteTableColumn(ref XmlElement xRunSql, XmlElement xColumnConfig, string TableName, DataTable dtTable, out string sError)
        {
            sError = "";
            int iCount = xColumnConfig.ChildNodes.Count;
            //1:判断是否需要添加,修改,删除 字段
            for (int i = 0; i < iCount; i++)
            {
                if (xColumnConfig.ChildNodes[i].NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                XmlElement xColumnConfigChild =(XmlElement)xColumnConfig.ChildNodes[i];
                //列
                string sName = xColumnConfigChild.GetAttribute("名称");
                string Sql = "";
                if (sName == "")
                {
                    continue;
                }
                if (!dtTable.Columns.Contains(sName))
                {
                    continue;
                }
                if (sName != "")
                {
                    Sql = "ALTER TABLE " + TableName + " DROP COLUMN " + sName;
                }
                XmlElement xRun = xRunSql.OwnerDocument.CreateElement("项");
                xRun.InnerText = Sql;
                xRunSql.AppendChild(xRun);

            }
            return true;
        }
        /// <summary>
        /// 修改字段
        /// </summary>
        /// <param name="xRunSql"></param>
        /// <param name="xColumnConfig"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool AlterTableColumn(ref XmlElement xRunSql, XmlElement xColumnConfig, string TableName, DataTable dtTable, out string sError)
        {
            sError = "";
            int iCount = xColumnConfig.ChildNodes.Count;
            //1:判断是否需要添加,修改,删除 字段
            for (int i = 0; i < iCount; i++)
            {
                if (xColumnConfig.ChildNodes[i].NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                XmlElement xColumnConfigChild = (XmlElement)xColumnConfig.ChildNodes[i];
                //旧列
                string sName = xColumnConfigChild.GetAttribute("名称");
                //新列
                string sNewName = xColumnConfigChild.GetAttribute("新名称");
                string Sql = "";
                if (sName == ""  || sNewName=="")
                {
                    continue;
                }
                if (!dtTable.Columns.Contains(sName) || dtTable.Columns.Contains(sNewName))
                {
                    continue;
                }
                if (sName != "")
                {
                    Sql = "EXECUTE sp_rename N'dbo."+TableName+"."+sName+"', N'Tmp_d_7', 'COLUMN';"+
                        "EXECUTE sp_rename N'dbo."+TableName+".Tmp_d_7', N'"+sNewName+"', 'COLUMN'";
                }
                XmlElement xRun = xRunSql.OwnerDocument.CreateElement("项");
                xRun.InnerText = Sql;
                xRunSql.AppendChild(xRun);

            }
            return true;
        }

        /// <summary>
        /// 创建SQL
        /// </summary>
        /// <param name="xRunSql"></param>
        /// <param name="xSqlConfig"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        private bool CreateSql(ref XmlElement xRunSql, XmlElement xSqlConfig, out string sError)
        {
            sError = "";
            int iCount = xSqlConfig.ChildNodes.Count;
            //Sql文本
            if (xSqlConfig.GetAttribute("执行文本") != "")
            {
                if (!ExecuteSqlFile(System.Windows.Forms.Application.StartupPath + xSqlConfig.GetAttribute("执行文本"), out sError))
                {
                    return false;
                }
            }
            for (int i = 0; i < iCount; i++)
            {
                //执行文本
                if (xSqlConfig.ChildNodes[i].NodeType != XmlNodeType.Text)
                {
                    continue;
                }
                string xSql = xSqlConfig.ChildNodes[i].Value;
                if (xSql == "")
                {
                    continue;
                }
                // A line holding only GO, matched ignoring case and surrounding spaces, is
                // blanked. GO is a batch separator for client tools, not a SQL statement, so the
                // whole text runs as one batch.
                xSql = Regex.Replace(xSql, @"^\s*GO\s*$", " ", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                XmlElement xRunTextSql = xRunSql.OwnerDocument.CreateElement("项");
                xRunTextSql.InnerText = xSql;
                xRunSql.AppendChild(xRunTextSql);
            }
            return true;
        }
        /// <summary>
        /// 执行Sql文件
        /// </summary>
        /// <param name="varFileName"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        public static bool ExecuteSqlFile(string varFileName,out string sError)
        {
            sError = "";
            if (!System.IO.File.Exists(varFileName))
            {
                sError = "SQL执行文件" + varFileName + "没有找到!";
                return false;
            }
            StreamReader objStreamReader = File.OpenText(varFileName);
            ArrayList objPreSqlList = new ArrayList();
            string strPreSql = "";
            string strLine = "";
            while (objStreamReader.Peek() > -1)
            {
                strLine = objStreamReader.ReadLine();
                // Only truly empty lines are dropped. Whitespace-only lines stay in the command.
                if (strLine == "")
                {
                    continue;
                }
                if(strLine.Trim().ToUpper()!="GO")
                {
                    strPreSql +=strLine;
                    strPreSql+="\r\n";
                    continue;
                }
                objPreSqlList.Add(strPreSql);
                strPreSql="";
            }
            objStreamReader.Close();
            if (strPreSql != "")
            {
                objPreSqlList.Add(strPreSql);
            }

            try
            {
                ExecuteCommand(objPreSqlList,out sError);
            }
            catch (Exception e)
            {
                sError = e.Message;
                return false;
            }
            return sError == "";
        }

        /// <summary>
        /// 执行 Sql语句
        /// </summary>
        /// <returns></returns>
        private static void ExecuteCommand(ArrayList   varSqlList, out string sError)
        {
            sError = "";
            string showSql = "";
            try
            {
                foreach (string cmd in varSqlList)
                {
                    showSql = cmd;
                    Common.LocalDataBase.GetDataSet(cmd, out sError);
                    if (sError != "")
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                sError = ex.Message;
                Common.ErrorLog.CreatErrorFile(ex.Message + "\n执行的语句:" + showSql + " 可能有误!");
            }
             
        }
        #endregion
        //载入web文件系统.exe到本地
        #region 载入应用文件系统.exe到本地
        private bool BeginLoadWebFile(System.Collections.ArrayList GetNeedLoadFilesName
            , System.Collections.ArrayList GetDownLoadFilesName, string PhotoNo, out string sError)
        {
            sError = "";
            int DownLoadFileIndex = 0;
            int DownLoadFileMaxCount = GetNeedLoadFilesName.Count;
            //下载文件
            if (GetNeedLoadFilesName.Count == GetDownLoadFilesName.Count)
            {
                foreach (object NeedDownLoadFile in GetNeedLoadFilesName)
                {
                    DownLoadFileIndex++;
                    // The percentage uses integer division, for example the 3rd of 8 files shows
                    // 300/8 = 37. The maximum cannot be zero here, because an empty list never
                    // enters the loop.
                    pbDownFile.Value = (DownLoadFileIndex * 100) / DownLoadFileMaxCount;
                    label1.Text = "更新进度:" + pbDownFile.Value.ToString() + "%\u3000目前正在更新文件：" + System.IO.Path.GetFileName(GetNeedLoadFilesName[DownLoadFileIndex - 1].ToString());
                    // DoEvents lets the label and progress bar repaint between downloads on the UI
                    // thread.
                    Application.DoEvents();
                    if (NeedDownLoadFile != null)
                    {
                        if (!DownWebFile(GetNeedLoadFilesName[DownLoadFileIndex - 1].ToString(), GetDownLoadFilesName[DownLoadFileIndex - 1].ToString(), PhotoNo,out sError))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        #endregion
        #region 下载无需更改的文件
        /// <summary>
        /// 下载无需更改的文件
        /// </summary>
        /// <param name="URL">URL服务器网路文件路径"\\aaaa\bbbb\ddd.exe" </param>
        /// <param name="Dir">本地文件路径"c:\\sss\\ddd"</param>
        /// <param name="PhotoNo"></param>
        /// <param name="sError">错误提示</param>
        public bool DownWebFile(string URL, string Dir, string PhotoNo, out string sError)
        {
            sError = "";
            //URL服务器网路文件路径"\\aaaa\bbbb\ddd.exe" 
            // 获取文件地址
            int i;
            i = URL.LastIndexOf('/');
            string filename = URL.Substring(i + 1, URL.Length - i - 1);
            // Thumbs.db files are always skipped and reported as success.
            if (filename.ToUpper() == "THUMBS.DB")
            {
                return true;
            }
            string DirFile = Dir + '\\' + filename;


            // In selective mode, a file whose version already matches the server is skipped before
            // anything touches the disk.
            if (rbSelectUpdate.Checked == true)
            {
                bool bNeedDown = CheckFileVer(URL, DirFile);
                if (!bNeedDown)
                {
                    return true;
                }
            }
            System.Net.WebClient GetWebClient = new System.Net.WebClient();
            System.Net.WebRequest GetWebRequest;
            //下载WEB上的文件
            try
            {
                GetWebRequest = System.Net.WebRequest.Create(URL);
            }
            catch (System.Net.WebException WebErr)
            {
                sError = WebErr.Message;
                MessageBox.Show(sError + "\n" + URL + "下载出错!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            try
            {
                int ri;

                ri = DirFile.LastIndexOf("\\");
                string LastDir = DirFile.Substring(0, ri);
                if (!System.IO.Directory.Exists(LastDir))
                {
                    // A file with the same name as the needed folder is deleted first, because
                    // CreateDirectory cannot create the folder over it.
                    if (System.IO.File.Exists(LastDir))
                    {
                        System.IO.File.Delete(LastDir);
                    }
                    System.IO.Directory.CreateDirectory(LastDir);
                }


                bool bNeedDown = rbSelectUpdate.Checked == false || CheckFileVer(URL.Replace(tbAppServer.Text + "/"+sGetServiceName+"/", "\\"), DirFile);

                
                if (!bNeedDown)
                {

                    Application.DoEvents();
                    return true;
                }


                // The old file is removed so the size shown below grows from zero and the download
                // does not land on an existing file.
                if (System.IO.File.Exists(DirFile))
                {
                    System.IO.File.Delete(DirFile);
                }


                //开启另外下载线程
                OnDownLoadFile odlfile = new OnDownLoadFile(GetWebClient.DownloadFile);
                // DownloadFile runs through the delegate's BeginInvoke, so the loop below keeps
                // the UI responsive by calling DoEvents while it shows the current file size.
                IAsyncResult Result = odlfile.BeginInvoke(URL, DirFile, null, null);
                while (!Result.IsCompleted)
                {
                    //下载进行中
                    decimal dd = 0;
                    if (System.IO.File.Exists(DirFile))
                    {
                        System.IO.FileInfo f = new System.IO.FileInfo(DirFile);
                        // The size is shown in thousands of bytes, for example 2500 bytes shows as
                        // 2.5K.
                        dd = Convert.ToDecimal(f.Length) / 1000;
                    }
                    statusBarPanel2.Text = "已下载：" + dd.ToString() + "K字节";
                    System.Windows.Forms.Application.DoEvents();

                }
                // EndInvoke rethrows any exception from the download thread. Only WebException is
                // handled here.
                odlfile.EndInvoke(Result);
            }
            catch (System.Net.WebException WebErr)
            {
                sError = WebErr.Message;
                MessageBox.Show("下载" + URL + "出现错误!\n" + sError, "Error");
                return false;
            }
            finally
            {
                // The client is disposed whether the download succeeded or failed.
                GetWebClient.Dispose();
            }
            return true;
        }

        //校验当前文件是否更改了
        private bool CheckFileVer(string URL, string Path)
        {
            string sError = "";
            bool bNeedDown = true;
            try
            {
                string webFilePath = URL;
                CropWeb.GarroToService server = Common.GetWebServerSet(out sError);
                
                if (URL.IndexOf("/" + sGetServiceName + "/") > 0 && URL.IndexOf("http://") >= 0)
                {
                    //进行文件路径转换
                    webFilePath = webFilePath.Substring(URL.IndexOf("/" + sGetServiceName + "/") + ("/" + sGetServiceName + "/").Length);
                }
                webFilePath = webFilePath.Replace("/", "\\");

                string webver = server.GetFileVer(webFilePath, out sError);
                // A null version from the service is treated like an empty one.
                if (webver == null)
                {
                    webver = "";
                }
                if (System.IO.File.Exists(Path))
                {

                    System.Diagnostics.FileVersionInfo objFileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Path);
                    if (webver == objFileVersion.FileVersion && webver != "")
                    {
                        bNeedDown = false;
                    }
                    else
                    {
                        if (webver == "" && rbSelectUpdate.Checked == true)
                        {
                            bNeedDown = false;
                        }
                    }
                }
            }
            catch
            {
                throw new Exception("未能正确连接到WEB服务器!\n请检查网络是否通畅!" + sError);
            }
            return bNeedDown;
        }
        #endregion

        #endregion
    }
}
