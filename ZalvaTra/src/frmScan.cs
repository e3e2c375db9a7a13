/*
 * Runs one of several barcode-scan workflows on a handheld scanner, with the workflow fixed by the
 * ScanType given to the constructor. On Load, InitScanner hooks this form's handler to the scanner
 * held in GlobalInstance.config, and Init then sets the title, shows panels and fills lists from
 * WebService, but only when both shopfloor flags are set. Each successful read stops the scanner,
 * passes the text to the method for the current scan type, and restarts scanning. Pick list
 * validation and misc scan are step-by-step flows whose progress lives in three combo boxes
 * created in Init, with the text box showing the next prompt. Closing releases the shared handler
 * and returns the scanner to the opening form in Sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using ZalvaTra.VelronixWS;

namespace ZalvaTra
{
    public class frmScan : Form
    {
        /// <summary>
        /// Chooses the title, the visible panels and the method that receives each read;
        /// DespatchOrderScan only gets a title and an employee list, and its reads are ignored in
        /// myBarcode2_ScanNotify.
        /// </summary>
        public enum ScanType
        {
            BlindProcessScan,
            WIPBlindScan,
            BlindMadeScan,
            DespatchOrderScan,
            QCBlindScan,
            MiscScan,
            PickListValidation
        };
        /// <summary>
        /// Form that opened this one through btPickListValidation_Click; when set, frmScan_Closed
        /// hands the scanner back to it. It stays null for a form opened any other way.
        /// </summary>
        public frmScan Sender = null;
        private ScanType _scanType;
        /// <summary>
        /// cmbStep1 to cmbStep3 are created only in Init, for PickListValidation and MiscScan, and
        /// hold the progress of those flows. They stay null in the other modes, so the step methods
        /// must only run in those two modes.
        /// </summary>
        private ComboBox cmbStep1;
        private ComboBox cmbStep2;
        private ComboBox cmbStep3;
        /// <summary>
        /// Points at the designer statusBar once InitScanner has run.
        /// </summary>
        public StatusBar _statusBar;

        /// <summary>
        /// Only stores the type and builds the controls; the mode-specific setup waits for Load.
        /// </summary>
        public frmScan(ScanType scanType)
        {
            _scanType = scanType;
            InitializeComponent();    
        }

        #region Event handlers

        /// <summary>
        /// Nothing is configured unless both isUseShopfloor and isEnableSerialNoSFS are true,
        /// leaving only the text box and the buttons. The if blocks are independent, but _scanType
        /// holds one value, so at most one of them runs.
        /// </summary>
        void Init()
        {
            if (GlobalInstance.config.velronixParameter.isUseShopfloor && GlobalInstance.config.velronixParameter.isEnableSerialNoSFS)
            {
                if (_scanType == ScanType.PickListValidation)
                {
                    this.Text = "Pick List Validation";
                    cmbStep1 = new ComboBox();
                    cmbStep2 = new ComboBox();
                    cmbStep3 = new ComboBox();
                    this.Controls.Add(cmbStep1);
                    this.Controls.Add(cmbStep2);
                    this.Controls.Add(cmbStep3);
                    // Clears the step lists and shows the first prompt.
                    StartPickListValidation(true);
                }
                if (_scanType == ScanType.MiscScan)
                {
                    this.Text = "Misc Scan";
                    cmbStep1 = new ComboBox();
                    cmbStep2 = new ComboBox();
                    cmbStep3 = new ComboBox();
                    this.Controls.Add(cmbStep1);
                    this.Controls.Add(cmbStep2);
                    this.Controls.Add(cmbStep3);
                    panelDate.Visible = true;
                    dtDate.Value = DateTime.Now.Date;
                    // Both employee steps list the same employee type; the prompts in MiscScan
                    // treat cmbStep2 as the manager.
                    cmbStep1.DataSource = WebService.GetEmployeeList(EmployeeType.etEmployee);
                    cmbStep1.DisplayMember = "Name";
                    cmbStep1.ValueMember = "id";
                    cmbStep2.DataSource = WebService.GetEmployeeList(EmployeeType.etEmployee);
                    cmbStep2.DisplayMember = "Name";
                    cmbStep2.ValueMember = "id";
                    // MiscScan() later casts this DataSource to a DataTable and reads its
                    // NumberOfMinutes column.
                    cmbStep3.DataSource = WebService.GetProcesses(true);
                    cmbStep3.DisplayMember = "name";
                    cmbStep3.ValueMember = "id";
                    StartMiscScan(true);
                }
                if (_scanType == ScanType.BlindProcessScan)
                {
                    this.Text = "Blind Process Scan";
                    // Only this mode shows the button that opens a pick list validation form on
                    // top of this one.
                    btPickListValidation.Visible = true;
                    panelProcess.Visible = true;
                    panelEmployee.Visible = true;
                    cmbEmployee.DataSource = WebService.GetEmployeeList(EmployeeType.etProcessBlind);
                    cmbEmployee.DisplayMember = "Name";
                    cmbEmployee.ValueMember = "id";
                    cmbProcess.DataSource = WebService.GetProcesses();
                    cmbProcess.DisplayMember = "name";
                    cmbProcess.ValueMember = "id";                    
                }
                if (_scanType == ScanType.BlindMadeScan)
                { 
                    this.Text = "Blind Made Scan";
                    panelEmployee.Visible = true;
                    cmbEmployee.DataSource = WebService.GetEmployeeList(EmployeeType.etProduction);
                    cmbEmployee.DisplayMember = "Name";
                    cmbEmployee.ValueMember = "id";
                }
                if (_scanType == ScanType.WIPBlindScan)
                {
                    this.Text = "WIP Blind Scan";
                    panelEmployee.Visible = true;
                    cmbEmployee.DataSource = WebService.GetEmployeeList(EmployeeType.etProduction);
                    cmbEmployee.DisplayMember = "Name";
                    cmbEmployee.ValueMember = "id";
                }
                if (_scanType == ScanType.DespatchOrderScan)
                {
                    this.Text = "Desp. Order Scan";
                    panelEmployee.Visible = true;
                    cmbEmployee.DataSource = WebService.GetEmployeeList(EmployeeType.etProduction);
                    cmbEmployee.DisplayMember = "Name";
                    cmbEmployee.ValueMember = "id";
                }
                if (_scanType == ScanType.QCBlindScan)
                {
                    this.Text = "QC Blind Scan";
                    panelEmployee.Visible = true;
                    cmbEmployee.DataSource = WebService.GetEmployeeList(EmployeeType.etQuality);
                    cmbEmployee.DisplayMember = "Name";
                    cmbEmployee.ValueMember = "id";
                }
                
            }
        }

        /// <summary>
        /// Works as a state machine in which each step combo gets exactly one item when its step
        /// passes, so SelectedIndex == -1 marks the step still to do. Step 1 takes a picking list
        /// barcode that must validate as Detail and get an id other than "0". Step 2 takes a box
        /// blind barcode that needs code &gt; 0. Step 3 takes a batch number only when
        /// IsMandatoryPickListBatchNoScan is set. Each stored item pairs the server id with the
        /// scanned text.
        /// </summary>
        private void PickListValidationScan(string barcode)
        {
            textBox.Text = string.Empty;
            CMResult result = null;
            if (cmbStep1.SelectedIndex == -1)
            {
                VelronixWS.Barcode pickListBarcode = WebService.BarcodeValidate(barcode, true);
                // The text box was just cleared, so a null validation leaves it blank.
                if (pickListBarcode == null)
                    return;
                if (pickListBarcode.type == BarcodeType.Detail)
                {
                    result = WebService.GetFabricCodeForBoxBlindOption(pickListBarcode.detail);
                    textBox.Text = result.message;
                    if (result.id != "0")
                    {
                        ListItem item = new ListItem(result.id, barcode);
                        cmbStep1.Items.Add(item);
                        cmbStep1.SelectedIndex = 0;
                        textBox.Text += Environment.NewLine + "Please scan Box Blind Barcode";
                        return;
                    }
                }
                else
                    textBox.Text = "Incorrect Barcode";
                // Reached both for a non-Detail barcode and for an id of "0"; in the second case
                // the server message stays above the prompt.
                textBox.Text += Environment.NewLine + "Please scan correct Picking List Barcode";
                return;
            }
            
            if (cmbStep2.SelectedIndex == -1)
            {
                result = WebService.BoxBlindBarcodeScan(barcode);
                textBox.Text = result.message;
                if (result.code > 0)
                {
                    ListItem item = new ListItem(result.id, barcode);
                    cmbStep2.Items.Add(item);
                    cmbStep2.SelectedIndex = 0;
                    if (GlobalInstance.config.velronixParameter.IsMandatoryPickListBatchNoScan)
                    {
                        textBox.Text += Environment.NewLine + "Please scan Box Blind Batch No Barcode";
                    }
                    else
                    {
                        // Without a batch step, validation runs as soon as the box blind barcode
                        // passes.
                        PickListValidation();
                    }
                }
                else
                {
                    textBox.Text = "Incorrect Barcode";
                    textBox.Text += Environment.NewLine + "Please scan correct Box Blind Barcode";
                }
                return;
            }
            // After step 2 passes without batch scanning, PickListValidation clears every step, so
            // the next scan goes back to step 1 and does not reach here.
            if (GlobalInstance.config.velronixParameter.IsMandatoryPickListBatchNoScan)
            {
                if (cmbStep3.SelectedIndex == -1)
                {
                    // The batch is checked against the picking-list item's ID, its fabric code.
                    result = WebService.CheckBatchNo((cmbStep1.SelectedItem as ListItem).ID, barcode);
                    textBox.Text = result.message;
                    // When code <= 0, only the server message is shown and step 3 stays open for
                    // another batch scan.
                    if (result.code > 0)
                    {
                        ListItem item = new ListItem(result.id, barcode);
                        cmbStep3.Items.Add(item);
                        cmbStep3.SelectedIndex = 0;
                        PickListValidation();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the box blind id, the picking list id, the picking list barcode text as an int,
        /// and the batch id and text. The picking list text goes through Convert.ToInt32, so it
        /// must be a decimal integer. Without a batch step, the default item gives batch id 0 and
        /// an empty batch text.
        /// </summary>
        private void PickListValidation()
        {
            ListItem batch = new ListItem("0", string.Empty);
            if (cmbStep3.SelectedIndex != -1)
            {
                batch.ID = (cmbStep3.SelectedItem as ListItem).ID;
                batch.Value = (cmbStep3.SelectedItem as ListItem).Value;
            }
            CMResult result = WebService.PickListValidation((cmbStep2.SelectedItem as ListItem).ID, (cmbStep1.SelectedItem as ListItem).ID, Convert.ToInt32((cmbStep1.SelectedItem as ListItem).Value), Convert.ToInt32(batch.ID), batch.Value);
            // Appends the result below the step message instead of replacing it, then restarts
            // without clearing, so the operator still sees the outcome above the new prompt.
            if (textBox.Text != string.Empty)
                textBox.Text += Environment.NewLine + Common.GetTextBoxValue(result.message);
            else
                textBox.Text = Common.GetTextBoxValue(result.message);
            textBox.Text += Common.GetTextBoxValue(Constants.NEW_LINE + "Validation finished");
            StartPickListValidation(false);
        }

        /// <summary>
        /// Items.Clear drops each combo's single item, which puts SelectedIndex back to -1, the
        /// state the scan steps test for.
        /// </summary>
        private void StartPickListValidation(bool isClearText)
        {
            cmbStep1.Items.Clear();
            cmbStep2.Items.Clear();
            cmbStep3.Items.Clear();
            if (isClearText)
                textBox.Text = "Please scan Picking List Barcode";
            else
                textBox.Text += Environment.NewLine + "Please scan Picking List Barcode";
        }

        /// <summary>
        /// These combos are data-bound, so their items stay; clearing only the selection reopens
        /// every step.
        /// </summary>
        private void StartMiscScan(bool isClearText)
        {
            cmbStep1.SelectedIndex = -1;
            cmbStep2.SelectedIndex = -1;
            cmbStep3.SelectedIndex = -1;
            if (isClearText)
                textBox.Text = "Please scan Employee Barcode";
            else
                textBox.Text += Environment.NewLine + "Please scan Employee Barcode";
        }

        /// <summary>
        /// Requires the employee, then the manager, then the process, in that order. Each step
        /// checks the barcode type and a non-zero id, and repeats its prompt on failure. The text
        /// box is cleared on every scan, so only the latest outcome is shown.
        /// </summary>
        private void MiscScan(string barcode)
        {
            textBox.Text = string.Empty;
            VelronixWS.Barcode _barcode = WebService.BarcodeValidate(barcode);
            if (_barcode == null)
                return;
            if (cmbStep1.SelectedIndex == -1)
            {
                if (_barcode.type != BarcodeType.Employee)
                {
                    textBox.Text = "Incorrect barcode";
                    textBox.Text += Environment.NewLine + "Please scan Employee Barcode";
                }
                else if (_barcode.employeeID == 0)
                {
                    textBox.Text = _barcode.message;
                    textBox.Text += Environment.NewLine + "Please scan Employee Barcode";
                }
                else
                {
                    cmbStep1.SelectedValue = _barcode.employeeID;
                    // If the id is not in the bound list, the selection stays at -1 and the same
                    // step is asked for again.
                    textBox.Text = cmbStep1.SelectedIndex == -1 ? "Please scan Employee Barcode" : "Please scan Manager Barcode";
                }
            }
            else if (cmbStep2.SelectedIndex == -1)
            {
                if (_barcode.type != BarcodeType.Employee)
                {
                    textBox.Text = "Incorrect barcode";
                    textBox.Text += Environment.NewLine + "Please scan Manager Barcode";
                }
                else if (_barcode.employeeID == 0)
                {
                    textBox.Text = _barcode.message;
                    textBox.Text += Environment.NewLine + "Please scan Manager Barcode";
                }
                else
                {
                    cmbStep2.SelectedValue = _barcode.employeeID;
                    textBox.Text = cmbStep2.SelectedIndex == -1 ? "Please scan Manager Barcode" : "Please scan Process Barcode";
                }
            }
            else if (cmbStep3.SelectedIndex == -1)
            {
                if (_barcode.type != BarcodeType.Process)
                {
                    textBox.Text = "Incorrect barcode";
                    textBox.Text += Environment.NewLine + "Please scan Process Barcode";
                }
                else if (_barcode.processID == 0)
                {
                    textBox.Text = _barcode.message;
                    textBox.Text += Environment.NewLine + "Please scan Process Barcode";
                }
                else
                {
                    cmbStep3.SelectedValue = _barcode.processID;
                    // If the submit fails, only the process is cleared; the employee and manager
                    // stay selected for the retry.
                    if (!MiscScan())
                    {
                        cmbStep3.SelectedIndex = -1;
                        textBox.Text += Environment.NewLine + "Please scan Process Barcode";
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the server reply has code &gt; 0, then resets to the employee
        /// step and appends the prompt after the server message. An unselected combo has a null
        /// SelectedValue, and Convert.ToInt32 turns that into 0, which stops the submit here.
        /// </summary>
        private bool MiscScan()
        {
            int employeeID = Convert.ToInt32(cmbStep1.SelectedValue);
            int managerID = Convert.ToInt32(cmbStep2.SelectedValue);
            int processID = Convert.ToInt32(cmbStep3.SelectedValue);
            if ((employeeID == 0) || (managerID == 0) || (processID == 0))
                return false;
            double number = 0;
            try
            {
                DataTable dt = (DataTable)cmbStep3.DataSource;
                // Takes the minutes from the table row at the combo's selected index, so list
                // order and row order must match; a stored 30 becomes 30.0.
                number = Convert.ToDouble(dt.Rows[cmbStep3.SelectedIndex]["NumberOfMinutes"]);
            }
            catch
            {
                // Any failure in the cast, the row lookup or the conversion ends up here, and the
                // process must be scanned again.
                cmbStep3.SelectedIndex = -1;
                textBox.Text = "Incorrect Format of Number of Minutes value";
                return false;
            }

            // Uses the date from panelDate, which Init sets to today.
            CMResult result = WebService.MiscScan(dtDate.Value, processID, employeeID, number, managerID);

            textBox.Text = Common.GetTextBoxValue(result.message);
            if (result.code > 0)
            {
                StartMiscScan(false);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Employee and process barcodes only change the matching combo, and ids of 0 or less are
        /// ignored with no message. A Detail barcode posts a scan with whatever process and
        /// employee are selected, with 0 for any unselected one. Any other type shows only the
        /// validation message.
        /// </summary>
        private void BlindProcessScan(string barcode)
        {
            VelronixWS.Barcode _barcode = WebService.BarcodeValidate(barcode);
            if (_barcode == null)
                return;
            if (_barcode.type == BarcodeType.Employee)
            {
                if (_barcode.employeeID > 0)
                    cmbEmployee.SelectedValue = _barcode.employeeID;
            }
            else if (_barcode.type == BarcodeType.Process)
            {
                if (_barcode.processID > 0)
                    cmbProcess.SelectedValue = _barcode.processID;
            }
            else
            {
                CMResult result = null;
                string resultMessage = string.Empty;
                if (_barcode.type == BarcodeType.Detail)
                {
                    int employeeID = Convert.ToInt32(cmbEmployee.SelectedValue);
                    result = WebService.BlindProcessScan(Convert.ToInt32(cmbProcess.SelectedValue), employeeID, _barcode.detail);
                    // A null reply leaves the text box as the previous scan left it.
                    if (result == null)
                        return;
                    else
                        resultMessage = result.message;
                }
                // Non-Detail types reach here with result null, so only the barcode message is
                // written.
                textBox.Text = _barcode.message + "\r\n";
                if (result == null)
                    return;
                textBox.Text += Common.GetTextBoxValue(resultMessage);
            }
        }

        /// <summary>
        /// The notify handler always passes 0 for processID. Employee barcodes pick the employee,
        /// and Detail barcodes post a WIP scan for the selected employee. Warnings appear in a
        /// message box so they interrupt the operator.
        /// </summary>
        private void BlindWIPScan(string barcode, int processID)
        {
            VelronixWS.Barcode _barcode = WebService.BarcodeValidate(barcode);
            if (_barcode == null)
                return;
            if (_barcode.type == BarcodeType.Employee)
            {
                if (_barcode.employeeID > 0)
                    cmbEmployee.SelectedValue = _barcode.employeeID;
            }
            else
            {
                CMResult result = null;
                if (_barcode.type == BarcodeType.Detail)
                {
                    int employeeID = Convert.ToInt32(cmbEmployee.SelectedValue);
                    result = WebService.BlindWIPScan(_barcode.detail, employeeID, processID);
                }
                textBox.Text = _barcode.message + "\r\n";
                if (result == null)
                    return;
                textBox.Text += Common.GetTextBoxValue(result.message);
                if (result.warningMessage != string.Empty)
                    MessageBox.Show(Common.GetTextBoxValue(result.warningMessage));
            }
        }

        /// <summary>
        /// Same flow as BlindWIPScan, but the server message is appended only when it is not empty.
        /// </summary>
        private void BlindMadeScan(string barcode)
        {
            VelronixWS.Barcode _barcode = WebService.BarcodeValidate(barcode);
            if (_barcode == null)
                return;
            if (_barcode.type == BarcodeType.Employee)
            {
                if (_barcode.employeeID > 0)
                    cmbEmployee.SelectedValue = _barcode.employeeID;
            }
            else
            {
                CMResult result = null;
                if (_barcode.type == BarcodeType.Detail)
                {
                    result = WebService.BlindMadeScan(_barcode.detail, Convert.ToInt32(cmbEmployee.SelectedValue));
                }
                textBox.Text = _barcode.message + "\r\n";
                if (result == null)
                    return;
                if (result.message != string.Empty)
                    textBox.Text += Common.GetTextBoxValue(result.message);
                if (result.warningMessage != string.Empty)
                    MessageBox.Show(Common.GetTextBoxValue(result.warningMessage));
            }
        }

        /// <summary>
        /// Same flow as BlindMadeScan, with no warning message box.
        /// </summary>
        private void QCBlindScan(string barcode)
        {
            VelronixWS.Barcode _barcode = WebService.BarcodeValidate(barcode);
            if (_barcode == null)
                return;
            if (_barcode.type == BarcodeType.Employee)
            {
                if (_barcode.employeeID > 0)
                    cmbEmployee.SelectedValue = _barcode.employeeID;
            }
            else
            {
                CMResult result = null;
                if (_barcode.type == BarcodeType.Detail)
                {
                    result = WebService.QCBlindScan(_barcode.detail, Convert.ToInt32(cmbEmployee.SelectedValue));
                }
                textBox.Text = _barcode.message + "\r\n";
                if (result == null)
                    return;
                if (result.message != string.Empty)
                    textBox.Text += Common.GetTextBoxValue(result.message);
            }
        }

        /// <summary>
        /// Moves the caret to the end on every change, so the newest prompt stays visible in the
        /// read-only multiline box.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            textBox.SelectionStart = textBox.TextLength;
            textBox.ScrollToCaret();
        }

        private void btBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmScan_Load(object sender, EventArgs e)
        {
            // Scanner setup comes before Init, and the placeholder text from the designer is
            // cleared before Init writes its first prompt.
            InitScanner();
            textBox.Text = "";
            Init();
        }

        private void frmScan_Closed(object sender, EventArgs e)
        {
            // The scanner and its notify handler are shared globals. Closing releases them and
            // hands the scanner and config.scan back to the form that opened this one, if any.
            GlobalInstance.config.scanAPI.StopScan();
            GlobalInstance.config.statusBar = null;
            GlobalInstance.config.scanAPI.DetachScanNotify(GlobalInstance.config.scanNotifyHandler);
            GlobalInstance.config.scanNotifyHandler = null;
            if (Sender != null)
            {
                // InitScanner on the opener binds a new handler to that form, so later reads are
                // routed by the opener's own scan type.
                Sender.InitScanner();
                GlobalInstance.config.scan = Sender;
            }
        }

        /// <summary>
        /// Detaches this form's handler before the child opens, so a read does not reach both
        /// forms. The child's Load then attaches its own handler through InitScanner, and this form
        /// stays open underneath.
        /// </summary>
        private void btPickListValidation_Click(object sender, EventArgs e)
        {
            GlobalInstance.config.scanAPI.DetachScanNotify(GlobalInstance.config.scanNotifyHandler);
            GlobalInstance.config.scan = new frmScan(ScanType.PickListValidation);
            (GlobalInstance.config.scan as frmScan).Sender = this;
            GlobalInstance.config.scan.Show();
        }

        #endregion

        #region Scan methods

        /// <summary>
        /// Stops the scanner, points the shared status bar and handler at this instance, attaches
        /// the handler and starts again. The handler is kept in config so that frmScan_Closed and
        /// btPickListValidation_Click can detach that same delegate.
        /// </summary>
        public void InitScanner()
        {            
            _statusBar = statusBar;
            GlobalInstance.config.scanAPI.StopScan();
            GlobalInstance.config.statusBar = statusBar;
            GlobalInstance.config.scanNotifyHandler = new Symbol.Barcode2.Barcode2.OnScanHandler(myBarcode2_ScanNotify);
            GlobalInstance.config.scanAPI.AttachScanNotify(GlobalInstance.config.scanNotifyHandler);
            GlobalInstance.config.scanAPI.StartScan();
        }

        /// <summary>
        /// Only the first item of the collection is used. Each result either restarts scanning or
        /// leaves it stopped, so which branch runs decides whether the device keeps reading.
        /// </summary>
        public void myBarcode2_ScanNotify(Symbol.Barcode2.ScanDataCollection scanDataCollection)
        {
            Symbol.Barcode2.ScanData scanData = scanDataCollection.GetFirst;
            string text;

            switch (scanData.Result)
            {
                case Symbol.Barcode2.Results.SUCCESS:
                    {
                        // Stopped while the handler makes its web service calls, so no new read
                        // arrives until the current one has been processed.
                        GlobalInstance.config.scanAPI.StopScan();
                        text = scanData.Text;
                        switch (_scanType)
                        {
                            case ScanType.BlindProcessScan:
                                BlindProcessScan(text);
                                break;
                            case ScanType.WIPBlindScan:
                                BlindWIPScan(text, 0);
                                break;
                            case ScanType.BlindMadeScan:
                                BlindMadeScan(text);
                                break;
                            case ScanType.DespatchOrderScan:
                                break;
                            case ScanType.QCBlindScan:
                                QCBlindScan(text);
                                break;
                            case ScanType.MiscScan:
                                MiscScan(text);
                                break;
                            case ScanType.PickListValidation:
                                PickListValidationScan(text);
                                break;
                        }
                        GlobalInstance.config.scanAPI.StartScan();
                    }
                    break;
                // A timeout just arms the scanner again.
                case Symbol.Barcode2.Results.E_SCN_READTIMEOUT:
                {
                    GlobalInstance.config.scanAPI.StartScan();
                }
                    break;
                // A cancelled read does not restart the scanner.
                case Symbol.Barcode2.Results.CANCELED:
                    break;
                // A device failure gets a full stop and start instead of only a restart.
                case Symbol.Barcode2.Results.E_SCN_DEVICEFAILURE:
                {
                    GlobalInstance.config.scanAPI.StopScan();
                    GlobalInstance.config.scanAPI.StartScan();
                }
                    break;
                default:
                    {
                        text = "Read Failed\nResult = " + scanData.Result;
                        // An incompatible read shows a message box and closes the form, which
                        // through frmScan_Closed releases the scanner.
                        if (scanData.Result == Symbol.Barcode2.Results.E_SCN_READINCOMPATIBLE)
                        {
                            MessageBox.Show("AppExitMsg", "Failure");
                            this.Close();
                        }
                    }
                    break;
            }
         
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel panelProcess;
        private Panel bottomPanel;
        private StatusBar statusBar;
        private Button btBack;
        private ComboBox cmbProcess;
        private Panel panelEmployee;
        private ComboBox cmbEmployee;
        private Button btPickListValidation;
        private Panel panelDate;
        private DateTimePicker dtDate;
        private TextBox textBox;
        private Label lbDate;

        /// <summary>
        /// Disposes the designer container only when called from Dispose() and when it exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panels dock in the reverse of the order they are added to the form, so process,
        /// employee and date stack from the top and the text box fills what is left. Hidden panels
        /// take no space, so the text box grows to fill it.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelProcess = new Panel();
            this.cmbProcess = new ComboBox();
            this.bottomPanel = new Panel();
            this.btPickListValidation = new Button();
            this.statusBar = new StatusBar();
            this.btBack = new Button();
            this.panelEmployee = new Panel();
            this.cmbEmployee = new ComboBox();
            this.panelDate = new Panel();
            this.lbDate = new Label();
            this.dtDate = new DateTimePicker();
            this.textBox = new TextBox();
            this.panelProcess.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.panelEmployee.SuspendLayout();
            this.panelDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelProcess
            // 
            this.panelProcess.BackColor = Color.Gainsboro;
            this.panelProcess.Controls.Add(this.cmbProcess);
            this.panelProcess.Dock = DockStyle.Top;
            this.panelProcess.Location = new Point(0, 0);
            this.panelProcess.Name = "panelProcess";
            this.panelProcess.Size = new Size(318, 38);
            this.panelProcess.Visible = false;
            // 
            // cmbProcess
            // 
            this.cmbProcess.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.cmbProcess.Location = new Point(13, 5);
            this.cmbProcess.Name = "cmbProcess";
            this.cmbProcess.Size = new Size(291, 29);
            this.cmbProcess.TabIndex = 0;
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = Color.Gainsboro;
            this.bottomPanel.Controls.Add(this.btPickListValidation);
            this.bottomPanel.Controls.Add(this.statusBar);
            this.bottomPanel.Controls.Add(this.btBack);
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Location = new Point(0, 209);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new Size(318, 66);
            // 
            // btPickListValidation
            // 
            this.btPickListValidation.BackColor = Color.DimGray;
            this.btPickListValidation.ForeColor = Color.White;
            this.btPickListValidation.Location = new Point(179, 6);
            this.btPickListValidation.Name = "btPickListValidation";
            this.btPickListValidation.Size = new Size(125, 31);
            this.btPickListValidation.TabIndex = 1;
            this.btPickListValidation.Text = "Pick List Validation";
            this.btPickListValidation.Visible = false;
            this.btPickListValidation.Click += new EventHandler(this.btPickListValidation_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new Point(0, 42);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new Size(318, 24);
            // 
            // btBack
            // 
            this.btBack.BackColor = Color.DimGray;
            this.btBack.ForeColor = Color.White;
            this.btBack.Location = new Point(7, 6);
            this.btBack.Name = "btBack";
            this.btBack.Size = new Size(85, 31);
            this.btBack.TabIndex = 0;
            this.btBack.Text = "< Back";
            this.btBack.Click += new EventHandler(this.btBack_Click);
            // 
            // panelEmployee
            // 
            this.panelEmployee.BackColor = Color.Gainsboro;
            this.panelEmployee.Controls.Add(this.cmbEmployee);
            this.panelEmployee.Dock = DockStyle.Top;
            this.panelEmployee.Location = new Point(0, 38);
            this.panelEmployee.Name = "panelEmployee";
            this.panelEmployee.Size = new Size(318, 38);
            this.panelEmployee.Visible = false;
            // 
            // cmbEmployee
            // 
            this.cmbEmployee.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.cmbEmployee.Location = new Point(13, 5);
            this.cmbEmployee.Name = "cmbEmployee";
            this.cmbEmployee.Size = new Size(291, 29);
            this.cmbEmployee.TabIndex = 0;
            // 
            // panelDate
            // 
            this.panelDate.BackColor = Color.Gainsboro;
            this.panelDate.Controls.Add(this.lbDate);
            this.panelDate.Controls.Add(this.dtDate);
            this.panelDate.Dock = DockStyle.Top;
            this.panelDate.Location = new Point(0, 76);
            this.panelDate.Name = "panelDate";
            this.panelDate.Size = new Size(318, 38);
            this.panelDate.Visible = false;
            // 
            // lbDate
            // 
            this.lbDate.Location = new Point(13, 10);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new Size(121, 20);
            this.lbDate.Text = "Date:";
            // 
            // dtDate
            // 
            this.dtDate.Format = DateTimePickerFormat.Short;
            this.dtDate.Location = new Point(140, 6);
            this.dtDate.Name = "dtDate";
            this.dtDate.Size = new Size(164, 24);
            this.dtDate.TabIndex = 0;
            // 
            // textBox
            // 
            this.textBox.AcceptsReturn = true;
            this.textBox.BackColor = Color.FromArgb(255, 255, 192);
            this.textBox.Dock = DockStyle.Fill;
            this.textBox.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.textBox.Location = new Point(0, 114);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = ScrollBars.Vertical;
            this.textBox.Size = new Size(318, 95);
            this.textBox.TabIndex = 14;
            this.textBox.Text = "1\r\n2\r\n3\r\n4\r\n5\r\n6\r\n7";
            // 
            // frmScan
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.Silver;
            this.ClientSize = new Size(318, 275);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.panelDate);
            this.Controls.Add(this.panelEmployee);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.panelProcess);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScan";
            this.Text = "ZalvaTra - Scan";
            this.Load += new EventHandler(this.frmScan_Load);
            this.Closed += new EventHandler(this.frmScan_Closed);
            this.panelProcess.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.panelEmployee.ResumeLayout(false);
            this.panelDate.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
