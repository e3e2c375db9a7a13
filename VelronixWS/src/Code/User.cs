/*
 * Signs operators in and out and supplies operator and employee lookups. Login calls User_Login
 * and maps its error type, operator id, password expiry date and any session from the same
 * computer onto a LoginResultCode with a message. On success it also loads the permissions. When
 * relogin is allowed, it deletes the clashing User_Activity row and calls itself once more with
 * relogin off. GetLoginByID serves Process, and GetEmployees picks a list procedure by
 * EmployeeType.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace VelronixWS.Code
{
    public class User
    {
		/// <summary>
		/// Login returns every one of these codes except UnknownError, which is only its starting
		/// value.
		/// </summary>
		public enum LoginResultCode
		{
			UnknownError = 0,
			OK = 1,
			AlreadyInSystem = 2,
			AlreadyInSystemRelogin = 3,
			PassExpired = 4,
			AccDisabled = 5,
			IncorrectData = 6
		}

		/// <summary>
		/// permission and operatorID are filled only when code is OK.
		/// </summary>
		public class LoginResult
		{
			public LoginResultCode code;
			public string message;
			public string permission;
			public int operatorID;
		}

		public static LoginResult Login(string login, string password, string deviceName, bool isAllowRelogin)
		{
			// The password goes to the procedure as typed unless the IsEnablePasswordExpiry
			// setting in Parameter2 is true, in which case Common.EncryptPassword is applied
			// first.
			string encryptedPassword = password;
			var isEnablePasswordExpiry = Convert.ToBoolean(Parameter.GetParameter("IsEnablePasswordExpiry", "2"));
			if (isEnablePasswordExpiry)
				encryptedPassword = Common.EncryptPassword(password);

			SqlParameter oUserIDInput = new SqlParameter("@USER_ID", 100);
			SqlParameter oPWDInput = new SqlParameter("@PWD", encryptedPassword);
			SqlParameter oLoginInput = new SqlParameter("@LOGIN", login);
			SqlParameter oCompanyIDInput = new SqlParameter("@COMPANY", Resources.ServiceConfig.CompanyID);
			SqlParameter oDeviceNameInput = new SqlParameter("@ComputerName", deviceName);
			SqlParameter oOperatorID = new SqlParameter("@ID", System.Data.SqlDbType.Int);
			SqlParameter oErrorTypeResult = new SqlParameter("@ErrorType", System.Data.SqlDbType.Int);
			SqlParameter oPasswordExpiryDateResult = new SqlParameter("@PasswordExpiryDate", System.Data.SqlDbType.DateTime);
			SqlParameter oUserActivityIDWithSameComputerNameResult = new SqlParameter("@UserActivityIDWithSameComputerName", System.Data.SqlDbType.Int);
			oOperatorID.Direction = System.Data.ParameterDirection.Output;
			oErrorTypeResult.Direction = System.Data.ParameterDirection.Output;
			oPasswordExpiryDateResult.Direction = System.Data.ParameterDirection.Output;
			oUserActivityIDWithSameComputerNameResult.Direction = System.Data.ParameterDirection.Output;

			LansaZa.DB.Execute.ExecuteProcedureVoid("[User_Login]", Resources.ServiceConfig.DBConnectionString,
				oOperatorID,
				oUserIDInput,
				oPWDInput,
				oLoginInput,
				oCompanyIDInput,
				oErrorTypeResult,
				oPasswordExpiryDateResult,
				oDeviceNameInput,
				oUserActivityIDWithSameComputerNameResult);

			int operatorID = Convert.ToInt32(oOperatorID.Value);
			int loginErrorType = Convert.ToInt32(oErrorTypeResult.Value);
			// A NULL output counts as no session from this computer.
			int userActivityIDWithSameComputerName = oUserActivityIDWithSameComputerNameResult.Value == DBNull.Value ? 0 : Convert.ToInt32(oUserActivityIDWithSameComputerNameResult.Value);
			LoginResult loginResult = new LoginResult();
			loginResult.code = LoginResultCode.UnknownError;
			// Error type 1 is reported as a user already in the system; whether a relogin is
			// offered depends on a session from this same computer.
			if (loginErrorType == 1)
			{
				if (userActivityIDWithSameComputerName > 0)
				{
					if (isAllowRelogin)
					{
						// The old session row is deleted and Login calls itself with
						// isAllowRelogin false, so it recurses at most once; the plain password is
						// passed so that encryption is applied once, not twice.
						LansaZa.DB.Execute.ExecuteProcedureVoid("[DeleteRecordsByField]", Resources.ServiceConfig.DBConnectionString,
							new SqlParameter("@TableName", "User_Activity"),
							new SqlParameter("@FieldName", "ID"),
							new SqlParameter("@FieldValue", userActivityIDWithSameComputerName));
						return Login(login, password, deviceName, false);
					}
					loginResult.code = LoginResultCode.AlreadyInSystemRelogin;
					loginResult.message = "This username is already in use in the system. Click continue to logout your current session and login to the system again";
					return loginResult;
				}
				else
				{
					loginResult.code = LoginResultCode.AlreadyInSystem;
					loginResult.message = "This username is already in use in the system. Please select another username or try later.";
					return loginResult;
				}
			}
			else
			{
				// Error type 2 is reported as a disabled account.
				if (loginErrorType == 2)
				{
					loginResult.code = LoginResultCode.AccDisabled;
					loginResult.message = "This account has been disabled.";
					return loginResult;
				}
				else
				{
					// Any other error type lands here: operator id 0 means the login and password
					// did not match, and a non-zero id goes on to the expiry check.
					if (operatorID != 0)
					{
						// A NULL expiry date skips the check; otherwise local time at or past the
						// date counts as expired, and the session just opened is closed with
						// Logout before returning.
						if (oPasswordExpiryDateResult.Value != System.DBNull.Value)
							if (DateTime.Now >= Convert.ToDateTime(oPasswordExpiryDateResult.Value))
							{
								Logout(operatorID);
								loginResult.message = "Password date expired. Please change your password";
								loginResult.code = LoginResultCode.PassExpired;
								return loginResult;
							}
					}
					else
					{
						loginResult.code = LoginResultCode.IncorrectData;
						loginResult.message = "Please enter the correct Login and Password information";
						return loginResult;
					}
					// Permissions come from the Result column of WS_GetPermissions.
					DataRow permissions = LansaZa.DB.Execute.ExecuteProcedureDataRow("[WS_GetPermissions]",
								Resources.ServiceConfig.DBConnectionString,
								new SqlParameter("@UserID", operatorID));
					loginResult.permission = permissions["Result"].ToString();
					loginResult.code = LoginResultCode.OK;
					loginResult.operatorID = operatorID;
					return loginResult;
				}
			}
		}

		/// <summary>
		/// Marks the operator's session active through User_Login_is_active and returns nothing to
		/// the caller.
		/// </summary>
		public static void UpdateUserActivity(int operatorID)
		{
			LansaZa.DB.Execute.ExecuteProcedureScalar("User_Login_is_active",
			Resources.ServiceConfig.DBConnectionString,
			   new System.Data.SqlClient.SqlParameter("@ID", operatorID));
		}

		/// <summary>
		/// Closes the operator's session through User_Logout; Login also calls it to end a session
		/// whose password has expired.
		/// </summary>
		public static void Logout(int operatorID)
		{
			LansaZa.DB.Execute.ExecuteProcedureScalar("User_Logout", Resources.ServiceConfig.DBConnectionString,
				new System.Data.SqlClient.SqlParameter("@ID", operatorID),
				new System.Data.SqlClient.SqlParameter("@ErrorType", -1));
		}

		/// <summary>
		/// Reads the User row by id through GetRecordByField and returns its login column; a NULL
		/// login becomes an empty string, because Convert.ToString turns DBNull into empty.
		/// </summary>
		public static string GetLoginByID(int operatorID)
		{
			System.Data.DataRow oItem = LansaZa.DB.Execute.ExecuteProcedureDataRow("GetRecordByField", Resources.ServiceConfig.DBConnectionString, new System.Data.SqlClient.SqlParameter[]
            {
                 new System.Data.SqlClient.SqlParameter("@TableName", "User"),
                 new System.Data.SqlClient.SqlParameter("@FieldName", "id"),
                 new System.Data.SqlClient.SqlParameter("@FieldValue", operatorID)
            });
			return Convert.ToString(oItem["login"]);
		}

		/// <summary>
		/// Maps each EmployeeType to its list procedure, with etProduction and etProcessBlind
		/// sharing GetFitterProductionList; the table is named Employee whichever procedure ran.
		/// </summary>
		public static DataTable GetEmployees(EmployeeType type)
		{
			string procName = string.Empty;
			switch (type)
			{
				case EmployeeType.etProduction:
					procName = "GetFitterProductionList";
					break;
				case EmployeeType.etDelivery:
					procName = "FitterGetDropDownListDespatch";
					break;
				case EmployeeType.etProcessBlind:
					procName = "GetFitterProductionList";
					break;
				case EmployeeType.etProcessOrder:
					procName = "GetDropDownListOperator";
					break;
				case EmployeeType.etQuality:
					procName = "GetFitterQualityList";
					break;
				case EmployeeType.etEmployee:
					procName = "GetEmployeeList";
					break;
			}
			DataTable dataTable =
			LansaZa.DB.Execute.ExecuteProcedureDataTable(procName, Resources.ServiceConfig.DBConnectionString, new System.Data.SqlClient.SqlParameter("@CompanyID", Resources.ServiceConfig.CompanyID));
			dataTable.TableName = "Employee";
			return dataTable;
		}
		/// <summary>
		/// The members have no explicit values, so they number 0 to 5 in declaration order.
		/// </summary>
		public enum EmployeeType
		{
			etProduction,
			etDelivery,
			etProcessBlind,
			etProcessOrder,
			etQuality,
			etEmployee
		}
    }
}
