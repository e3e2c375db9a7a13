-- The stored procedures the web service calls, for MariaDB behind the SQL Server stand-in, loaded
-- with sql_mode MSSQL. Values go in as parameters; table and column names a generic procedure
-- receives are quoted as identifiers. Columns are named through a table alias where a parameter
-- has the same name, since a procedure's variables win over columns.
DELIMITER //

CREATE FUNCTION QuoteName(name VARCHAR(128)) RETURNS VARCHAR(260) DETERMINISTIC
  RETURN CONCAT('`', REPLACE(name, '`', '``'), '`') //

-- Generic record access.
CREATE PROCEDURE GetRecordByField(IN TableName VARCHAR(128), IN FieldName VARCHAR(128), IN FieldValue VARCHAR(4000))
BEGIN
  SET @generic_sql = CONCAT('SELECT * FROM ', QuoteName(TableName), ' WHERE ', QuoteName(FieldName), ' = ?'), @generic_value = FieldValue;
  PREPARE generic FROM @generic_sql;
  EXECUTE generic USING @generic_value;
  DEALLOCATE PREPARE generic;
END //

CREATE PROCEDURE GetRecordsByTwoField(IN TableName VARCHAR(128), IN FieldName1 VARCHAR(128), IN FieldValue1 VARCHAR(4000),
  IN FieldName2 VARCHAR(128), IN FieldValue2 VARCHAR(4000))
BEGIN
  SET @generic_sql = CONCAT('SELECT * FROM ', QuoteName(TableName), ' WHERE ', QuoteName(FieldName1), ' = ? AND ', QuoteName(FieldName2), ' = ?'),
    @generic_value = FieldValue1, @generic_value2 = FieldValue2;
  PREPARE generic FROM @generic_sql;
  EXECUTE generic USING @generic_value, @generic_value2;
  DEALLOCATE PREPARE generic;
END //

CREATE PROCEDURE GetColumnByField(IN TableName VARCHAR(128), IN ColumnName VARCHAR(128), IN FieldName VARCHAR(128), IN FieldValue VARCHAR(4000))
BEGIN
  SET @generic_sql = CONCAT('SELECT ', QuoteName(ColumnName), ' FROM ', QuoteName(TableName), ' WHERE ', QuoteName(FieldName), ' = ?'), @generic_value = FieldValue;
  PREPARE generic FROM @generic_sql;
  EXECUTE generic USING @generic_value;
  DEALLOCATE PREPARE generic;
END //

CREATE PROCEDURE DeleteRecordsByField(IN TableName VARCHAR(128), IN FieldName VARCHAR(128), IN FieldValue VARCHAR(4000))
BEGIN
  SET @generic_sql = CONCAT('DELETE FROM ', QuoteName(TableName), ' WHERE ', QuoteName(FieldName), ' = ?'), @generic_value = FieldValue;
  PREPARE generic FROM @generic_sql;
  EXECUTE generic USING @generic_value;
  DEALLOCATE PREPARE generic;
END //

-- Users and their sessions (User_Activity).
-- ErrorType: 1 the login already has a session (UserActivityIDWithSameComputerName is its id when it
-- is from this computer, else NULL), 2 the account is disabled; otherwise ID is the user, 0 when login and
-- password don't match, and a new session is opened.
CREATE PROCEDURE User_Login(OUT ID INT, IN USER_ID INT, IN PWD VARCHAR(200), IN LOGIN VARCHAR(50), IN COMPANY INT,
  OUT ErrorType INT, OUT PasswordExpiryDate DATETIME, IN ComputerName VARCHAR(100), OUT UserActivityIDWithSameComputerName INT)
BEGIN
  DECLARE found_id INT;
  DECLARE disabled TINYINT(1);
  DECLARE expiry DATETIME;
  DECLARE session_id INT;
  DECLARE session_computer VARCHAR(100);
  SET ID = 0, ErrorType = 0, PasswordExpiryDate = NULL, UserActivityIDWithSameComputerName = NULL;
  SELECT u.[id], u.[IsDisabled], u.[PasswordExpiryDate] INTO found_id, disabled, expiry FROM [User] u
    WHERE u.[login] = LOGIN AND u.[pwd] = PWD AND u.[company_id] = COMPANY LIMIT 1;
  IF found_id IS NOT NULL THEN
    SELECT a.[ID], a.[ComputerName] INTO session_id, session_computer FROM [User_Activity] a
      WHERE a.[user_id] = found_id ORDER BY a.[ID] LIMIT 1;
    IF disabled THEN
      SET ErrorType = 2;
    ELSEIF session_id IS NOT NULL THEN
      SET ErrorType = 1;
      IF session_computer = ComputerName THEN
        SET UserActivityIDWithSameComputerName = session_id;
      END IF;
    ELSE
      INSERT INTO [User_Activity] ([user_id], [ComputerName], [LoginTime], [LastActivity]) VALUES (found_id, ComputerName, NOW(), NOW());
      SET ID = found_id, PasswordExpiryDate = expiry;
    END IF;
  END IF;
END //

CREATE PROCEDURE User_Logout(IN ID INT, IN ErrorType INT)
  DELETE FROM [User_Activity] WHERE [user_id] = ID //

-- Marks the session as active; an error when the login has no session any more.
CREATE PROCEDURE User_Login_is_active(IN ID INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM [User_Activity] a WHERE a.[user_id] = ID) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The login is no longer active';
  END IF;
  UPDATE [User_Activity] SET [LastActivity] = NOW() WHERE [user_id] = ID;
END //

CREATE PROCEDURE WS_GetPermissions(IN UserID INT)
  SELECT u.[permissions] AS Result FROM [User] u WHERE u.[id] = UserID //

-- Employee lists: id and Name of the company's active employees of each kind.
CREATE PROCEDURE GetFitterProductionList(IN CompanyID INT)
  SELECT f.[ID] AS id, f.[name] AS Name FROM [Fitter] f
  WHERE f.[company_id] = CompanyID AND f.[IsActive] = 1 AND f.[IsProduction] = 1 ORDER BY f.[name] //
CREATE PROCEDURE FitterGetDropDownListDespatch(IN CompanyID INT)
  SELECT f.[ID] AS id, f.[name] AS Name FROM [Fitter] f
  WHERE f.[company_id] = CompanyID AND f.[IsActive] = 1 AND f.[IsDelivery] = 1 ORDER BY f.[name] //
CREATE PROCEDURE GetDropDownListOperator(IN CompanyID INT)
  SELECT f.[ID] AS id, f.[name] AS Name FROM [Fitter] f
  WHERE f.[company_id] = CompanyID AND f.[IsActive] = 1 AND f.[IsOperator] = 1 ORDER BY f.[name] //
CREATE PROCEDURE GetFitterQualityList(IN CompanyID INT)
  SELECT f.[ID] AS id, f.[name] AS Name FROM [Fitter] f
  WHERE f.[company_id] = CompanyID AND f.[IsActive] = 1 AND f.[IsQuality] = 1 ORDER BY f.[name] //
CREATE PROCEDURE GetEmployeeList(IN CompanyID INT)
  SELECT f.[ID] AS id, f.[name] AS Name FROM [Fitter] f
  WHERE f.[company_id] = CompanyID AND f.[IsActive] = 1 ORDER BY f.[name] //

CREATE PROCEDURE ProcessType_GetDropDownList(IN COMPANY_ID INT, IN isMisc TINYINT(1))
  SELECT p.[ID] AS id, p.[description] AS name, p.[NumberOfMinutes] FROM [ProcessType] p
  WHERE p.[company_id] = COMPANY_ID AND p.[IsActive] = 1 AND p.[isMisc] = isMisc ORDER BY p.[description] //

-- Barcodes. ReturnCode: >0 found, <0 a barcode of this kind that is refused, 0 not of this kind.
CREATE PROCEDURE WS_SetProcessByBarcode(IN BarcodeSTR VARCHAR(50), IN CompanyID INT,
  OUT ReturnCode INT, OUT ReturnMessage VARCHAR(200), OUT ReturnID INT)
BEGIN
  DECLARE found_id INT;
  DECLARE found_name VARCHAR(100);
  SET ReturnCode = 0, ReturnMessage = NULL, ReturnID = 0;
  IF UPPER(LEFT(BarcodeSTR, 1)) = 'P' AND SUBSTRING(BarcodeSTR, 2) REGEXP '^[0-9]+$' THEN
    SELECT p.[ID], p.[description] INTO found_id, found_name FROM [ProcessType] p
      WHERE p.[barcode] = SUBSTRING(BarcodeSTR, 2) AND p.[company_id] = CompanyID AND p.[IsActive] = 1 LIMIT 1;
    IF found_id IS NULL THEN
      SET ReturnCode = -1, ReturnMessage = CONCAT('There is no active process with barcode ', BarcodeSTR);
    ELSE
      SET ReturnCode = 1, ReturnID = found_id, ReturnMessage = CONCAT('Process: ', found_name);
    END IF;
  END IF;
END //

CREATE PROCEDURE WS_SetEmployeeByBarcode(IN BarcodeSTR VARCHAR(50), IN CompanyID INT,
  OUT ReturnCode INT, OUT ReturnMessage VARCHAR(200), OUT ReturnID INT)
BEGIN
  DECLARE found_id INT;
  DECLARE found_name VARCHAR(100);
  SET ReturnCode = 0, ReturnMessage = NULL, ReturnID = 0;
  IF UPPER(LEFT(BarcodeSTR, 1)) = 'E' AND SUBSTRING(BarcodeSTR, 2) REGEXP '^[0-9]+$' THEN
    SELECT f.[ID], f.[name] INTO found_id, found_name FROM [Fitter] f
      WHERE f.[barcode] = SUBSTRING(BarcodeSTR, 2) AND f.[company_id] = CompanyID AND f.[IsActive] = 1 LIMIT 1;
    IF found_id IS NULL THEN
      SET ReturnCode = -1, ReturnMessage = CONCAT('There is no active employee with barcode ', BarcodeSTR);
    ELSE
      SET ReturnCode = 1, ReturnID = found_id, ReturnMessage = CONCAT('Employee: ', found_name);
    END IF;
  END IF;
END //

-- ReturnCode: 1 an order detail, 2 a serial detail, 3 both have this ID, 0 neither.
CREATE PROCEDURE ValidateOrderDetailID(IN CompanyID INT, IN ID INT, OUT OrderDetailID INT, OUT SerialDetailID INT,
  OUT DetailIDFromSerial INT, OUT ReturnCode INT)
BEGIN
  DECLARE detail_id INT;
  DECLARE serial_detail INT;
  SELECT d.[id] INTO detail_id FROM [OrderDetail] d JOIN [Order] o ON o.[ID] = d.[order_id]
    WHERE d.[id] = ID AND o.[company_id] = CompanyID;
  SELECT s.[OrderDetail_id] INTO serial_detail FROM [SerialDetail] s JOIN [OrderDetail] d ON d.[id] = s.[OrderDetail_id]
    JOIN [Order] o ON o.[ID] = d.[order_id] WHERE s.[ID] = ID AND o.[company_id] = CompanyID;
  SET ReturnCode = 0, OrderDetailID = 0, SerialDetailID = 0, DetailIDFromSerial = 0;
  IF detail_id IS NOT NULL AND serial_detail IS NOT NULL THEN
    SET ReturnCode = 3, OrderDetailID = ID, SerialDetailID = ID, DetailIDFromSerial = serial_detail;
  ELSEIF detail_id IS NOT NULL THEN
    SET ReturnCode = 1, OrderDetailID = ID;
  ELSEIF serial_detail IS NOT NULL THEN
    SET ReturnCode = 2, OrderDetailID = serial_detail, SerialDetailID = ID;
  END IF;
END //

-- Scans. Each records what its name says and answers with a code (>0 done) and a message.
-- The order row of a detail, or no row.
CREATE PROCEDURE OrderWipScan(IN END_ORDER_ID INT, IN CompanyID INT)
  SELECT o.* FROM [Order] o JOIN [OrderDetail] d ON d.[order_id] = o.[ID]
  WHERE d.[id] = END_ORDER_ID AND o.[company_id] = CompanyID //

CREATE FUNCTION ScannedItem(OrderDetailID INT, SerialDetailID INT) RETURNS VARCHAR(100) DETERMINISTIC
  RETURN IF(SerialDetailID > 0, CONCAT('Serial ID ', SerialDetailID), CONCAT('Order Detail ', OrderDetailID)) //

CREATE PROCEDURE BlindWIPScanProcessing(IN ID INT, IN CompName VARCHAR(100), IN LoginName VARCHAR(50), IN OperatorID INT,
  IN OrderDetailID INT, IN SerialDetailID INT, IN EmployeeID INT, IN CompanyID INT, IN ProcessID INT,
  OUT ReturnCode INT, OUT ReturnID INT, OUT ReturnMessage VARCHAR(1000), OUT ReturnWarningMessage VARCHAR(200))
BEGIN
  DECLARE order_no INT;
  DECLARE was_wip TINYINT(1);
  SET ReturnWarningMessage = NULL, ReturnID = 0;
  IF EmployeeID = 0 THEN
    SET ReturnCode = -1, ReturnMessage = 'Employee is not specified';
  ELSE
    SELECT o.[order_id] INTO order_no FROM [Order] o WHERE o.[ID] = ID;
    IF SerialDetailID > 0 THEN
      SELECT s.[IsWIP] INTO was_wip FROM [SerialDetail] s WHERE s.[ID] = SerialDetailID;
      UPDATE [SerialDetail] s SET s.[IsWIP] = 1 WHERE s.[ID] = SerialDetailID;
    ELSE
      SELECT d.[IsWIP] INTO was_wip FROM [OrderDetail] d WHERE d.[id] = OrderDetailID;
    END IF;
    UPDATE [OrderDetail] d SET d.[IsWIP] = 1 WHERE d.[id] = OrderDetailID;
    INSERT INTO [ProcessTransaction] ([Date], [Operator_id], [ProcessType_id], [EmployeeID], [Order_id], [OrderDetail_id],
      [Serial_id], [ComputerName], [LoginName])
      VALUES (NOW(), OperatorID, NULLIF(ProcessID, 0), EmployeeID, ID, OrderDetailID, NULLIF(SerialDetailID, 0), CompName, LoginName);
    SET ReturnCode = 1, ReturnID = LAST_INSERT_ID(),
      ReturnMessage = CONCAT('Order No ', order_no, ': WIP recorded for ', ScannedItem(OrderDetailID, SerialDetailID));
    IF was_wip THEN
      SET ReturnWarningMessage = CONCAT(ScannedItem(OrderDetailID, SerialDetailID), ' was already WIP scanned');
    END IF;
  END IF;
END //

-- Marks the detail (or serial) made; the order becomes Made (2) once every detail is, else Part Made (21).
CREATE PROCEDURE BlindMadeScanProcessing(IN ID INT, IN CompName VARCHAR(100), IN LoginName VARCHAR(50), IN OperatorID INT,
  IN OrderDetailID INT, IN SerialDetailID INT, IN EmployeeID INT, IN CompanyID INT, IN ProcessID INT,
  OUT ReturnCode INT, OUT ReturnMessage VARCHAR(1000), OUT ReturnWarningMessage VARCHAR(200))
BEGIN
  DECLARE order_no INT;
  DECLARE was_made TINYINT(1);
  DECLARE status INT;
  SET ReturnWarningMessage = NULL;
  IF SerialDetailID > 0 THEN
    SELECT s.[IsMade] INTO was_made FROM [SerialDetail] s WHERE s.[ID] = SerialDetailID;
  ELSE
    SELECT d.[IsMade] INTO was_made FROM [OrderDetail] d WHERE d.[id] = OrderDetailID;
  END IF;
  IF EmployeeID = 0 THEN
    SET ReturnCode = -1, ReturnMessage = 'Employee is not specified';
  ELSEIF was_made THEN
    SET ReturnCode = -1, ReturnMessage = CONCAT(ScannedItem(OrderDetailID, SerialDetailID), ' is already made');
  ELSE
    IF SerialDetailID > 0 THEN
      UPDATE [SerialDetail] s SET s.[IsMade] = 1 WHERE s.[ID] = SerialDetailID;
      UPDATE [OrderDetail] d SET d.[IsMade] = 1 WHERE d.[id] = OrderDetailID
        AND NOT EXISTS (SELECT 1 FROM [SerialDetail] s WHERE s.[OrderDetail_id] = OrderDetailID AND s.[IsMade] = 0);
    ELSE
      UPDATE [OrderDetail] d SET d.[IsMade] = 1 WHERE d.[id] = OrderDetailID;
    END IF;
    SET status = IF(EXISTS (SELECT 1 FROM [OrderDetail] d WHERE d.[order_id] = ID AND d.[IsMade] = 0), 21, 2);
    UPDATE [Order] o SET o.[status_code] = status WHERE o.[ID] = ID;
    SELECT o.[order_id] INTO order_no FROM [Order] o WHERE o.[ID] = ID;
    INSERT INTO [ProcessTransaction] ([Date], [Operator_id], [ProcessType_id], [EmployeeID], [Order_id], [OrderDetail_id],
      [Serial_id], [ComputerName], [LoginName])
      VALUES (NOW(), OperatorID, NULLIF(ProcessID, 0), EmployeeID, ID, OrderDetailID, NULLIF(SerialDetailID, 0), CompName, LoginName);
    SET ReturnCode = 1, ReturnMessage = CONCAT('Order No ', order_no, ': ', ScannedItem(OrderDetailID, SerialDetailID), ' made|n',
      'Order status: ', IF(status = 2, 'Made', 'Part Made'));
  END IF;
END //

CREATE PROCEDURE QCBlindScanProcessing(IN OrderDetailID INT, IN SerialDetailID INT, IN EmployeeID INT, IN OperatorID INT,
  IN CompanyID INT, OUT ReturnCode INT, OUT ReturnMessage VARCHAR(1000))
BEGIN
  IF EmployeeID = 0 THEN
    SET ReturnCode = -1, ReturnMessage = 'Employee is not specified';
  ELSE
    INSERT INTO [QualityCheck] ([Date], [OrderDetail_id], [Serial_id], [EmployeeID], [Operator_id])
      VALUES (NOW(), OrderDetailID, NULLIF(SerialDetailID, 0), EmployeeID, OperatorID);
    IF SerialDetailID > 0 THEN
      UPDATE [SerialDetail] SET [IsQC] = 1 WHERE [ID] = SerialDetailID;
    ELSE
      UPDATE [OrderDetail] SET [IsQC] = 1 WHERE [id] = OrderDetailID;
    END IF;
    SET ReturnCode = 1, ReturnMessage = CONCAT('QC passed for ', ScannedItem(OrderDetailID, SerialDetailID));
  END IF;
END //

-- A serial is scanned once for each process.
CREATE PROCEDURE BlindProcessScanProcessing(IN OperatorID INT, IN SerialDetailID INT, IN ProcessID INT, IN EmployeeID INT,
  IN CompName VARCHAR(100), IN LoginName VARCHAR(50), IN CompanyID INT, OUT ReturnCode INT, OUT ReturnMessage VARCHAR(1000))
BEGIN
  DECLARE process_name VARCHAR(100);
  DECLARE detail_id INT;
  SELECT p.[description] INTO process_name FROM [ProcessType] p WHERE p.[ID] = ProcessID;
  SELECT s.[OrderDetail_id] INTO detail_id FROM [SerialDetail] s WHERE s.[ID] = SerialDetailID;
  IF EmployeeID = 0 THEN
    SET ReturnCode = -1, ReturnMessage = 'Employee is not specified';
  ELSEIF EXISTS (SELECT 1 FROM [ProcessTransaction] t WHERE t.[Serial_id] = SerialDetailID AND t.[ProcessType_id] = ProcessID) THEN
    SET ReturnCode = -1, ReturnMessage = CONCAT('Serial ID ', SerialDetailID, ' was already scanned for ', process_name);
  ELSE
    INSERT INTO [ProcessTransaction] ([Date], [Operator_id], [ProcessType_id], [EmployeeID], [OrderDetail_id], [Serial_id],
      [ComputerName], [LoginName])
      VALUES (NOW(), OperatorID, ProcessID, EmployeeID, detail_id, SerialDetailID, CompName, LoginName);
    SET ReturnCode = 1, ReturnMessage = CONCAT(process_name, ' recorded for Serial ID ', SerialDetailID);
  END IF;
END //

-- Box blinds and picking lists.
CREATE PROCEDURE GetBoxBlindCodeForDetail(IN OrderDetailID INT, OUT BoxBlindCode VARCHAR(50))
BEGIN
  SET BoxBlindCode = NULL;
  SELECT d.[BoxBlindCode] INTO BoxBlindCode FROM [OrderDetail] d WHERE d.[id] = OrderDetailID;
END //

CREATE PROCEDURE BoxBlindBarcodeScanProcessing(IN BarcodeSTR VARCHAR(50), IN CompanyID INT,
  OUT ReturnCode INT, OUT BoxBlindCode VARCHAR(50), OUT ReturnMessage VARCHAR(1000))
BEGIN
  SET BoxBlindCode = NULL;
  SELECT b.[Code] INTO BoxBlindCode FROM [BoxBlind] b WHERE b.[Barcode] = BarcodeSTR AND b.[CompanyID] = CompanyID LIMIT 1;
  IF BoxBlindCode IS NULL THEN
    SET ReturnCode = -1, ReturnMessage = CONCAT('There is no Box Blind with barcode ', BarcodeSTR);
  ELSE
    SET ReturnCode = 1, ReturnMessage = CONCAT('''', BoxBlindCode, ''' Box Blind Barcode scanned successfully');
  END IF;
END //

-- Valid when the box blind is the picking list's and any batch scanned is of its fabric.
CREATE PROCEDURE PickListValidationProcessing(IN BoxBlindCode VARCHAR(50), IN PickingListCode VARCHAR(50), IN SerialID INT,
  IN BatchID INT, IN BatchNo VARCHAR(50), IN CompanyID INT, OUT ReturnCode INT, OUT ReturnMessage VARCHAR(1000))
BEGIN
  DECLARE valid TINYINT(1);
  SET valid = BoxBlindCode = PickingListCode
    AND (BatchID = 0 OR EXISTS (SELECT 1 FROM [BoxBlindBatch] b WHERE b.[ID] = BatchID AND b.[FabricCode] = PickingListCode));
  INSERT INTO [PickListValidation] ([Date], [BoxBlindCode], [PickingListCode], [SerialID], [BatchID], [BatchNo], [CompanyID], [IsValid])
    VALUES (NOW(), BoxBlindCode, PickingListCode, SerialID, BatchID, BatchNo, CompanyID, valid);
  IF valid THEN
    SET ReturnCode = 1, ReturnMessage = CONCAT('Serial ID ', SerialID, ': Box Blind ''', BoxBlindCode, ''' matches the Picking List');
  ELSE
    SET ReturnCode = -1, ReturnMessage = CONCAT('Serial ID ', SerialID, ': Box Blind ''', BoxBlindCode,
      ''' does not match the Picking List ''', PickingListCode, '''');
  END IF;
END //

-- Always one row: ID of the fabric's batch, 0 when there is none.
CREATE PROCEDURE PickingListValidateBatch(IN FabricCode VARCHAR(50), IN BatchNo VARCHAR(50), IN CompanyID INT)
  SELECT COALESCE((SELECT b.[ID] FROM [BoxBlindBatch] b WHERE b.[FabricCode] = FabricCode AND b.[BatchNo] = BatchNo
    AND b.[CompanyID] = CompanyID LIMIT 1), 0) AS ID //

CREATE PROCEDURE getTest(IN intVar INT, IN floatVar DOUBLE, IN decimalVar DECIMAL(18,4), IN bitVar TINYINT(1),
  IN nvarcharVar VARCHAR(4000), IN datetimeVar DATETIME)
  SELECT intVar AS intVar, floatVar AS floatVar, decimalVar AS decimalVar, bitVar AS bitVar, nvarcharVar AS nvarcharVar,
    datetimeVar AS datetimeVar //

DELIMITER ;
