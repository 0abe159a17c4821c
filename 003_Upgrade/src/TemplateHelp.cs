/*
 * Writes permission and template XML into the local database through
 * Common.LocalDataBase.GetDataSet. SQL text is built by concatenation, with SqlText doubling
 * single quotes in each value. SaveFunctionToServer replaces one fixed-ID sys_ModuleRole row with
 * a rights string derived from the XML. SaveFrameToServer looks up the template by its node ID and
 * may ask before overwriting it. It then finds or adds a signature-type row, replaces the
 * sys_Template row, and adds a sys_ProofType row when the XML names one. Database steps are
 * skipped when the server or save-by-HTTP flag is set, and errors come back through the out
 * string.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Data;

namespace Upgrade
{
	public class TemplateHelp
	{
		public TemplateHelp()
		{
		}
		/// <summary>
		/// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string SqlText(string sValue)
		{
			if(sValue==null)
				return sValue;
			return sValue.Replace("'","''");
		}
		/// <summary>
		/// Shows the result message box and discards the error text.
		/// </summary>
		public static void SaveFunctionToServer(string sFunctionXml, bool bServer)
		{
			string sError="";
			SaveFunctionToServer(sFunctionXml,bServer,true,out sError);

		}
		public static void SaveFunctionToServer(string sFunctionXml, bool bServer, bool bShowInfo,out string sError)
		{
			sError="";
			string sql = "";
			string sRight=Common.String.ResultRightSqlString(sFunctionXml);
			// Deleting before inserting under Common.String.DefaultGUID means repeated calls leave
			// a single row.
			sql="delete from sys_ModuleRole where ID='"+Common.String.DefaultGUID+"';insert into sys_ModuleRole(ID,fName,fModuleXml) values('"+Common.String.DefaultGUID+"','全部','"+sRight+"')";
			// With bServer true no query runs and sError stays empty, so the success message is
			// shown.
			if(!bServer)
			{
				Common.LocalDataBase.GetDataSet(sql,out sError);
			}
			if(bShowInfo)
			{
				if(sError=="")
					MessageBox.Show("权限上传完成!");
				else 
					MessageBox.Show("权限上传失败!");
			}
			
		}
		/// <summary>
		/// 保存模板，存在同名的则给出替换提示
		/// </summary>
		public static bool SaveFrameToServer(XmlElement xSaveXml,bool bSaveByHttp,bool bCoverInfo,out string sError)
		{
			sError="";
			if(xSaveXml==null)
			{
				sError="没有需要保存的模板!";
				return false;
			}
			// Removing the timestamp attribute changes the caller's element and keeps it out of
			// the stored OuterXml.
			if(xSaveXml.HasAttribute("时间戳"))
			{
				xSaveXml.RemoveAttribute("时间戳");
			}
			String sRight=Common.String.ResultRightSqlString(xSaveXml.OuterXml);
			string guid=xSaveXml.GetAttribute("节点ID");
			string name=xSaveXml.GetAttribute("名称");
			string Module=xSaveXml.GetAttribute("模块");
			string SysModule=xSaveXml.GetAttribute("系统模板");
			string ModuleType=xSaveXml.GetAttribute("控件类型");
			string NeedSignature=xSaveXml.GetAttribute("需要签字");
			string SignatureName=xSaveXml.GetAttribute("签字流程");
			string title=xSaveXml.GetAttribute("标题");
            // An empty title falls back to the template name.
            if (title == "") { title = name; }
						
			bool bAdd=true;
			//首先判断原数据库中是否已有该模板
			string sql="select ID from sys_template where Guid='"+SqlText(guid)+"'";
			DataTable dt=null;
			DataSet ds=Common.LocalDataBase.GetDataSet(sql,out sError);
			// A missing data set or table returns false, and sError may still be empty.
			if(ds==null)
				return false;
			if(ds.Tables.Count<1)
                return false;
			dt=ds.Tables[0];

			if(sError!="")
			{
				sError="保存失败!\n"+sError;
				return false;
			}
			else
			{
				// An existing row means overwrite. bAdd turns false, which only affects the
				// proof-type notice later; with bCoverInfo the user can cancel here.
				if(dt.Rows.Count>0)
				{
					bAdd=false;
					if(bCoverInfo)
					{
						DialogResult result=MessageBox.Show("该模板已经存在，是否需要覆盖？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if(result==DialogResult.No)
						{
							return false;
						}
					}
				}
			}
			//插入模板
			string insertsql="";
			// The new quoted GUID is kept only when a new signature type must be inserted.
			// Otherwise it is replaced by the existing GUID, or by SQL null when no signature name
			// is given.
			string sGUID="'"+Guid.NewGuid().ToString()+"'";
			//记录 需要签字 的名称
			string typesql="Select GUID from sys_SignatureType where fName='"+SqlText(SignatureName)+"'";
			DataTable dtsign=null;
			if(!bSaveByHttp)
			{
				try
				{
					DataSet dssign=Common.LocalDataBase.GetDataSet(typesql,out sError);
					if(dssign==null)
						return false;

					dtsign=dssign.Tables[0];
				}
				catch(Exception err)
				{
					sError=err.Message;
					return false;
				}

			}
			// When saving by HTTP, dtsign stays null, so sGUID keeps the new GUID and no signature
			// row is inserted.
			if(dtsign!=null)
			{
				if(dtsign.Rows.Count > 0)
				{
					sGUID="'"+SqlText(dtsign.Rows[0][0].ToString())+"'";
				}
				else
				{
					//需要添加 签字流程 记录
					if(SignatureName!="")
					{
						insertsql="insert into sys_SignatureType(GUID,fName) values("+sGUID+",'"+SqlText(SignatureName)+"')";
					}
					else{
						sGUID="null";
					}

				}
			}
			// The delete and insert run as one batch, and any signature-type insert is appended
			// after them.
			sql="Delete from sys_Template where GUID='"+SqlText(guid)+"';insert into sys_Template(Guid,fName,fCaption,fModuleName,fSysModule,fTemplate,fModuleType,fNeedSignature,fSignatureGUID) values('"+SqlText(guid)+"','"+SqlText(name)+"','"+SqlText(title)+"','"+SqlText(Module)+"','"+SqlText(SysModule)+"','"+sRight+"','"+SqlText(ModuleType)+"','"+SqlText(NeedSignature)+"',"+sGUID+")";
			if(insertsql!="")
			{
				sql=sql+";"+insertsql;
			}
			if(!bSaveByHttp)
			{
				Common.LocalDataBase.GetDataSet(sql,out sError);
			}
			if(sError!="")
			{
				return false;
			}
			//添加单据类型
			string proofTypeName=xSaveXml.GetAttribute("单据类型");
			if(proofTypeName!="")
			{
				// The code comes from Common.String.GetSimpleName and is the key used to find an
				// existing proof type.
				string proofTypeCode=Common.String.GetSimpleName(proofTypeName);
				string proofTypesql="select ID,fName,fCode from sys_ProofType where fCode='"+SqlText(proofTypeCode)+"'";
				DataTable dtProofType=null;
				if(!bSaveByHttp)
				{
					DataSet dsProofType=Common.LocalDataBase.GetDataSet(proofTypesql,out sError);
					if(dsProofType==null)
						return true;
					if(dsProofType.Tables.Count<=0)
						return true;
					dtProofType=dsProofType.Tables[0];
				}
				if(dtProofType!=null)
				{
					// For a new template whose proof-type code already exists, only a notice is
					// shown and the method still returns true.
					if(bAdd && dtProofType.Rows.Count>0)
					{
						if(bCoverInfo)
						{
							MessageBox.Show("模板已经保存成功!\n但是,单据类型“"+proofTypeCode+"”已经存在!\n该模板类型将不会被添加进去！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						}
					}
					else
					{
						if(dtProofType.Rows.Count<=0)
						{
							// The new ID is the current maximum plus one, or 1 on an empty table;
							// for example, a maximum of 7 gives 8.
							string proofTypeInsertsql="insert into sys_ProofType(ID,fName,fCode) select (select isnull(max(id),0) + 1 from sys_ProofType),'"+SqlText(proofTypeName)+"','"+SqlText(proofTypeCode)+"' ";
							dtProofType=null;
							if(!bSaveByHttp)
							{
								DataSet dsProofType=Common.LocalDataBase.GetDataSet(proofTypesql+";"+proofTypeInsertsql,out sError);
								if(dsProofType==null)
									return true;
								if(dsProofType.Tables.Count<=0)
									return true;
								dtProofType=dsProofType.Tables[0];
							}
							if(sError!="")
							{
								sError="系统错误!\n添加单据类型记录出现错误!";
								return false;
							}
						}
					}
				}
			}
			return true;

		}
		/// <summary>
		/// 保存模板，存在同名的则给出替换提示
		/// </summary>
		public static bool SaveFrameToServer(XmlElement xSaveXml,bool bSaveByHttp,out string sError)
		{
			// Enables the overwrite prompt and the proof-type notice.
			return SaveFrameToServer(xSaveXml,bSaveByHttp,true,out sError);
		}
	}
}
