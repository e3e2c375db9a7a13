/*
 * Serves process-type lists and records process scans. BlindProcessScan checks the serial detail
 * and reads the type column of the process type. It hands WIP and MADE types to
 * OrderDetail.BlindWIPScan or BlindMadeScan and runs BlindProcessScanProcessing for every other
 * type. MiscScan records time that is not tied to a serial: it rejects missing inputs, reads the
 * employee, manager and process names, inserts a ProcessTransaction row and reports what it wrote.
 * No state is kept between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Resources;
using LansaZa.DB;

namespace VelronixWS.Code
{
    public class Process
    {
        /// <summary>
        /// Lists the process types for the company, passing isMisc through to the procedure, and
        /// names the table ProcessType.
        /// </summary>
        public static System.Data.DataTable ProcessTypeGetDropDownList(bool isMisc)
        {
            System.Data.DataTable dataTable = LansaZa.DB.Execute.ExecuteProcedureDataTable("[ProcessType_GetDropDownList]", Resources.ServiceConfig.DBConnectionString, new System.Data.SqlClient.SqlParameter[]
			{
				new System.Data.SqlClient.SqlParameter("@COMPANY_ID", Resources.ServiceConfig.CompanyID),
				new System.Data.SqlClient.SqlParameter("@isMisc", isMisc)
			});
            dataTable.TableName = "ProcessType";
            return dataTable;
        }

        /// <summary>
        /// Delegates to Common.GetNameByID, which reads the description column of ProcessType for
        /// the id.
        /// </summary>
        public static string GetProcessNameByID(int id)
        {
            return Common.GetNameByID("ProcessType", "description", id);
        }

        /// <summary>
        /// Finds a ProcessTransaction row that matches both the serial and the process type and
        /// returns its id, or 0 when no row comes back.
        /// </summary>
        private static int GetAlreadyScannedProcessTransactionID(int serialID, int processID)
        {
            System.Data.DataRow oItem = LansaZa.DB.Execute.ExecuteProcedureDataRow("GetRecordsByTwoField", Resources.ServiceConfig.DBConnectionString, new System.Data.SqlClient.SqlParameter[]
			{
				new System.Data.SqlClient.SqlParameter("@TableName", "ProcessTransaction"),
				new System.Data.SqlClient.SqlParameter("@FieldName1", "Serial_id"),
				new System.Data.SqlClient.SqlParameter("@FieldValue1", serialID),
				new System.Data.SqlClient.SqlParameter("@FieldName2", "ProcessType_id"),
				new System.Data.SqlClient.SqlParameter("@FieldValue2", processID)
			});
            if (oItem != null)
                return Convert.ToInt32(oItem["id"]);
            return 0;
        }



		public static Common.CMResult BlindProcessScan(int operatorID, int processID, int employeeID, string deviceName, Common.Detail detail)
		{ 
			Common.CMResult result = new Common.CMResult();

			// This check runs before any database call, so a zero serial returns -200 without
			// touching the database.
			if (detail.seriallD == 0)
			{
				result.code = -200;
				result.message = "Serial ID is not specified";
				return result;
			}

			DataRow row = Execute.ExecuteProcedureDataRow("GetRecordByField", Resources.ServiceConfig.DBConnectionString, new System.Data.SqlClient.SqlParameter[]
			{
				new System.Data.SqlClient.SqlParameter("@TableName", "ProcessType"),
				new System.Data.SqlClient.SqlParameter("@FieldName", "ID"),
				new System.Data.SqlClient.SqlParameter("@FieldValue", processID)
			});
			// A NULL type skips both special cases and falls through to the generic procedure
			// below, as does any type other than WIP or MADE.
			if (!row.IsNull("type"))
			{
				if (Convert.ToInt32(row["type"]) == Constants.ProcessTypeCode.WIP)
				{
					// Each branch that needs the operator's login looks it up by id, which costs
					// one extra database call per scan.
					return OrderDetail.BlindWIPScan(detail, deviceName, VelronixWS.Code.User.GetLoginByID(operatorID), operatorID, employeeID, processID);
				}
				if (Convert.ToInt32(row["type"]) == Constants.ProcessTypeCode.MADE)
				{
					return OrderDetail.BlindMadeScan(detail, deviceName, VelronixWS.Code.User.GetLoginByID(operatorID), operatorID, employeeID, processID);
				}
			}

			SqlParameter paramReturnCode = new SqlParameter("@ReturnCode", DbType.Int32);
			SqlParameter paramReturnMessage = new SqlParameter("@ReturnMessage", System.DBNull.Value);
			paramReturnCode.Direction = ParameterDirection.Output;
			paramReturnMessage.DbType = DbType.String;
			paramReturnMessage.Size = 1000;
			paramReturnMessage.Direction = ParameterDirection.Output;

			// Only the serial detail id is sent here, unlike the WIP and MADE paths, which also
			// send the order detail id.
			Execute.ExecuteProcedureScalar("BlindProcessScanProcessing",Resources.ServiceConfig.DBConnectionString,
				new SqlParameter("@OperatorID", operatorID),
				new SqlParameter("@SerialDetailID", detail.seriallD),
				new SqlParameter("@ProcessID", processID),
				new SqlParameter("@EmployeeID", employeeID),
				new SqlParameter("@CompName", deviceName),
				new SqlParameter("@LoginName", VelronixWS.Code.User.GetLoginByID(operatorID)),
				new SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID),
				paramReturnCode,
				paramReturnMessage);

			result.code = Convert.ToInt32(paramReturnCode.Value);
			result.message = paramReturnMessage.Value.ToString();
			return result;
		}

		/// <summary>
		/// The checks run in the order employee, minutes, manager, process, and the first zero
		/// wins: employeeID 0 together with managerID 0 returns only -201.
		/// </summary>
		public static Common.CMResult MiscScan(int operatorID, DateTime date, int processID, int employeeID, double numOfMinutes, int managerID)
		{
			Common.CMResult result = new Common.CMResult();
			if (employeeID == 0)
			{
				result.code = -201;
				result.message = "Employee is not specified";
				return result;
			}
			// The comparison is exact, so 0.5 minutes passes and only 0 is rejected.
			if (numOfMinutes == 0)
			{
				result.code = -202;
				result.message = "Number of Minutes is not specified";
				return result;
			}
			if (managerID == 0)
			{
				result.code = -203;
				result.message = "Manager is not specified";
				return result;
			}
			if (processID == 0)
			{
				result.code = -204;
				result.message = "Process is not specified";
				return result;
			}

			// These names are fetched only to build the confirmation message; nothing else in the
			// method uses them.
			object employeeName = Execute.ExecuteQueryDataRow("SELECT [name] FROM [Fitter] WHERE [ID] = " + employeeID, Resources.ServiceConfig.DBConnectionString)["name"];
			object managerName = Execute.ExecuteQueryDataRow("SELECT [name] FROM [Fitter] WHERE [ID] = " + managerID, Resources.ServiceConfig.DBConnectionString)["name"];
			object processName = Execute.ExecuteQueryDataRow("SELECT [description] FROM [ProcessType] WHERE [ID] = " + processID, Resources.ServiceConfig.DBConnectionString)["description"];


			// The date goes in as 'yyyyMMdd', which SQL Server reads the same in any date format,
			// and numOfMinutes with a decimal point whatever the server's culture.
			string query = string.Format(System.Globalization.CultureInfo.InvariantCulture, "INSERT INTO [ProcessTransaction] ([Date], [Operator_id], [ProcessType_id], [EmployeeID], [ProcessTime], [ManagerEmployeeID]) VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
				"'" + date.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "'",
				operatorID,
				processID,
				employeeID,
				numOfMinutes,
				managerID);
			Execute.ExecuteQueryVoid(query, Resources.ServiceConfig.DBConnectionString);
			result.code = 1;
			// Unlike the INSERT, this message uses the current culture for the minutes and the
			// short date, so 12.5 minutes may appear as 12,5 here.
			result.message = string.Format("New process transaction has been created{0}{1}{2}{3}{4}",
				Constants.NEW_LINE,
				"Employee: " + employeeName + Constants.NEW_LINE,
				"Manager: " + managerName + Constants.NEW_LINE,
				"No of Minutes: " + numOfMinutes + Constants.NEW_LINE,
				"Date: " + date.ToShortDateString()
			);
			return result;
		}

    }
}
