/*
 * Database operations on orders for the scanning service: order number and status lookups, record
 * blocking per operator and device, marking an order made, the two-step despatch scan, and history
 * records. Each method builds SqlParameters and runs one stored procedure through the Execute
 * helper against the connection string in Resources.ServiceConfig. DespatchOrderScanPrepare must
 * run first, and the non-null table it returns is passed into DespatchOrderScan, which reads the
 * id from its first row. History entries go through the nested OrderAmend type, which maps a
 * Details object onto the OrderAmend table.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using LansaZa.DB;
using LansaZa.DB.DataType;

namespace VelronixWS.Code
{
    public class Order
    {
        //Nested type
        #region Nested types

        public class CheckBlockResult
        {
            /// <summary>
            /// These fields are filled from the ComputerName, LoginName, time_block and result
            /// columns of the row that Function_CheckBlock returns.
            /// </summary>
            public string loginName;
            public string compName;
            public DateTime timeBlock;
            public bool result;
        }

        /// <summary>
        /// Data access for the OrderAmend table, which CreateRecordOrderHistory writes to.
        /// </summary>
        public class OrderAmend
        {
            /// <summary>
            /// Reads one OrderAmend row by its ID column through DBLayer_Get_Details.
            /// </summary>
            public static System.Data.DataRow GetDetails(Int32 id)
            {
                return Execute.ExecuteProcedureDataRow("[DBLayer_Get_Details]", Resources.ServiceConfig.DBConnectionString, new SqlParameter("@TableName", "OrderAmend"), new SqlParameter("@ID", id), new SqlParameter("@FieldName", "ID"));
            }
            /// <summary>
            /// Values for one OrderAmend row, held in the DB wrapper types that BaseOperation.Add
            /// takes.
            /// </summary>
            public class Details
            {
                public DBInt id;
                public DBInt OrderID;
                public DBInt OrderDetailID;
                public DBDateTime DateAmend;
                public DBInt OperatorID;
                public DBInt Code;
                public DBNVarChar TextHistory;
            }
            /// <summary>
            /// Inserts the row into OrderAmend with "id" as the key column, and returns
            /// BaseOperation.Add's result converted to Int32.
            /// </summary>
            public static Int32 Add(Details ODetails)
            {
                return Convert.ToInt32(BaseOperation.Add(ODetails, "OrderAmend", "id", Resources.ServiceConfig.DBConnectionString));
            }
        } 
       
        #endregion

        /// <summary>
        /// Reads the order_id column of the Order row with this ID and parses it as an int, so a
        /// value that is not numeric, or DBNull (which becomes an empty string), throws
        /// FormatException.
        /// </summary>
        public static int GetOrderNoByID(int orderID)
        {
            return Convert.ToInt32(Code.Common.GetNameByID("Order", "order_id", orderID));
        }

        #region Unblock/Block methods
        public static void UnCheckBlock(int orderID, int operatorID)
        {
            Execute.ExecuteProcedureScalar("Function_UnCheckBlock", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@table_name", "Order"),
                                                                                                     new SqlParameter("@row_id", orderID),
                                                                                                     new SqlParameter("@OperatorID", operatorID),
                                                                                                     new SqlParameter("@IsRemoveAllRecordsForOperator", false));
        }

        /// <summary>
        /// Runs Function_CheckBlock for one Order row with this device, login and operator, then
        /// copies the returned columns into a CheckBlockResult. The row is read without a null
        /// test, so the procedure is expected to return one.
        /// </summary>
        public static CheckBlockResult CheckBlock(int orderID, string deviceName, string loginName, int operatorID)
        {
            DataRow row = Execute.ExecuteProcedureDataRow("Function_CheckBlock", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@table_name", "Order"),
                                                                                                     new SqlParameter("@row_id", orderID),
                                                                                                     new SqlParameter("@comp_name", deviceName),
                                                                                                     new SqlParameter("@login_name", loginName),
                                                                                                     new SqlParameter("@operator_id", operatorID));

            CheckBlockResult result = new CheckBlockResult();
            result.compName = Convert.ToString(row["ComputerName"]);
            result.loginName = Convert.ToString(row["LoginName"]);
            result.timeBlock = Convert.ToDateTime(row["time_block"]);
            result.result = Convert.ToBoolean(row["result"]);

            return result;
        }

        #endregion 

        public static int GetStatusCode(int orderID)
        {
            SqlParameter paramStatusCode = new SqlParameter("@Status_code", SqlDbType.Int);
            paramStatusCode.Direction = ParameterDirection.Output;

            Execute.ExecuteProcedureScalar("Order_GetStatusById", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@ID", orderID),
                                                                                                     paramStatusCode);

            return Convert.ToInt32(paramStatusCode.Value);
        }

        public static void SetStatusCode(int orderID, int statusCode)
        {
            Execute.ExecuteProcedureScalar("SetOrderStatus", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@OrderID", orderID),
                                                                                                     new SqlParameter("@StatusCode", statusCode),
                                                                                                     new SqlParameter("@Result", false));
        }

        public static void OrderMade(int orderID, DateTime dateMan, int operatorID, int employeeID)
        {
            bool docket = Convert.ToBoolean(Parameter.GetParameter("is_delivery_dockets", string.Empty));

            SqlParameter paramCount = new SqlParameter("@Count", SqlDbType.BigInt);
            paramCount.Direction = ParameterDirection.Output;

            Execute.ExecuteProcedureScalar("Order_Made_Order", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@ORDER_ID", orderID),
                                                                                                     new SqlParameter("@MAN_DATE", dateMan),
                                                                                                     new SqlParameter("@PAR", docket),
                                                                                                     new SqlParameter("@IsBatch", false),
                                                                                                     new SqlParameter("@Company_ID",Resources.ServiceConfig.CompanyID),
                                                                                                     new SqlParameter("@StartDate", System.DBNull.Value),
                                                                                                     new SqlParameter("@EndDate", System.DBNull.Value),
                                                                                                     new SqlParameter("@IsByRequiredDate", false),
                                                                                                     new SqlParameter("@OperatorID", operatorID),
                                                                                                     paramCount, 
                                                                                                     new SqlParameter("@EmployeeID", employeeID));
        }

        public static DataTable DespatchOrderScanPrepare(int detailID)
        {
            DataRow row = Execute.ExecuteProcedureDataRow("OrderWipScan", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@END_ORDER_ID", detailID),
                                                                                                     new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID));
            if (row != null)
            {
                row.Table.TableName = "DespatchOrderScanPrepare";
                return row.Table;
            }
            else
                return null;
        }

        /// <summary>
        /// Second step of a despatch scan. It takes the id from the first row of the table
        /// DespatchOrderScanPrepare returned, so that table must be non-null and non-empty. It then
        /// passes the id, the scanned detail and serial ids, device, login, operator and employee
        /// to DespatchOrderScanProcessing. The procedure's code, message and warning go straight
        /// into the CMResult, and id stays "0".
        /// </summary>
        public static Common.CMResult DespatchOrderScan(DataTable resultPrepare, Code.Common.Detail detail, string deviceName, string loginName, 
                                                                                                                                                        int operatorID, int employeeID)
        {
            Common.CMResult result = new Common.CMResult();

            int id = Convert.ToInt32(resultPrepare.Rows[0]["id"]);
            SqlParameter paramCode = new SqlParameter("@ReturnCode", DbType.Int32);
            SqlParameter paramMessage =new SqlParameter("@ReturnMessage", System.DBNull.Value);
            SqlParameter paramWarning = new SqlParameter("@ReturnWarningMessage", System.DBNull.Value);
            paramCode.Direction = ParameterDirection.Output;
            paramMessage.DbType = DbType.String;
            // A string output needs an explicit Size: up to 1000 characters for the message and
            // 200 for the warning.
            paramMessage.Size = 1000;
            paramMessage.Direction = ParameterDirection.Output;
            paramWarning.DbType = DbType.String;
            paramWarning.Size = 200;
            paramWarning.Direction = ParameterDirection.Output;

            Execute.ExecuteProcedureScalar("DespatchOrderScanProcessing", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@ID", id),
                                                                                                     new SqlParameter("@CompName", deviceName),
                                                                                                     new SqlParameter("@LoginName", loginName),
                                                                                                     new SqlParameter("@OperatorID", operatorID),
                                                                                                     new SqlParameter("@OrderDetailID", detail.detailD),
                                                                                                     new SqlParameter("@SerialDetailID", detail.seriallD),  
                                                                                                     new SqlParameter("@EmployeeID", employeeID),                                                                                                   
                                                                                                     new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
                                                                                                     paramCode,
                                                                                                     paramMessage,
                                                                                                     paramWarning);

            result.code = Convert.ToInt32(paramCode.Value);
            // An output left as DBNull becomes an empty string through ToString.
            result.message = paramMessage.Value.ToString();
            result.warningMessage = paramWarning.Value.ToString();

            return result;
        }

        #region History

        /// <summary>
        /// Appends an OrderAmend history entry stamped with the server's local time. OrderDetailID
        /// is set only for a positive detailID, so passing 0 writes an entry tied to the order
        /// alone.
        /// </summary>
        public static void CreateRecordOrderHistory(int orderID, int detailID, int code, string text, int operatorID)
        {
            OrderAmend.Details details = new OrderAmend.Details();
            details.OrderID = orderID;
            details.DateAmend = DateTime.Now;
            details.OperatorID = operatorID;
            details.Code = code;
            details.TextHistory = text;
            if (detailID > 0)
                details.OrderDetailID = detailID;
            OrderAmend.Add(details);
        }

        #endregion
    }    
}
