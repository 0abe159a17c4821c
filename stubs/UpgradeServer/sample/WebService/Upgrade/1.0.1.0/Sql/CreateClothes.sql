CREATE TABLE t_Clothes (ID int identity(1,1) primary key, fName nvarchar(50) null, fPrice nvarchar(20) null, fOld nvarchar(20) null);
