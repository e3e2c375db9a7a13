/*
 * Turns a scanned barcode string into a typed result and supplies shared lookups for the other
 * service classes. BarcodeValidate tries stored procedures in a fixed order: process, then
 * employee, then, only if the text parses as an int, an order/serial detail lookup. It returns as
 * soon as one of them recognises the code. Every database call goes through the Execute helper,
 * using the connection string and company id from Resources.ServiceConfig. GetNameByID and
 * GetVersionDB each read a single row through the GetRecordByField procedure, and CMResult is the
 * reply shape the scan methods return.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using LansaZa.DB;

namespace VelronixWS.Code
{
    public class Common
    {
        #region Nested types

        /// <summary>
        /// Reply sent back to the mobile client by scan operations: code follows the legend below,
        /// and message carries the text to show.
        /// </summary>
        public class CMResult
        {
            //0 -- OK on server
            //1 -- Not logined
            //2 -- Server exception
            //3 -- Incorrect info on mobile
            //-1 -- OK on server but warning message presents
            public int code;
            public string id;
            public string message;
            public string warningMessage;

            /// <summary>
            /// Every reply starts as success (code 0) with empty strings instead of nulls, so
            /// callers overwrite only the fields they need.
            /// </summary>
            public CMResult()
            {
                code = 0;
                id = "0";
                message = "";
                warningMessage = "";
            }
        }

        #region Barcode

        /// <summary>
        /// Incorrect is the first member and so the default value, which means a Barcode whose type
        /// is never set reads as Incorrect.
        /// </summary>
        public enum BarcodeType
        {
            Incorrect,
            Detail,
            Process,
            Employee
        }

        /// <summary>
        /// Ids found by the detail lookup in BarcodeValidate; which of them are filled depends on
        /// detailType, and the rest stay 0.
        /// </summary>
        public class Detail
        {
            public int detailD;
            public int detaiFromSerialID;
            public int seriallD;
            public DetailType detailType;
        }

        /// <summary>
        /// dtMixed means the same number matched both an order detail and a serial detail, and the
        /// user must choose between them.
        /// </summary>
        public enum DetailType
        {
            dtDetail,
            dtSerialDetail,
            dtMixed
        }

        /// <summary>
        /// type says which of processID, employeeID or detail is meaningful. message is set on
        /// every path, while detail stays null for process, employee and non-numeric results.
        /// </summary>
        public class Barcode
        {
            public BarcodeType type;
            public Detail detail;
            public int employeeID;
            public int processID;
            public string message;
        }

        #endregion

        #endregion
     
        #region Type methods
        /// <summary>
        /// Validate barcode
        /// </summary>
        /// <returns>Barcode result object</returns>
        public static Barcode BarcodeValidate(string barcode, bool isOnlySerial)
        {
            Barcode barCode = new Barcode();
            
            //Check Process
            string spName = "WS_SetProcessByBarcode";
            // The procedure reports through outputs: ReturnCode picks the branch, ReturnID carries
            // the id and ReturnMessage the text. A string output needs an explicit Size, here 200
            // characters.
            SqlParameter paramReturnCode = new SqlParameter("@ReturnCode", DbType.Int32);
            SqlParameter paramReturnMessage = new SqlParameter("@ReturnMessage", System.DBNull.Value);
            SqlParameter paramReturnID = new SqlParameter("@ReturnID", DbType.Int32);
            paramReturnCode.Direction = ParameterDirection.Output;
            paramReturnID.Direction = ParameterDirection.Output;
            paramReturnMessage.DbType = DbType.String;
            paramReturnMessage.Size = 200;
            paramReturnMessage.Direction = ParameterDirection.Output;

            Execute.ExecuteProcedureScalar(spName, Resources.ServiceConfig.DBConnectionString,
                                                                          new SqlParameter("@BarcodeSTR", barcode),
                                                                          new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
                                                                          paramReturnCode, paramReturnMessage, paramReturnID);

            // Non-zero means the barcode is a process barcode. Positive is accepted and fills
            // processID; negative is refused with only the server's message, e.g. -1 gives type
            // Process, processID 0 and that message. Zero moves on to the employee check.
            int retCode = Convert.ToInt32(paramReturnCode.Value);
            if(retCode != 0)
            {
                barCode.type = BarcodeType.Process;
                if(retCode > 0)
                {
                    barCode.processID = Convert.ToInt32(paramReturnID.Value);
                    barCode.message = Convert.ToString(paramReturnMessage.Value);
                    return barCode;
                }
                if(retCode < 0)
                {
                    barCode.message = Convert.ToString(paramReturnMessage.Value);
                    return barCode;
                }
            }


            //Check Employee
            spName = "WS_SetEmployeeByBarcode";
            // Fresh parameter objects, so this call's outputs cannot mix with values left over
            // from the process check.
            paramReturnCode = new SqlParameter("@ReturnCode", DbType.Int32);
            paramReturnMessage = new SqlParameter("@ReturnMessage", System.DBNull.Value);
            paramReturnID = new SqlParameter("@ReturnID", DbType.Int32);
            paramReturnCode.Direction = ParameterDirection.Output;
            paramReturnID.Direction = ParameterDirection.Output;
            paramReturnMessage.DbType = DbType.String;
            paramReturnMessage.Size = 200;
            paramReturnMessage.Direction = ParameterDirection.Output;

            Execute.ExecuteProcedureScalar(spName, Resources.ServiceConfig.DBConnectionString,
                                                                            new SqlParameter("@BarcodeSTR", barcode),
                                                                            new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
                                                                            paramReturnCode, paramReturnMessage, paramReturnID);

            // Same rule as for processes: positive fills employeeID, negative returns only the
            // message with type Employee, and zero moves on.
            retCode = Convert.ToInt32(paramReturnCode.Value);
            if (retCode != 0)
            {
                barCode.type = BarcodeType.Employee;
                if (retCode > 0)
                {
                    barCode.employeeID = Convert.ToInt32(paramReturnID.Value);
                    barCode.message = Convert.ToString(paramReturnMessage.Value);
                    return barCode;
                }
                if (retCode < 0)
                {
                    barCode.message = Convert.ToString(paramReturnMessage.Value);
                    return barCode;
                }
            }

            //Check Convert to int32
            int num = 0;
            // Only numeric barcodes can be detail ids. "12A", or a number beyond Int32 range such
            // as "3000000000", throws here and is reported as Incorrect without another database
            // call.
            try
            {
                num = Convert.ToInt32(barcode);
            }
            catch
            {
                barCode.type = BarcodeType.Incorrect;
                barCode.message = "Please scan the correct barcode";
                return barCode;
            }
            

            //Check Detail
            string strName = "ValidateOrderDetailID";
            // This lookup has no message output, so every detail message below is composed here.
            SqlParameter paramReturnOrderDetailID = new SqlParameter("@OrderDetailID", DbType.Int32);
            SqlParameter paramReturnSerialDetailID = new SqlParameter("@SerialDetailID", DbType.Int32);
            SqlParameter paramReturnDetailIDFromSerial = new SqlParameter("@DetailIDFromSerial", DbType.Int32);
            paramReturnCode = new SqlParameter("@ReturnCode", DbType.Int32);
            paramReturnOrderDetailID.Direction = ParameterDirection.Output;
            paramReturnSerialDetailID.Direction = ParameterDirection.Output;
            paramReturnDetailIDFromSerial.Direction = ParameterDirection.Output;
            paramReturnCode.Direction = ParameterDirection.Output;

            Execute.ExecuteProcedureScalar(strName, Resources.ServiceConfig.DBConnectionString,
                                                                    new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
                                                                    new SqlParameter("@ID", num),                                       
                                                                    paramReturnOrderDetailID,
                                                                    paramReturnSerialDetailID,
                                                                    paramReturnDetailIDFromSerial,
                                                                    paramReturnCode);

            barCode.detail = new Detail();
            // Codes 1, 2 and 3 select plain, serial and mixed matches; any other code, 0 included,
            // means no match and becomes Incorrect.
            switch(Convert.ToInt32(paramReturnCode.Value))
            {
                //Separate Order Detail
                case 1:
                    // A serial-only scan must not accept a plain order detail.
                    if (isOnlySerial)
                    {
                        barCode.type = BarcodeType.Incorrect;
                        barCode.message = "There is no such Serial ID <" + barcode + ">";
                        return barCode;
                    }
                    barCode.type = BarcodeType.Detail;
                    barCode.detail.detailType = DetailType.dtDetail;
                    barCode.detail.detailD = Convert.ToInt32(paramReturnOrderDetailID.Value);
                    barCode.message = "Order Detail ID: " + barCode.detail.detailD.ToString() + " is selected.";
                    break;
                //Serial Order Detail
                case 2:
                    barCode.type = BarcodeType.Detail;
                    barCode.detail.detailType = DetailType.dtSerialDetail;
                    barCode.detail.detailD = Convert.ToInt32(paramReturnOrderDetailID.Value);
                    barCode.detail.seriallD = Convert.ToInt32(paramReturnSerialDetailID.Value);
                    barCode.message = "Serial ID ID: " + barCode.detail.seriallD.ToString() + " is selected.";
                    break;
                //Mixed Order Detail
                case 3:
                    // When only serials are wanted, the ambiguity is settled in favour of the
                    // serial, and detailD comes from @DetailIDFromSerial rather than
                    // @OrderDetailID.
                    if (isOnlySerial)
                    {
                        barCode.type = BarcodeType.Detail;
                        barCode.detail.detailType = DetailType.dtSerialDetail;
                        barCode.detail.detailD = Convert.ToInt32(paramReturnDetailIDFromSerial.Value);
                        barCode.detail.seriallD = Convert.ToInt32(paramReturnSerialDetailID.Value);
                        barCode.message = "Serial ID ID: " + barCode.detail.seriallD.ToString() + " is selected.";
                        return barCode;           
                    }
                    barCode.type = BarcodeType.Detail;
                    barCode.detail.detailType = DetailType.dtMixed;
                    barCode.detail.detailD = Convert.ToInt32(paramReturnOrderDetailID.Value);
                    barCode.detail.seriallD = Convert.ToInt32(paramReturnSerialDetailID.Value);
                    barCode.detail.detaiFromSerialID = Convert.ToInt32(paramReturnDetailIDFromSerial.Value);
                    // |n is the same line-break marker as Constants.NEW_LINE.
                    barCode.message = "There is an Order Detail and a Serial Order detail with this number.|nIf you are scanning a Serial Order Detail click Yes. If you are scanning an Order Detail click No.";
                    break;
                default:
                    barCode.type = BarcodeType.Incorrect;
                    barCode.message = "There is no such ID <" + barcode + ">";
                    break;
            }

            return barCode;
        }

        /// <summary>
        /// Reads the tableName row whose ID column equals id and returns nameColumn as text. A
        /// DBNull value comes back as an empty string.
        /// </summary>
        public static string GetNameByID(string tableName, string nameColumn, int id)
        {
            DataRow row = Execute.ExecuteProcedureDataRow("GetRecordByField", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@TableName", tableName),
                                                                                                     new SqlParameter("@FieldName", "ID"),
                                                                                                     new SqlParameter("@FieldValue", id));
            return Convert.ToString(row[nameColumn]);
        }

        #endregion

        #region common methods

        public static int GetVersionDB()
        {
            // Selects the Version_Velronix row flagged IsOffice.
            DataRow row = Execute.ExecuteProcedureDataRow("GetRecordByField", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@TableName", "Version_Velronix"),
                                                                                                     new SqlParameter("@FieldName", "IsOffice"),
                                                                                                     new SqlParameter("@FieldValue", true));
            // Joins the digits as text before parsing: version 3 with BuildNo 12 gives "312", so
            // 312. A null BuildNo appends "0", so version 3 gives 30.
            return Convert.ToInt32(row["version"].ToString() + (row.IsNull("BuildNo") ? "0" : row["BuildNo"].ToString()));
        }

        /// <summary>
        /// Hex-encodes the bytes of value in the default encoding. For ASCII letters, "AB" gives
        /// bytes 0x41 0x42, BitConverter writes "41-42", and removing the dashes yields "4142". The
        /// output is always twice the byte count long.
        /// </summary>
        public static string EncryptPassword(string value)
        {
            byte[] byteArray = System.Text.Encoding.Default.GetBytes(value);
            string res = BitConverter.ToString(byteArray);
            return res.Replace("-", "");
        }

        #endregion
   }
}
