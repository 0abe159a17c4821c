// Part of the stand-in for the upgrade web server: the operations of the GarroToService web service that the
// upgrade programs call, each doing its work on the stand-in's settings, its content folder and its SQL Server stand-in.
using System.Data;
using System.Diagnostics;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;

namespace UpgradeServer
{
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IGarroToService
    {
        [OperationContract(Action = "http://tempuri.org/GetLocalPath")]
        string GetLocalPath();

        [OperationContract(Action = "http://tempuri.org/GetPathFiles")]
        string[] GetPathFiles(string GetPath, out string sError);

        [OperationContract(Action = "http://tempuri.org/GetFileVer")]
        string GetFileVer(string GetPath, out string sError);

        [OperationContract(Action = "http://tempuri.org/UserCredentials")]
        bool UserCredentials(string UserName, string PassWord, string UserNodeName, out string sError);

        [OperationContract(Action = "http://tempuri.org/GetServerConnectString")]
        string GetServerConnectString(string UserName, string PassWord, string UserNodeName, out string sError);

        [OperationContract(Action = "http://tempuri.org/GetConnectConfig")]
        string GetConnectConfig(string UserNodeName, out string sError);

        [OperationContract(Action = "http://tempuri.org/GetSoftVer")]
        string GetSoftVer(string UserNodeName, string PhotoNo, out string sError);

        [OperationContract(Action = "http://tempuri.org/RunSql")]
        bool RunSql(string RunSqlString, string TableName, ref DataSet ResultValue, string ConnectString, string UserNodeName, out string sError);
    }

    public class GarroToService : IGarroToService
    {
        readonly IConfiguration config;
        readonly SqlDatabase db;
        readonly string contentFolder;

        public GarroToService(IConfiguration config, SqlDatabase db, string contentFolder)
        {
            this.config = config;
            this.db = db;
            this.contentFolder = contentFolder;
        }

        /// <summary>The content folder as IIS on Windows gives it.</summary>
        public string GetLocalPath()
        {
            return contentFolder.Replace('/', '\\');
        }

        string LocalFile(string getPath)
        {
            return Path.Combine(contentFolder, getPath.Replace('\\', '/').TrimStart('/'));
        }

        public string[] GetPathFiles(string GetPath, out string sError)
        {
            sError = "";
            string folder = LocalFile(GetPath);
            if (!Directory.Exists(folder))
            {
                sError = "目录" + GetPath + "不存在!";
                return new string[0];
            }
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Replace('/', '\\')).ToArray();
        }

        public string GetFileVer(string GetPath, out string sError)
        {
            sError = "";
            string file = LocalFile(GetPath);
            if (!File.Exists(file))
            {
                sError = "文件" + GetPath + "不存在!";
                return "";
            }
            return FileVersionInfo.GetVersionInfo(file).FileVersion ?? "";
        }

        public bool UserCredentials(string UserName, string PassWord, string UserNodeName, out string sError)
        {
            IConfigurationSection project = Project(UserNodeName, out sError);
            if (project == null)
            {
                return false;
            }
            string password = project.GetSection("Users")[UserName ?? ""];
            if (password == null)
            {
                sError = "用户“" + UserName + "”不存在!";
                return false;
            }
            // the password as typed, or as the manual upgrade sends it: Encrypt3DES(password, user name)
            if (PassWord != password && PassWord != Encrypt3DES(password, UserName))
            {
                sError = "密码错误!";
                return false;
            }
            return true;
        }

        public string GetServerConnectString(string UserName, string PassWord, string UserNodeName, out string sError)
        {
            if (!UserCredentials(UserName, PassWord, UserNodeName, out sError))
            {
                return "";
            }
            return "Data Source=127.0.0.1," + config["SqlPort"] + ";Initial Catalog=" + Project(UserNodeName, out sError)["Database"] + ";User ID=sa;PWD=";
        }

        public string GetConnectConfig(string UserNodeName, out string sError)
        {
            IConfigurationSection project = Project(UserNodeName, out sError);
            if (project == null)
            {
                return "";
            }
            string xml = "<配置信息><本地数据 服务器=\"127.0.0.1," + config["SqlPort"] + "\" 用户名=\"sa\" 位置=\"" + project["Database"] + "\" /></配置信息>";
            return Encrypt3DES(xml, config["DefaultKey"]);
        }

        public string GetSoftVer(string UserNodeName, string PhotoNo, out string sError)
        {
            IConfigurationSection project = Project(UserNodeName, out sError);
            if (project == null)
            {
                return "";
            }
            List<SqlResult> results = new List<SqlResult>();
            db.Run(project["Database"], "select top 1 fVer from sys_ConfigInfo", results);
            return results[0].Rows.Count > 0 ? Convert.ToString(results[0].Rows[0][0]) : "";
        }

        public bool RunSql(string RunSqlString, string TableName, ref DataSet ResultValue, string ConnectString, string UserNodeName, out string sError)
        {
            sError = "";
            ResultValue = new DataSet();
            List<SqlResult> results = new List<SqlResult>();
            try
            {
                db.Run(Regex.Match(ConnectString ?? "", @"Initial Catalog\s*=\s*([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim(), RunSqlString ?? "", results);
            }
            catch (Exception e)
            {
                sError = e.Message;
                return false;
            }
            foreach (SqlResult result in results.Where(r => r.Columns.Count > 0))
            {
                DataTable table = ResultValue.Tables.Add();
                result.Columns.ForEach(c => table.Columns.Add(c));
                result.Rows.ForEach(r => table.Rows.Add(r.Select(v => Convert.ToString(v)).ToArray()));
            }
            return true;
        }

        IConfigurationSection Project(string name, out string sError)
        {
            sError = "";
            IConfigurationSection project = config.GetSection("Projects:" + name);
            if (string.IsNullOrEmpty(name) || !project.Exists())
            {
                sError = "项目“" + name + "”不存在!";
                return null;
            }
            return project;
        }

        /// <summary>3DES (ECB) with the MD5 of the key, as the programs' Common.String.Encrypt3DES.</summary>
        static string Encrypt3DES(string text, string key)
        {
            using (TripleDES des = TripleDES.Create())
            {
                des.Key = MD5.HashData(Encoding.UTF8.GetBytes(key));
                des.Mode = CipherMode.ECB;
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
