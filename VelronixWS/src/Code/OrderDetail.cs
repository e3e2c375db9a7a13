/*
 * Runs the stored procedures behind order-detail scanning and box blind picking, and turns their
 * output parameters into Common.CMResult values. Each method builds its SqlParameter list and
 * marks which parameters are outputs. It then calls LansaZa.DB.Execute with the connection string
 * and, for many procedures, the company ID from ServiceConfig, and copies the outputs into the
 * result. BlindWIPScan and BlindMadeScan first call a private Prepare method, which runs
 * OrderWipScan to find the process transaction id, and only then call their processing procedure.
 * The class keeps no state, so its methods can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LansaZa.DB;
using VelronixWS.Code;

namespace VelronixWS.Code
{
    public class OrderDetail
    {
        /// <summary>
        /// Looks the row up through the generic GetRecordByField procedure, which takes the table,
        /// column and value as parameters, and returns its order_id column as an int.
        /// </summary>
        public static int GetOrderIDByID(int id)
        {
            System.Data.DataRow oItem = LansaZa.DB.Execute.ExecuteProcedureDataRow("GetRecordByField", Resources.ServiceConfig.DBConnectionString, new System.Data.SqlClient.SqlParameter[]
			{
				new System.Data.SqlClient.SqlParameter("@TableName", "OrderDetail"),
				new System.Data.SqlClient.SqlParameter("@FieldName", "id"),
				new System.Data.SqlClient.SqlParameter("@FieldValue", id)
			});
            return System.Convert.ToInt32(oItem["order_id"]);
        }

        /// <summary>
        /// Holds the two flags read back by UpdateOrderDetailByBlindProcessTransaction; both stay
        /// false unless the procedure sets them.
        /// </summary>
        public class UpdateAfterScanResult
		{
			public bool isNeedManDetail = false;
			public bool isNeedManOrder = false;
		}

		/// <summary>
		/// Runs UpdateOrderDetailByBlindProcessTransaction for one order detail and reads its two
		/// flag outputs once the call returns.
		/// </summary>
		public static UpdateAfterScanResult UpdateOrderDetailByBlindProcessTransaction(int detailID)
		{
			UpdateAfterScanResult result = new UpdateAfterScanResult();
			// Both outputs start at false, and their values can only be read after the procedure
			// has run, which is why the result is filled after the Execute call.
			SqlParameter oIsNeedManOrderResult = new SqlParameter("@IsNeedManufactureOrder", false);
			SqlParameter oIsManufacturedDetailResult = new SqlParameter("@IsManufacturedDetail", false);
			oIsNeedManOrderResult.Direction = ParameterDirection.Output;
			oIsManufacturedDetailResult.Direction = ParameterDirection.Output;

			Execute.ExecuteProcedureScalar("UpdateOrderDetailByBlindProcessTransaction",Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@OrderDetailID", detailID),
				oIsNeedManOrderResult,
				oIsManufacturedDetailResult);

			// The names cross over: isNeedManDetail comes from @IsManufacturedDetail, while
			// isNeedManOrder comes from @IsNeedManufactureOrder.
			result.isNeedManDetail = Convert.ToBoolean(oIsManufacturedDetailResult.Value);
			result.isNeedManOrder = Convert.ToBoolean(oIsNeedManOrderResult.Value);
			return result;
		}

		/// <summary>
		/// Runs OrderWipScan for the detail and the configured company, then renames and returns
		/// the whole table that the row belongs to; BlindWIPScan reads the process transaction id
		/// from its first row.
		/// </summary>
		private static DataTable BlindWIPScanPrepare(int detailID)
		{
			DataRow row = Execute.ExecuteProcedureDataRow("OrderWipScan", Resources.ServiceConfig.DBConnectionString,
										 new SqlParameter("@END_ORDER_ID", detailID),
										 new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID));

			// A null row means the lookup found nothing, and the caller turns that into code -1.
			if (row != null)
			{
				row.Table.TableName = "BlindWIPScanPrepare";
				return row.Table;
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// Scans a blind at a WIP process in two steps: the Prepare lookup supplies the process
		/// transaction id, then BlindWIPScanProcessing does the work and reports a code, id,
		/// message and warning through output parameters.
		/// </summary>
		public static Common.CMResult BlindWIPScan(Common.Detail detail, string deviceName, string loginName, int operatorID, int employeeID, int processID)
		{
			Common.CMResult result = new Common.CMResult();
			DataTable table = BlindWIPScanPrepare(detail.detailD);
			// Returns before the processing call, so nothing is written when the order detail is
			// unknown.
			if (table == null)
			{
				result.code = -1;
				result.message = "This order does not exist";
				return result;
			}

			// The id of the first row is the process transaction sent as @ID below; for example, a
			// first row with id 512 sends @ID = 512.
			int processTransactionID = Convert.ToInt32(table.Rows[0]["id"]);

			SqlParameter paramReturnCode = new SqlParameter("@ReturnCode", DbType.Int32);
			SqlParameter paramReturnID = new SqlParameter("@ReturnID", DbType.Int32);
			SqlParameter paramReturnMessage = new SqlParameter("@ReturnMessage", System.DBNull.Value);
			SqlParameter paramReturnWarningMessage = new SqlParameter("@ReturnWarningMessage", System.DBNull.Value);
			paramReturnCode.Direction = ParameterDirection.Output;
			paramReturnID.Direction = ParameterDirection.Output;
			// String outputs need a Size, because SqlClient rejects a variable-length output
			// parameter of size 0; the message is cut at 1000 characters and the warning at 200.
			paramReturnMessage.DbType = DbType.String;
			paramReturnMessage.Size = 1000;
			paramReturnMessage.Direction = ParameterDirection.Output;
			paramReturnWarningMessage.DbType = DbType.String;
			paramReturnWarningMessage.Size = 200;
			paramReturnWarningMessage.Direction = ParameterDirection.Output;

			Execute.ExecuteProcedureScalar("BlindWIPScanProcessing", Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@ID", processTransactionID),
				new SqlParameter("@CompName", deviceName),
				new SqlParameter("@LoginName", loginName),
				new SqlParameter("@OperatorID", operatorID),
				new SqlParameter("@OrderDetailID", detail.detailD),
				new SqlParameter("@SerialDetailID", detail.seriallD),
				new SqlParameter("@EmployeeID", employeeID),
				new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
				new SqlParameter("@ProcessID", processID),
				paramReturnCode,
				paramReturnID,
				paramReturnMessage,
				paramReturnWarningMessage);

			// These reads must come after the Execute call; a NULL message or warning becomes an
			// empty string, because DBNull.ToString gives one.
			result.code = Convert.ToInt32(paramReturnCode.Value);
			result.id = paramReturnID.Value.ToString();
			result.message = paramReturnMessage.Value.ToString();
			result.warningMessage = paramReturnWarningMessage.Value.ToString();
			return result;
		}

		/// <summary>
		/// Does the same lookup as BlindWIPScanPrepare, also through OrderWipScan; only the name
		/// given to the returned table differs.
		/// </summary>
		private static DataTable BlindMadeScanPrepare(int detailID)
		{

			DataRow row =
				Execute.ExecuteProcedureDataRow("OrderWipScan", Resources.ServiceConfig.DBConnectionString,
										 new SqlParameter("@END_ORDER_ID", detailID),
										 new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID));
			if (row != null)
			{
				row.Table.TableName = "BlindMadeScanPrepare";
				return row.Table;
			}
			else
			{
				return null;
			}
		}

		public static Common.CMResult BlindMadeScan(Common.Detail detail, string deviceName, string loginName, int operatorID, int employeeID, int processID)
		{
			Common.CMResult result = new Common.CMResult();
			DataTable table = BlindMadeScanPrepare(detail.detailD);
			if (table == null)
			{
				result.code = -1;
				result.message = "This order does not exist";
				return result;
			}

			int processTransactionID = Convert.ToInt32(table.Rows[0]["id"]);

			SqlParameter paramReturnCode = new SqlParameter("@ReturnCode", DbType.Int32);
			SqlParameter paramReturnMessage = new SqlParameter("@ReturnMessage", System.DBNull.Value);
			SqlParameter paramReturnWarningMessage = new SqlParameter("@ReturnWarningMessage", System.DBNull.Value);
			paramReturnCode.Direction = ParameterDirection.Output;
			paramReturnMessage.DbType = DbType.String;
			paramReturnMessage.Size = 1000;
			paramReturnMessage.Direction = ParameterDirection.Output;
			paramReturnWarningMessage.DbType = DbType.String;
			paramReturnWarningMessage.Size = 200;
			paramReturnWarningMessage.Direction = ParameterDirection.Output;

			Execute.ExecuteProcedureScalar("BlindMadeScanProcessing", Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@ID", processTransactionID),
				new SqlParameter("@CompName", deviceName),
				new SqlParameter("@LoginName", loginName),
				new SqlParameter("@OperatorID", operatorID),
				new SqlParameter("@OrderDetailID", detail.detailD),
				new SqlParameter("@SerialDetailID", detail.seriallD),
				new SqlParameter("@EmployeeID", employeeID),
				new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
				new SqlParameter("@ProcessID", processID),
				paramReturnCode,
				paramReturnMessage,
				paramReturnWarningMessage);

			result.code = Convert.ToInt32(paramReturnCode.Value);
			result.message = paramReturnMessage.Value.ToString();
			result.warningMessage = paramReturnWarningMessage.Value.ToString();
			return result;
		}

		/// <summary>
		/// Runs the QC scan directly, with no Prepare lookup; the procedure receives the order and
		/// serial detail ids, employee, operator and company, and returns only a code and message.
		/// </summary>
		public static Common.CMResult QCBlindScan(Common.Detail detail, int employeeID, int operatorID)
		{
			Common.CMResult result = new Common.CMResult();

			SqlParameter paramReturnCode = new SqlParameter("@ReturnCode", DbType.Int32);
			SqlParameter paramReturnMessage = new SqlParameter("@ReturnMessage", System.DBNull.Value);
			paramReturnCode.Direction = ParameterDirection.Output;
			paramReturnMessage.DbType = DbType.String;
			paramReturnMessage.Size = 1000;
			paramReturnMessage.Direction = ParameterDirection.Output;

			Execute.ExecuteProcedureScalar("QCBlindScanProcessing", Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@OrderDetailID", detail.detailD),
				new SqlParameter("@SerialDetailID", detail.seriallD),
				new SqlParameter("@EmployeeID", employeeID),
				new SqlParameter("@OperatorID", operatorID),
				new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
				paramReturnCode,
				paramReturnMessage);

			result.code = Convert.ToInt32(paramReturnCode.Value);
			result.message = paramReturnMessage.Value.ToString();
			return result;
		}

		/// <summary>
		/// Asks GetBoxBlindCodeForDetail for the box blind code of the order detail and reports it
		/// as the result id with code 1.
		/// </summary>
		public static Common.CMResult GetFabricCodeForBoxBlindOption(Common.Detail detail)
		{
			Common.CMResult result = new Common.CMResult();
			SqlParameter oReturnBoxBlindCodeResult = new SqlParameter("@BoxBlindCode", System.DBNull.Value);
			oReturnBoxBlindCodeResult.DbType = DbType.String;
			oReturnBoxBlindCodeResult.Size = 50;
			oReturnBoxBlindCodeResult.Direction = ParameterDirection.Output;

			Execute.ExecuteProcedureScalar("GetBoxBlindCodeForDetail", Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@OrderDetailID", detail.detailD),
				oReturnBoxBlindCodeResult);

			// A NULL output arrives as DBNull, whose ToString is empty, so a missing code and an
			// empty code both give code -1.
			if (string.IsNullOrEmpty(oReturnBoxBlindCodeResult.Value.ToString()))
			{
				result.code = -1;
				result.message = "There is no 'Box Blind' option for the relevant Serial Detail in the DB.";
				return result;
			}

			result.code = 1;
			result.id = oReturnBoxBlindCodeResult.Value.ToString();
			// For example, a code ABC gives id ABC and the message 'ABC' Picking List Barcode
			// scanned successfully.
			result.message = "'" + oReturnBoxBlindCodeResult.Value.ToString() + "' Picking List Barcode scanned successfully";
			return result;
		}

		/// <summary>
		/// Sends the scanned barcode text and the company to BoxBlindBarcodeScanProcessing and
		/// passes its code, box blind code and message through unchanged; the box blind code is cut
		/// at 50 characters and the message at 1000.
		/// </summary>
		public static Common.CMResult BoxBlindBarcodeScan(string barcode)
		{
			Common.CMResult result = new Common.CMResult();

			SqlParameter oReturnResult = new SqlParameter("@ReturnCode", DbType.Int32);
			SqlParameter oReturnIDResult = new SqlParameter("@BoxBlindCode", System.DBNull.Value);
			SqlParameter oReturnTextResult = new SqlParameter("@ReturnMessage", System.DBNull.Value);
			oReturnResult.Direction = ParameterDirection.Output;
			oReturnIDResult.Direction = ParameterDirection.Output;
			oReturnTextResult.Direction = ParameterDirection.Output;
			oReturnIDResult.DbType = DbType.String;
			oReturnIDResult.Size = 50;
			oReturnTextResult.DbType = DbType.String;
			oReturnTextResult.Size = 1000;

			Execute.ExecuteProcedureScalar("BoxBlindBarcodeScanProcessing", Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@BarcodeSTR", barcode),
				new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
				oReturnResult,
				oReturnIDResult,
				oReturnTextResult);

			result.code = Convert.ToInt32(oReturnResult.Value);
			result.id = oReturnIDResult.Value.ToString();
			result.message = oReturnTextResult.Value.ToString();
			return result;
		}

		/// <summary>
		/// Checks a picking list against a box blind code, serial and batch through
		/// PickListValidationProcessing; the code and message come straight from the procedure's
		/// outputs.
		/// </summary>
		public static Common.CMResult PickListValidation(string boxBlindCode, string pickingListCode, int serialID, int batchID, string batchNo)
		{
			Common.CMResult result = new Common.CMResult();

			SqlParameter oReturnCodeResult = new SqlParameter("@ReturnCode", DbType.Int32);
			SqlParameter oReturnMessageResult = new SqlParameter("@ReturnMessage", System.DBNull.Value);
			oReturnCodeResult.Direction = ParameterDirection.Output;
			oReturnMessageResult.DbType = DbType.String;
			oReturnMessageResult.Size = 1000;
			oReturnMessageResult.Direction = ParameterDirection.Output;

			Execute.ExecuteProcedureScalar("PickListValidationProcessing", Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@BoxBlindCode", boxBlindCode),
				new SqlParameter("@PickingListCode", pickingListCode),
				new SqlParameter("@SerialID", serialID),
				new SqlParameter("@BatchID", batchID),
				new SqlParameter("@BatchNo", batchNo),
				new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
				oReturnCodeResult,
				oReturnMessageResult);

			result.code = Convert.ToInt32(oReturnCodeResult.Value);
			result.message = oReturnMessageResult.Value.ToString();
			if (Convert.ToBoolean(Parameter.GetParameter("IsMandatoryPickListBatchNoScan","5")))
			{ }
			return result;
		}

		/// <summary>
		/// Validates a scanned batch number for a fabric code only when the
		/// IsBoxBlindBatchNoValidation setting in the Parameter5 table is true.
		/// </summary>
		public static Common.CMResult CheckBatchNo(string fabricCode, string barcode)
		{
			Common.CMResult result = new Common.CMResult();
			// With the setting off, this returns code 1 without any lookup, which tells the caller
			// that no batch check ran.
			if (!Convert.ToBoolean(Parameter.GetParameter("IsBoxBlindBatchNoValidation", "5")))
			{
				result.code = 1;
				return result;
			}
			// The scanned barcode is sent as @BatchNo, and the ID column of the returned row is
			// taken as the batch id.
			object boxBlindBatchID = Execute.ExecuteProcedureDataRow("PickingListValidateBatch", Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@FabricCode", fabricCode),
				new SqlParameter("@BatchNo", barcode),
				new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID))["ID"];
			// Code 2, unlike the 1 above, marks a batch that was actually found; for example, ID
			// 37 gives code 2 and id 37, while ID 0 gives code -1.
			if (Convert.ToInt32(boxBlindBatchID) > 0)
			{
				result.code = 2;
				result.id = boxBlindBatchID.ToString();
				result.message = "'" + barcode + "' Box Blind Batch No Barcode scanned successfully";
			}
			else
			{
				result.code = -1;
				result.message = "There are no Batch record for this Box Blind in the DB.";
			}
			return result;
		}
    }
}
