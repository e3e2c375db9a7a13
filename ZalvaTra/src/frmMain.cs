/*
 * Main menu form shown after login. On load it enables five scan buttons from a permission string
 * in the global config and shows the app, web-service and database versions. Each scan button
 * opens a frmScan of the matching type and stores it in config.scan. Log Out calls the web service
 * and then closes the form, and any close is refused while the config still marks the operator as
 * authorized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalvaTra
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		public frmLogin formSender = null;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Button btQCBlindScan;
		private System.Windows.Forms.Button btDespatchOrderScan;
		private System.Windows.Forms.Button btBlindMadeScan;
		private System.Windows.Forms.Button btWIPBlindScan;
		private System.Windows.Forms.Button btBlindProcessScan;
		private System.Windows.Forms.Button btLogOut;
		private System.Windows.Forms.Label lbWSVer;
		private System.Windows.Forms.Label lbAppVer;
		private System.Windows.Forms.Button btMiscScan;

		/// <summary>
		/// Characters 0 to 4 of permissions each gate one button: '1' enables it and any other
		/// character disables it. For example, "10110" enables Blind Process, Blind Made and
		/// Despatch Order but not WIP or QC. A string shorter than five characters makes Substring
		/// throw. Log Out and Misc Scan are not affected.
		/// </summary>
		private void LoadPermissions()
		{
			bool read_BlindProcessScan = ( GlobalInstance.config.permissions.Substring(0,1) == "1" );
			bool read_WIPBlindScan = ( GlobalInstance.config.permissions.Substring(1,1) == "1" );
			bool read_BlindMadeScan = ( GlobalInstance.config.permissions.Substring(2,1) == "1" );
			bool read_DespatchOrderScan = ( GlobalInstance.config.permissions.Substring(3,1) == "1" );
			bool read_QCBlindScan = ( GlobalInstance.config.permissions.Substring(4,1) == "1" );

			btBlindProcessScan.Enabled = read_BlindProcessScan;
			btWIPBlindScan.Enabled = read_WIPBlindScan;
			btBlindMadeScan.Enabled = read_BlindMadeScan;
			btDespatchOrderScan.Enabled = read_DespatchOrderScan;
			btQCBlindScan.Enabled = read_QCBlindScan;
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Stores the login form that opened this one in formSender.
		/// </summary>
		public frmMain(frmLogin sender)
		{
			this.formSender = sender;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any close attempt, including the one from Log Out, is cancelled with a message while
			// isAuthorized is still true.
			if (GlobalInstance.config.isAuthorized)
			{
				MessageBox.Show( Constants.OPERATOR_AUTHORIZED );
				e.Cancel = true;
			}
		}

		private void btLogOut_Click(object sender, System.EventArgs e)
		{
			WebService.Logout ();
			this.Close();
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			LoadPermissions();
			lbAppVer.Text = "App. ver. " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString ();
			// Both versions are fetched from the web service each time the form loads, so the load
			// waits on those calls.
			lbWSVer.Text = "WS ver. " + WebService.GetVersionWS() + " DB " + WebService.GetVersionDB();
		}

		private void btBlindProcessScan_Click(object sender, System.EventArgs e)
		{
			// A new scan form is created on every click, and it replaces the reference held in
			// config.scan.
			GlobalInstance.config.scan = new frmScan(frmScan.ScanType.BlindProcessScan);
			GlobalInstance.config.scan.Show();
		}

		private void btWIPBlindScan_Click(object sender, System.EventArgs e)
		{
			GlobalInstance.config.scan = new frmScan(frmScan.ScanType.WIPBlindScan);
			GlobalInstance.config.scan.Show();
		}

		private void btBlindMadeScan_Click(object sender, System.EventArgs e)
		{
			GlobalInstance.config.scan = new frmScan(frmScan.ScanType.BlindMadeScan);
			GlobalInstance.config.scan.Show();
		}

		private void btQCBlindScan_Click(object sender, System.EventArgs e)
		{
			GlobalInstance.config.scan = new frmScan(frmScan.ScanType.QCBlindScan);
			GlobalInstance.config.scan.Show();
		}

		private void btDespatchOrderScan_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("This mode in developing");
		}

		private void btMiscScan_Click(object sender, System.EventArgs e)
		{
			GlobalInstance.config.scan = new frmScan(frmScan.ScanType.MiscScan);
			GlobalInstance.config.scan.Show();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.panel = new System.Windows.Forms.Panel();
			this.btLogOut = new System.Windows.Forms.Button();
			this.btQCBlindScan = new System.Windows.Forms.Button();
			this.btDespatchOrderScan = new System.Windows.Forms.Button();
			this.btBlindMadeScan = new System.Windows.Forms.Button();
			this.btWIPBlindScan = new System.Windows.Forms.Button();
			this.btBlindProcessScan = new System.Windows.Forms.Button();
			this.lbWSVer = new System.Windows.Forms.Label();
			this.lbAppVer = new System.Windows.Forms.Label();
			this.btMiscScan = new System.Windows.Forms.Button();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.BackColor = System.Drawing.Color.White;
			this.panel.Controls.Add( this.btMiscScan );
			this.panel.Controls.Add( this.btLogOut );
			this.panel.Controls.Add( this.btQCBlindScan );
			this.panel.Controls.Add( this.btDespatchOrderScan );
			this.panel.Controls.Add( this.btBlindMadeScan );
			this.panel.Controls.Add( this.btWIPBlindScan );
			this.panel.Controls.Add( this.btBlindProcessScan );
			this.panel.Location = new System.Drawing.Point(19, 30);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(276, 147);
			// 
			// btLogOut
			// 
			this.btLogOut.BackColor = System.Drawing.Color.DimGray;
			this.btLogOut.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btLogOut.ForeColor = System.Drawing.Color.White;
			this.btLogOut.Location = new System.Drawing.Point(140, 74);
			this.btLogOut.Name = "btLogOut";
			this.btLogOut.Size = new System.Drawing.Size(119, 56);
			this.btLogOut.TabIndex = 5;
			this.btLogOut.Text = "Log Out";
			this.btLogOut.Click += new System.EventHandler(this.btLogOut_Click);
			// 
			// btQCBlindScan
			// 
			this.btQCBlindScan.Location = new System.Drawing.Point(15, 74);
			this.btQCBlindScan.Name = "btQCBlindScan";
			this.btQCBlindScan.Size = new System.Drawing.Size(119, 25);
			this.btQCBlindScan.TabIndex = 2;
			this.btQCBlindScan.Text = "QC Blind Scan";
			this.btQCBlindScan.Click += new System.EventHandler(this.btQCBlindScan_Click);
			// 
			// btDespatchOrderScan
			// 
			this.btDespatchOrderScan.Location = new System.Drawing.Point(140, 12);
			this.btDespatchOrderScan.Name = "btDespatchOrderScan";
			this.btDespatchOrderScan.Size = new System.Drawing.Size(119, 25);
			this.btDespatchOrderScan.TabIndex = 4;
			this.btDespatchOrderScan.Text = "Desp. Order Scan";
			this.btDespatchOrderScan.Click += new System.EventHandler(this.btDespatchOrderScan_Click);
			// 
			// btBlindMadeScan
			// 
			this.btBlindMadeScan.Location = new System.Drawing.Point(15, 105);
			this.btBlindMadeScan.Name = "btBlindMadeScan";
			this.btBlindMadeScan.Size = new System.Drawing.Size(119, 25);
			this.btBlindMadeScan.TabIndex = 3;
			this.btBlindMadeScan.Text = "Blind Made Scan";
			this.btBlindMadeScan.Click += new System.EventHandler(this.btBlindMadeScan_Click);
			// 
			// btWIPBlindScan
			// 
			this.btWIPBlindScan.Location = new System.Drawing.Point(15, 43);
			this.btWIPBlindScan.Name = "btWIPBlindScan";
			this.btWIPBlindScan.Size = new System.Drawing.Size(119, 25);
			this.btWIPBlindScan.TabIndex = 1;
			this.btWIPBlindScan.Text = "WIP Blind Scan";
			this.btWIPBlindScan.Click += new System.EventHandler(this.btWIPBlindScan_Click);
			// 
			// btBlindProcessScan
			// 
			this.btBlindProcessScan.Location = new System.Drawing.Point(15, 12);
			this.btBlindProcessScan.Name = "btBlindProcessScan";
			this.btBlindProcessScan.Size = new System.Drawing.Size(119, 25);
			this.btBlindProcessScan.TabIndex = 0;
			this.btBlindProcessScan.Text = "Blind Proc. Scan";
			this.btBlindProcessScan.Click += new System.EventHandler(this.btBlindProcessScan_Click);
			// 
			// lbWSVer
			// 
			this.lbWSVer.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
			this.lbWSVer.ForeColor = System.Drawing.Color.Black;
			this.lbWSVer.Location = new System.Drawing.Point(3, 222);
			this.lbWSVer.Name = "lbWSVer";
			this.lbWSVer.Size = new System.Drawing.Size(315, 15);
			this.lbWSVer.Text = "ver";
			this.lbWSVer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbAppVer
			// 
			this.lbAppVer.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
			this.lbAppVer.ForeColor = System.Drawing.Color.Black;
			this.lbAppVer.Location = new System.Drawing.Point(3, 198);
			this.lbAppVer.Name = "lbAppVer";
			this.lbAppVer.Size = new System.Drawing.Size(315, 17);
			this.lbAppVer.Text = "ver";
			this.lbAppVer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btMiscScan
			// 
			this.btMiscScan.Location = new System.Drawing.Point(140, 43);
			this.btMiscScan.Name = "btMiscScan";
			this.btMiscScan.Size = new System.Drawing.Size(119, 25);
			this.btMiscScan.TabIndex = 6;
			this.btMiscScan.Text = "Misc Scan";
			this.btMiscScan.Click += new System.EventHandler(this.btMiscScan_Click);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Silver;
			this.ClientSize = new System.Drawing.Size(318, 275);
			this.Controls.Add( this.lbWSVer );
			this.Controls.Add( this.lbAppVer );
			this.Controls.Add( this.panel );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMain";
			this.Text = "ZalvaTra - General";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.panel.ResumeLayout( false );
			this.ResumeLayout( false );
		}
	}
}
