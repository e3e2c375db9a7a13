/*
 * ASMX web service called by the mobile client. Each web method passes its arguments to a static
 * method in the Code classes, and ASP.NET handles the SOAP serialization of parameters and
 * results. Two methods do a little more: BlindWIPScan and BlindMadeScan turn operatorID into a
 * login name before delegating, and getTest runs a stored procedure directly. Results travel back
 * as Common.Barcode, Common.CMResult, DataTable or enums, so the public fields of those types form
 * the wire contract.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Data;
using LansaZa.DB;
using System.Data.SqlClient;

using VelronixWS.Code;

namespace VelronixWS
{
   /// <summary>
   /// XML namespace of the service's SOAP messages; proxies generated against it depend on this
   /// exact value.
   /// </summary>
   [WebService(Namespace = "http://vendor.example/")]
   [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
   [System.ComponentModel.ToolboxItem(false)]
    public class main : System.Web.Services.WebService
    {

        #region Common methods

       /// <summary>
       /// Database version number as built by Common.GetVersionDB, with the version and build
       /// digits joined.
       /// </summary>
       [WebMethod]
        public int GetVersionDB()
        {
            return Code.Common.GetVersionDB();
        }

        /// <summary>
        /// Version of this service assembly as a four-part string, separate from the database
        /// number above.
        /// </summary>
        [WebMethod]
        public string GetVersionWS()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #endregion

        #region User methods

       [WebMethod]
        public User.LoginResult Login(string login, string password, string deviceName, bool isAllowRelogin)
        {
            return Code.User.Login(login, password, deviceName, isAllowRelogin);
        }

       [WebMethod]
        public void Logout(int operatorID)
        {
            Code.User.Logout(operatorID);
        }

       [WebMethod]
       public void UpdateUserActivity(int operatorID)
       {
           Code.User.UpdateUserActivity(operatorID);
       }

        #endregion

        #region Employee methods

       [WebMethod]
        public DataTable GetEmployeeList(User.EmployeeType type)
        {
            return Code.User.GetEmployees(type);
        }

       #endregion

        #region Parameter methods

       [WebMethod]
        public object GetParameter(string parName, string tableIndex)
        {
            return Parameter.GetParameter(parName, tableIndex);
        }

       #endregion

        #region Process methods

        [WebMethod]
        public DataTable ProcessTypeGetDropDownList(bool isMisc)
        {
            return Process.ProcessTypeGetDropDownList(isMisc);
        }

        #endregion

        #region Scan methods
        /// <summary>
        /// The type of the returned Barcode tells the client whether a process, employee or detail
        /// was scanned. For dtMixed, the message asks the user to pick serial (Yes) or order detail
        /// (No).
        /// </summary>
        [WebMethod]
        public Code.Common.Barcode BarcodeValidate(string barcode, bool isOnlySerial)
       {
           return Code.Common.BarcodeValidate(barcode, isOnlySerial);
       }

        [WebMethod]
        public Code.Common.CMResult MiscScan(int operatorID, DateTime date, int processID, int employeeID, double numOfMinutes, int managerID)
        {
            return Code.Process.MiscScan(operatorID, date, processID, employeeID, numOfMinutes, managerID);
        }

        [WebMethod]
        public Common.CMResult BlindProcessScan(int operatorID, int processID, int employeeID,
                                                                                  string deviceName, Code.Common.Detail detail)
        {
            return Process.BlindProcessScan(operatorID, processID, employeeID, deviceName, detail);
        }

        /// <summary>
        /// Unlike the other scan methods, this one looks up the operator's login name by operatorID
        /// and passes it on along with the id.
        /// </summary>
        [WebMethod]
        public Common.CMResult BlindWIPScan(Code.Common.Detail detail, string deviceName, 
                                                                            int operatorID, int employeeID, int processID)
        {
            return Code.OrderDetail.BlindWIPScan(detail, deviceName, Code.User.GetLoginByID(operatorID), operatorID, employeeID, processID);
        }

        /// <summary>
        /// Same login lookup as BlindWIPScan.
        /// </summary>
        [WebMethod]
        public Common.CMResult BlindMadeScan(Code.Common.Detail detail, string deviceName,
                                                                            int operatorID, int employeeID, int processID)
        {
            return Code.OrderDetail.BlindMadeScan(detail, deviceName, Code.User.GetLoginByID(operatorID), operatorID, employeeID, processID);
        }

        [WebMethod]
        public Common.CMResult QCBlindScan(Code.Common.Detail detail, int employeeID, int operatorID)
        {
            return Code.OrderDetail.QCBlindScan(detail, employeeID, operatorID);
        }

        #endregion


        #region BoxBlind methods

        [WebMethod]
        public Common.CMResult GetFabricCodeForBoxBlindOption(Code.Common.Detail detail)
        {
            return Code.OrderDetail.GetFabricCodeForBoxBlindOption(detail);
        }

        [WebMethod]
        public Common.CMResult BoxBlindBarcodeScan(string barcode)
        {
            return Code.OrderDetail.BoxBlindBarcodeScan(barcode);
        }

        [WebMethod]
        public Common.CMResult PickListValidation(string boxBlindCode, string pickingListCode, int serialID, int batchID, string batchNo)
        {
            return Code.OrderDetail.PickListValidation(boxBlindCode, pickingListCode, serialID, batchID, batchNo);
        }

        [WebMethod]
        public Common.CMResult CheckBatchNo(string fabricCode, string barcode)
        {
            return Code.OrderDetail.CheckBatchNo(fabricCode, barcode);
        }

        #endregion  

        #region test methods

        /// <summary>
        /// Runs the getTest procedure with one parameter of each common SQL type. The table is
        /// named because a DataTable with an empty TableName cannot be serialized by the web
        /// service.
        /// </summary>
        [WebMethod]
        public DataTable getTest(int intVar, float floatVar, decimal decimalVar, bool bitVar, string nvarcharVar, DateTime datetimeVar)
        {
            DataTable dtRes = Execute.ExecuteProcedureDataTable("getTest", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@intVar", intVar),
                                                                                                     new SqlParameter("@floatVar", floatVar),
                                                                                                     new SqlParameter("@decimalVar", decimalVar),
                                                                                                     new SqlParameter("@bitVar", bitVar),
                                                                                                     new SqlParameter("@nvarcharVar", nvarcharVar),
                                                                                                     new SqlParameter("@datetimeVar", datetimeVar));
            dtRes.TableName = "dtName";
            return dtRes;
        }

        #endregion


        /// <summary>
        /// Returns the fitter authorisation result for a scanned barcode; the enum reaches the
        /// client as its member name.
        /// </summary>
        [WebMethod]
        public VelronixWS.Code.Fitter.AuthorisationEmployee CheckAuthorisationEmployee(int barcorde)
        {
            return VelronixWS.Code.Fitter.CheckAuthorisationEmployee(barcorde);
        }
    }
}
