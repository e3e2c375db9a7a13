/*
 * Drives the velronix web service end to end through the generated SOAP proxy main. It checks each
 * method's answer and, through Scalar, the rows the method leaves in the velronix database. xUnit
 * builds a new instance for each test, so the constructor reloads the seed script first and every
 * test starts from the same rows, whatever earlier tests wrote. Item builds the Detail argument
 * that the scan methods take, and service errors arrive through the proxy as SoapException.
 */
using System;
using System.Data;
using System.IO;
using System.Web.Services.Protocols;
using LansaZa.DB;
using ZalvaTra.VelronixWS;
using Xunit;

namespace Back.Tests
{
    // Each web method through the client's own proxy, against the service that tests/run starts
    // (scripts/start-service), with the rows of data/velronix.sql laid anew for each test.
    public class ServiceTests
    {
        public const string Url = "http://127.0.0.1:8090/main.asmx";
        public const string Database = "Data Source=127.0.0.1,14330;Initial Catalog=velronix;User ID=back;Password=back";
        /// <summary>
        /// Each test instance gets its own proxy, pointed at the fixed service URL.
        /// </summary>
        readonly main ws = new main { Url = Url };

        public ServiceTests()
        {
            ResetData();
        }

        /// <summary>
        /// Runs the whole seed script, from the data folder beside the test binaries, as one batch.
        /// It names the velronix database explicitly instead of going through Configuration.
        /// </summary>
        public static void ResetData()
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "velronix.sql");
            Execute.ExecuteQueryVoid(File.ReadAllText(data), Database);
        }

        static object Scalar(string sql)
        {
            return Execute.ExecuteQueryScalar(sql, Database);
        }

        /// <summary>
        /// A positive serial makes a serial-detail item and zero makes a plain detail. For example,
        /// Item(1002, 0) is plain, and Item(1002, 2001) names serial 2001 of detail 1002.
        /// </summary>
        static Detail Item(int detail, int serial)
        {
            return new Detail { detailD = detail, seriallD = serial, detailType = serial > 0 ? DetailType.dtSerialDetail : DetailType.dtDetail };
        }

        [Fact]
        public void VersionsAreTheServiceAndDatabaseOnes()
        {
            Assert.Equal("1.0.0.1", ws.GetVersionWS());
            Assert.Equal(10040, ws.GetVersionDB());
        }

        [Fact]
        public void LoginAnswersEachCase()
        {
            // A good login returns the operator's ID and permission string, and writes one
            // User_Activity row for that user and computer name.
            LoginResult ok = ws.Login("op", "pass", "Dev1", false);
            Assert.Equal(LoginResultCode.OK, ok.code);
            Assert.Equal(1, ok.operatorID);
            Assert.Equal("11011", ok.permission);
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [User_Activity] WHERE [user_id] = 1 AND [ComputerName] = 'Dev1'"));
            Assert.Equal(LoginResultCode.IncorrectData, ws.Login("op", "wrong", "Dev1", false).code);
            Assert.Equal(LoginResultCode.AccDisabled, ws.Login("off", "pass", "Dev1", false).code);
            // An account already active elsewhere is refused even with the last argument true.
            Assert.Equal(LoginResultCode.AlreadyInSystem, ws.Login("busy", "pass", "Dev1", true).code);
            LoginResult expired = ws.Login("old", "pass", "Dev1", false);
            Assert.Equal(LoginResultCode.PassExpired, expired.code);
            Assert.Equal("Password date expired. Please change your password", expired.message);
            // None of the refused logins adds an activity row, which is checked here for user 3.
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM [User_Activity] WHERE [user_id] = 3"));
        }

        [Fact]
        public void LoginFromTheSameDeviceAsksThenLogsInAgain()
        {
            // From the device the account is already active on, the first call asks whether to log
            // in again. Repeating it with true succeeds and still leaves one activity row, not a
            // second one.
            LoginResult asked = ws.Login("here", "pass", "ThisDevice", false);
            Assert.Equal(LoginResultCode.AlreadyInSystemRelogin, asked.code);
            LoginResult again = ws.Login("here", "pass", "ThisDevice", true);
            Assert.Equal(LoginResultCode.OK, again.code);
            Assert.Equal(5, again.operatorID);
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [User_Activity] WHERE [user_id] = 5"));
        }

        [Fact]
        public void LoginHashesThePasswordWhenExpiryIsOn()
        {
            // With password expiry off, the plain password does not match this account. The same
            // password succeeds once expiry is on.
            Execute.ExecuteQueryVoid("UPDATE [Parameter2] SET [IsEnablePasswordExpiry] = NULL", Database);
            Assert.Equal(LoginResultCode.IncorrectData, ws.Login("hashed", "pass", "Dev1", false).code);
            Execute.ExecuteQueryVoid("UPDATE [Parameter2] SET [IsEnablePasswordExpiry] = 1", Database);
            Assert.Equal(LoginResultCode.OK, ws.Login("hashed", "pass", "Dev1", false).code);
        }

        [Fact]
        public void UserActivityFailsOnceLoggedOut()
        {
            int id = ws.Login("op", "pass", "Dev1", false).operatorID;
            // Activity updates succeed while the user is logged in. After Logout deletes the
            // activity row, the update raises a server error that the proxy surfaces as a
            // SoapException carrying the message.
            ws.UpdateUserActivity(id);
            ws.Logout(id);
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM [User_Activity] WHERE [user_id] = 1"));
            Assert.Contains("The login is no longer active", Assert.Throws<SoapException>(() => ws.UpdateUserActivity(id)).Message);
        }

        [Fact]
        public void EmployeeListsFollowTheirKind()
        {
            // Joins the Name column of each returned row with semicolons, so a whole list compares
            // as one string, and checks that the id column arrives typed as int.
            Func<EmployeeType, string> names = delegate (EmployeeType type)
            {
                DataTable dt = ws.GetEmployeeList(type);
                Assert.Equal(typeof(int), dt.Columns["id"].DataType);
                string s = "";
                foreach (DataRow row in dt.Rows)
                    s += row["Name"] + ";";
                return s;
            };
            // Several kinds share a list: production matches process-blind, delivery matches
            // process-order, and the general employee kind returns everyone.
            Assert.Equal("Ann;Dee;", names(EmployeeType.etProduction));
            Assert.Equal("Ann;Dee;", names(EmployeeType.etProcessBlind));
            Assert.Equal("Bob;", names(EmployeeType.etDelivery));
            Assert.Equal("Bob;", names(EmployeeType.etProcessOrder));
            Assert.Equal("Ann;", names(EmployeeType.etQuality));
            Assert.Equal("Ann;Bob;Dee;", names(EmployeeType.etEmployee));
        }

        [Fact]
        public void ParametersComeFromTheirTable()
        {
            // GetParameter returns typed values, bool or int. Assert.Equal on object compares type
            // as well as value, so a string "3" would fail.
            Assert.Equal(true, ws.GetParameter("is_use_shopfloor", ""));
            Assert.Equal(3, ws.GetParameter("UserActivityUpdateTime", "3"));
            Assert.Equal(false, ws.GetParameter("IsMandatoryPickListBatchNoScan", "5"));
        }

        [Fact]
        public void ProcessListIsPlainOrMisc()
        {
            DataTable plain = ws.ProcessTypeGetDropDownList(false);
            // False gives the three regular process types. True gives only the miscellaneous one,
            // with its minutes as a double.
            Assert.Equal(3, plain.Rows.Count);
            Assert.Equal("Assembly WIP", plain.Rows[0]["name"]);
            DataTable misc = ws.ProcessTypeGetDropDownList(true);
            Assert.Single(misc.Rows);
            Assert.Equal(4, misc.Rows[0]["id"]);
            Assert.Equal(15.0, misc.Rows[0]["NumberOfMinutes"]);
        }

        [Fact]
        public void BarcodeValidateTellsEachKind()
        {
            // Prefixed codes select processes and employees, and e102 shows lowercase is accepted.
            // A retired process or an unknown employee still returns its type, with ID 0.
            Barcode process = ws.BarcodeValidate("P201", false);
            Assert.Equal(BarcodeType.Process, process.type);
            Assert.Equal(1, process.processID);
            Assert.Equal("Process: Cutting", process.message);
            Barcode retired = ws.BarcodeValidate("P205", false);
            Assert.Equal(BarcodeType.Process, retired.type);
            Assert.Equal(0, retired.processID);
            Barcode employee = ws.BarcodeValidate("e102", false);
            Assert.Equal(BarcodeType.Employee, employee.type);
            Assert.Equal(2, employee.employeeID);
            Assert.Equal(0, ws.BarcodeValidate("E103", false).employeeID);

            // Digits alone are looked up as an ID: a plain detail, a serial that resolves to its
            // detail, or a mixed detail pointing at the serial's detail. Asking for serials only
            // refuses the plain detail and turns the mixed one into its serial detail.
            Barcode detail = ws.BarcodeValidate("1001", false);
            Assert.Equal(DetailType.dtDetail, detail.detail.detailType);
            Assert.Equal(1001, detail.detail.detailD);
            Assert.Equal("There is no such Serial ID <1001>", ws.BarcodeValidate("1001", true).message);
            Barcode serial = ws.BarcodeValidate("2001", false);
            Assert.Equal(DetailType.dtSerialDetail, serial.detail.detailType);
            Assert.Equal(1002, serial.detail.detailD);
            Assert.Equal(2001, serial.detail.seriallD);
            Barcode mixed = ws.BarcodeValidate("1003", false);
            Assert.Equal(DetailType.dtMixed, mixed.detail.detailType);
            Assert.Equal(1003, mixed.detail.detailD);
            Assert.Equal(1002, mixed.detail.detaiFromSerialID);
            Barcode serialOnly = ws.BarcodeValidate("1003", true);
            Assert.Equal(DetailType.dtSerialDetail, serialOnly.detail.detailType);
            Assert.Equal(1002, serialOnly.detail.detailD);

            // An unknown number gives Incorrect, with the number in the message. An unknown prefix
            // gets the generic prompt.
            Assert.Equal(BarcodeType.Incorrect, ws.BarcodeValidate("9999", false).type);
            Assert.Equal("There is no such ID <9999>", ws.BarcodeValidate("9999", false).message);
            Assert.Equal("Please scan the correct barcode", ws.BarcodeValidate("X12", false).message);
        }

        [Fact]
        public void MiscScanRecordsOrRefuses()
        {
            DateTime day = new DateTime(2026, 12, 3);
            // A valid scan returns code 1 and a message that uses |n as its line break and the
            // current culture's short date. The date is stored as given.
            CMResult done = ws.MiscScan(1, day, 4, 1, 15, 4);
            Assert.Equal(1, done.code);
            Assert.Equal("New process transaction has been created|nEmployee: Ann|nManager: Dee|nNo of Minutes: 15|nDate: " + day.ToShortDateString(), done.message);
            Assert.Equal(day, Scalar("SELECT [Date] FROM [ProcessTransaction] WHERE [ProcessType_id] = 4 AND [ManagerEmployeeID] = 4"));
            // Zeroing one input at a time yields a distinct refusal code, from -201 to -204.
            Assert.Equal(-201, ws.MiscScan(1, day, 4, 0, 15, 4).code);
            Assert.Equal(-202, ws.MiscScan(1, day, 4, 1, 0, 4).code);
            Assert.Equal(-203, ws.MiscScan(1, day, 4, 1, 15, 0).code);
            Assert.Equal(-204, ws.MiscScan(1, day, 0, 1, 15, 4).code);
        }

        [Fact]
        public void BlindProcessScanGoesByTheProcessType()
        {
            // Process type 1 needs a serial. A plain detail is refused with -200, a serial records
            // a transaction under the operator's login name, and scanning the same serial again
            // gives -1.
            Assert.Equal(-200, ws.BlindProcessScan(1, 1, 1, "Dev1", Item(1002, 0)).code);
            CMResult cut = ws.BlindProcessScan(1, 1, 1, "Dev1", Item(1002, 2001));
            Assert.Equal(1, cut.code);
            Assert.Equal("Cutting recorded for Serial ID 2001", cut.message);
            Assert.Equal("op", Scalar("SELECT [LoginName] FROM [ProcessTransaction] WHERE [Serial_id] = 2001"));
            Assert.Equal(-1, ws.BlindProcessScan(1, 1, 1, "Dev1", Item(1002, 2001)).code);
            // The other process types start their message with the order number.
            Assert.StartsWith("Order No 5001: WIP recorded", ws.BlindProcessScan(1, 2, 1, "Dev1", Item(1002, 2002)).message);
            Assert.StartsWith("Order No 5001: Serial ID 2002 made", ws.BlindProcessScan(1, 3, 1, "Dev1", Item(1002, 2002)).message);
        }

        [Fact]
        public void WipScanRecordsAndWarnsTheSecondTime()
        {
            // The first WIP scan returns code 1, no warning, and the new transaction's ID in id. A
            // repeat is accepted with a warning, a zero fourth argument gets -1, and an unknown
            // detail reports that the order does not exist.
            CMResult first = ws.BlindWIPScan(Item(1001, 0), "Dev1", 1, 4, 0);
            Assert.Equal(1, first.code);
            Assert.Equal("", first.warningMessage);
            Assert.Equal(Convert.ToInt32(first.id), Scalar("SELECT [id] FROM [ProcessTransaction] WHERE [OrderDetail_id] = 1001"));
            Assert.Equal("Order Detail 1001 was already WIP scanned", ws.BlindWIPScan(Item(1001, 0), "Dev1", 1, 4, 0).warningMessage);
            Assert.Equal(-1, ws.BlindWIPScan(Item(1001, 0), "Dev1", 1, 0, 0).code);
            Assert.Equal("This order does not exist", ws.BlindWIPScan(Item(9999, 0), "Dev1", 1, 4, 0).message);
        }

        [Fact]
        public void MadeScanMakesTheOrderPartThenWhollyMade()
        {
            // Making 1004 sets order 2 to status code 2, and making 1001 sets order 1 to status
            // code 21. A second scan of 1001 is reported as already made.
            Assert.Equal("Order No 5002: Order Detail 1004 made|nOrder status: Made", ws.BlindMadeScan(Item(1004, 0), "Dev1", 1, 1, 0).message);
            Assert.Equal(2, Scalar("SELECT [status_code] FROM [Order] WHERE [ID] = 2"));
            Assert.Equal(1, ws.BlindMadeScan(Item(1001, 0), "Dev1", 1, 1, 0).code);
            Assert.Equal(21, Scalar("SELECT [status_code] FROM [Order] WHERE [ID] = 1"));
            Assert.Equal("Order Detail 1001 is already made", ws.BlindMadeScan(Item(1001, 0), "Dev1", 1, 1, 0).message);
            Assert.Equal("This order does not exist", ws.BlindMadeScan(Item(9999, 0), "Dev1", 1, 1, 0).message);
        }

        [Fact]
        public void QcScanRecordsTheCheck()
        {
            // A passing QC scan sets IsQC on the serial, and a zero second argument gets -1.
            CMResult qc = ws.QCBlindScan(Item(1002, 2001), 1, 1);
            Assert.Equal(1, qc.code);
            Assert.Equal("QC passed for Serial ID 2001", qc.message);
            Assert.Equal(true, Scalar("SELECT [IsQC] FROM [SerialDetail] WHERE [ID] = 2001"));
            Assert.Equal(-1, ws.QCBlindScan(Item(1001, 0), 0, 1).code);
        }

        [Fact]
        public void PickListValidationChecksBoxBlindAndBatch()
        {
            // The fabric code comes back in id, while 1003 gets -1. A matching and a mismatching
            // pick-list check each write a PickListValidation row, hence the count of 2.
            CMResult fabric = ws.GetFabricCodeForBoxBlindOption(Item(1001, 0));
            Assert.Equal(1, fabric.code);
            Assert.Equal("FAB1", fabric.id);
            Assert.Equal(-1, ws.GetFabricCodeForBoxBlindOption(Item(1003, 0)).code);
            CMResult box = ws.BoxBlindBarcodeScan("B100");
            Assert.Equal("FAB1", box.id);
            Assert.Equal(-1, ws.BoxBlindBarcodeScan("B999").code);
            Assert.Equal(1, ws.PickListValidation("FAB1", "FAB1", 1001, 1, "L1").code);
            Assert.Equal(-1, ws.PickListValidation("FAB2", "FAB1", 1001, 0, "").code);
            Assert.Equal(2, Scalar("SELECT COUNT(*) FROM [PickListValidation]"));
        }

        [Fact]
        public void CheckBatchNoLooksOnlyWhenValidationIsOn()
        {
            // With batch validation off, any batch is accepted with code 1. Once it is on, a known
            // batch returns 2 with its ID, and an unknown fabric gets -1.
            Assert.Equal(1, ws.CheckBatchNo("FAB1", "nothing").code);
            Execute.ExecuteQueryVoid("UPDATE [Parameter5] SET [IsBoxBlindBatchNoValidation] = 1", Database);
            CMResult found = ws.CheckBatchNo("FAB1", "L1");
            Assert.Equal(2, found.code);
            Assert.Equal("1", found.id);
            Assert.Equal(-1, ws.CheckBatchNo("FAB2", "L1").code);
        }

        [Fact]
        public void GetTestReturnsItsValues()
        {
            // The float comes back as the double 1.5, and the text keeps its apostrophe.
            DataTable dt = ws.getTest(7, 1.5f, 2.25m, true, "it's", new DateTime(2024, 2, 3, 4, 5, 6));
            Assert.Equal("dtName", dt.TableName);
            Assert.Equal(new object[] { 7, 1.5, 2.25m, true, "it's", new DateTime(2024, 2, 3, 4, 5, 6) }, dt.Rows[0].ItemArray);
        }

        [Fact]
        public void AuthorisationFollowsTheEmployeesFlag()
        {
            // The three results cover an authorised employee, an unauthorised one and an unknown
            // ID.
            Assert.Equal(AuthorisationEmployee.OK, ws.CheckAuthorisationEmployee(101));
            Assert.Equal(AuthorisationEmployee.NotAuthorised, ws.CheckAuthorisationEmployee(102));
            Assert.Equal(AuthorisationEmployee.NotFound, ws.CheckAuthorisationEmployee(999));
        }
    }
}
