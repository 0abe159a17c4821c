/*
 * Provides shared helpers for an upgrade program. GetVerNo finds the remote version: it builds a
 * web-service client from ConfigInfo.xml beside the executable, decrypts a connection config with
 * String.Decrypt3DES, and reads one version value through the service. The local-database classes
 * read the 本地数据 element of the same file on every property access, then build and open an Access,
 * Excel or SQL Server connection. The String class holds 3DES, escaping, text and
 * amount-formatting utilities. Failures along the way are appended to ErrorLog.Txt. The static
 * UserName, PassWord and ProjectNodeName are shared state that GetVerNo and the connection-string
 * builder read.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Net.NetworkInformation;
using System.Xml;
using System.Windows.Forms;

namespace Upgrade
{
    public class Common
    {
        /// <summary>
        /// Sent together with PassWord to GetServerConnectString in GetVerNo, and also used as a
        /// folder-name prefix when the MSDE database file path is built, so callers must set both
        /// before either path runs.
        /// </summary>
        public static string UserName = "";
        public static string PassWord = "";
        public static string DataServer = "";
        /// <summary>
        /// GetVerNo overwrites this from the 项目 attribute when the 应用层 element exists; otherwise it
        /// keeps whatever value it already held.
        /// </summary>
        public static string ProjectNodeName = "";
        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <param name="PhotoNo">不传为空</param>
        /// <param name="IsUserApp">用户为True 女孩为False</param>
        public static string GetVerNo(string PhotoNo, bool IsUserApp)
        {
            // Flow: connect to the service, pick up the project name, ask for a connection string
            // and an encrypted config, check that the config names a local data source, then run
            // one query through the service and return its first cell. Any service error is thrown
            // as an Exception, and a missing or incomplete 本地数据 element returns "".
            string sError = "";

            string VerNo = "";
            CropWeb.GarroToService WebServiceObject = null;
            // The catch below also catches the exception thrown inside this try, so the caller
            // always gets the network-check message with sError appended, whichever way the
            // connection failed.
            try
            {
                WebServiceObject = GetWebServerSet(out sError);
                if (WebServiceObject == null)
                {
                    throw new Exception("未能正确连接到WEB服务器!\n" + sError);
                }
            }
            catch
            {
                throw new Exception("未能正确连接到WEB服务器!\n请检查网络是否通畅!" + sError);
            }
            XmlElement NodeSet = GetSystemSetXml();
            if (NodeSet != null)
            {
                // The path is relative to the root element, so 应用层 must be a direct child of the
                // root of ConfigInfo.xml.
                XmlElement ConfigInfo = (XmlElement)NodeSet.SelectSingleNode("应用层");
                if (ConfigInfo != null)
                {
                    ProjectNodeName = ConfigInfo.GetAttribute("项目");
                }
            }
            // The credentials come from the static UserName and PassWord, so they must already
            // hold values when this runs; a non-empty sError aborts with an exception.
            string ConnectionString = WebServiceObject.GetServerConnectString(UserName, PassWord, ProjectNodeName, out sError);
            if (sError != "")
            {
                throw new Exception("获取版本信息出现错误!\n" + sError);
            }

            // The sError from GetConnectConfig is not checked here. Decrypt3DES returns "" on any
            // decryption failure, and LoadXml("") then throws an XmlException.
            string sConfig = WebServiceObject.GetConnectConfig(ProjectNodeName, out sError);
            sConfig = Common.String.Decrypt3DES(sConfig);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sConfig);
            XmlElement xmlAllSet = doc.DocumentElement;
            XmlElement LocalData = (XmlElement)xmlAllSet.SelectSingleNode("本地数据");
            if (LocalData == null)
            {
                return "";
            }
            // All three attributes must be non-empty before any query is sent; the version lookup
            // is skipped with "" when even one is blank.
            if (LocalData.GetAttribute("服务器") == "" ||
                LocalData.GetAttribute("用户名") == "" ||
                LocalData.GetAttribute("位置") == "")
            {

                return "";
            }
            string sSql = "";
            // The query text is only set for the user app; in the other case sSql stays "" and is
            // passed on as it is.
            if (IsUserApp == true)
            {
                sSql = "select top 1 fVer from sys_ConfigInfo";
            }
            DataSet ds = new DataSet();
            // RunSql fills ds by reference; a false return becomes an exception carrying the
            // service's error text.
            bool bReturn = WebServiceObject.RunSql(sSql, "", ref ds, ConnectionString, ProjectNodeName, out sError);
            if (bReturn == false)
            {
                throw new Exception("获取版本信息出现错误!\n" + sError);
            }

            // Returns "" when there is no data set, no table or no row. Otherwise it returns the
            // first column of the first row as a string, and a database NULL turns into "" through
            // DBNull.ToString.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        VerNo = ds.Tables[0].Rows[0][0].ToString();
                    }
                }
            }
            return VerNo;
        }


        /// <summary>
        /// 获取本地配置XML
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetSystemSetXml()
        {
            XmlDocument doc = new XmlDocument();
            // Reads the file from the executable's folder, not the current directory. The file is
            // loaded again on every call, so each Local property below sees edits made while the
            // program runs.
            string sConfigPath = Application.StartupPath + "\\ConfigInfo.xml";
            if (File.Exists(sConfigPath) == false)
            {
                // A missing file gives null rather than an exception; a file that exists but is
                // malformed still makes Load throw.
                return null;
            }
            doc.Load(sConfigPath);
            return doc.DocumentElement;
        }

        /// <summary>
        /// 比较版本号
        /// </summary>
        /// <param name="OldVerInfo"></param>
        /// <param name="NewVerInfo"></param>
        /// <returns></returns>
        public static bool CheackUpDataAll(string OldVerInfo, string NewVerInfo)
        {
            // Returns true only when the first or second dot-separated part differs, for example
            // "2.1.5" vs "2.2.0" gives true, while "2.1.5" vs "2.1.6" and identical versions both
            // give false. Parts are compared as text, so "2.01" and "2.1" differ. Either string
            // having fewer than two parts, or fewer than three when the first two match, throws
            // IndexOutOfRangeException.
            string[] OldVersionString = OldVerInfo.Split('.');
            string[] NewVersionString = NewVerInfo.Split('.');
            //大版本不一致
            if (OldVersionString[0] != NewVersionString[0] || OldVersionString[1] != NewVersionString[1])
            {
                return true;
            }
            //小版本不一致
            if (OldVersionString[2] != NewVersionString[2])
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// 获取相馆编号
        /// </summary>
        /// <returns></returns>
        public static string GetNo()
        {
            // Reads the 相馆编号 attribute of the 设置 element in TempData.xml, creating that file first
            // if it does not exist, and returns it trimmed.
            string sPath = Application.StartupPath;
            XmlDocument dou = new XmlDocument();
            string sFile = sPath + "\\TempData.xml";
            if (!File.Exists(sFile))
            {
                // The seeded document has an empty 设置 element, so a first run returns "" because
                // GetAttribute gives "" for an absent attribute.
                dou.LoadXml("<数据><设置 /></数据>");
                dou.Save(sFile);
            }
            dou.Load(sFile);
            // If an existing file has no 设置 element this is null and the next line throws
            // NullReferenceException.
            XmlElement xmlTempSet = (XmlElement)dou.DocumentElement.SelectSingleNode("设置");
            string sPhotoNo = xmlTempSet.GetAttribute("相馆编号").Trim();
            return sPhotoNo;
        }


        /// <summary>
        /// Returns a configured client, or null with sError explaining why; when CreatWebServer
        /// returns null, sError stays "".
        /// </summary>
        public static CropWeb.GarroToService GetWebServerSet(out string sError)
        {
            sError = "";
            CropWeb.GarroToService WebServiceObject = CreatWebServer();
            if (WebServiceObject == null)
            {
                return null;
            }
            string ConfigInfoPath = "";
            ConfigInfoPath = Application.StartupPath + "\\ConfigInfo.xml";
            if (File.Exists(ConfigInfoPath) == false)
            {
                sError = "设置文件" + ConfigInfoPath + "不存在";
                return null;
            }
            XmlDocument docConfigAllInfo = new XmlDocument();
            docConfigAllInfo.Load(ConfigInfoPath);
            // Unlike GetVerNo, this path starts at the document, so the root element must be 配置信息
            // for the node to be found.
            XmlElement xmlConfigServer = (XmlElement)docConfigAllInfo.SelectSingleNode("配置信息/应用层");
            if (xmlConfigServer == null)
            {
                sError = "ConfigInfo配置文件获取失败!";
                return null;
            }
            string sServerName = xmlConfigServer.GetAttribute("名称");
            string sServicePath = xmlConfigServer.GetAttribute("服务");
            // The two attributes are joined with no separator, so 名称 must end where 服务 begins, for
            // example a base address ending in a slash followed by a relative service path.
            WebServiceObject.Url = sServerName + sServicePath;
            // The timeout is in milliseconds, so each service call may wait up to 90 seconds.
            WebServiceObject.Timeout = 90000;
            return WebServiceObject;
        }
        //创建服务
        private static CropWeb.GarroToService CreatWebServer()
        {
            // Builds a new client on every call; GetWebServerSet then sets its Url and Timeout.
            CropWeb.GarroToService WebServiceObject = new CropWeb.GarroToService();

            return WebServiceObject;
        }
        /// <summary>
        /// Inside Common this nested class hides System.String, so an unqualified String in Common
        /// refers to this class, as in the Common.String.Decrypt3DES call above.
        /// </summary>
        public class String
        {
            public static string DefaultGUID
            {
                get
                {
                    return "00000000-0000-0000-0000-000000000000";
                }
            }
            /// <summary>
            /// 解密字符串
            /// </summary>
            /// <param name="srcString"></param>
            /// <returns></returns>
            public static string Decrypt3DES(string srcString)
            {
                // Passing "" makes the two-argument overload substitute its built-in default key.
                return Decrypt3DES(srcString, "");
            }

            public static string Decrypt3DES(string srcString, string key)
            {
                // An empty key is replaced by the built-in default, so "" and that default decrypt
                // the same data.
                if (key == "")
                    key = "YOUR_3DES_KEY";
                System.Security.Cryptography.TripleDESCryptoServiceProvider tdsp = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                System.Security.Cryptography.MD5CryptoServiceProvider md5CSP = new System.Security.Cryptography.MD5CryptoServiceProvider();
                // The key text goes through MD5, which yields 16 bytes, a valid two-key TripleDES
                // key, so a key string of any length works.
                tdsp.Key = md5CSP.ComputeHash(System.Text.Encoding.Default.GetBytes(key));
                // ECB encrypts each 8-byte block on its own and needs no IV. Padding stays at the
                // provider default, PKCS7, which must match on the encrypting side.
                tdsp.Mode = System.Security.Cryptography.CipherMode.ECB;
                System.Security.Cryptography.ICryptoTransform ct = tdsp.CreateDecryptor();
                string resultString = "";
                try
                {
                    // Both the Base64 decoding and the decrypted bytes depend on this machine's
                    // Encoding.Default, so text encrypted under another code page can come back
                    // altered.
                    byte[] mybyte = Convert.FromBase64String(srcString);
                    resultString = System.Text.Encoding.Default.GetString(ct.TransformFinalBlock(mybyte, 0, mybyte.Length));

                }
                catch
                {
                    // Any failure (bad Base64, wrong key, bad padding) yields "" instead of an
                    // exception, so callers cannot tell a failure from an empty plaintext.
                    return "";
                }
                return resultString;//返回结果给它的调用程序，注意不是返回返回函数中的resultString字符串
            }
            /// <summary>
            /// 加密字符串
            /// </summary>
            /// <param name="srcString"></param>
            /// <returns></returns>
            public static string Encrypt3DES(string srcString)
            {              
                // Mirrors the one-argument Decrypt3DES: the empty key selects the default key in
                // the overload below.
                return Encrypt3DES(srcString, "");              
            }
            /// <summary>
            /// 加密字符串
            /// </summary>
            /// <param name="srcString"></param>
            /// <returns></returns>
            public static string Encrypt3DES(string srcString, string key)
            {
                // Must use the same default key, MD5 key derivation and ECB mode as
                // Decrypt3DES(string, string) so that the two round-trip.
                if (key == "")
                    key = "YOUR_3DES_KEY";
                System.Security.Cryptography.TripleDESCryptoServiceProvider tdsp = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                System.Security.Cryptography.MD5CryptoServiceProvider md5CSP = new System.Security.Cryptography.MD5CryptoServiceProvider();
                tdsp.Key = md5CSP.ComputeHash(System.Text.Encoding.Default.GetBytes(key));
                tdsp.Mode = System.Security.Cryptography.CipherMode.ECB;
                System.Security.Cryptography.ICryptoTransform ct = tdsp.CreateEncryptor();
                // Plaintext bytes come from Encoding.Default, matching the decoding in
                // Decrypt3DES; errors here are not caught.
                byte[] mybyte = System.Text.Encoding.Default.GetBytes(srcString);
                return Convert.ToBase64String(ct.TransformFinalBlock(mybyte, 0, mybyte.Length));//返回结果给它的调用程序，注意不是返回返回函数中的resultString字符串
            }
            /// <summary>
            /// 加密字符串
            /// </summary>
            /// <param name="srcString"></param>
            /// <returns></returns>
            public static string Encrypt3DES(string srcString, string key, Encoding encoding)
            {

                // No default-key substitution happens in this overload: the key is hashed exactly
                // as given, using the supplied encoding for both key and text.
                System.Security.Cryptography.TripleDESCryptoServiceProvider tdsp = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                System.Security.Cryptography.MD5CryptoServiceProvider md5CSP = new System.Security.Cryptography.MD5CryptoServiceProvider();
                tdsp.Key = md5CSP.ComputeHash(encoding.GetBytes(key));
                tdsp.Mode = System.Security.Cryptography.CipherMode.ECB;
                System.Security.Cryptography.ICryptoTransform ct = tdsp.CreateEncryptor();
                byte[] mybyte = encoding.GetBytes(srcString);
                return Convert.ToBase64String(ct.TransformFinalBlock(mybyte, 0, mybyte.Length));//返回结果给它的调用程序，注意不是返回返回函数中的resultString字符串
            }
            /// <summary>
            /// 解密字符串
            /// </summary>
            /// <param name="srcString"></param>
            /// <returns></returns>
            public static string Decrypt3DES(string srcString, string key, Encoding encoding)
            {
                // Counterpart of the encoding-aware Encrypt3DES; the same key and encoding must be
                // supplied to get the text back.
                System.Security.Cryptography.TripleDESCryptoServiceProvider tdsp = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                System.Security.Cryptography.MD5CryptoServiceProvider md5CSP = new System.Security.Cryptography.MD5CryptoServiceProvider();
                tdsp.Key = md5CSP.ComputeHash(encoding.GetBytes(key));
                tdsp.Mode = System.Security.Cryptography.CipherMode.ECB;
                System.Security.Cryptography.ICryptoTransform ct = tdsp.CreateDecryptor();
                string resultString = "";
                try
                {
                    byte[] mybyte = Convert.FromBase64String(srcString);
                    resultString = encoding.GetString(ct.TransformFinalBlock(mybyte, 0, mybyte.Length));
                }
                catch (Exception e)
                {
                    // Unlike the two-argument overload, failures here reach the caller as
                    // exceptions rather than an empty string.
                    throw e;
                }
                return resultString;//返回结果给它的调用程序，注意不是返回返回函数中的resultString字符串
            }
            /// <summary>
            /// 将得到的条件值进行判断是否需要加引号,防止插入字段出现单引号与数据库的关冲突
            /// </summary>
            /// <param name="ConditionValue">条件值</param>
            /// <returns>是否需要加引号</returns>
            public static string ResultRightSqlString(string ConditionValue)
            {
                // Doubles each single quote so the value can sit inside a quoted SQL literal, for
                // example O'Neil becomes O''Neil; it adds no surrounding quotes itself.
                string TestCondition = ConditionValue;
                TestCondition = TestCondition.Replace("'", "''");
                return TestCondition;
            }
            /// <summary>
            /// 符合XML字段串的写法
            /// </summary>
            /// <param name="XmlString"></param>
            /// <returns></returns>
            public static string ResultRightXmlString(string XmlString)
            {
                // & is replaced first so the ampersands introduced by the later entities are not
                // escaped again, for example a<b&c becomes a&lt;b&amp;c.
                XmlString = XmlString.Replace("&", "&amp;");
                XmlString = XmlString.Replace("\"", "&quot;");
                XmlString = XmlString.Replace("'", "&apos;");
                XmlString = XmlString.Replace(">", "&gt;");
                XmlString = XmlString.Replace("<", "&lt;");
                return XmlString;
            }

            /// <summary>
            /// 转繁体金额大写
            /// </summary>
            /// <returns></returns>
            public static string ChineseMoney(decimal dValue)
            {

                // Writes an amount in upper-case Chinese numerals. The integer digits are placed
                // in num least significant first, then walked from the most significant one,
                // adding a unit after each digit: 拾佰仟 inside a four-digit group and 元万亿 at group
                // boundaries. Runs of zeros collapse into a single 零, and 角/分 or 整 are appended
                // for the fraction. Trace for 1005.3: 壹仟, then one 零 for the two inner zeros, then
                // 伍元, then 叁角 and 整, giving 壹仟零伍元叁角整.
                string sNumStr, sUnitStr, sSectionUnitStr, sTailStr;
                long lNumber;
                byte[] num;
                int i, iSectionNum, iZero, iRealNum, iHasZero;
                decimal dRightNum;
                string strReturn;
                // Checked before rounding; any amount of 10^15 or more returns this message text
                // rather than numerals.
                if (dValue >= 1000000000000000)
                    return "数额超限";
                sNumStr = "零壹贰叁肆伍陆柒捌玖";
                sUnitStr = "拾佰仟";
                sSectionUnitStr = "元万亿";
                sTailStr = "角分整";
                // Fifteen slots are enough for the largest integer part the limit above lets
                // through.
                num = new byte[15];
                i = 0;
                strReturn = "";
                // decimal.Round uses banker's rounding by default, so 0.125 becomes 0.12 and 0.135
                // becomes 0.14.
                dRightNum = decimal.Round(dValue, 2);
                if (dRightNum == 0)
                    return "零";
                if (dRightNum < 0)
                {
                    dRightNum = 0 - dRightNum;
                    strReturn += "负";
                }
                lNumber = (long)dRightNum;
                // Splits the integer part into decimal digits, num[0] being the units digit; i
                // ends as the digit count, for example 1005 gives 5,0,0,1 and i = 4.
                while (lNumber > 0)
                {
                    num[i] = (byte)(lNumber % 10);
                    lNumber = lNumber / 10;
                    i++;
                }
                // iZero = 1 means a 零 may still be written for the current run of zeros; iHasZero
                // counts digits written since the last group unit and decides whether 万 is
                // written.
                iZero = 1;
                iHasZero = 0;
                for (int n = i - 1; n >= 0; n--)
                {
                    if (num[n] == 0)
                    {
                        // n % 4 is the digit's place inside its four-digit group. A zero at place
                        // 0 falls through so that the group unit can still be written.
                        iSectionNum = n % 4;
                        if (iSectionNum != 0)
                        {
                            iRealNum = 0;
                            // Sums the lower digits of the same group. If they are all zero this
                            // zero and the ones after it add nothing, so 1000 gives 壹仟元 with no 零.
                            for (int j = 0; j < iSectionNum; j++)
                            {
                                iRealNum = iRealNum + num[n - j - 1];
                            }
                            if (iRealNum == 0)
                            {
                                continue;
                            }
                            // Only the first zero of a run writes 零; for 1005 the zero at place 2
                            // writes it and the zero at place 1 is skipped.
                            if (iZero == 0)
                            {
                                continue;
                            }
                            iZero = 0;
                            strReturn += sNumStr[num[n]];
                            iHasZero++;
                            continue;
                        }
                    }
                    else
                    {
                        strReturn += sNumStr[num[n]];
                        iHasZero++;
                    }
                    // After a non-zero digit, or a zero at a group boundary, the next run of zeros
                    // may write 零 again.
                    iZero = 1;
                    if (n % 4 == 0)
                    {
                        // 元 (n = 0) is always written, while 万 (n = 4) is left out when its whole
                        // group wrote nothing, so 100000000 gives 壹亿元 and not 壹亿万元. The counter
                        // then starts again for the next group.
                        if (iHasZero != 0 || (n / 4) != 1)
                        {
                            strReturn += sSectionUnitStr[n / 4];
                        }
                        iHasZero = 0;
                    }
                    else
                    {
                        // Places 1 to 3 map to indexes 0 to 2 of 拾佰仟.
                        strReturn += sUnitStr[n % 4 - 1];
                    }
                }
                // Recomputes the integer part because the digit loop consumed lNumber; the
                // remainder below keeps only the two rounded decimals.
                lNumber = (long)dRightNum;
                dRightNum = dRightNum - lNumber;
                // The value was already rounded to two places, so 0.30 × 100 gives exactly 30, and
                // the % 100 keeps the result within two digits.
                lNumber = (long)(dRightNum * 100);
                lNumber = lNumber % 100;
                if (lNumber != 0)
                {
                    // Reuses num[0] and num[1] for the tenths and hundredths digits; 30 gives
                    // num[0] = 3 and num[1] = 0.
                    num[1] = (byte)(lNumber % 10);
                    num[0] = (byte)(lNumber / 10);
                    if (num[0] != 0)
                    {
                        strReturn += sNumStr[num[0]];
                        strReturn += sTailStr[0];
                    }
                    // A zero hundredths digit ends the text with 整 (叁角整), while a non-zero one
                    // ends with 分 (叁角伍分). When there are no cents at all, only 整 is appended after
                    // the integer part.
                    if (num[1] != 0)
                    {
                        strReturn += sNumStr[num[1]];
                        if (num[1] != 0)
                        {
                            strReturn += sTailStr[1];
                        }
                    }
                    else
                        strReturn += sTailStr[2];
                }
                else
                    strReturn += sTailStr[2];
                return strReturn;
            }
            /// <summary>
            /// 补充字符串
            /// </summary>
            /// <param name="PadNum"></param>
            /// <param name="PadStr"></param>
            /// <returns></returns>
            public static string PadStr(int PadNum, string PadStr)
            {
                // Repeats PadStr PadNum times, for example (3, "ab") gives "ababab"; a count of
                // zero or less gives "".
                string ReturnString = "";
                for (int i = 1; i <= PadNum; i++)
                {
                    ReturnString = ReturnString + PadStr;
                }
                return ReturnString;
            }
            /// <summary>
            /// 字符串计数
            /// </summary>
            /// <param name="GetString">等待计数的字符</param>
            /// <param name="FindStr">查找的字符</param>
            /// <returns>查找到的字符数</returns>
            public static int WordCount(string GetString, string FindStr)
            {
                // Counts occurrences that do not overlap, since the search restarts after each
                // whole match, for example ("aaaa", "aa") gives 2. An empty FindStr always gives
                // 0.
                string CountStr = GetString;
                int FindIndex = -1;
                int CountNum = 0;
                while (1 == 1)
                {
                    FindIndex = CountStr.IndexOf(FindStr);
                    if (FindIndex >= 0 && FindStr != "")
                    {
                        CountNum++;
                        CountStr = CountStr.Substring(FindIndex + FindStr.Length);
                    }
                    else
                    {
                        break;
                    }
                }
                return CountNum;
            }
            /// <summary>
            /// 获取简体字组
            /// </summary>
            /// <param name="ChangeString"></param>
            /// <returns></returns>
            public static string GetSimpleName(string ChangeString)
            {
                // Maps each character through GetChineseName and joins the results. Single-byte
                // characters pass through unchanged, and characters matching no range add nothing,
                // so the result can be shorter than the input.
                string SimpleNameString = "";
                int StrCount = ChangeString.Length;
                for (int i = 0; i <= StrCount - 1; i++)
                {
                    SimpleNameString = SimpleNameString + GetChineseName(ChangeString.Substring(i, 1));
                }
                return SimpleNameString;
            }


            /// <summary>
            /// Encodes one character with Encoding.Default, combines its first two bytes as high ×
            /// 256 + low, and returns the letter whose numeric range contains that value, or ""
            /// when none does.
            /// </summary>
            private static string GetChineseName(string hz)
            {
                string hzString = hz;
                Byte[] hzByte = System.Text.Encoding.Default.GetBytes(hzString);
                // A character that takes one byte in the current code page is returned as it is.
                if (hzByte.Length <= 1)//如果表示为单个英文字符
                {
                    return hzString;
                }
                long iCode;
                int iH, iL;
                iH = hzByte[0];
                iL = hzByte[1];
                iCode = iH * 256 + iL;
                if (iCode >= 45217 && iCode <= 45252)
                {
                    return "A";
                }
                else if (iCode >= 45253 && iCode <= 45760)
                {
                    return "B";
                }
                else if (iCode >= 45761 && iCode <= 46317)
                {
                    return "C";
                }
                else if (iCode >= 46318 && iCode <= 46825)
                {
                    return "D";
                }
                else if (iCode >= 46826 && iCode <= 47009)
                {
                    return "E";
                }
                else if (iCode >= 47010 && iCode <= 47296)
                {
                    return "F";
                }
                else if (iCode >= 47297 && iCode <= 47613)
                {
                    return "G";
                }
                else if (iCode >= 47614 && iCode <= 48118)
                {
                    return "H";
                }
                else if (iCode >= 48119 && iCode <= 49061)
                {
                    return "J";
                }
                else if (iCode >= 49062 && iCode <= 49323)
                {
                    return "K";
                }
                else if (iCode >= 49324 && iCode <= 49895)
                {
                    return "L";
                }
                else if (iCode >= 49896 && iCode <= 50370)
                {
                    return "M";
                }
                else if (iCode >= 50371 && iCode <= 50613)
                {
                    return "N";
                }
                else if (iCode >= 50614 && iCode <= 50621)
                {
                    return "O";
                }
                else if (iCode >= 50622 && iCode <= 50905)
                {
                    return "P";
                }
                else if (iCode >= 50906 && iCode <= 51386)
                {
                    return "Q";
                }
                else if (iCode >= 51387 && iCode <= 51445)
                {
                    return "R";
                }
                else if (iCode >= 51446 && iCode <= 52217)
                {
                    return "S";
                }
                else if (iCode >= 52218 && iCode <= 52697)
                {
                    return "T";
                }
                else if (iCode >= 52698 && iCode <= 52979)
                {
                    return "W";
                }
                else if (iCode >= 52980 && iCode <= 53640)
                {
                    return "X";
                }
                else if (iCode >= 53689 && iCode <= 54480)
                {
                    return "Y";
                }
                else if (iCode >= 54481 && iCode <= 55289)
                {
                    return "Z";
                }
                else return ("");
            }
            /// <summary>
            /// 计算字符串的 表达式
            /// </summary>
            /// <param name="CalcString">表达式</param>
            /// <param name="sError">返回出错信息</param>
            /// <returns>返回值,可为数字或字符串</returns>
            public static object CalcExpression(string CalcString,out string sError)
            {
                // Evaluates the text as an XPath expression against an empty document, so only
                // arithmetic, comparisons and XPath functions work. Numbers come back as double,
                // comparisons as bool and string functions as string. On a syntax or evaluation
                // error it returns null with the message in sError.
                sError = "";
                try
                {
                    XmlDocument doct = new XmlDocument();
                    System.Xml.XPath.XPathNavigator xp = doct.CreateNavigator();
                    // In XPath / is the path operator and division is written div, so (1+2)/4 is
                    // rewritten to (1+2) div 4 and evaluates to 0.75. A / inside a quoted string
                    // is rewritten too.
                    CalcString = CalcString.Replace("/", " div ");
                    System.Xml.XPath.XPathExpression se = xp.Compile(CalcString);
                    object ao = xp.Evaluate(se);
                    return ao;
                }
                catch(Exception e)
                {
                    sError = e.Message;
                }
                return null;
            }
        }
        #region 本地数据库类
        /// <summary>
        /// Opens connections to the local database described by the 本地数据 element of ConfigInfo.xml
        /// and runs SELECT queries over SQL Server connections.
        /// </summary>
        public class LocalDataBase
        {
            /// <summary>
            /// 返回本地数据库连接对象
            /// </summary>
            /// <returns>数据连接对象</returns>
            public static object CreateLocalConnectByDataType(out string sError)
            {
                sError = "";
                // Each Local property rereads ConfigInfo.xml, so one call loads that file five
                // times; the settings are passed through unchanged.
                return CreateLocalConnectByDataType(Common.LocalDataBase.Local.GetDataBaseType, Common.LocalDataBase.Local.GetDataBasePath, Common.LocalDataBase.Local.GetDataServer, Common.LocalDataBase.Local.GetUser, Common.LocalDataBase.Local.GetPassWord, out sError);
            }
            /// <summary>
            /// 创建本地数据库连接
            /// </summary>
            /// <param name="DataBaseType"></param>
            /// <param name="DataSource"></param>
            /// <param name="sServer"></param>
            /// <param name="sUserName"></param>
            /// <param name="sPassWord"></param>
            /// <param name="sError"></param>
            /// <returns></returns>
            private static object CreateLocalConnectByDataType(string DataBaseType, string DataSource, string sServer, string sUserName, string sPassWord, out string sError)
            {
                // Returns an opened connection that the caller owns and must close. A type other
                // than ACCESS, EXCEL or SQL SERVER returns null with sError left "".
                sError = "";
                object pObject = null;
                try
                {
                    string sConstr = GetDataBaseConnectString(DataBaseType, DataSource, sServer, sUserName, sPassWord);
                    // Access and Excel both go through OleDbConnection and only the connection
                    // string built earlier differs.
                    switch (DataBaseType.ToUpper())
                    {
                        case "ACCESS":
                            OleDbConnection myconn = new OleDbConnection(sConstr);
                            myconn.Open();
                            pObject = myconn;
                            break;
                        case "EXCEL":
                            myconn = new OleDbConnection(sConstr);
                            myconn.Open();
                            pObject = myconn;
                            break;
                        case "SQL SERVER":
                            SqlConnection conn = new SqlConnection(sConstr);
                            conn.Open();
                            pObject = conn;
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Errors from building the string, such as a missing database file, and
                    // failures to open are both logged to ErrorLog.Txt and reported through sError
                    // with a null result.
                    Common.ErrorLog.CreatErrorFile("创建数据连接失败!\n" + e.Message);
                    sError = "创建数据连接失败!\n" + e.Message;
                    return pObject;
                }
                return pObject;
            }
            /// <summary>
            /// 根据数据库类型创建连接字符串
            /// </summary>
            /// <param name="DataBaseType"></param>
            /// <returns></returns>
            public static string GetDataBaseConnectString(string DataBaseType, string DataSource, string sServer, string sUserName, string sPassWord)
            {
                // Builds a provider-specific connection string and throws when an Access or Excel
                // file is missing; any other type gives "".
                string sConstr = "";
                switch (DataBaseType.ToUpper())
                {
                    case "ACCESS":
                        string sAccessDataBase = DataSource;
                        // The 位置 value is appended straight to the startup folder, so it must
                        // begin with a backslash, for example \Data\local.mdb.
                        if (File.Exists(Application.StartupPath + sAccessDataBase) == false)
                        {
                            throw new Exception("系统文件不完整!\n缺少本地数据库文件" + sAccessDataBase + "!");
                        }
                        sConstr = "Data Source=" + Application.StartupPath + sAccessDataBase + ";Provider=Microsoft.Jet.OLEDB.4.0;";
                        break;
                    case "EXCEL":
                        string sPath = DataSource;
                        // The Excel path is used as given, so a relative path resolves against the
                        // current directory, not the startup folder.
                        if (File.Exists(sPath) == false)
                        {
                            throw new Exception("系统文件不完整!\n缺少本地数据库文件" + sPath + "!");
                        }
                        sConstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sPath + ";Extended Properties=Excel 8.0";
                        break;
                    case "SQL SERVER":
                        sConstr = "";
                        if (Common.LocalDataBase.Local.IsMSDE == true)
                        {
                            string sMsdePath = DataSource;
                            string sUserPhotoNo = Common.UserName;
                            // The MSDE file is looked for under Data\ in the startup folder, with
                            // the static UserName placed directly before the configured file name.
                            sMsdePath = Application.StartupPath + "\\Data\\" + sUserPhotoNo + sMsdePath;
                            if (File.Exists(sMsdePath))
                            {
                                // When the file exists it is attached as a user instance on the
                                // local SQLEXPRESS instance using Windows authentication.
                                sConstr = "Data Source=.\\SQLEXPRESS;AttachDbFilename=" + sMsdePath + ";Integrated Security=True;Connect Timeout=60;User Instance=True";
                            }
                            else
                            {
                                // If the file is missing it falls back to the configured server
                                // and catalog; this string contains both integrated security and a
                                // user ID and password.
                                sConstr = "Data Source=" + sServer + ";integrated security=sspi;Initial Catalog=" + DataSource + ";User ID=" + sUserName + ";PWD=" + sPassWord;
                            }
                        }
                        else
                        {
                            // Without MSDE this is a plain SQL Server login to the configured
                            // server and catalog.
                            sConstr = "Data Source=" + sServer + ";Initial Catalog=" + DataSource + ";User ID=" + sUserName + ";PWD=" + sPassWord;
                        }
                        break;
                }
                return sConstr;


            }
            /// <summary>
            /// 获取数据集
            /// </summary>
            /// <param name="RunSql"></param>
            /// <returns></returns>
            public static DataSet GetDataSet(string RunSql, out string sError)
            {
                // Only SQL Server connections are usable here: the as cast yields null for Access
                // or Excel connections, and null is then returned with whatever sError the
                // connection step set.
                sError = "";
                SqlConnection conn = null;
                try
                {
                    conn = CreateLocalConnectByDataType(out sError) as SqlConnection;
                    if (conn == null)
                    {


                        return null;
                    }
                }
                catch (Exception e)
                {
                    sError = e.Message;
                    return null;
                }
                // The helper below closes the connection whether the query succeeds or fails.
                return GetLocalDataSetFromSqlServer(RunSql, "", conn, out sError);

            }
            /// <summary>
            /// 根据连接获取数据集
            /// </summary>
            /// <param name="RunSql"></param>
            /// <param name="TableName"></param>
            /// <param name="ODBC_conn"></param>
            /// <returns></returns>
            private static DataSet GetLocalDataSetFromSqlServer(string RunSql, string TableName, SqlConnection ODBC_conn, out string sError)
            {
                // Runs a SELECT through an adapter on an already open connection and returns the
                // filled data set, or null with sError set.
                sError = "";
                DataSet ODBC_data = new DataSet();

                SqlDataAdapter DataObj;
                if (ODBC_conn == null)
                {
                    sError = "服务器连接创建失败!";
                    return null;
                }
                try
                {
                    DataObj = new SqlDataAdapter(RunSql, ODBC_conn);
                    if (TableName == "")
                    {
                        // With no table name the adapter names the first result table Table.
                        DataObj.Fill(ODBC_data);
                    }
                    else
                    {
                        DataObj.Fill(ODBC_data, TableName);
                    }
                }
                catch (Exception SqlErr)
                {
                    sError = SqlErr.Message;
                    // The adapter leaves an already open connection open, so it is closed
                    // explicitly here and again after a successful fill.
                    if (ODBC_conn.State != ConnectionState.Closed)
                    {
                        ODBC_conn.Close();
                    }
                    Common.ErrorLog.CreatErrorFile(SqlErr.Message + RunSql);

                    // sError carries the database message followed directly by the SQL text,
                    // matching what was written to the log.
                    sError = SqlErr.Message + RunSql;
                    return null;
                }

                if (ODBC_conn.State != ConnectionState.Closed)
                {
                    ODBC_conn.Close();
                }
                return ODBC_data;
            }
            /// <summary>
            /// Each property loads ConfigInfo.xml again and reads one attribute of 本地数据, returning
            /// "" (or false) when the file or element is missing.
            /// </summary>
            public class Local
            {
                public static string GetDataBasePath
                {
                    get
                    {
                        string path = "";
                        XmlElement ConfigInfo = Common.GetSystemSetXml();
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        ConfigInfo = (XmlElement)ConfigInfo.SelectSingleNode("本地数据");
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        string sAccessDataBasePath = ConfigInfo.GetAttribute("位置");
                        if (sAccessDataBasePath == "")
                        {
                            return "";
                        }
                        return sAccessDataBasePath;
                    }
                }
                public static bool IsMSDE
                {
                    get
                    {
                        XmlElement ConfigInfo = Common.GetSystemSetXml();
                        if (ConfigInfo == null)
                        {
                            return false;
                        }
                        ConfigInfo = (XmlElement)ConfigInfo.SelectSingleNode("本地数据");
                        if (ConfigInfo == null)
                        {
                            return false;
                        }
                        // Only the exact value Y turns on the user-instance file lookup in
                        // GetDataBaseConnectString.
                        if (ConfigInfo.GetAttribute("MSDE") == "Y")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                public static string GetDataBaseType
                {
                    get
                    {
                        XmlElement ConfigInfo = Common.GetSystemSetXml();
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        ConfigInfo = (XmlElement)ConfigInfo.SelectSingleNode("本地数据");
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        string sDataBaseType = ConfigInfo.GetAttribute("数据类型");
                        if (sDataBaseType == "")
                        {
                            return "";
                        }
                        // Upper-cased so the switch cases in this class match regardless of how
                        // the attribute is written.
                        return sDataBaseType.ToUpper();
                    }
                }
                public static string GetDataServer
                {
                    get
                    {
                        string sServer = "";
                        XmlElement ConfigInfo = Common.GetSystemSetXml();
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        ConfigInfo = (XmlElement)ConfigInfo.SelectSingleNode("本地数据");
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        sServer = ConfigInfo.GetAttribute("服务器");
                        // A blank attribute defaults to the local address, but a missing file or
                        // element still returns "".
                        if (sServer == "")
                        {
                            sServer = "127.0.0.1";
                        }
                        return sServer;
                    }
                }
                public static string GetUser
                {
                    get
                    {
                        string sUser = "";
                        XmlElement ConfigInfo = Common.GetSystemSetXml();
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        ConfigInfo = (XmlElement)ConfigInfo.SelectSingleNode("本地数据");
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        sUser = ConfigInfo.GetAttribute("用户名");
                        return sUser;
                    }
                }
                public static string GetPassWord
                {
                    get
                    {
                        string sPassWord = "";
                        XmlElement ConfigInfo = Common.GetSystemSetXml();
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        ConfigInfo = (XmlElement)ConfigInfo.SelectSingleNode("本地数据");
                        if (ConfigInfo == null)
                        {
                            return "";
                        }
                        sPassWord = ConfigInfo.GetAttribute("密码");
                        return sPassWord;
                    }
                }

            }

        }
        #endregion

        /// <summary>
        /// 错误日志类
        /// </summary>
        public class ErrorLog
        {
            /// <summary>
            /// Appends a timestamped entry to ErrorLog.Txt in the startup folder, creating the file
            /// first when it is absent; the entry ends with one line break.
            /// </summary>
            public static void CreatErrorFile(string ErrorString)
            {
                string sFilePath = Application.StartupPath + "\\ErrorLog.Txt";
                if (File.Exists(sFilePath) == false)
                {
                    StreamWriter fs;
                    fs = File.CreateText(sFilePath);
                    fs.Close();
                }
                // Opened in append mode with UTF-8, so earlier entries are kept.
                StreamWriter sw = new StreamWriter(sFilePath, true, Encoding.UTF8);
                sw.Write("错误发生日期：" + DateTime.Now.ToString() + "\r\n" + ErrorString + "\r\n");
                sw.Close();

            }
            public static void AppendErrorInfo(string ErrorString)
            {
                string sFilePath = Application.StartupPath + "\\ErrorLog.Txt";
                if (File.Exists(sFilePath) == false)
                {
                    StreamWriter fs;
                    fs = File.CreateText(sFilePath);
                    fs.Close();
                }
                StreamWriter sw = new StreamWriter(sFilePath, true, Encoding.UTF8);
                // Same as CreatErrorFile, but WriteLine adds a further line break, so entries are
                // separated by a blank line.
                sw.WriteLine("错误发生日期：" + DateTime.Now.ToString() + "\r\n" + ErrorString + "\r\n");
                sw.Close();

            }
        }
    }
}
