-- The local database's tables that the upgrade programs read and write.
CREATE TABLE sys_ConfigInfo (fVer nvarchar(50) null)
GO
INSERT INTO sys_ConfigInfo (fVer) VALUES ('1.0.0.0')
GO
CREATE TABLE sys_Template (ID int identity(1,1) primary key, Guid nvarchar(50) null, fName nvarchar(100) null, fCaption nvarchar(100) null,
    fModuleName nvarchar(100) null, fSysModule nvarchar(50) null, fTemplate ntext null, fModuleType nvarchar(50) null,
    fNeedSignature nvarchar(10) null, fSignatureGUID nvarchar(50) null)
GO
CREATE TABLE sys_SignatureType (GUID nvarchar(50) null, fName nvarchar(100) null)
GO
CREATE TABLE sys_ProofType (ID int null, fName nvarchar(100) null, fCode nvarchar(50) null)
GO
CREATE TABLE sys_ModuleRole (ID nvarchar(50) null, fName nvarchar(100) null, fModuleXml ntext null)
GO
