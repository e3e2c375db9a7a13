/*
 * Rescan form that borrows the shared barcode scanner and status bar from the scan form that
 * opened it. While the form is open, scans and status messages go to its own handler and status
 * bar. When it closes, both are handed back to the sending form. The swap uses the same sequence
 * in each direction: stop scanning, detach the current handler, switch the status bar, attach a
 * new handler, then start scanning again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Symbol.Barcode2;

namespace ZalvaTra
{
    public class frmRescan : System.Windows.Forms.Form
    {
        /// <summary>
        /// The form that opened this one. The Closed handler returns the scanner and status bar to
        /// it.
        /// </summary>
        public frmScan formSender;
        private MainMenu mainMenu1;
        private Panel panelTitle;
        private Panel panelReasonCode;
        private Panel panelAuth;
        private Panel panelBottom;
        private Button btBack;
        private StatusBar statusBar;
        private Label lbTitle;
        private TextBox edReasonCode;
        private Label lbReasonCode;
        private TextBox edAuth;
        private Label lbAuth;
        public void _OnAfterCorrectScan(object sender)
        {
        }

        private System.ComponentModel.IContainer components = null;

        public frmRescan(frmScan sender)
        {
            InitializeComponent();
            formSender = sender;
            // Scanning stops before the detach. Detaching must happen before scanNotifyHandler is
            // overwritten, because only the stored delegate can be removed; otherwise the sender's
            // handler would stay attached.
            GlobalInstance.config.scanAPI.StopScan();
            GlobalInstance.config.scanAPI.DetachScanNotify(GlobalInstance.config.scanNotifyHandler);
            GlobalInstance.config.statusBar = statusBar;
            GlobalInstance.config.scanNotifyHandler = new Barcode2.OnScanHandler(this.myBarcode2_ScanNotify);
            GlobalInstance.config.scanAPI.AttachScanNotify(GlobalInstance.config.scanNotifyHandler);
            GlobalInstance.config.scanAPI.StartScan();
            // The cursor starts in the reason code box.
            edReasonCode.Focus();
        }

        private void btBack_Click(object sender, EventArgs e)
        {
            // Closing raises Closed, and that handler hands the scanner back.
            Close();
        }

        private void myBarcode2_ScanNotify(ScanDataCollection scanDataCollection)
        {
        }


        private void frmRescan_Closed(object sender, EventArgs e)
        {
            GlobalInstance.config.scanAPI.StopScan();
            GlobalInstance.config.scanAPI.DetachScanNotify(GlobalInstance.config.scanNotifyHandler);
            GlobalInstance.config.statusBar = formSender._statusBar;
            // A fresh delegate for the sender's handler is stored in the config, so the next form
            // to take over detaches this exact delegate.
            GlobalInstance.config.scanNotifyHandler = new Barcode2.OnScanHandler(formSender.myBarcode2_ScanNotify);
            GlobalInstance.config.scanAPI.AttachScanNotify(GlobalInstance.config.scanNotifyHandler);
            GlobalInstance.config.scanAPI.StartScan();
        }

        #region Кода, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // As in the other forms, components is disposed only when it exists and disposal is
            // explicit.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.panelReasonCode = new System.Windows.Forms.Panel();
            this.edReasonCode = new System.Windows.Forms.TextBox();
            this.lbReasonCode = new System.Windows.Forms.Label();
            this.panelAuth = new System.Windows.Forms.Panel();
            this.edAuth = new System.Windows.Forms.TextBox();
            this.lbAuth = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btBack = new System.Windows.Forms.Button();
            this.panelTitle.SuspendLayout();
            this.panelReasonCode.SuspendLayout();
            this.panelAuth.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.Gainsboro;
            this.panelTitle.Controls.Add(this.lbTitle);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(318, 38);
            // 
            // lbTitle
            //
            this.lbTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbTitle.Location = new System.Drawing.Point(3, 9);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(312, 20);
            this.lbTitle.Text = "This has been detected as a Rescan";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelReasonCode
            // 
            this.panelReasonCode.BackColor = System.Drawing.Color.Gainsboro;
            this.panelReasonCode.Controls.Add(this.edReasonCode);
            this.panelReasonCode.Controls.Add(this.lbReasonCode);
            this.panelReasonCode.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelReasonCode.Location = new System.Drawing.Point(0, 38);
            this.panelReasonCode.Name = "panelReasonCode";
            this.panelReasonCode.Size = new System.Drawing.Size(318, 38);
            // 
            // edReasonCode
            //
            this.edReasonCode.Location = new System.Drawing.Point(119, 8);
            this.edReasonCode.Name = "edReasonCode";
            this.edReasonCode.Size = new System.Drawing.Size(187, 23);
            this.edReasonCode.TabIndex = 1;
            // 
            // lbReasonCode
            //
            this.lbReasonCode.Location = new System.Drawing.Point(7, 9);
            this.lbReasonCode.Name = "lbReasonCode";
            this.lbReasonCode.Size = new System.Drawing.Size(106, 20);
            this.lbReasonCode.Text = "Reason Code:";
            this.lbReasonCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight; 
            // 
            // panelAuth
            // 
            this.panelAuth.BackColor = System.Drawing.Color.Gainsboro;
            this.panelAuth.Controls.Add(this.edAuth);
            this.panelAuth.Controls.Add(this.lbAuth);
            this.panelAuth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAuth.Location = new System.Drawing.Point(0, 76);
            this.panelAuth.Name = "panelAuth";
            this.panelAuth.Size = new System.Drawing.Size(318, 199);
            // 
            // edAuth
            // 
            this.edAuth.Location = new System.Drawing.Point(119, 8);
            this.edAuth.Name = "edAuth";
            this.edAuth.Size = new System.Drawing.Size(187, 23);
            this.edAuth.TabIndex = 3;
            // 
            // lbAuth
            // 
            this.lbAuth.Location = new System.Drawing.Point(7, 9);
            this.lbAuth.Name = "lbAuth";
            this.lbAuth.Size = new System.Drawing.Size(106, 20);
            this.lbAuth.Text = "Authorisation:";
            this.lbAuth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Gainsboro;
            this.panelBottom.Controls.Add(this.statusBar);
            this.panelBottom.Controls.Add(this.btBack);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 209);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(318, 66);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 42);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(318, 24);
            // 
            // btBack
            //
            this.btBack.BackColor = Color.DimGray;
            this.btBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btBack.ForeColor = Color.White;
            this.btBack.Location = new System.Drawing.Point(7, 6);
            this.btBack.Name = "btBack";
            this.btBack.Size = new System.Drawing.Size(85, 31);
            this.btBack.TabIndex = 1;
            this.btBack.Text = "< Back";
            this.btBack.Click += new System.EventHandler(this.btBack_Click);
            // 
            // frmRescan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(318, 275);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelAuth);
            this.Controls.Add(this.panelReasonCode);
            this.Controls.Add(this.panelTitle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRescan";
            this.Text = "ZalvaTra - Rescan";
            this.Closed += new System.EventHandler(this.frmRescan_Closed);
            this.panelTitle.ResumeLayout(false);
            this.panelReasonCode.ResumeLayout(false);
            this.panelAuth.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        


    }
}
