namespace Upgrade.CropWeb {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GarroToServiceSoap", Namespace="http://tempuri.org/")]
    public class GarroToService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback RunSqlOperationCompleted;
        
        private System.Threading.SendOrPostCallback RunSqlCompressDataSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback RunSqlCompressDataXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback RunSqlDataSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDataSetTestOperationCompleted;
        
        private System.Threading.SendOrPostCallback RunTemplateXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback SqlExecuteNonQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetConfigXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback TestDataBaseConnectOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreatSysDataBaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback RunSqlFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback RunSqlScriptOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetConfigFileNameListOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSysDataBaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPathFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileVerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetXmlFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerConnectStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetConnectConfigOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetConnectTestOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLocalPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback WebHellowOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public GarroToService() {
            this.Url = global::Upgrade.Properties.Settings.Default.Upgrade_CropWeb_GarroToService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event RunSqlCompletedEventHandler RunSqlCompleted;
        
        public event RunSqlCompressDataSetCompletedEventHandler RunSqlCompressDataSetCompleted;
        
        public event RunSqlCompressDataXmlCompletedEventHandler RunSqlCompressDataXmlCompleted;
        
        public event RunSqlDataSetCompletedEventHandler RunSqlDataSetCompleted;
        
        public event GetDataSetTestCompletedEventHandler GetDataSetTestCompleted;
        
        public event RunTemplateXmlCompletedEventHandler RunTemplateXmlCompleted;
        
        public event SqlExecuteNonQueryCompletedEventHandler SqlExecuteNonQueryCompleted;
        
        public event SetConfigXmlCompletedEventHandler SetConfigXmlCompleted;
        
        public event TestDataBaseConnectCompletedEventHandler TestDataBaseConnectCompleted;
        
        public event CreatSysDataBaseCompletedEventHandler CreatSysDataBaseCompleted;
        
        public event RunSqlFileCompletedEventHandler RunSqlFileCompleted;
        
        public event RunSqlScriptCompletedEventHandler RunSqlScriptCompleted;
        
        public event GetConfigFileNameListCompletedEventHandler GetConfigFileNameListCompleted;
        
        public event DeleteSysDataBaseCompletedEventHandler DeleteSysDataBaseCompleted;
        
        public event GetPathFilesCompletedEventHandler GetPathFilesCompleted;
        
        public event GetFileVerCompletedEventHandler GetFileVerCompleted;
        
        public event GetXmlFileCompletedEventHandler GetXmlFileCompleted;

        public event GetServerConnectStringCompletedEventHandler GetServerConnectStringCompleted;
        
        public event GetConnectConfigCompletedEventHandler GetConnectConfigCompleted;
        
        public event GetConnectTestCompletedEventHandler GetConnectTestCompleted;
        
        public event GetLocalPathCompletedEventHandler GetLocalPathCompleted;
        
        public event WebHellowCompletedEventHandler WebHellowCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RunSql", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RunSql(string RunSqlString, string TableName, ref System.Data.DataSet ResultValue, string ConnectString, string UserNodeName, out string sError) {
            object[] results = this.Invoke("RunSql", new object[] {
                        RunSqlString,
                        TableName,
                        ResultValue,
                        ConnectString,
                        UserNodeName});
            ResultValue = ((System.Data.DataSet)(results[1]));
            sError = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginRunSql(string RunSqlString, string TableName, System.Data.DataSet ResultValue, string ConnectString, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RunSql", new object[] {
                        RunSqlString,
                        TableName,
                        ResultValue,
                        ConnectString,
                        UserNodeName}, callback, asyncState);
        }
        
        public bool EndRunSql(System.IAsyncResult asyncResult, out System.Data.DataSet ResultValue, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            ResultValue = ((System.Data.DataSet)(results[1]));
            sError = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void RunSqlAsync(string RunSqlString, string TableName, System.Data.DataSet ResultValue, string ConnectString, string UserNodeName) {
            this.RunSqlAsync(RunSqlString, TableName, ResultValue, ConnectString, UserNodeName, null);
        }
        
        public void RunSqlAsync(string RunSqlString, string TableName, System.Data.DataSet ResultValue, string ConnectString, string UserNodeName, object userState) {
            if ((this.RunSqlOperationCompleted == null)) {
                this.RunSqlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunSqlOperationCompleted);
            }
            this.InvokeAsync("RunSql", new object[] {
                        RunSqlString,
                        TableName,
                        ResultValue,
                        ConnectString,
                        UserNodeName}, this.RunSqlOperationCompleted, userState);
        }
        
        private void OnRunSqlOperationCompleted(object arg) {
            if ((this.RunSqlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunSqlCompleted(this, new RunSqlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RunSqlCompressDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RunSqlCompressDataSet(string RunSqlString, string TableNameString, ref object ResultValue, ref string sName, string ConnectString, string UserNodeName, out string sError) {
            object[] results = this.Invoke("RunSqlCompressDataSet", new object[] {
                        RunSqlString,
                        TableNameString,
                        ResultValue,
                        sName,
                        ConnectString,
                        UserNodeName});
            ResultValue = results[1];
            sName = ((string)(results[2]));
            sError = ((string)(results[3]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginRunSqlCompressDataSet(string RunSqlString, string TableNameString, object ResultValue, string sName, string ConnectString, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RunSqlCompressDataSet", new object[] {
                        RunSqlString,
                        TableNameString,
                        ResultValue,
                        sName,
                        ConnectString,
                        UserNodeName}, callback, asyncState);
        }
        
        public bool EndRunSqlCompressDataSet(System.IAsyncResult asyncResult, out object ResultValue, out string sName, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            ResultValue = results[1];
            sName = ((string)(results[2]));
            sError = ((string)(results[3]));
            return ((bool)(results[0]));
        }
        
        public void RunSqlCompressDataSetAsync(string RunSqlString, string TableNameString, object ResultValue, string sName, string ConnectString, string UserNodeName) {
            this.RunSqlCompressDataSetAsync(RunSqlString, TableNameString, ResultValue, sName, ConnectString, UserNodeName, null);
        }
        
        public void RunSqlCompressDataSetAsync(string RunSqlString, string TableNameString, object ResultValue, string sName, string ConnectString, string UserNodeName, object userState) {
            if ((this.RunSqlCompressDataSetOperationCompleted == null)) {
                this.RunSqlCompressDataSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunSqlCompressDataSetOperationCompleted);
            }
            this.InvokeAsync("RunSqlCompressDataSet", new object[] {
                        RunSqlString,
                        TableNameString,
                        ResultValue,
                        sName,
                        ConnectString,
                        UserNodeName}, this.RunSqlCompressDataSetOperationCompleted, userState);
        }
        
        private void OnRunSqlCompressDataSetOperationCompleted(object arg) {
            if ((this.RunSqlCompressDataSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunSqlCompressDataSetCompleted(this, new RunSqlCompressDataSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RunSqlCompressDataXml", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RunSqlCompressDataXml(System.Xml.XmlElement xTemplateSql, System.Xml.XmlElement xData, ref object ResultValue, ref System.Xml.XmlElement xOpenFieldXml, ref string sName, string ConnectString, string UserNodeName, out string sError) {
            object[] results = this.Invoke("RunSqlCompressDataXml", new object[] {
                        xTemplateSql,
                        xData,
                        ResultValue,
                        xOpenFieldXml,
                        sName,
                        ConnectString,
                        UserNodeName});
            ResultValue = results[1];
            xOpenFieldXml = ((System.Xml.XmlElement)(results[2]));
            sName = ((string)(results[3]));
            sError = ((string)(results[4]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginRunSqlCompressDataXml(System.Xml.XmlElement xTemplateSql, System.Xml.XmlElement xData, object ResultValue, System.Xml.XmlElement xOpenFieldXml, string sName, string ConnectString, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RunSqlCompressDataXml", new object[] {
                        xTemplateSql,
                        xData,
                        ResultValue,
                        xOpenFieldXml,
                        sName,
                        ConnectString,
                        UserNodeName}, callback, asyncState);
        }
        
        public bool EndRunSqlCompressDataXml(System.IAsyncResult asyncResult, out object ResultValue, out System.Xml.XmlElement xOpenFieldXml, out string sName, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            ResultValue = results[1];
            xOpenFieldXml = ((System.Xml.XmlElement)(results[2]));
            sName = ((string)(results[3]));
            sError = ((string)(results[4]));
            return ((bool)(results[0]));
        }
        
        public void RunSqlCompressDataXmlAsync(System.Xml.XmlElement xTemplateSql, System.Xml.XmlElement xData, object ResultValue, System.Xml.XmlElement xOpenFieldXml, string sName, string ConnectString, string UserNodeName) {
            this.RunSqlCompressDataXmlAsync(xTemplateSql, xData, ResultValue, xOpenFieldXml, sName, ConnectString, UserNodeName, null);
        }
        
        public void RunSqlCompressDataXmlAsync(System.Xml.XmlElement xTemplateSql, System.Xml.XmlElement xData, object ResultValue, System.Xml.XmlElement xOpenFieldXml, string sName, string ConnectString, string UserNodeName, object userState) {
            if ((this.RunSqlCompressDataXmlOperationCompleted == null)) {
                this.RunSqlCompressDataXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunSqlCompressDataXmlOperationCompleted);
            }
            this.InvokeAsync("RunSqlCompressDataXml", new object[] {
                        xTemplateSql,
                        xData,
                        ResultValue,
                        xOpenFieldXml,
                        sName,
                        ConnectString,
                        UserNodeName}, this.RunSqlCompressDataXmlOperationCompleted, userState);
        }
        
        private void OnRunSqlCompressDataXmlOperationCompleted(object arg) {
            if ((this.RunSqlCompressDataXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunSqlCompressDataXmlCompleted(this, new RunSqlCompressDataXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RunSqlDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet RunSqlDataSet(string RunSqlString, out string sError) {
            object[] results = this.Invoke("RunSqlDataSet", new object[] {
                        RunSqlString});
            sError = ((string)(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginRunSqlDataSet(string RunSqlString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RunSqlDataSet", new object[] {
                        RunSqlString}, callback, asyncState);
        }
        
        public System.Data.DataSet EndRunSqlDataSet(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void RunSqlDataSetAsync(string RunSqlString) {
            this.RunSqlDataSetAsync(RunSqlString, null);
        }
        
        public void RunSqlDataSetAsync(string RunSqlString, object userState) {
            if ((this.RunSqlDataSetOperationCompleted == null)) {
                this.RunSqlDataSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunSqlDataSetOperationCompleted);
            }
            this.InvokeAsync("RunSqlDataSet", new object[] {
                        RunSqlString}, this.RunSqlDataSetOperationCompleted, userState);
        }
        
        private void OnRunSqlDataSetOperationCompleted(object arg) {
            if ((this.RunSqlDataSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunSqlDataSetCompleted(this, new RunSqlDataSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDataSetTest", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetDataSetTest(string RunSqlString, ref object ResultObject, out string sError) {
            object[] results = this.Invoke("GetDataSetTest", new object[] {
                        RunSqlString,
                        ResultObject});
            ResultObject = results[1];
            sError = ((string)(results[2]));
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetDataSetTest(string RunSqlString, object ResultObject, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDataSetTest", new object[] {
                        RunSqlString,
                        ResultObject}, callback, asyncState);
        }
        
        public byte[] EndGetDataSetTest(System.IAsyncResult asyncResult, out object ResultObject, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            ResultObject = results[1];
            sError = ((string)(results[2]));
            return ((byte[])(results[0]));
        }
        
        public void GetDataSetTestAsync(string RunSqlString, object ResultObject) {
            this.GetDataSetTestAsync(RunSqlString, ResultObject, null);
        }
        
        public void GetDataSetTestAsync(string RunSqlString, object ResultObject, object userState) {
            if ((this.GetDataSetTestOperationCompleted == null)) {
                this.GetDataSetTestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDataSetTestOperationCompleted);
            }
            this.InvokeAsync("GetDataSetTest", new object[] {
                        RunSqlString,
                        ResultObject}, this.GetDataSetTestOperationCompleted, userState);
        }
        
        private void OnGetDataSetTestOperationCompleted(object arg) {
            if ((this.GetDataSetTestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDataSetTestCompleted(this, new GetDataSetTestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RunTemplateXml", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RunTemplateXml(System.Xml.XmlElement RunSqlXml, ref System.Xml.XmlElement xParameter, string ConnectString, string UserNodeName, out string sError) {
            object[] results = this.Invoke("RunTemplateXml", new object[] {
                        RunSqlXml,
                        xParameter,
                        ConnectString,
                        UserNodeName});
            xParameter = ((System.Xml.XmlElement)(results[1]));
            sError = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginRunTemplateXml(System.Xml.XmlElement RunSqlXml, System.Xml.XmlElement xParameter, string ConnectString, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RunTemplateXml", new object[] {
                        RunSqlXml,
                        xParameter,
                        ConnectString,
                        UserNodeName}, callback, asyncState);
        }
        
        public bool EndRunTemplateXml(System.IAsyncResult asyncResult, out System.Xml.XmlElement xParameter, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            xParameter = ((System.Xml.XmlElement)(results[1]));
            sError = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void RunTemplateXmlAsync(System.Xml.XmlElement RunSqlXml, System.Xml.XmlElement xParameter, string ConnectString, string UserNodeName) {
            this.RunTemplateXmlAsync(RunSqlXml, xParameter, ConnectString, UserNodeName, null);
        }
        
        public void RunTemplateXmlAsync(System.Xml.XmlElement RunSqlXml, System.Xml.XmlElement xParameter, string ConnectString, string UserNodeName, object userState) {
            if ((this.RunTemplateXmlOperationCompleted == null)) {
                this.RunTemplateXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunTemplateXmlOperationCompleted);
            }
            this.InvokeAsync("RunTemplateXml", new object[] {
                        RunSqlXml,
                        xParameter,
                        ConnectString,
                        UserNodeName}, this.RunTemplateXmlOperationCompleted, userState);
        }
        
        private void OnRunTemplateXmlOperationCompleted(object arg) {
            if ((this.RunTemplateXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunTemplateXmlCompleted(this, new RunTemplateXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SqlExecuteNonQuery", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SqlExecuteNonQuery(string RunSqlString, string ConnectString, string UserNodeName, out string sError) {
            object[] results = this.Invoke("SqlExecuteNonQuery", new object[] {
                        RunSqlString,
                        ConnectString,
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginSqlExecuteNonQuery(string RunSqlString, string ConnectString, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SqlExecuteNonQuery", new object[] {
                        RunSqlString,
                        ConnectString,
                        UserNodeName}, callback, asyncState);
        }
        
        public int EndSqlExecuteNonQuery(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public void SqlExecuteNonQueryAsync(string RunSqlString, string ConnectString, string UserNodeName) {
            this.SqlExecuteNonQueryAsync(RunSqlString, ConnectString, UserNodeName, null);
        }
        
        public void SqlExecuteNonQueryAsync(string RunSqlString, string ConnectString, string UserNodeName, object userState) {
            if ((this.SqlExecuteNonQueryOperationCompleted == null)) {
                this.SqlExecuteNonQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSqlExecuteNonQueryOperationCompleted);
            }
            this.InvokeAsync("SqlExecuteNonQuery", new object[] {
                        RunSqlString,
                        ConnectString,
                        UserNodeName}, this.SqlExecuteNonQueryOperationCompleted, userState);
        }
        
        private void OnSqlExecuteNonQueryOperationCompleted(object arg) {
            if ((this.SqlExecuteNonQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SqlExecuteNonQueryCompleted(this, new SqlExecuteNonQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetConfigXml", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetConfigXml(string DataServerName, string DataName, string DataUser, string DataPassWord, string UserNodeName, string AppUser, string AppUserPassWord, out string sError) {
            object[] results = this.Invoke("SetConfigXml", new object[] {
                        DataServerName,
                        DataName,
                        DataUser,
                        DataPassWord,
                        UserNodeName,
                        AppUser,
                        AppUserPassWord});
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginSetConfigXml(string DataServerName, string DataName, string DataUser, string DataPassWord, string UserNodeName, string AppUser, string AppUserPassWord, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetConfigXml", new object[] {
                        DataServerName,
                        DataName,
                        DataUser,
                        DataPassWord,
                        UserNodeName,
                        AppUser,
                        AppUserPassWord}, callback, asyncState);
        }
        
        public bool EndSetConfigXml(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void SetConfigXmlAsync(string DataServerName, string DataName, string DataUser, string DataPassWord, string UserNodeName, string AppUser, string AppUserPassWord) {
            this.SetConfigXmlAsync(DataServerName, DataName, DataUser, DataPassWord, UserNodeName, AppUser, AppUserPassWord, null);
        }
        
        public void SetConfigXmlAsync(string DataServerName, string DataName, string DataUser, string DataPassWord, string UserNodeName, string AppUser, string AppUserPassWord, object userState) {
            if ((this.SetConfigXmlOperationCompleted == null)) {
                this.SetConfigXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetConfigXmlOperationCompleted);
            }
            this.InvokeAsync("SetConfigXml", new object[] {
                        DataServerName,
                        DataName,
                        DataUser,
                        DataPassWord,
                        UserNodeName,
                        AppUser,
                        AppUserPassWord}, this.SetConfigXmlOperationCompleted, userState);
        }
        
        private void OnSetConfigXmlOperationCompleted(object arg) {
            if ((this.SetConfigXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetConfigXmlCompleted(this, new SetConfigXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/TestDataBaseConnect", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool TestDataBaseConnect(string sConnectType, string DataBaseServer, string DataBase, string User, string PassWord, out string sError) {
            object[] results = this.Invoke("TestDataBaseConnect", new object[] {
                        sConnectType,
                        DataBaseServer,
                        DataBase,
                        User,
                        PassWord});
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginTestDataBaseConnect(string sConnectType, string DataBaseServer, string DataBase, string User, string PassWord, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TestDataBaseConnect", new object[] {
                        sConnectType,
                        DataBaseServer,
                        DataBase,
                        User,
                        PassWord}, callback, asyncState);
        }
        
        public bool EndTestDataBaseConnect(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void TestDataBaseConnectAsync(string sConnectType, string DataBaseServer, string DataBase, string User, string PassWord) {
            this.TestDataBaseConnectAsync(sConnectType, DataBaseServer, DataBase, User, PassWord, null);
        }
        
        public void TestDataBaseConnectAsync(string sConnectType, string DataBaseServer, string DataBase, string User, string PassWord, object userState) {
            if ((this.TestDataBaseConnectOperationCompleted == null)) {
                this.TestDataBaseConnectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTestDataBaseConnectOperationCompleted);
            }
            this.InvokeAsync("TestDataBaseConnect", new object[] {
                        sConnectType,
                        DataBaseServer,
                        DataBase,
                        User,
                        PassWord}, this.TestDataBaseConnectOperationCompleted, userState);
        }
        
        private void OnTestDataBaseConnectOperationCompleted(object arg) {
            if ((this.TestDataBaseConnectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TestDataBaseConnectCompleted(this, new TestDataBaseConnectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreatSysDataBase", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CreatSysDataBase(string DataBaseName, string CreatName, string Key, string UserNodeName, out string sError) {
            object[] results = this.Invoke("CreatSysDataBase", new object[] {
                        DataBaseName,
                        CreatName,
                        Key,
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCreatSysDataBase(string DataBaseName, string CreatName, string Key, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreatSysDataBase", new object[] {
                        DataBaseName,
                        CreatName,
                        Key,
                        UserNodeName}, callback, asyncState);
        }
        
        public bool EndCreatSysDataBase(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void CreatSysDataBaseAsync(string DataBaseName, string CreatName, string Key, string UserNodeName) {
            this.CreatSysDataBaseAsync(DataBaseName, CreatName, Key, UserNodeName, null);
        }
        
        public void CreatSysDataBaseAsync(string DataBaseName, string CreatName, string Key, string UserNodeName, object userState) {
            if ((this.CreatSysDataBaseOperationCompleted == null)) {
                this.CreatSysDataBaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreatSysDataBaseOperationCompleted);
            }
            this.InvokeAsync("CreatSysDataBase", new object[] {
                        DataBaseName,
                        CreatName,
                        Key,
                        UserNodeName}, this.CreatSysDataBaseOperationCompleted, userState);
        }
        
        private void OnCreatSysDataBaseOperationCompleted(object arg) {
            if ((this.CreatSysDataBaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreatSysDataBaseCompleted(this, new CreatSysDataBaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RunSqlFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RunSqlFile(string FileName, string Key, string UserNodeName, out string sError) {
            object[] results = this.Invoke("RunSqlFile", new object[] {
                        FileName,
                        Key,
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginRunSqlFile(string FileName, string Key, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RunSqlFile", new object[] {
                        FileName,
                        Key,
                        UserNodeName}, callback, asyncState);
        }
        
        public bool EndRunSqlFile(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void RunSqlFileAsync(string FileName, string Key, string UserNodeName) {
            this.RunSqlFileAsync(FileName, Key, UserNodeName, null);
        }
        
        public void RunSqlFileAsync(string FileName, string Key, string UserNodeName, object userState) {
            if ((this.RunSqlFileOperationCompleted == null)) {
                this.RunSqlFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunSqlFileOperationCompleted);
            }
            this.InvokeAsync("RunSqlFile", new object[] {
                        FileName,
                        Key,
                        UserNodeName}, this.RunSqlFileOperationCompleted, userState);
        }
        
        private void OnRunSqlFileOperationCompleted(object arg) {
            if ((this.RunSqlFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunSqlFileCompleted(this, new RunSqlFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RunSqlScript", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RunSqlScript(string SqlScriptString, string ConnectLevel, string Key, string UserNodeName, out string sError) {
            object[] results = this.Invoke("RunSqlScript", new object[] {
                        SqlScriptString,
                        ConnectLevel,
                        Key,
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginRunSqlScript(string SqlScriptString, string ConnectLevel, string Key, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RunSqlScript", new object[] {
                        SqlScriptString,
                        ConnectLevel,
                        Key,
                        UserNodeName}, callback, asyncState);
        }
        
        public bool EndRunSqlScript(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void RunSqlScriptAsync(string SqlScriptString, string ConnectLevel, string Key, string UserNodeName) {
            this.RunSqlScriptAsync(SqlScriptString, ConnectLevel, Key, UserNodeName, null);
        }
        
        public void RunSqlScriptAsync(string SqlScriptString, string ConnectLevel, string Key, string UserNodeName, object userState) {
            if ((this.RunSqlScriptOperationCompleted == null)) {
                this.RunSqlScriptOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunSqlScriptOperationCompleted);
            }
            this.InvokeAsync("RunSqlScript", new object[] {
                        SqlScriptString,
                        ConnectLevel,
                        Key,
                        UserNodeName}, this.RunSqlScriptOperationCompleted, userState);
        }
        
        private void OnRunSqlScriptOperationCompleted(object arg) {
            if ((this.RunSqlScriptCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunSqlScriptCompleted(this, new RunSqlScriptCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetConfigFileNameList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetConfigFileNameList(string PhotoNo, string Key, string UserNodeName, out string sError) {
            object[] results = this.Invoke("GetConfigFileNameList", new object[] {
                        PhotoNo,
                        Key,
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetConfigFileNameList(string PhotoNo, string Key, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetConfigFileNameList", new object[] {
                        PhotoNo,
                        Key,
                        UserNodeName}, callback, asyncState);
        }
        
        public string[] EndGetConfigFileNameList(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((string[])(results[0]));
        }
        
        public void GetConfigFileNameListAsync(string PhotoNo, string Key, string UserNodeName) {
            this.GetConfigFileNameListAsync(PhotoNo, Key, UserNodeName, null);
        }
        
        public void GetConfigFileNameListAsync(string PhotoNo, string Key, string UserNodeName, object userState) {
            if ((this.GetConfigFileNameListOperationCompleted == null)) {
                this.GetConfigFileNameListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetConfigFileNameListOperationCompleted);
            }
            this.InvokeAsync("GetConfigFileNameList", new object[] {
                        PhotoNo,
                        Key,
                        UserNodeName}, this.GetConfigFileNameListOperationCompleted, userState);
        }
        
        private void OnGetConfigFileNameListOperationCompleted(object arg) {
            if ((this.GetConfigFileNameListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetConfigFileNameListCompleted(this, new GetConfigFileNameListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteSysDataBase", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteSysDataBase(string DataBaseName, string CreatName, string Key, string UserNodeName, out string sError) {
            object[] results = this.Invoke("DeleteSysDataBase", new object[] {
                        DataBaseName,
                        CreatName,
                        Key,
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteSysDataBase(string DataBaseName, string CreatName, string Key, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteSysDataBase", new object[] {
                        DataBaseName,
                        CreatName,
                        Key,
                        UserNodeName}, callback, asyncState);
        }
        
        public bool EndDeleteSysDataBase(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void DeleteSysDataBaseAsync(string DataBaseName, string CreatName, string Key, string UserNodeName) {
            this.DeleteSysDataBaseAsync(DataBaseName, CreatName, Key, UserNodeName, null);
        }
        
        public void DeleteSysDataBaseAsync(string DataBaseName, string CreatName, string Key, string UserNodeName, object userState) {
            if ((this.DeleteSysDataBaseOperationCompleted == null)) {
                this.DeleteSysDataBaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSysDataBaseOperationCompleted);
            }
            this.InvokeAsync("DeleteSysDataBase", new object[] {
                        DataBaseName,
                        CreatName,
                        Key,
                        UserNodeName}, this.DeleteSysDataBaseOperationCompleted, userState);
        }
        
        private void OnDeleteSysDataBaseOperationCompleted(object arg) {
            if ((this.DeleteSysDataBaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSysDataBaseCompleted(this, new DeleteSysDataBaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPathFiles", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetPathFiles(string GetPath, out string sError) {
            object[] results = this.Invoke("GetPathFiles", new object[] {
                        GetPath});
            sError = ((string)(results[1]));
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetPathFiles(string GetPath, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPathFiles", new object[] {
                        GetPath}, callback, asyncState);
        }
        
        public string[] EndGetPathFiles(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((string[])(results[0]));
        }
        
        public void GetPathFilesAsync(string GetPath) {
            this.GetPathFilesAsync(GetPath, null);
        }
        
        public void GetPathFilesAsync(string GetPath, object userState) {
            if ((this.GetPathFilesOperationCompleted == null)) {
                this.GetPathFilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPathFilesOperationCompleted);
            }
            this.InvokeAsync("GetPathFiles", new object[] {
                        GetPath}, this.GetPathFilesOperationCompleted, userState);
        }
        
        private void OnGetPathFilesOperationCompleted(object arg) {
            if ((this.GetPathFilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPathFilesCompleted(this, new GetPathFilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileVer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetFileVer(string GetPath, out string sError) {
            object[] results = this.Invoke("GetFileVer", new object[] {
                        GetPath});
            sError = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetFileVer(string GetPath, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFileVer", new object[] {
                        GetPath}, callback, asyncState);
        }
        
        public string EndGetFileVer(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetFileVerAsync(string GetPath) {
            this.GetFileVerAsync(GetPath, null);
        }
        
        public void GetFileVerAsync(string GetPath, object userState) {
            if ((this.GetFileVerOperationCompleted == null)) {
                this.GetFileVerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileVerOperationCompleted);
            }
            this.InvokeAsync("GetFileVer", new object[] {
                        GetPath}, this.GetFileVerOperationCompleted, userState);
        }
        
        private void OnGetFileVerOperationCompleted(object arg) {
            if ((this.GetFileVerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetFileVerCompleted(this, new GetFileVerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetXmlFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlElement GetXmlFile(string GetPath, string Key, out string sError) {
            object[] results = this.Invoke("GetXmlFile", new object[] {
                        GetPath,
                        Key});
            sError = ((string)(results[1]));
            return ((System.Xml.XmlElement)(results[0]));
        }
        
        public System.IAsyncResult BeginGetXmlFile(string GetPath, string Key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetXmlFile", new object[] {
                        GetPath,
                        Key}, callback, asyncState);
        }
        
        public System.Xml.XmlElement EndGetXmlFile(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((System.Xml.XmlElement)(results[0]));
        }
        
        public void GetXmlFileAsync(string GetPath, string Key) {
            this.GetXmlFileAsync(GetPath, Key, null);
        }
        
        public void GetXmlFileAsync(string GetPath, string Key, object userState) {
            if ((this.GetXmlFileOperationCompleted == null)) {
                this.GetXmlFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetXmlFileOperationCompleted);
            }
            this.InvokeAsync("GetXmlFile", new object[] {
                        GetPath,
                        Key}, this.GetXmlFileOperationCompleted, userState);
        }
        
        private void OnGetXmlFileOperationCompleted(object arg) {
            if ((this.GetXmlFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetXmlFileCompleted(this, new GetXmlFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServerConnectString", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetServerConnectString(string UserName, string PassWord, string UserNodeName, out string sError) {
            object[] results = this.Invoke("GetServerConnectString", new object[] {
                        UserName,
                        PassWord,
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetServerConnectString(string UserName, string PassWord, string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetServerConnectString", new object[] {
                        UserName,
                        PassWord,
                        UserNodeName}, callback, asyncState);
        }
        
        public string EndGetServerConnectString(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetServerConnectStringAsync(string UserName, string PassWord, string UserNodeName) {
            this.GetServerConnectStringAsync(UserName, PassWord, UserNodeName, null);
        }
        
        public void GetServerConnectStringAsync(string UserName, string PassWord, string UserNodeName, object userState) {
            if ((this.GetServerConnectStringOperationCompleted == null)) {
                this.GetServerConnectStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerConnectStringOperationCompleted);
            }
            this.InvokeAsync("GetServerConnectString", new object[] {
                        UserName,
                        PassWord,
                        UserNodeName}, this.GetServerConnectStringOperationCompleted, userState);
        }
        
        private void OnGetServerConnectStringOperationCompleted(object arg) {
            if ((this.GetServerConnectStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServerConnectStringCompleted(this, new GetServerConnectStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetConnectConfig", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetConnectConfig(string UserNodeName, out string sError) {
            object[] results = this.Invoke("GetConnectConfig", new object[] {
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetConnectConfig(string UserNodeName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetConnectConfig", new object[] {
                        UserNodeName}, callback, asyncState);
        }
        
        public string EndGetConnectConfig(System.IAsyncResult asyncResult, out string sError) {
            object[] results = this.EndInvoke(asyncResult);
            sError = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetConnectConfigAsync(string UserNodeName) {
            this.GetConnectConfigAsync(UserNodeName, null);
        }
        
        public void GetConnectConfigAsync(string UserNodeName, object userState) {
            if ((this.GetConnectConfigOperationCompleted == null)) {
                this.GetConnectConfigOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetConnectConfigOperationCompleted);
            }
            this.InvokeAsync("GetConnectConfig", new object[] {
                        UserNodeName}, this.GetConnectConfigOperationCompleted, userState);
        }
        
        private void OnGetConnectConfigOperationCompleted(object arg) {
            if ((this.GetConnectConfigCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetConnectConfigCompleted(this, new GetConnectConfigCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetConnectTest", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetConnectTest() {
            object[] results = this.Invoke("GetConnectTest", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetConnectTest(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetConnectTest", new object[0], callback, asyncState);
        }
        
        public string EndGetConnectTest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetConnectTestAsync() {
            this.GetConnectTestAsync(null);
        }
        
        public void GetConnectTestAsync(object userState) {
            if ((this.GetConnectTestOperationCompleted == null)) {
                this.GetConnectTestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetConnectTestOperationCompleted);
            }
            this.InvokeAsync("GetConnectTest", new object[0], this.GetConnectTestOperationCompleted, userState);
        }
        
        private void OnGetConnectTestOperationCompleted(object arg) {
            if ((this.GetConnectTestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetConnectTestCompleted(this, new GetConnectTestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLocalPath", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLocalPath() {
            object[] results = this.Invoke("GetLocalPath", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLocalPath(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLocalPath", new object[0], callback, asyncState);
        }
        
        public string EndGetLocalPath(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetLocalPathAsync() {
            this.GetLocalPathAsync(null);
        }
        
        public void GetLocalPathAsync(object userState) {
            if ((this.GetLocalPathOperationCompleted == null)) {
                this.GetLocalPathOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLocalPathOperationCompleted);
            }
            this.InvokeAsync("GetLocalPath", new object[0], this.GetLocalPathOperationCompleted, userState);
        }
        
        private void OnGetLocalPathOperationCompleted(object arg) {
            if ((this.GetLocalPathCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLocalPathCompleted(this, new GetLocalPathCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/WebHellow", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WebHellow() {
            object[] results = this.Invoke("WebHellow", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginWebHellow(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("WebHellow", new object[0], callback, asyncState);
        }
        
        public string EndWebHellow(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void WebHellowAsync() {
            this.WebHellowAsync(null);
        }
        
        public void WebHellowAsync(object userState) {
            if ((this.WebHellowOperationCompleted == null)) {
                this.WebHellowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWebHellowOperationCompleted);
            }
            this.InvokeAsync("WebHellow", new object[0], this.WebHellowOperationCompleted, userState);
        }
        
        private void OnWebHellowOperationCompleted(object arg) {
            if ((this.WebHellowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WebHellowCompleted(this, new WebHellowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
