/*
 * Wraps a shared web-service proxy so that the screens can call the remote service without
 * handling errors themselves. The static constructor points the proxy at the URL from
 * GlobalInstance.config, so Parameters.Load has to run before WebService is first touched. Most
 * wrappers show the wait cursor during the call and restore it in finally. They play a sound for
 * the outcome, and turn any exception into the error sound plus a message box that names the
 * method. They then return a neutral value such as null, false, an empty string, 0 or NotFound.
 * Many calls send operatorID and deviceName from config; in this code operatorID is set only by
 * Login. Login also fills isAuthorized, permissions and server-side parameters, and persists the
 * login name through Parameters.Save.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZalvaTra.VelronixWS;

namespace ZalvaTra
{
    class WebService
    {
        /// <summary>
        /// Runs once, before the first use of any WebService member, and reads WSUrl at that
        /// moment. A later change to WSUrl therefore does not reach velronixWS unless its Url is
        /// set again.
        /// </summary>
        static WebService()
        {
            velronixWS = new main();
            // Timeout is in milliseconds, so 120000 allows each remote call two minutes before it
            // fails. Each wrapper's catch handles that failure.
            velronixWS.Timeout = 120000;
            // With no URL configured, the proxy keeps the Url it was constructed with.
            if (GlobalInstance.config.WSUrl == string.Empty)
                return;
            // Trailing slashes are trimmed so the service name is appended with exactly one
            // separator, e.g. "host/app/" becomes "host/app/" + WS_NAME without a double slash.
            // Built in a local string: the proxy's Url setter parses each value it is given as a URI.
            string url = GlobalInstance.config.WSUrl.TrimEnd(new char[] { '/' });
            // Appends the service name only when it appears nowhere in the URL; the search is
            // case-sensitive. Example: "srv/app" becomes "srv/app/" followed by WS_NAME.
            if(url.IndexOf(Constants.WS_NAME) == -1)
                url = url + '/' + Constants.WS_NAME;

            if(url.IndexOf("http://", StringComparison.OrdinalIgnoreCase) == -1
                && url.IndexOf("https://", StringComparison.OrdinalIgnoreCase) == -1)
                url = "http://" + url;
            velronixWS.Url = url;

        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so this null is
        /// replaced by the proxy created above. The field is public, so any caller can use the
        /// proxy directly, without the wrappers' cursor, sounds and messages.
        /// </summary>
        public static main velronixWS = null;

        /// <summary>
        /// Validates a barcode of any kind by passing false for isOnlySerial.
        /// </summary>
        public static Barcode BarcodeValidate(string barcode)
        {
            return BarcodeValidate(barcode, false);
        }

        /// <summary>
        /// Returns null when the call throws, so callers must test for null before reading type or
        /// detail.
        /// </summary>
        public static Barcode BarcodeValidate(string barcode, bool isOnlySerial)
        {
            Barcode result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.BarcodeValidate(barcode, isOnlySerial);
                // A mixed detail is settled here by asking the operator: the OK sound plays and
                // the server's message is shown as a Yes/No question. Yes switches to the serial's
                // detail ID with dtSerialDetail. No clears seriallD and falls back to dtDetail. In
                // both branches the message is replaced, so callers never see dtMixed.
                if (result.type == BarcodeType.Detail && result.detail.detailType == DetailType.dtMixed)
                {
                    GlobalInstance.config.playOK();
                    DialogResult res = MessageBox.Show(result.message, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    
                    if (res == DialogResult.Yes)
                    {
                        result.detail.detailD = result.detail.detaiFromSerialID;
                        result.detail.detailType = DetailType.dtSerialDetail;
                        result.message = string.Format("Order Detail ID: {0} has been selected.", result.detail.detailD);
                        
                    }
                    else
                    {
                        result.detail.seriallD = 0;
                        result.detail.detailType = DetailType.dtDetail;
                        result.message = string.Format("Serial ID: {0} has been selected.", result.detail.detailD);
                    }
                }
                // Only the Incorrect type plays the error sound; other types play nothing here
                // apart from the OK sound of the mixed case.
                if (result.type == BarcodeType.Incorrect)
                    GlobalInstance.config.playError();
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nBarcodeValidate");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the service answers OK and the following parameter reads and
        /// Parameters.Save all succeed.
        /// </summary>
        public static bool Login(string login, string password)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                LoginResult result = velronixWS.Login(login, password, GlobalInstance.config.deviceName, false);
                // The first attempt passes false. If the operator is already logged in elsewhere
                // and answers Yes, a second attempt passes true. Answering No leaves the code at
                // AlreadyInSystemRelogin, which fails the OK test below, so the server's message
                // is shown and false is returned.
                if (result.code == LoginResultCode.AlreadyInSystemRelogin)
                {
                   var message =  MessageBox.Show(result.message, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if(message == DialogResult.Yes)
                        result = velronixWS.Login(login, password, GlobalInstance.config.deviceName, true);
                        
                }
                if (result.code != LoginResultCode.OK)
                {
                    MessageBox.Show(result.message);
                    return false;
                }
            
                // isAuthorized is set before the parameter reads. If any read or Parameters.Save
                // throws, the catch resets it to false, while operatorID and permissions keep the
                // values just assigned.
                GlobalInstance.config.isAuthorized = true;
                GlobalInstance.config.operatorID = result.operatorID;
                GlobalInstance.config.permissions = result.permission;
                // These two settings pass an empty table argument. A returned value that Convert
                // cannot turn into a bool throws, and the login then fails through the catch.
                GlobalInstance.config.velronixParameter.isEnableSerialNoSFS = Convert.ToBoolean(velronixWS.GetParameter("IsEnableSerialNoSFS", string.Empty));
                GlobalInstance.config.velronixParameter.isUseShopfloor = Convert.ToBoolean(velronixWS.GetParameter("is_use_shopfloor", string.Empty));
                // "3" and "5" pick the tables Parameter3 and Parameter5; a NULL setting comes back
                // as null and reads as 0 or false.
                GlobalInstance.config.velronixParameter.UserActivityUpdateTime = Convert.ToInt32(velronixWS.GetParameter("UserActivityUpdateTime", "3"));
                GlobalInstance.config.velronixParameter.IsMandatoryPickListBatchNoScan = Convert.ToBoolean(velronixWS.GetParameter("IsMandatoryPickListBatchNoScan", "5"));
                // Storing the name here lets Parameters.Save write it to the file, so Load can
                // restore it on the next start.
                GlobalInstance.config.login = login;
                Parameters.Save();
                return true;
            }
            catch (Exception ex)
            {
                GlobalInstance.config.isAuthorized = false;
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nLogin");
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Unlike the other wrappers, this one changes no cursor, plays no sound, shows no message
        /// and swallows every exception. The false result is the only sign that the call failed.
        /// </summary>
        public static bool UpdateUserActivity()
        {
            bool IsAvailableConnection = true;
            try
            {
                velronixWS.UpdateUserActivity(GlobalInstance.config.operatorID);
                
            }
            catch 
            {
                IsAvailableConnection = false;
                
            }
            return IsAvailableConnection;
        }
        /// <summary>
        /// Returns an empty string on failure, after the error sound and the message box.
        /// </summary>
        public static string  GetVersionWS()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                return velronixWS.GetVersionWS();
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nGetVersionWS");
                return string.Empty;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Calls GetVersionWS only to test reachability and discards the version. A failure plays
        /// the error sound but shows no message box.
        /// </summary>
        public static bool checkConnectToWS()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                velronixWS.GetVersionWS();
                return true;
            }
            catch 
            {
                GlobalInstance.config.playError();
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Returns 0 on failure, after the error sound and the message box.
        /// </summary>
        public static int GetVersionDB()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                return velronixWS.GetVersionDB();
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nGetVersionDB");
                return 0;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// isAuthorized is cleared only when the service call succeeds; if it throws, the flag
        /// keeps its current value.
        /// </summary>
        public static void Logout()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                velronixWS.Logout(GlobalInstance.config.operatorID);
                GlobalInstance.config.isAuthorized = false;
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nLogout");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns null on failure, so callers must check the table before using it.
        /// </summary>
        public static DataTable GetEmployeeList(EmployeeType type)
        {
            DataTable employeeList = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                employeeList = velronixWS.GetEmployeeList(type);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nGetEmployeeList");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return employeeList;
        }

        /// <summary>
        /// Requests the process list with isMisc set to false.
        /// </summary>
        public static DataTable GetProcesses()
        {
            return GetProcesses(false);
        }

        /// <summary>
        /// Returns null on failure; the flag is passed to the service unchanged.
        /// </summary>
        public static DataTable GetProcesses(bool isMisc)
        {
            DataTable result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.ProcessTypeGetDropDownList(isMisc);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nGetProcesses");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// The scan wrappers below share this shape. The service result goes to playResult, which
        /// picks the sound. A failure returns null after the error sound and a message. This one
        /// sends operatorID and deviceName from config together with its own arguments.
        /// </summary>
        public static CMResult BlindProcessScan(int processID, int employeeID, Detail detail)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.BlindProcessScan(GlobalInstance.config.operatorID, processID, employeeID, GlobalInstance.config.deviceName, detail);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nBlindProcessScan");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Sends operatorID from config but no device name. The date, minutes and manager ID are
        /// passed through unchanged.
        /// </summary>
        public static CMResult MiscScan(DateTime date, int processID, int employeeID, double numOfMinutes, int managerID)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.MiscScan(GlobalInstance.config.operatorID, date, processID, employeeID, numOfMinutes, managerID);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nMiscScan");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Sends only its own arguments, with no config values, and still plays the result sound
        /// through playResult.
        /// </summary>
        public static CMResult PickListValidation(string boxBlindCode, string pickingListCode, int serialID, int batchID, string batchNo)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.PickListValidation(boxBlindCode, pickingListCode, serialID, batchID, batchNo);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nPickListValidation");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// The argument order differs from BlindProcessScan: detail first, then deviceName,
        /// operatorID, employeeID and processID.
        /// </summary>
        public static CMResult BlindWIPScan(Detail detail, int employeeID, int processID)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.BlindWIPScan(detail, GlobalInstance.config.deviceName,
                                                 GlobalInstance.config.operatorID, employeeID, processID);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nBlindWIPScan");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Same call shape as BlindWIPScan, but with no process parameter and a fixed 0 in the last
        /// argument.
        /// </summary>
        public static CMResult BlindMadeScan(Detail detail, int employeeID)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.BlindMadeScan(detail, GlobalInstance.config.deviceName,
                                                  GlobalInstance.config.operatorID, employeeID, 0);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nBlindMadeScan");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Sends operatorID from config but no device name.
        /// </summary>
        public static CMResult QCBlindScan(Detail detail, int employeeID)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.QCBlindScan(detail, employeeID, GlobalInstance.config.operatorID);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nQCBlindScan");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Starts from NotFound, so a failed call returns NotFound. The sound is chosen from the
        /// enum directly rather than through playResult: OK plays the OK sound and every other
        /// value plays the error sound.
        /// </summary>
        public static AuthorisationEmployee CheckAuthorisationEmployee(int barcode)
        {
            AuthorisationEmployee result = AuthorisationEmployee.NotFound;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
               result = velronixWS.CheckAuthorisationEmployee(barcode);
               if (result == AuthorisationEmployee.OK)
                   GlobalInstance.config.playOK();
               else
                   GlobalInstance.config.playError();
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nCheckAuthorisationEmployee");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Sends only the detail; returns null on failure.
        /// </summary>
        public static CMResult GetFabricCodeForBoxBlindOption(Detail detail)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.GetFabricCodeForBoxBlindOption(detail);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nGetFabricCodeForBoxBlindOption");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Passes the scanned string unchanged; returns null on failure.
        /// </summary>
        public static CMResult BoxBlindBarcodeScan(string barcode)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.BoxBlindBarcodeScan(barcode);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nBoxBlindBarcodeScan");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Returns null on failure, after the error sound and the message box.
        /// </summary>
        public static CMResult CheckBatchNo(string fabricCode, string barcode)
        {
            CMResult result = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = velronixWS.CheckBatchNo(fabricCode,barcode);
                GlobalInstance.config.playResult(result);
            }
            catch (Exception ex)
            {
                GlobalInstance.config.playError();
                MessageBox.Show(Constants.WS_NOT_AVAILABLE + '\n' + ex.Message + "\nCheckBatchNo");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }
    }       
}
