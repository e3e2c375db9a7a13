/*
 * Drives the scanner client's screens through reflection against a live service and database. Get
 * reads private controls, Call invokes private event handlers with a null sender, and Scan feeds
 * barcodes straight into frmScan's scan handler on the test thread. The constructor puts every
 * test on the same footing. It resets the service data, restores the device config from
 * BaseApp.config and removes any local App.config. It also clears session and screen state from
 * the shared GlobalInstance.config, reloads parameters and points the proxy at the test service.
 * Dispose closes whatever forms a test left open. Assertions read the dialogs object's Shown list
 * for message texts, and Answer sets the reply before a question appears.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LansaZa.DB;
using ScanData = Symbol.Barcode2.ScanData;
using ScanDataCollection = Symbol.Barcode2.ScanDataCollection;
using Results = Symbol.Barcode2.Results;
using ZalvaTra;
using Xunit;

namespace Back.Tests
{
    // The scanner program through its forms' own handlers, against the service tests/run
    // starts; scans arrive through frmScan's scan handler with the device stand-in's ScanData.
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// Folder holding BaseApp.config, and where a test may write App.config for Parameters.Load
        /// to read.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Device-side settings file that saves are written to and that tests read back to check
        /// the keys written; its folder is created in the constructor before the copy.
        /// </summary>
        const string DeviceConfig = "/Application/ZalvaTra/App.config";
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own recorder, and
        /// Shown starts empty.
        /// </summary>
        readonly Dialogs dialogs = new Dialogs();
        /// <summary>
        /// Alias of the process-wide GlobalInstance.config, which outlives each test; this is why
        /// the constructor resets its session fields.
        /// </summary>
        Config config;

        public ClientTests()
        {
            // Tests change rows through Sql, so the data is restored before each test rather than
            // after it.
            ServiceTests.ResetData();
            Directory.CreateDirectory(Path.GetDirectoryName(DeviceConfig));
            // Overwrites the copy that an earlier test's save may have changed.
            File.Copy(Path.Combine(Bin, "BaseApp.config"), DeviceConfig, true);
            // Removes an App.config left by a test that wrote one, so Load below reads only the
            // defaults; File.Delete does not throw when the file is absent.
            File.Delete(Path.Combine(Bin, "App.config"));
            // The shared Config is created once and then reused, so later tests only reset the
            // fields below.
            if (GlobalInstance.config == null)
                GlobalInstance.config = new Config();
            config = GlobalInstance.config;
            // Clears any login and any open main or scan screen left by the previous test.
            config.isAuthorized = false;
            config.main = null;
            config.scan = null;
            config.deviceName = "MobileDevice-tests";
            Parameters.Load();
            WebService.velronixWS.Url = ServiceTests.Url;
        }

        public void Dispose()
        {
            config.isAuthorized = false;
            // Closing a form removes it from Application.OpenForms, so the loop walks a copy;
            // enumerating the live collection while closing would throw.
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                form.Close();
            dialogs.Dispose();
        }

        /// <summary>
        /// Looks up a private instance field by name. A misspelled name makes GetField return null
        /// and fails with NullReferenceException, and a wrong T fails the cast.
        /// </summary>
        static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Invokes a private (sender, EventArgs) handler with a null sender, so it suits only
        /// handlers that ignore sender. Exceptions arrive wrapped in TargetInvocationException.
        /// </summary>
        static void Call(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Changes made here last until the next test's constructor resets the data.
        /// </summary>
        static void Sql(string sql)
        {
            Execute.ExecuteQueryVoid(sql, ServiceTests.Database);
        }

        /// <summary>
        /// Builds the login form without showing it, with the two text boxes prefilled.
        /// </summary>
        frmLogin LoginScreen(string login, string password)
        {
            frmLogin form = new frmLogin();
            Get<TextBox>(form, "txtLogin").Text = login;
            Get<TextBox>(form, "txtPass").Text = password;
            return form;
        }

        /// <summary>
        /// Logs in as op before the scan screen is built and shown, and fails the test if the
        /// service refuses.
        /// </summary>
        frmScan Open(frmScan.ScanType type)
        {
            Assert.True(WebService.Login("op", "pass"));
            frmScan form = new frmScan(type);
            form.Show();
            return form;
        }

        /// <summary>
        /// Skips the Barcode2 device entirely and always reports SUCCESS, so only the form's
        /// handling of the text is tested.
        /// </summary>
        static void Scan(frmScan form, string barcode)
        {
            form.myBarcode2_ScanNotify(new ScanDataCollection(new ScanData(Results.SUCCESS, barcode)));
        }

        /// <summary>
        /// The form's message area, which every scan step writes its prompts and results into.
        /// </summary>
        static string Shown(frmScan form)
        {
            return Get<TextBox>(form, "textBox").Text;
        }

        [Fact]
        public void StartOpensScannerAndAudio()
        {
            // A fresh Config, not the shared one, so the device setup at start-up is exercised.
            Config started = new Config();
            Assert.StartsWith("MobileDevice-", started.deviceName);
            Assert.True(started.isBarcodeInitiated);
            Assert.NotNull(started.scanAPI.Barcode2);
            started.playOK();
            started.scanAPI.Barcode2.Dispose();
            // With the scanner disposed, the stub's Scan throws InvalidRequestException. The
            // expected dialog shows that StartScan reports it as its own name, the exception kind
            // and the message, separated by \n.
            started.scanAPI.StartScan();
            Assert.Equal("StartScan\nInvalidRequest\nScanner is disposed", dialogs.Shown[0]);
            started.Dispose();
        }

        [Fact]
        public void LoginScreenLoadChecksTheServiceAndFillsTheSavedLogin()
        {
            // Swaps the empty Login setting for op and saves it as the local App.config, so the
            // load handler has a saved login to fill in.
            File.WriteAllText(Path.Combine(Bin, "App.config"), File.ReadAllText(DeviceConfig).Replace("\"Login\" value=\"\"", "\"Login\" value=\"op\""));
            frmLogin form = new frmLogin();
            Call(form, "frmLogin_Load");
            Assert.Equal("op", Get<TextBox>(form, "txtLogin").Text);
            Assert.Empty(dialogs.Shown);

            // A database version the client does not accept; the refusal message quotes the DB
            // version as the client shows it.
            Sql("UPDATE [Version_Velronix] SET [version] = 1003");
            Call(new frmLogin(), "frmLogin_Load");
            Assert.StartsWith("Failed to load application. Incorrect version.", dialogs.Shown[0]);
            Assert.Contains("DB ver. 10030", dialogs.Shown[0]);

            // An address where no service answers, so the load reports the service as unavailable
            // as the second dialog.
            WebService.velronixWS.Url = "http://127.0.0.1:9/main.asmx";
            Call(new frmLogin(), "frmLogin_Load");
            Assert.Equal(ZalvaTra.Constants.WS_NOT_AVAILABLE, dialogs.Shown[1]);
        }

        [Fact]
        public void ParametersScreenSavesOrGoesBack()
        {
            frmParameters form = new frmParameters();
            Call(form, "frmParameters_Load");
            Assert.Equal(ServiceTests.Url, Get<TextBox>(form, "txtURL").Text);
            Get<TextBox>(form, "txtURL").Text = "127.0.0.1:8090/";
            Get<CheckBox>(form, "cbTriggerSoftAlways").Checked = true;
            // Back leaves the shared settings as they were, although the text boxes were edited.
            Call(form, "btBack_Click");
            Assert.Equal(ServiceTests.Url, config.WSUrl);
            Call(form, "btSave_Click");
            Assert.Equal("127.0.0.1:8090/", config.WSUrl);
            Assert.True(config.triggerSoftAlways);
            Assert.Contains("<add key=\"WebServiceURL\" value=\"127.0.0.1:8090/\" />", File.ReadAllText(DeviceConfig));
            // The next start builds the proxy's address from the saved, scheme-less one.
            typeof(WebService).TypeInitializer.Invoke(null, null);
            Assert.Equal(ServiceTests.Url, WebService.velronixWS.Url);
            // A true result shows the address rebuilt from the saved value reaches the running
            // service.
            Assert.True(WebService.checkConnectToWS());
        }

        [Fact]
        public void SavedParametersLoadBackAndMissingKeysAreAdded()
        {
            // Starts from an empty appSettings, so Save has to add every key rather than update
            // existing ones.
            File.WriteAllText(DeviceConfig, "<configuration><appSettings /></configuration>");
            config.WSUrl = "http://device/ws";
            config.triggerSoftAlways = true;
            config.login = "op";
            Parameters.Save();
            // Load reads from the local App.config, so the saved device file is copied there
            // first.
            File.Copy(DeviceConfig, Path.Combine(Bin, "App.config"), true);
            // The fields are blanked before loading, so the asserted values can only have come
            // from the file.
            config.WSUrl = config.login = "";
            config.triggerSoftAlways = false;
            Parameters.Load();
            Assert.Equal("http://device/ws", config.WSUrl);
            Assert.True(config.triggerSoftAlways);
            Assert.Equal("op", config.login);
        }

        [Fact]
        public void LoginRefusesThenOpensTheMainScreen()
        {
            frmLogin form = LoginScreen("", "");
            Call(form, "btLogin_Click");
            Get<TextBox>(form, "txtLogin").Text = "op";
            Call(form, "btLogin_Click");
            Get<TextBox>(form, "txtPass").Text = "wrong";
            Call(form, "btLogin_Click");
            // Each failed click adds one message, in the order of the checks: missing login, then
            // missing password, then a wrong pair.
            Assert.Equal(new[] { "Please enter Login", "Please enter Password", "Please enter the correct Login and Password information" }, dialogs.Shown);
            Assert.Null(config.main);

            // Login is expected to succeed even with this parameter set to NULL.
            Sql("UPDATE [Parameter5] SET [IsMandatoryPickListBatchNoScan] = NULL");
            Get<TextBox>(form, "txtPass").Text = "pass";
            Call(form, "btLogin_Click");
            Assert.True(config.isAuthorized);
            Assert.Equal(1, config.operatorID);
            Assert.True(config.main.Visible);
            Assert.True(Get<Timer>(form, "timer").Enabled);
            // A keep-alive interval of 3 × 60000 ms, that is three minutes.
            Assert.Equal(3 * 60000, Get<Timer>(form, "timer").Interval);
            Assert.Contains("<add key=\"Login\" value=\"op\" />", File.ReadAllText(DeviceConfig));
        }

        [Fact]
        public void LoginAlreadyInUseHereAsksAndLogsInAgain()
        {
            // A device name other than the one the user is already logged in from, so the client
            // asks before taking over; the Yes answer lets the login go on as operator 5.
            config.deviceName = "ThisDevice";
            dialogs.Answer(DialogResult.Yes);
            Call(LoginScreen("here", "pass"), "btLogin_Click");
            Assert.StartsWith("This username is already in use in the system. Click continue", dialogs.Shown[0]);
            Assert.Equal(5, config.operatorID);
            Assert.True(config.isAuthorized);
        }

        [Fact]
        public void MainScreenFollowsThePermissionString()
        {
            // One flag character per button, in the order checked below: 11011 leaves only the
            // third button disabled and 00100 enables only that one.
            config.permissions = "11011";
            frmMain main = new frmMain(null);
            Call(main, "frmMain_Load");
            Func<string, bool> enabled = delegate (string button) { return Get<Button>(main, button).Enabled; };
            Assert.Equal(new[] { true, true, false, true, true },
                new[] { enabled("btBlindProcessScan"), enabled("btWIPBlindScan"), enabled("btBlindMadeScan"), enabled("btDespatchOrderScan"), enabled("btQCBlindScan") });
            Assert.Equal("WS ver. 1.0.0.1 DB 10040", Get<Label>(main, "lbWSVer").Text);
            Assert.StartsWith("App. ver. ", Get<Label>(main, "lbAppVer").Text);
            config.permissions = "00100";
            // Calling LoadPermissions again without reopening the screen checks that the buttons
            // follow a changed string.
            main.GetType().GetMethod("LoadPermissions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
            Assert.Equal(new[] { false, false, true, false, false },
                new[] { enabled("btBlindProcessScan"), enabled("btWIPBlindScan"), enabled("btBlindMadeScan"), enabled("btDespatchOrderScan"), enabled("btQCBlindScan") });
        }

        [Fact]
        public void BlindProcessScanTakesEmployeeProcessAndDetail()
        {
            frmScan form = Open(frmScan.ScanType.BlindProcessScan);
            // The employee and process codes select the first entry in each combo box before a
            // detail code is accepted.
            Scan(form, "E101");
            Scan(form, "P201");
            Assert.Equal(1, Get<ComboBox>(form, "cmbEmployee").SelectedValue);
            Assert.Equal(1, Get<ComboBox>(form, "cmbProcess").SelectedValue);
            Scan(form, "2001");
            Assert.Equal("Serial ID ID: 2001 is selected.\r\nCutting recorded for Serial ID 2001", Shown(form));
            // Barcode 1003 matches both kinds of detail, so the client asks. With Yes, the final
            // message names order detail 1002 while recording the cut for serial 1003.
            dialogs.Answer(DialogResult.Yes);
            Scan(form, "1003");
            Assert.StartsWith("There is an Order Detail and a Serial Order detail", dialogs.Shown[0]);
            Assert.Equal("Order Detail ID: 1002 has been selected.\r\nCutting recorded for Serial ID 1003", Shown(form));
        }

        [Fact]
        public void PickListValidationTakesListBoxBlindAndBatch()
        {
            // With both flags set, a batch number scan is required after the box blind scan.
            Sql("UPDATE [Parameter5] SET [IsMandatoryPickListBatchNoScan] = 1, [IsBoxBlindBatchNoValidation] = 1");
            Call(Open(frmScan.ScanType.BlindProcessScan), "btPickListValidation_Click");
            // The button opens a new pick list screen, which becomes config.scan.
            frmScan form = (frmScan)config.scan;
            Assert.Equal("Please scan Picking List Barcode", Shown(form));
            Scan(form, "2001");
            Assert.Equal("'FAB1' Picking List Barcode scanned successfully" + Environment.NewLine + "Please scan Box Blind Barcode", Shown(form));
            Scan(form, "B100");
            Assert.EndsWith("Please scan Box Blind Batch No Barcode", Shown(form));
            Scan(form, "L1");
            Assert.StartsWith("'L1' Box Blind Batch No Barcode scanned successfully" + Environment.NewLine + "Serial ID 2001: Box Blind 'FAB1' matches the Picking List", Shown(form));
            // After a full pass, the screen loops back to asking for the next picking list.
            Assert.EndsWith("Validation finished" + Environment.NewLine + "Please scan Picking List Barcode", Shown(form));
            Assert.Equal(1, Execute.ExecuteQueryScalar("SELECT [BatchID] FROM [PickListValidation] WHERE [IsValid] = 1 AND [SerialID] = 2001", ServiceTests.Database));
        }

        [Fact]
        public void WipBlindScanRecordsAndWarnsTheSecondTime()
        {
            frmScan form = Open(frmScan.ScanType.WIPBlindScan);
            Scan(form, "E101");
            Scan(form, "1001");
            Assert.EndsWith("Order No 5001: WIP recorded for Order Detail 1001", Shown(form));
            Scan(form, "1001");
            // The repeat scan gives exactly one warning dialog.
            Assert.Equal(new[] { "Order Detail 1001 was already WIP scanned" }, dialogs.Shown);
        }

        [Fact]
        public void BlindMadeScanRecordsTheDetailMade()
        {
            frmScan form = Open(frmScan.ScanType.BlindMadeScan);
            Scan(form, "E101");
            Scan(form, "1004");
            // Expected text goes through GetTextBoxValue, so |n markers become the same line
            // breaks the form writes.
            Assert.EndsWith(ZalvaTra.Common.GetTextBoxValue("Order No 5002: Order Detail 1004 made|nOrder status: Made"), Shown(form));
        }

        [Fact]
        public void QcBlindScanRecordsTheCheck()
        {
            frmScan form = Open(frmScan.ScanType.QCBlindScan);
            Scan(form, "E101");
            Scan(form, "2001");
            Assert.EndsWith("QC passed for Serial ID 2001", Shown(form));
        }

        [Fact]
        public void MiscScanTakesEmployeeManagerAndProcess()
        {
            frmScan form = Open(frmScan.ScanType.MiscScan);
            Assert.Equal("Please scan Employee Barcode", Shown(form));
            Scan(form, "P204");
            // A process code is refused while the screen waits for an employee; the prompt
            // repeats.
            Assert.Equal("Incorrect barcode" + Environment.NewLine + "Please scan Employee Barcode", Shown(form));
            Scan(form, "E101");
            Assert.Equal("Please scan Manager Barcode", Shown(form));
            Scan(form, "E104");
            Assert.Equal("Please scan Process Barcode", Shown(form));
            Scan(form, "P204");
            Assert.StartsWith(ZalvaTra.Common.GetTextBoxValue("New process transaction has been created|nEmployee: Ann|nManager: Dee|nNo of Minutes: 15|n"), Shown(form));
            Assert.EndsWith("Please scan Employee Barcode", Shown(form));
            Assert.Equal(15.0, Execute.ExecuteQueryScalar("SELECT [ProcessTime] FROM [ProcessTransaction] WHERE [EmployeeID] = 1 AND [ManagerEmployeeID] = 4", ServiceTests.Database));

            // Zero minutes for process 4 makes the same sequence fail at the process step.
            Sql("UPDATE [ProcessType] SET [NumberOfMinutes] = 0 WHERE [ID] = 4");
            form = new frmScan(frmScan.ScanType.MiscScan);
            form.Show();
            // The process code is scanned twice, and the screen still asks for a process, so a
            // refused process scan leaves it at that step.
            foreach (string barcode in new[] { "E101", "E104", "P204", "P204" })
                Scan(form, barcode);
            Assert.Equal("Number of Minutes is not specified" + Environment.NewLine + "Please scan Process Barcode", Shown(form));
        }

        [Fact]
        public void LogOutEndsTheSessionAndClosesTheMainScreen()
        {
            Assert.True(WebService.Login("op", "pass"));
            frmMain main = new frmMain(null);
            main.Show();
            Call(main, "btLogOut_Click");
            Assert.False(config.isAuthorized);
            Assert.False(main.Visible);
            // Logging out removes the user's activity rows on the service.
            Assert.Equal(0, Execute.ExecuteQueryScalar("SELECT COUNT(*) FROM [User_Activity] WHERE [user_id] = 1", ServiceTests.Database));
        }

        [Fact]
        public void KeepAliveClosesTheScreensOnceTheSessionIsGone()
        {
            frmLogin login = new frmLogin();
            login.Show();
            Get<TextBox>(login, "txtLogin").Text = "op";
            Get<TextBox>(login, "txtPass").Text = "pass";
            Call(login, "btLogin_Click");
            Call(config.main, "btBlindProcessScan_Click");
            frmMain main = config.main;
            Form scan = config.scan;
            Call(scan, "btPickListValidation_Click");
            Call(config.scan, "btBack_Click");
            Assert.Same(scan, config.scan);
            Call(scan, "btPickListValidation_Click");
            Form pickList = config.scan;
            // While logged in, closing either screen is refused with an OPERATOR_AUTHORIZED
            // dialog, and both stay visible.
            main.Close();
            login.Close();
            Assert.True(main.Visible && login.Visible);
            Assert.Equal(new[] { ZalvaTra.Constants.OPERATOR_AUTHORIZED, ZalvaTra.Constants.OPERATOR_AUTHORIZED }, dialogs.Shown);

            // A tick while the session is still live leaves the screens in place.
            Call(login, "timer_Tick");
            Assert.Same(main, config.main);
            // Ends the session through a separate proxy, as if from elsewhere, so only the next
            // tick can notice.
            new ZalvaTra.VelronixWS.main { Url = ServiceTests.Url }.Logout(config.operatorID);
            // With the session gone, this tick logs out locally. It closes main, scan and pick
            // list screens and stops the keep-alive timer.
            Call(login, "timer_Tick");
            Assert.False(config.isAuthorized);
            Assert.Null(config.main);
            Assert.Null(config.scan);
            Assert.False(main.Visible);
            Assert.False(scan.Visible || pickList.Visible);
            Assert.False(Get<Timer>(login, "timer").Enabled);
        }

        [Fact]
        public void TextBoxValueSplitsMessageLines()
        {
            string line = Environment.NewLine + ZalvaTra.Constants.TEXT_SEPARATOR + Environment.NewLine;
            // Each |n becomes newline, TEXT_SEPARATOR, newline, so A|nB|n gives A, separator line,
            // B, separator line; text without markers is unchanged.
            Assert.Equal("A" + line + "B" + line, ZalvaTra.Common.GetTextBoxValue("A|nB|n"));
            Assert.Equal("plain", ZalvaTra.Common.GetTextBoxValue("plain"));
        }
    }
}
