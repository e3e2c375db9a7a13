-- The web service's tables, and the rows the service itself needs (its version, and the Parameter
-- tables' row for the configured company, 1). Loaded with sql_mode MSSQL by scripts/start-service.
CREATE TABLE [Version_Velronix] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [version] INT NOT NULL, [BuildNo] INT NULL,
  [IsOffice] TINYINT(1) NOT NULL);
CREATE TABLE [Parameter] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [company_id] INT NOT NULL,
  [is_use_shopfloor] TINYINT(1) NOT NULL DEFAULT 1, [IsEnableSerialNoSFS] TINYINT(1) NOT NULL DEFAULT 1,
  [is_delivery_dockets] TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE [Parameter2] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [CompanyID] INT NOT NULL,
  [IsEnablePasswordExpiry] TINYINT(1) DEFAULT 0);
CREATE TABLE [Parameter3] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [CompanyID] INT NOT NULL,
  [UserActivityUpdateTime] INT NOT NULL DEFAULT 3);
CREATE TABLE [Parameter5] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [CompanyID] INT NOT NULL,
  [IsMandatoryPickListBatchNoScan] TINYINT(1) DEFAULT 0, [IsBoxBlindBatchNoValidation] TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE [User] ([id] INT AUTO_INCREMENT PRIMARY KEY, [login] VARCHAR(50) NOT NULL, [pwd] VARCHAR(200) NOT NULL,
  [company_id] INT NOT NULL, [IsDisabled] TINYINT(1) NOT NULL DEFAULT 0, [PasswordExpiryDate] DATETIME NULL,
  [permissions] CHAR(5) NOT NULL DEFAULT '00000');
CREATE TABLE [User_Activity] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [user_id] INT NOT NULL, [ComputerName] VARCHAR(100) NULL,
  [LoginTime] DATETIME NOT NULL, [LastActivity] DATETIME NOT NULL);
-- Employees. An employee's barcode is "E" and this barcode number.
CREATE TABLE [Fitter] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [name] VARCHAR(100) NOT NULL, [barcode] INT NOT NULL,
  [company_id] INT NOT NULL, [IsActive] TINYINT(1) NOT NULL DEFAULT 1, [IsAuthorise] TINYINT(1) NOT NULL DEFAULT 0,
  [IsProduction] TINYINT(1) NOT NULL DEFAULT 0, [IsDelivery] TINYINT(1) NOT NULL DEFAULT 0,
  [IsOperator] TINYINT(1) NOT NULL DEFAULT 0, [IsQuality] TINYINT(1) NOT NULL DEFAULT 0);
-- Process types. A process's barcode is "P" and this barcode number; type 1 is WIP, 2 Made.
CREATE TABLE [ProcessType] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [description] VARCHAR(100) NOT NULL, [barcode] INT NOT NULL,
  [company_id] INT NOT NULL, [IsActive] TINYINT(1) NOT NULL DEFAULT 1, [type] INT NULL, [isMisc] TINYINT(1) NOT NULL DEFAULT 0,
  [NumberOfMinutes] DOUBLE NULL);
CREATE TABLE [Order] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [order_id] INT NOT NULL, [company_id] INT NOT NULL,
  [status_code] INT NOT NULL DEFAULT 1);
-- BoxBlindCode: the fabric code of a box blind detail, the picking list's code.
CREATE TABLE [OrderDetail] ([id] INT AUTO_INCREMENT PRIMARY KEY, [order_id] INT NOT NULL, [BoxBlindCode] VARCHAR(50) NULL,
  [IsWIP] TINYINT(1) NOT NULL DEFAULT 0, [IsMade] TINYINT(1) NOT NULL DEFAULT 0, [IsQC] TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE [SerialDetail] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [OrderDetail_id] INT NOT NULL,
  [IsWIP] TINYINT(1) NOT NULL DEFAULT 0, [IsMade] TINYINT(1) NOT NULL DEFAULT 0, [IsQC] TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE [BoxBlind] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [Code] VARCHAR(50) NOT NULL, [Barcode] VARCHAR(50) NOT NULL,
  [CompanyID] INT NOT NULL);
CREATE TABLE [BoxBlindBatch] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [FabricCode] VARCHAR(50) NOT NULL, [BatchNo] VARCHAR(50) NOT NULL,
  [CompanyID] INT NOT NULL);
CREATE TABLE [PickListValidation] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [Date] DATETIME NOT NULL, [BoxBlindCode] VARCHAR(50),
  [PickingListCode] VARCHAR(50), [SerialID] INT, [BatchID] INT, [BatchNo] VARCHAR(50), [CompanyID] INT, [IsValid] TINYINT(1) NOT NULL);
CREATE TABLE [ProcessTransaction] ([id] INT AUTO_INCREMENT PRIMARY KEY, [Date] DATETIME NOT NULL, [Operator_id] INT NULL,
  [ProcessType_id] INT NULL, [EmployeeID] INT NULL, [ProcessTime] DOUBLE NULL, [ManagerEmployeeID] INT NULL, [Order_id] INT NULL,
  [OrderDetail_id] INT NULL, [Serial_id] INT NULL, [ComputerName] VARCHAR(100) NULL, [LoginName] VARCHAR(50) NULL);
CREATE TABLE [QualityCheck] ([ID] INT AUTO_INCREMENT PRIMARY KEY, [Date] DATETIME NOT NULL, [OrderDetail_id] INT NOT NULL,
  [Serial_id] INT NULL, [EmployeeID] INT NULL, [Operator_id] INT NULL);

INSERT INTO [Version_Velronix] ([version], [BuildNo], [IsOffice]) VALUES (1004, 0, 1);
INSERT INTO [Parameter] ([company_id]) VALUES (1);
INSERT INTO [Parameter2] ([CompanyID]) VALUES (1);
INSERT INTO [Parameter3] ([CompanyID]) VALUES (1);
INSERT INTO [Parameter5] ([CompanyID]) VALUES (1);
