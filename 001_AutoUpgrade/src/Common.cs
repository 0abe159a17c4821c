/*
 * Provides shared helpers for an upgrade client: reading its local ConfigInfo.xml, calling a SOAP
 * web service to fetch the application version, launching processes, string and money formatting,
 * 3DES text encryption, local database connections, and error logging. The version query follows
 * one path: GetWebServerSet builds the service proxy from the 应用层 settings, GetVerNo reads the
 * project name, asks the service for an encrypted connection config, decrypts it with Decrypt3DES
 * and runs a query remotely. The static fields UserName, PassWord and ProjectNodeName are
 * process-wide state that these calls read and overwrite. The LocalDataBase.Local properties
 * re-read ConfigInfo.xml on every access, and LocalDataBase builds and opens connections from
 * those values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Web.Services;
using AutoUpgrade.CropWeb;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;
using Microsoft.Win32;
using System.Xml.XPath;

namespace AutoUpgrade
{
    /// <summary>
    /// Static-only container: every helper is static and shares the four static fields below, so
    /// values set by one caller are seen by every later call in the process.
    /// </summary>
    public class Common
    {
        /// <summary>连接服务器用户名</summary>
        public static string UserName = "";
        /// <summary>连接服务器密码</summary>
        public static string PassWord = "";
        /// <summary>连接数据库服务器</summary>
        public static string DataServer = "";
        /// <summary>项目名称</summary>
        public static string ProjectNodeName ="";

        public Common() { }

        /// <summary>获取应用层的版本信息</summary>
        /// <param name="PhotoNo">底片号</param>
        /// <param name="IsUserApp">应用程序用户版本?</param>
        /// <returns>应用层的版本信息</returns>
        public static string GetVerNo(string PhotoNo, bool IsUserApp)
        {
            string sError = "";
            string VerNo = "";

            // A null proxy means ConfigInfo.xml or its 应用层 element is missing; sError then holds
            // the reason and is shown in the exception.
            CropWeb.GarroToService ws = GetWebServerSet(out sError);
            if (ws == null)
            {
                throw new Exception("未能正确连接到WEB服务器!\n" + sError);
            }

            // The project name comes from the same local ConfigInfo.xml and must be resolved
            // before the two service calls below, because both take ProjectNodeName.
            XmlElement xElement = GetSystemSetXml();
            if (xElement != null)
            {
                XmlElement xNode = (XmlElement)xElement.SelectSingleNode("应用层");
                if (xNode != null)
                {
                    ProjectNodeName = xNode.GetAttribute("项目");
                }
            }

            // sError is reused by the next call, so a failure message from this request is
            // overwritten and not checked.
            string UserServerConnectString = ws.GetServerConnectString(UserName, PassWord, ProjectNodeName, out sError);

            // The service returns the config encrypted. Decrypt3DES with the default key gives ""
            // on any decryption failure, and LoadXml("") then throws an XmlException.
            string sConnectConfig = ws.GetConnectConfig(ProjectNodeName, out sError);
            sConnectConfig = Common.String.Decrypt3DES(sConnectConfig);

            XmlDocument xDoc = new XmlDocument();
            // With no resolver, DTDs or external resources referenced by the decrypted document
            // are not fetched while loading.
            xDoc.XmlResolver = null;
            xDoc.LoadXml(sConnectConfig);
            XmlElement xRoot = xDoc.DocumentElement;
            XmlElement xLocalData = (XmlElement)xRoot.SelectSingleNode("本地数据");
            if (xLocalData == null)
            {
                return "";
            }

            // All three of 服务器, 用户名 and 位置 must be non-empty; if any is missing, the method
            // returns "" before any query is sent.
            if (xLocalData.GetAttribute("服务器") == "" || xLocalData.GetAttribute("用户名") == ""
                || xLocalData.GetAttribute("位置") == "")
            {
                return "";
            }
            string RunSql = "";

            // The query is set only for the user-application case; otherwise RunSql stays "" and
            // that empty text is what gets sent to the service.
            if (IsUserApp)
            {
                RunSql = "select top 1 fVer from sys_ConfigInfo";
            }

            DataSet ds = new DataSet();

            // The DataSet is passed by ref so the service proxy can replace it with the filled
            // result; a false return carries the reason in sError.
            if (!ws.RunSql(RunSql,"", ref ds,UserServerConnectString,ProjectNodeName, out sError))
            {
                throw new Exception("获取版本信息出现错误!\n" + sError);
            }

            // Guards every level of the result so a null set, no tables or no rows all yield the
            // empty VerNo instead of an exception.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                VerNo = ds.Tables[0].Rows[0][0].ToString();
            }
            return VerNo;
        }

        /// <summary>获取系统配置信息</summary>
        /// <returns>系统配置信息</returns>
        public static XmlElement GetSystemSetXml()
        {
            XmlDocument xDocv = new XmlDocument();
            // A null resolver keeps the loader from fetching DTDs or other external resources the
            // file refers to.
            xDocv.XmlResolver = null;
            string sDocPaths = Application.StartupPath + "\\ConfigInfo.xml";
            if (!File.Exists(sDocPaths)) { return null; }
            try { xDocv.Load(sDocPaths); }
            catch { return null; }
            return xDocv.DocumentElement;
        }

        /// <summary>检测升级版本</summary>
        /// <param name="OldVerInfo">本地Old版本</param>
        /// <param name="NewVerInfo">服务器上New版本</param>
        /// <returns>能不能进行升级</returns>
        public static bool CheackUpDataAll(string OldVerInfo, string NewVerInfo)
        {
            string[] OldV = OldVerInfo.Split('.');
            string[] NewV = NewVerInfo.Split('.');
            // A difference in the first or second segment decides the result without looking at
            // the third.
            if (OldV[0] != NewV[0] || OldV[1] != NewV[1])
            {
                return true;
            }
            else
            {
                return OldV[2] != NewV[2] && false;
            }
        }

        /// <summary>获取程序目录下存的相馆编号</summary>
        /// <returns></returns>
        public static string GetNo()
        {
            string AppPath = Application.StartupPath;
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            string sDocPaths = AppPath + "\\TempData.xml";
            // Creating and saving the skeleton first means the Load below always finds a file with
            // a 设置 element on first run.
            if (!File.Exists(sDocPaths))
            {
                xDoc.LoadXml("<数据><设置 /></数据>");
                xDoc.Save(sDocPaths);
            }
            xDoc.Load(sDocPaths);
            XmlElement xLogNode = (XmlElement)xDoc.DocumentElement.SelectSingleNode("设置");

            string No = xLogNode.GetAttribute("相馆编号").Trim();
            return No;
        }

        /// <summary>设置ERoadService的服务器信息</summary>
        /// <param name="sError">错误信息</param>
        /// <returns>返回Web服务类</returns>
        public static CropWeb.GarroToService GetWebServerSet(out string sError)
        {
            sError = "";

            CropWeb.GarroToService ws = CreatWebServer();
            if (ws == null) { return null;}
            
            string sXmlDocPath = "";

            sXmlDocPath = Application.StartupPath + "\\ConfigInfo.xml";

            if (!System.IO.File.Exists(sXmlDocPath))
            {
                sError = "设置文件" + sXmlDocPath + "不存在";
                return null;
            }
	
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
	        xDoc.Load(sXmlDocPath);
	        XmlElement xServerNode = (XmlElement)xDoc.DocumentElement.SelectSingleNode("应用层");
	        if (xServerNode == null) 
            {
                sError = "ConfigInfo配置文件获取失败!";
		        return null;
            }
            string sName = xServerNode.GetAttribute("名称");
            string sService = xServerNode.GetAttribute("服务");

            ws.Url = sName + sService;
	        // The timeout is in milliseconds, giving each service call 90 seconds.
	        ws.Timeout = 90000;
            return ws;
        }

        /// <summary>实例化连接服务集</summary>
        /// <returns>连接集</returns>
        private static CropWeb.GarroToService CreatWebServer()
        {
            CropWeb.GarroToService ws = new CropWeb.GarroToService();
            CropWeb.HttpSOAPHeader http = new CropWeb.HttpSOAPHeader();
            http.USE = Common.String.Encrypt3DES("<SOAP_USER>");
            http.PWD = Common.String.Encrypt3DES("<SOAP_PASSWORD>");
            ws.HttpSOAPHeaderValue = http;
            return ws;
        }

        /// <summary>发送命令执行处理程序</summary>
        /// <param name="Address">发送文件</param>
        /// <param name="AppParamete">参数</param>
        /// <param name="bWaitExit">是否等待程序退出</param>
        /// <param name="sProcessName">进程名称(为空则为发送程序的名称)</param>
        /// <param name="bCheckExists">是否检查进程名称是否存在(如果存在则不运行)</param>
        /// <param name="sError">错误信息</param>
        /// <returns>是否成功</returns>
        public static bool RunApplication(string Address, string AppParamete,bool bWaitExit, string sProcessName,bool bCheckExists ,out string sError)
        {
            sError = "";
            try
            {
                if(!File.Exists(Address))
                {
                    sError = "执行的文件" + Address + "没有能够找到!\n请确定文件是否存在...";
                    return false;
                }

                int iProcessCount = 0;
                FileInfo fi = new FileInfo(Address);
                Process ps = new Process();
                // For a Word document, the process name and wait flag are forced to WINWORD and
                // true, overriding the caller's values, and the count of running WINWORD processes
                // decides the next check.
                if(fi.Extension.ToUpper() == ".DOC")
                {
                    Process[] curDoc = Process.GetProcessesByName("WINWORD");
                    iProcessCount = curDoc.Length;
                    sProcessName = "WINWORD";
                    bWaitExit = true;
                   
                }
              
                // iProcessCount can only be non-zero for .doc files, so other files skip this
                // check.
                if(iProcessCount > 0)
                {
                    sError = "请先关闭已经打开的WORD文档!";
                    return false;
                }
              
                if(bCheckExists)
                {
                    if(sProcessName == "")
                    {
                        // The process name is derived from the file name with its extension
                        // removed; for example, "Setup.exe" gives "Setup". Replace removes every
                        // occurrence of the extension text, not only the trailing one.
                        sProcessName = fi.Name.Replace(fi.Extension,"");
                    }

                    if (sProcessName == "") 
                    { 
                        sError = "缺少进程名称!";
		                return false;
                    }
             

                    // When the process is already running, the method returns true and starts
                    // nothing, so callers cannot tell "already running" from "started".
                    Process[] checkPro = Process.GetProcessesByName(sProcessName);
			        if(checkPro.Length != 0)
			        {
                        return true;
			        }
                }


                ps.StartInfo.FileName = Address;
                ps.StartInfo.Arguments = AppParamete;
                ps.Start();
               
                // WaitForExit blocks the calling thread, so a UI caller freezes until the launched
                // program closes.
                if(bWaitExit)
                {
                    ps.WaitForExit();
                }
            }
            catch(Exception Err)
            {
                sError = Err.Message;
                return false;
            }
            return true;
        }

        /// <summary>字符串处理函数</summary>
        public class String
        {
			public String(){}

            /// <summary>检测字符串数组完全相等</summary>
            /// <param name="array_A">A数组</param>
            /// <param name="array_B">B数组</param>
            /// <returns>相等没有</returns>
            public static bool CheckArrayIsEquals(object[] array_A, object[] array_B)
            {
                if (array_A.Length != array_B.Length)
                {
                    return false;
                }
                int Length = array_A.Length;
                for (int i = 0; i < Length; i++)
                {
                    if (array_A[i].ToString() !=( array_B[i].ToString()))
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>处理SQL条件值中的单引号</summary>
            /// <param name="ConditionValue">条件值</param>
            /// <returns>处理后的条件值</returns>
            public static string ResultRightSqlString(string ConditionValue)
            {
                string sValue = ConditionValue;
                sValue = sValue.Replace("'", "''");
                return sValue;
            }

            /// <summary>转换XML中的特殊字符</summary>
            /// <param name="XmlString">XML字符串</param>
            /// <returns>转换后的字符串</returns>
            public static string ResultRightXmlString(string XmlString)
            {
                // The ampersand must be replaced first; if it were done later, the & inside the
                // &quot;, &apos;, &gt; and &lt; just added would be escaped again.
                XmlString = XmlString.Replace("&", "&amp;");
                XmlString = XmlString.Replace("\"", "&quot;");
                XmlString = XmlString.Replace("'", "&apos;");
                XmlString = XmlString.Replace(">", "&gt;");
                XmlString = XmlString.Replace("<", "&lt;");
                return XmlString;
            }

            /// <summary>金额转换为中文大写</summary>
            /// <param name="dValue">金额</param>
            /// <returns>中文大写金额</returns>
            public static string ChineseMoney(decimal dValue)
            {
                // Amounts of 10^15 or more are turned away before the digits are written into the
                // 15-slot digits array.
                if (dValue >= 1000000000000000M)
                {
                    return "数额超限";
                }
                string sNumber = "零壹贰叁肆伍陆柒捌玖";
                string sUnit = "拾佰仟";
                string sSection = "元万亿";
                string sDecimal = "角分整";
                long lValue;
                byte[] digits = new byte[15];
                int iLen = 0;
                string sResult = "";

                // Rounding happens before the zero test, so 0.004 rounds to 0 and returns 零 with
                // no 元 or 整.
                decimal dMoney = decimal.Round(dValue, 2);
                if (dMoney == 0M)
                {
                    return "零";
                }
                if (dMoney < 0M)
                {
                    dMoney = 0M - dMoney;
                    sResult += "负";
                }

                // The cast truncates toward zero, leaving the fraction for the later cents step;
                // when the integer part is 0, iLen stays 0 and the loop below adds nothing, so
                // 0.05 gives just 伍分.
                lValue = (long)dMoney;
                while (lValue > 0L)
                {
                    digits[iLen] = (byte)(lValue % 10L);
                    lValue /= 10L;
                    iLen++;
                }

                // iZeroFlag allows one 零 per run of zeros: it is cleared when a 零 is written and
                // set again after any non-zero digit or section boundary. iSectionCount counts the
                // characters written in the current four-digit section.
                int iZeroFlag = 1;
                int iSectionCount = 0;
                for (int i = iLen - 1; i >= 0; i--)
                {
                    if (digits[i] == 0)
                    {
                        // iPos is the digit's place within its four-digit section (0 for the units
                        // place of the section); iSum adds the lower digits of the same section so
                        // that 零 is written only when a non-zero digit still follows within that
                        // section.
                        int iPos = i % 4;
                        if (iPos != 0)
                        {
                            int iSum = 0;
                            for (int j = 0; j < iPos; j++)
                            {
                                iSum += digits[i - j - 1];
                            }
                            if (iSum != 0 && iZeroFlag != 0)
                            {
                                iZeroFlag = 0;
                                sResult += sNumber[digits[i]];
                                iSectionCount++;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        sResult += sNumber[digits[i]];
                        iSectionCount++;
                    }

                    iZeroFlag = 1;
                    // Every fourth place (i = 0, 4, 8) ends a section and gets 元, 万 or 亿; the
                    // other places get 拾, 佰 or 仟 from sUnit.
                    if (i % 4 == 0)
                    {
                        // 万 is skipped when its whole section is zero, so 100000000 gives 壹亿元 and
                        // not 壹亿万元; 元 and 亿 are still written because i/4 is not 1 for them.
                        if (iSectionCount != 0 || i / 4 != 1)
                        {
                            sResult += sSection[i / 4];
                        }
                        iSectionCount = 0;
                    }
                    else
                    {
                        sResult += sUnit[i % 4 - 1];
                    }
                }

                // Subtracting the integer part leaves the fraction, so for 10005.30 this gives
                // 0.30, then 30 after scaling, which splits into 3 jiao and 0 fen.
                lValue = (long)dMoney;
                dMoney -= lValue;
                lValue = (long)(dMoney * 100M);
                lValue %= 100L;
                if (lValue != 0L)
                {
                    digits[1] = (byte)(lValue % 10L);
                    digits[0] = (byte)(lValue / 10L);
                    if (digits[0] != 0)
                    {
                        sResult += sNumber[digits[0]];
                        sResult += sDecimal[0];
                    }
                    // A zero fen digit ends the amount with 整, as in 叁角整; a non-zero fen, as in
                    // 叁角伍分, gets no 整.
                    if (digits[1] != 0)
                    {
                        sResult += sNumber[digits[1]];
                        sResult += sDecimal[1];
                    }
                    else
                    {
                        sResult += sDecimal[2];
                    }
                }
                else
                {
                    sResult += sDecimal[2];
                }
                return sResult;
            }

            /// <summary>重复拼接字符串</summary>
            /// <param name="PadNum">重复次数</param>
            /// <param name="PadStr">拼接的字符串</param>
            /// <returns>拼接后的字符串</returns>
            public static string PadStr(int PadNum, string PadStr)
            {
                string sResult = "";
                for (int i = 1; i <= PadNum; i++)
                {
                    sResult += PadStr;
                }
                return sResult;
            }

            /// <summary>统计字符串出现的次数</summary>
            /// <param name="GetString">被查找的字符串</param>
            /// <param name="FindStr">查找的字符串</param>
            /// <returns>出现的次数</returns>
            public static int WordCount(string GetString, string FindStr)
            {
                string sData = GetString;
                int iIndex = -1;
                int iCount = 0;
                while (true)
                {
                    iIndex = sData.IndexOf(FindStr);
                    if (iIndex < 0 || FindStr.Length == 0)
                    {
                        break;
                    }
                    iCount++;
                    sData = sData.Substring(iIndex + FindStr.Length);
                }
                return iCount;
            }

            /// <summary>获取汉字字符串的拼音首字母</summary>
            /// <param name="ChangeString">汉字字符串</param>
            /// <returns>拼音首字母</returns>
            public static string GetSimpleName(string ChangeString)
            {
                string sResult = "";
                int iLen = ChangeString.Length;
                for (int i = 0; i <= iLen - 1; i++)
                {
                    sResult += GetChineseName(ChangeString.Substring(i, 1));
                }
                return sResult;
            }

            /// <summary>获取单个汉字的拼音首字母</summary>
            /// <param name="hz">汉字</param>
            /// <returns>拼音首字母</returns>
            private static string GetChineseName(string hz)
            {
                string sChar = hz;
                byte[] bytes = System.Text.Encoding.Default.GetBytes(sChar);
                if (bytes.Length <= 1)
                {
                    return sChar;
                }
                long lCode = bytes[0] * 256 + bytes[1];

                string sLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";
                long[] lStart = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896,
                    50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481 };
                long[] lEnd = { 45252, 45760, 46317, 46825, 47009, 47296, 47613, 48118, 49061, 49323, 49895, 50370,
                    50613, 50621, 50905, 51386, 51445, 52217, 52697, 52979, 53640, 54480, 55289 };

                // Each range lStart[i]..lEnd[i] maps to sLetters[i], so the three arrays must keep
                // the same length and order; the ranges are checked in order, and the first match
                // wins.
                for (int i = 0; i < sLetters.Length; i++)
                {
                    if (lCode >= lStart[i] && lCode <= lEnd[i])
                    {
                        return sLetters[i].ToString();
                    }
                }
                return "";
            }

            /// <summary>计算String表达式(字符串前不能为"/")</summary>
            /// <param name="CalcString">计算式(除法写为div)</param>
            /// <param name="sError">错误信息</param>
            /// <returns>返回运算结果</returns>
            public static object CalcExpression(string CalcString ,out string sError)
            {
                sError = "";
                try
                {
                    XmlDocument doc = new XmlDocument();
                    XPathNavigator nav = doc.CreateNavigator();
                    // XPath has no / division operator, so every slash is turned into div before
                    // compiling; this is why a leading slash, which XPath reads as a path, breaks
                    // the expression.
                    CalcString = CalcString.Replace("/", " div ");
                    XPathExpression calculateExpression = nav.Compile(CalcString);
                    object result = nav.Evaluate(calculateExpression);
                    return result;
                }
                catch(Exception Err)
                {
                    sError = Err.Message;
                }
                return null;
            }

            /// <summary>带参数字符串处理</summary>
            /// <param name="sParameterString"></param>
            /// <param name="xData"></param>
            /// <returns></returns>
            public static string ResultParameterString(string sParameterString,XmlElement xData)
            {
                string[] strArr = Common.String.GetParameterByString(sParameterString);
                foreach(string strTag in strArr)
                {
                    sParameterString = sParameterString.Replace("{" + strTag + "}",xData.GetAttribute(strTag));
                }
               
		        // The pieces are joined with a leading newline each, and the first character is
		        // then cut off, so no newline leads or trails.
		        string[] parameterArr = sParameterString.Split('|');
		        sParameterString="";
		        for(int i = 0 ;i<parameterArr.Length;i++)
		        {
                    sParameterString += "\n" + parameterArr[i];
		        }
		        if(sParameterString != "")
		        {
			        sParameterString = sParameterString.Substring(1);
		        }
		        return sParameterString;
            }

            /// <summary>获取字符串中的参数</summary>
            /// <param name="sData">获取的字符串</param>
            /// <returns>参数集合</returns>
            public static string[] GetParameterByString(string sData)
            {
                char[] dataChar = sData.ToCharArray();
                int iLen = dataChar.Length;
                int iStart = -1;
                int iEnd = -1;
                System.Collections.ArrayList sArray = new System.Collections.ArrayList();
                for(int i = 0;i<iLen;i++)
                {
                    if(dataChar[i] == '{')
                    {
                        iStart = i;
                    }
                    else if(dataChar[i] == '}')
                    {
                        iEnd = i;
                        if(iStart == -1)
                        {
                            throw new Exception("系统错误!\n处理包含参数的字符串出现错误!");
                        }
                        string sTag = sData.Substring(iStart+1,iEnd - iStart-1);
                        sArray.Add(sTag);
                        iEnd = -1;
                        iStart = -1;
                    }
                }
                string[] sArrayReturn = new string[sArray.Count];
                sArray.CopyTo(sArrayReturn);

                return sArrayReturn;
            }

            /// <summary>3DES解密（MD5 Default Key）</summary>
            /// <param name="srcString">加密后的字符串</param>
            /// <returns>解密后的字符串</returns>
            public static string Decrypt3DES(string srcString)
            {
                return Decrypt3DES(srcString, "");
            }

            /// <summary>3DES解密（MD5 Special Key）</summary>
            /// <param name="srcString">加密后的字符串</param>
            /// <param name="key">密钥</param>
            /// <returns>解密后的字符串</returns>
            public static string Decrypt3DES(string srcString, string key)
            {
                if (key == "")
                {  //密钥
                    key = "<3DES_KEY>";
                }

                TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();  //实例化加/解密类 
                MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();  //实例化Hash加密类 

                DES.Key = MD5.ComputeHash(System.Text.Encoding.Default.GetBytes(key));  //定义密钥,密钥将被转换为Hash值 
                DES.Mode = System.Security.Cryptography.CipherMode.ECB;  //定义DES的加密模式，默认是CBC

                ICryptoTransform DESDecrypt = DES.CreateDecryptor();   //实例化解密类
                string result="";
                try
                {
                    // Invalid Base64, a wrong key or bad padding all land in the catch and return
                    // "", so callers cannot tell a failure from an empty plaintext.
                    byte[] Buffer = Convert.FromBase64String(srcString);  //定义字节数组，用来存储要解密的srcString 
                    result = System.Text.Encoding.Default.GetString(DESDecrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));  //指定将解密字节流的哪一部分写到解码流 
                }
                catch 
                {
                    return "";
                }
                return result;
            }
          
            /// <summary>3DES加密 （MD5 Default Key）</summary>
            /// <param name="srcString">被加密的字符串</param>
            /// <returns>加密后的字符串</returns>
            public static string Encrypt3DES(string srcString)
            {
                return Encrypt3DES(srcString,"");
            }
    
            /// <summary>3DES加密 （MD5 Special Key）</summary>
            /// <param name="srcString">加密字符串</param>
            /// <param name="key">密钥</param>
            /// <returns>加密后的字符串</returns>
            public static string Encrypt3DES(string srcString,string key)
            {
                if (key == "")
                {  //密钥
                    key = "<3DES_KEY>";
                }

                TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();  //实例化加/解密类 
                MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();  //实例化Hash加密类 

                DES.Key = MD5.ComputeHash(System.Text.Encoding.Default.GetBytes(key));  //定义密钥,密钥将被转换为Hash值 
                DES.Mode = System.Security.Cryptography.CipherMode.ECB;  //定义DES的加密模式，默认是CBC

                ICryptoTransform DESEncrypt = DES.CreateEncryptor();   //实例化加密类
                byte[] Buffer = System.Text.Encoding.Default.GetBytes(srcString);  //定义字节数组，用来存储要加密的srcString 

                return Convert.ToBase64String(DESEncrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));  //指定加密的哪一部分和如何加密 
            }


            /// <summary>3DES加密 （MD5 Special Key）</summary>
            /// <param name="srcString">加密字符串</param>
            /// <param name="key">密钥</param>
            /// <returns>加密后的字符串</returns>
            public static string Encrypt3DES(string srcString, string key, Encoding encoding)
            {
                TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();  //实例化加/解密类 
                MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();  //实例化Hash加密类 

                DES.Key = MD5.ComputeHash(encoding.GetBytes(key));  //定义密钥,密钥将被转换为Hash值 
                DES.Mode = System.Security.Cryptography.CipherMode.ECB;  //定义DES的加密模式，默认是CBC

                ICryptoTransform DESEncrypt = DES.CreateEncryptor();   //实例化加密类
                byte[] Buffer = encoding.GetBytes(srcString);  //定义字节数组，用来存储要加密的srcString 

                return Convert.ToBase64String(DESEncrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));  //指定加密的哪一部分和如何加密 
            }

            /// <summary>
            /// Decrypts the output of the three-argument Encrypt3DES with the same key and
            /// encoding; it has no default-key fallback.
            /// </summary>
            public static string Decrypt3DES(string srcString, string key, Encoding encoding)
            {
                TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();  //实例化加/解密类 
                MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();  //实例化Hash加密类

                DES.Key = MD5.ComputeHash(encoding.GetBytes(key));  //定义密钥,密钥将被转换为Hash值 
                DES.Mode = CipherMode.ECB;  //定义DES的加密模式，默认是CBC
                ICryptoTransform DESDecrypt = DES.CreateDecryptor();   //实例化解密类
                string result="";
                try
                {
                    byte[] Buffer = Convert.FromBase64String(srcString);  //定义字节数组，用来存储要解密的srcString                    
                    result = encoding.GetString(DESDecrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));  //指定将解密字节流的哪一部分写到解码流 
                }
                catch(Exception Err)
                {
                    throw Err;
                }
                return result;
            }

            /// <summary>该类型的值是否需要加引号</summary>
            /// <param name="GetObjectType">值的类型</param>
            /// <returns>是否需要加引号</returns>
            public static bool IsNeedQuotation(Type GetObjectType)
            {
                string sTypeName = GetObjectType.Name;
                if (sTypeName == "Decimal" || sTypeName == "Int16" || sTypeName == "Int64" || sTypeName == "Int32")
                {
                    return false;
                }
                return true;
            }

            /// <summary>把字符串转换为指定类型的值</summary>
            /// <param name="GetObjectType">值的类型</param>
            /// <param name="FieldValueString">值的字符串</param>
            /// <param name="ColumnName">列名称</param>
            /// <returns>转换后的值</returns>
            public static object GetFieldValue(Type GetObjectType, string FieldValueString, string ColumnName)
            {
                object objValue = null;
                try
                {
                    switch (GetObjectType.Name)
                    {
                        case "Guid":
                            // An empty string leaves a Guid value null instead of failing in the
                            // Guid constructor.
                            if (FieldValueString != "")
                            {
                                objValue = new Guid(FieldValueString);
                            }
                            break;
                        case "Decimal":
                        case "Int16":
                        case "Int64":
                        case "Int32":
                            // For an empty numeric input, the string "0" is returned instead of a
                            // value of the target type, so callers receive a string here.
                            if (FieldValueString == "")
                            {
                                return "0";
                            }
                            objValue = Convert.ChangeType(FieldValueString, GetObjectType);
                            break;
                        default:
                            objValue = Convert.ChangeType(FieldValueString, GetObjectType);
                            break;
                    }
                }
                catch (Exception Err)
                {
                    throw new Exception("“" + ColumnName + "”输入有错误!\n" + Err.Message);
                }
                return objValue;
            }

            /// <summary>检测日期是否有效</summary>
            /// <param name="year">年</param>
            /// <param name="mon">月</param>
            /// <param name="day">日</param>
            /// <returns>是否有效</returns>
            public static bool CheckDayOfMonth(int year, int mon, int day)
            {
                bool bResult = true;
                if (day == 0)
                {
                    bResult = false;
                }
                switch (mon)
                {
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 12:
                        if (day > 31)
                        {
                            bResult = false;
                        }
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        if (day > 30)
                        {
                            bResult = false;
                        }
                        break;
                    case 2:
                        // Leap years are multiples of 4 that are not centuries, unless they are
                        // multiples of 400: 2000 gives 29 days, and 1900 gives 28.
                        int iMaxDay = year % 4 == 0 && (year % 100 != 0 || year % 400 == 0) ? 29 : 28;
                        if (day > iMaxDay)
                        {
                            bResult = false;
                        }
                        break;
                    default:
                        bResult = false;
                        break;
                }
                return bResult;
            }

            /// <summary>按数据类型格式化值</summary>
            /// <param name="DataTypeName">数据类型名称</param>
            /// <param name="DataValue">值</param>
            /// <returns>格式化后的值</returns>
            public static string FormatStringByDataType(string DataTypeName, string DataValue)
            {
                string sValue = DataValue;
                switch (DataTypeName.ToUpper().Trim())
                {
                    case "数字":
                    case "数值":
                        if (sValue == "")
                        {
                            sValue = "0";
                        }
                        break;
                    case "日期":
                        DateTime dtValue = DateTime.MinValue;
                        // Tries culture-aware parsing first, then XML date format, such as
                        // 2020-01-31T10:00:00; if both fail, dtValue stays MinValue, which the
                        // next check treats as no date.
                        if (!DateTime.TryParse(DataValue, out dtValue))
                        {
                            try
                            {
                                dtValue = XmlConvert.ToDateTime(DataValue);
                            }
                            catch
                            {
                            }
                        }
                        // An unparseable date becomes the unquoted SQL keyword null, and a valid
                        // one is printed with the current culture's default format inside quotes.
                        if (dtValue == DateTime.MinValue)
                        {
                            sValue = "null";
                        }
                        else
                        {
                            sValue = "'" + dtValue.ToString() + "'";
                        }
                        break;
                    default:
                        if (sValue != "null")
                        {
                            sValue = "'" + sValue + "'";
                        }
                        break;
                }
                return sValue;
            }

            /// <summary>默认的空GUID</summary>
            public static string DefaultGUID
            {
                get
                {
                    return "00000000-0000-0000-0000-000000000000";
                }
            }

            /// <summary>是否为字符类型字段</summary>
            /// <param name="sDataType">数据类型名称</param>
            /// <returns>是否为字符类型</returns>
            public static bool IsStringField(string sDataType)
            {
                bool bResult = true;
                switch (sDataType)
                {
                    case "System.Guid":
                    case "System.Double":
                    case "System.Single":
                    case "System.Decimal":
                    case "System.Int64":
                    case "System.Int16":
                    case "System.Int32":
                        bResult = false;
                        break;
                    default:
                        bResult = true;
                        break;
                }
                return bResult;
            }
        }

        /// <summary>
        /// Opens local Access, Excel or SQL Server connections from the 本地数据 settings and runs
        /// queries on SQL Server. The caller owns any connection returned by
        /// CreateLocalConnectByDataType and must close it.
        /// </summary>
        public class LocalDataBase
        {
            public LocalDataBase(){}

            /// <summary>获得一个本地数据库连接</summary>
            /// <returns>连接对象</returns>
            public static object CreateLocalConnectByDataType( out string sError)
            {
                sError = "";

                return CreateLocalConnectByDataType(Local.GetDataBaseType,
                    Local.GetDataBasePath, Local.GetDataServer,
                    Local.GetUser, Local.GetPassWord, out sError);
            }

            /// <summary>获得一个本地数据库连接</summary>
            /// <param name="DataBaseType">数据类型</param>
            /// <param name="DataSource">数据来源路径</param>
            /// <param name="sServer">服务地址</param>
            /// <param name="sUserName">登录用户名</param>
            /// <param name="sPassWord">登录密码</param>
            /// <param name="sError">输出错误信息</param>
            private static object CreateLocalConnectByDataType(string DataBaseType, string DataSource,
                string sServer,string sUserName,string sPassWord,out string sError)
            {
                sError = "";
                object objConn = null;
                try
                {
                    // Connections are first tried with User Instance=true; the second string,
                    // built with false, is used only for the retry below.
                    string sConnectString = GetDataBaseConnectString(
                        DataBaseType,DataSource,sServer,sUserName,sPassWord,true);
                    switch(DataBaseType.ToUpper())
                    {
                        case "ACCESS":
                            OleDbConnection conn = new OleDbConnection(sConnectString);
                            conn.Open();
                            objConn = conn;
                            break;
                        case "EXCEL":
                            OleDbConnection conn_Excel = new OleDbConnection(sConnectString);
                            conn_Excel.Open();
                            objConn = conn_Excel;
                            break;
                        case "SQL SERVER":
                            SqlConnection conn_SQL = new SqlConnection(sConnectString);
                            
                            try
                            {
                                conn_SQL.Open();
                            }
                            catch (Exception Err)
                            {
                                string sConnectString2 = "";
                                // Only an open failure whose message contains this text gets the
                                // retry with User Instance=false; any other error is rethrown and
                                // ends in the outer catch. The match is on the message text, so it
                                // depends on the language of the SQL Server messages.
                                if (Err.Message.IndexOf("由于启动用户实例的进程时出错") >= 0)
                                {
                                    // 特殊连接
                                    sConnectString2 = GetDataBaseConnectString(
                                      DataBaseType, DataSource, sServer, sUserName, sPassWord,false);
                                    if (conn_SQL != null)
                                    {
                                        if (conn_SQL.State != System.Data.ConnectionState.Closed)
                                        {
                                            conn_SQL.Close();
                                        }
                                    }
                                    // The failed connection is replaced by a new one; if this
                                    // second Open also fails, the outer catch logs it and returns
                                    // null.
                                    conn_SQL = new SqlConnection(sConnectString2);
                                    conn_SQL.Open();
                                }
                                else
                                {
                                    throw new Exception(Err.Message);
                                }
                            }
                            objConn = conn_SQL;
                            break;
                    }
                }
                catch(Exception Err)
                {
                    ErrorLog.CreatErrorFile("创建数据连接失败!\n" +Err.Message);
                    sError = "创建数据连接失败!\n" + Err.Message;

                    return objConn;
                }
                return objConn;
            }

             /// <summary>获得不同数据库对应的连接字符串</summary>
            /// <param name="DataBaseType">数据库类型</param>
            /// <param name="DataSource">数据来源</param>
            /// <param name="sServer">服务器IP地址</param>
            /// <param name="sUserName">登录用户名</param>
            /// <param name="sPassWord">登陆密码</param>
            public static string GetDataBaseConnectString(string DataBaseType, string DataSource, 
                string sServer, string sUserName,string sPassWord,bool bUserInstance)
            {
                string ConnectString = "";
                switch(DataBaseType.ToUpper())
                {
                    case "ACCESS":
                        string sDataPath = DataSource;
                        if (!File.Exists(Application.StartupPath + sDataPath))
                        {
                            throw new Exception("系统文件不完整!\n缺少本地数据库文件" + sDataPath + "!");
                        }

                        ConnectString = "Data Source=" + Application.StartupPath + sDataPath
                            + ";Provider=Microsoft.Jet.OLEDB.4.0;";
                        break;
                    case "EXCEL":
                        string sDataPath_Excel = DataSource;
                        // For Excel, DataSource may carry extra ;-separated parts; only the first
                        // part is checked as a file, and the whole string is placed into Data
                        // Source.
                        string[] sPrivolerArray = sDataPath_Excel.Split(';');
                        if (!File.Exists(sPrivolerArray[0]))
                        {
                            throw new Exception("系统文件不完整!\n缺少本地数据库文件" + sDataPath_Excel + "!");
                        }
                        ConnectString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sDataPath_Excel
                            + ";Extended Properties=Excel 8.0";
                        break;
                    case "SQL SERVER":
                        string ConnectString_SQL ="" ;

                        string sSqlServerIP = sServer;
                        // In MSDE mode, a database file that exists is attached to the local
                        // SQLEXPRESS instance with Windows authentication. If the file is missing,
                        // the method falls back to a server and catalog string that sets both
                        // integrated security and a user ID.
                        if (Local.IsMSDE)
                        {
                            string sFullPath = DataSource;
                            if (!Local.IsDataBaseShare)
                            {
                                // Without sharing, each user gets a separate file under Data
                                // followed by Common.UserName; with sharing, every user opens the
                                // same file under the startup folder.
                                sFullPath = Application.StartupPath + "\\Data\\" + Common.UserName + sFullPath;
                            }
                            else
                            {
                                sFullPath = Application.StartupPath + sFullPath;
                            }
                            if (File.Exists(sFullPath))
                            {
                                if (bUserInstance)
                                {
                                    ConnectString_SQL = "Data Source=.\\SQLEXPRESS;AttachDbFilename=" + sFullPath
                                    + ";Integrated Security=True;Connect Timeout=60;User Instance=true";
                                }
                                else
                                {
                                    ConnectString_SQL = "Data Source=.\\SQLEXPRESS;AttachDbFilename=" + sFullPath
                                    + ";Integrated Security=True;Connect Timeout=60;User Instance=false";
                                }
                            }
                            else
                            {
                                ConnectString_SQL = "Data Source=" + sSqlServerIP + ";integrated security=sspi;"
                                + "Initial Catalog=" + DataSource + ";User ID=" + sUserName + ";PWD=" + sPassWord;
                            }
                        }
                        else
                        {
                            if (sUserName == "" && sPassWord == "")
                            {
                                ConnectString_SQL = "Data Source=" + sSqlServerIP + ";Integrated Security=True";
                            }
                            else
                            { 
                                ConnectString_SQL = "Data Source=" + sSqlServerIP + ";User ID=" + sUserName + ";PWD=" + sPassWord;
                            }
                            if (DataSource != "")
                            {
                                ConnectString_SQL += ";Initial Catalog = " + DataSource;
                            }
                        }
                        ConnectString = ConnectString_SQL;

                        break;
                }

                return ConnectString;
            }

             /// <summary>创建本地数据库的连接并返回DataSet[只对Sql Server有效]</summary>
            /// <param name="RunSql">运行的SQL</param>
            public static DataSet GetDataSet(string RunSql, out string sError)
            {
                sError = "";
		        SqlConnection ODBC_conn = null;
		        try
		        {
		           object objConn = CreateLocalConnectByDataType(out sError);
		           ODBC_conn = objConn as SqlConnection;
                   // A connection that is not a SqlConnection is closed at once so it is not left
                   // open.
                   if (ODBC_conn == null) { if (objConn is IDbConnection) { ((IDbConnection)objConn).Close(); } return null; }
		        }
		        catch(Exception Err)
		        {
			        sError = Err.Message;
			        return null;
		        }
                return GetLocalDataSetFromSqlServer(RunSql, "", ODBC_conn, out sError);
            }
        
            /// <summary>创建本地数据库的连接并返回DataSet[[只对Sql Server有效]]</summary>
            /// <param name="RunSql">运行的SQL</param>
            /// <param name="TableName">创建的DataSet表的名字</param>
            /// <param name="ODBC_conn">数据库连接</param>
            /// <param name="sError">错误信息</param>
            private static DataSet GetLocalDataSetFromSqlServer(string RunSql,string TableName,SqlConnection ODBC_conn,out string sError)
	        {
		        sError = "";
		        DataSet sampleDataSet = new DataSet();
		
		        if (ODBC_conn == null) 
                { 
                    sError = "服务器连接创建失败!";
			        return null; 
                }

		        try
		        {
			        SqlDataAdapter dat_myData = new SqlDataAdapter(RunSql, ODBC_conn);
			        if (TableName == "")
			        {
				        dat_myData.Fill(sampleDataSet);
			        }
			        else
			        {
				        dat_myData.Fill(sampleDataSet);
				
				        string[] TableNameArray = TableName.Split(',',';');
				        int TableLength = sampleDataSet.Tables.Count;
				        for(int i =0;i<TableLength;i++)
				        {
					        DataTable myTable = sampleDataSet.Tables[i];
					        if(TableNameArray.Length > i)
					        {
						        myTable.TableName = TableNameArray[i];
					        }
				        }
			        }
		        }
		        catch(Exception Err)
		        {
			        sError = Err.Message;
			        if (ODBC_conn != null) 
                    {
				        if (ODBC_conn.State != ConnectionState.Closed) 
                        { 
                            ODBC_conn.Close(); 
                        }
			        }
			        ErrorLog.CreatErrorFile("获取数据集出现错误：" + Err.Message +RunSql);
			        sError = Err.Message + RunSql;
			        return null;
		        }
		        if (ODBC_conn != null) 
                {
			        if (ODBC_conn.State != ConnectionState.Closed)
                    {
                        ODBC_conn.Close(); 
                    }
		        }
		        return sampleDataSet;
	        }

            /// <summary>
            /// Read-only views of the 本地数据 element in ConfigInfo.xml; each property loads the file
            /// again and falls back to "" or false when the file or element is missing.
            /// </summary>
            public class Local
            {
                public Local()
                {
                }

                /// <summary>获得本地数据库文件的位置（本地数据表的位置）</summary>
                public static string GetDataBasePath
                {
                    // Returns the 位置 attribute as stored. It is appended to the startup folder for
                    // Access and MSDE files, and used as the catalog name for a plain SQL Server.
                    get
                    {
                        XmlElement root = GetSystemSetXml();
                        if (root == null) { return ""; }
                        XmlElement x_data = (XmlElement)root.SelectSingleNode("本地数据");
                        if (x_data == null) { return ""; }
                        string DataPath = x_data.GetAttribute("位置");
                        if (DataPath == "") { return ""; }
                        return DataPath;
                    }
                }

                /// <summary>是否使用MSDE</summary>
                public static bool IsMSDE
                {
                    get
                    {
                        XmlElement root = GetSystemSetXml();
                        if (root == null) { return false; }
                        XmlElement x_data = (XmlElement)root.SelectSingleNode("本地数据");
                        if (x_data == null) { return false; }
                        string State = x_data.GetAttribute("MSDE");
                        if (State == "Y") { return true; }
                        return false;
                    }
                }

                /// <summary>数据库文件是否网络共享</summary>
                public static bool IsDataBaseShare
                {
                    get
                    {
                        XmlElement root = GetSystemSetXml();
                        if (root == null) { return false; }
                        XmlElement x_data = (XmlElement)root.SelectSingleNode("本地数据");
                        if (x_data == null) { return false; }
                        string State = x_data.GetAttribute("数据共享");
                        if (State == "Y") { return true; }
                        return false;
                    }
                }

                /// <summary>获得本地数据库类型</summary>
                public static string GetDataBaseType
                {
                    get
                    {
                        XmlElement root = GetSystemSetXml();
                        if (root == null) { return ""; }
                        XmlElement x_data = (XmlElement)root.SelectSingleNode("本地数据");
                        if (x_data == null) { return ""; }
                        string DataType = x_data.GetAttribute("数据类型");
                        if (DataType == "")
                        {
                            return "";
                        }
                        else
                        {
                            return DataType.ToUpper();
                        }
                    }
                }

                /// <summary>获得连接本地数据库服务器</summary>
                public static string GetDataServer
                {
                    get
                    {
                        XmlElement root = GetSystemSetXml();
                        if (root == null) { return ""; }
                        XmlElement x_data = (XmlElement)root.SelectSingleNode("本地数据");
                        if (x_data == null) { return ""; }
                        string DataServer = x_data.GetAttribute("服务器");

                        // An empty 服务器 attribute defaults to the local loopback address, so a
                        // plain SQL Server connection goes to this machine.
                        if (DataServer == "")
                        {
                            DataServer = "127.0.0.1";
                        }
                        return DataServer;
                    }
                }

                /// <summary>用户名</summary>
                public static string GetUser
                {
                    get
                    {
                        XmlElement root = GetSystemSetXml();
                        if (root == null) { return ""; }
                        XmlElement x_data = (XmlElement)root.SelectSingleNode("本地数据");
                        if (x_data == null) { return ""; }
                        string User = x_data.GetAttribute("用户名");
                        return User;
                    }
                }

                /// <summary>密码</summary>
                public static string GetPassWord
                {
                    get
                    {
                        XmlElement root = GetSystemSetXml();
                        if (root == null) { return ""; }
                        XmlElement x_data = (XmlElement)root.SelectSingleNode("本地数据");
                        if (x_data == null) { return ""; }
                        // The password is stored encrypted and decrypted with the default key; a
                        // value that fails to decrypt comes back as "", which
                        // GetDataBaseConnectString can then treat as no password.
                        string PassWord = Common.String.Decrypt3DES(x_data.GetAttribute("密码"));
                        return PassWord;
                    }
                }
            }
        }

        /// <summary>
        /// Writes error text to plain log files under the application folder. Each call opens and
        /// closes the file, so separate calls do not keep a handle open.
        /// </summary>
        public class ErrorLog
        {
            public ErrorLog()
            {
            }

            /// <summary>写错误日志文件</summary>
            /// <param name="ErrorString">写入日志的错误信息</param>
            public static void CreatErrorFile(string ErrorString)
            {
                string LogPath = Application.StartupPath + "\\ErrorLog";
                // The file name uses the date when the call is made, so entries logged around
                // midnight can land in different files.
                string FilePath = LogPath + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".Txt";

                if (!Directory.Exists(LogPath))
                {
                    Directory.CreateDirectory(LogPath);
                }

                if (!File.Exists(FilePath))
                {
                    StreamWriter BuildFile = File.CreateText(FilePath);
                    BuildFile.Close();
                }

                // Appends in UTF-8 after a timestamp line and closes with a separator line of
                // dashes.
                StreamWriter sw = new StreamWriter(FilePath, true, Encoding.UTF8);
                sw.Write("错误发生日期：" + DateTime.Now.ToString() + "\r\n" + ErrorString
                    + "\r\n-------------------------------------------------------------\r\n");
                sw.Close();
            }


            /// <summary>
            /// Appends to a single ErrorLog.Txt in the startup folder instead of the daily files.
            /// Because WriteLine adds its own line break after the trailing one, each entry ends
            /// with one more blank line than in CreatErrorFile.
            /// </summary>
            public static void AppendErrorInfo(string ErrorString)
            {
                string FilePath = Application.StartupPath + "\\ErrorLog.Txt";

                if (!File.Exists(FilePath))
                {
                    StreamWriter BuildFile = File.CreateText(FilePath);
                    BuildFile.Close();
                }

                StreamWriter sw = new StreamWriter(FilePath, true, Encoding.UTF8);
                sw.WriteLine("错误发生日期：" + DateTime.Now.ToString() + "\r\n" + ErrorString
                    + "\r\n-------------------------------------------------------------\r\n");
                sw.Close();
            }
        }

    }
}
