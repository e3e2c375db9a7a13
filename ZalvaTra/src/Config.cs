using System;
using System.Windows.Forms;

namespace ZalvaTra
{
	/// <summary>
	/// Config object is global at the application context level. It contains all control objects that used
	/// and need to be notified by this app on some event (new barcode scan, barcode connect/disconnect, etc).
	/// </summary>
	public class Config : System.IDisposable
	{
		/// <summary>
		/// Settings that switch optional shop floor behaviour on or off.
		/// </summary>
		public class VelronixParameters
		{
			public bool isUseShopfloor;
			public bool isEnableSerialNoSFS;
			public bool IsMandatoryPickListBatchNoScan;
			public int UserActivityUpdateTime;
		};
		
		public VelronixParameters velronixParameter;
			
		public string WSUrl;
		public bool triggerSoftAlways;
		public string login;

		public ScanAPI scanAPI = null;
		public AudioAPI audioAPI = null;				// Audio object
		
		public bool isBarcodeInitiated = false;			// Barcode is succesfully initiated
		
		// Ext. notify handlers
		public Symbol.Barcode2.Barcode2.OnScanHandler scanNotifyHandler = null; 
		/// <summary>
		/// Kept in a field so the same delegate instance is attached to the scanner.
		/// </summary>
		Symbol.Barcode2.Barcode2.OnStatusHandler statusNotifyHandler = null;
				
		// External objects
		public StatusBar statusBar = null;
		public frmMain main = null;
		public Form scan = null;
	
		// Velronix 
		public string permissions = "";
		public string deviceName = "MobileDevice";
		/// <summary>
		/// Read by the main form's Closing handler; while true the main form refuses to close.
		/// </summary>
		public bool isAuthorized = false;
		public int operatorID = 0;
			
		/// <summary>
		/// Constructor.
		/// </summary>
		public Config()
		{
			// The device name is made unique per device by appending the local IP address.
			deviceName = "MobileDevice-" + Common.GetLocalIPAddress();
			this.velronixParameter = new VelronixParameters();
			this.scanAPI = new ScanAPI();
			this.audioAPI = new AudioAPI();
			
			// Scanner init must run before the status handler is attached, because attaching does
			// nothing while the scanner object is null.
			this.isBarcodeInitiated = this.scanAPI.InitBarcode();
			if( this.isBarcodeInitiated == false )
			{
				// Device is not initiated - close the application
				MessageBox.Show("Barcode device was now initialized");
				// Application.Exit does not stop this constructor; the audio object is already
				// built and the config is still returned.
				Application.Exit();
			}
			else
			{
				// Notify me about any status changes (press/release button, change config, disconnect/connect, etc)
				statusNotifyHandler = new Symbol.Barcode2.Barcode2.OnStatusHandler(this.barcode2_StatusNotify);  
				scanAPI.AttachStatusNotify(statusNotifyHandler);
			}
		}
			
		/// <summary>
		/// Release resources.
		/// </summary>
		public void Dispose()
		{
			this.scanAPI.TermBarcode();
			this.audioAPI.TermAudio();
		}

		/// <summary>
		///	Handler for input adapter status change (connect/disconnect).
		/// </summary>
		private void barcode2_StatusNotify(Symbol.Barcode2.StatusData statusData)
		{
			// Status events before a status bar is assigned are ignored.
			if( statusBar == null ) return;

			switch( statusData.State )
			{
				case Symbol.Barcode2.States.IDLE:
					statusBar.Text = "Press trigger to scan";
					break;
				case Symbol.Barcode2.States.READ:
					// Button is pressed
					statusBar.Text = "Aim at barcode to scan";
					break;
				default:
					// Received event to say that the device is either connected or disconnected
					statusBar.Text = statusData.Text;
					break;
			}
		}
		
		public bool checkVerIsCorrect()
		{
			// The dots are removed from the service version before comparing, so "1.2.3" becomes
			// 123 and is compared with the minimum as a number.
			bool isWSVerCorrect = ( Convert.ToInt32(WebService.GetVersionWS().Replace(".","")) >= Constants.MIN_WS_VER );
			bool isDBVerCorrect = ( WebService.GetVersionDB() >= Constants.MIN_DB_VER );
			return ( isWSVerCorrect && isDBVerCorrect );
		}
		
		// Play sound
		public void playOK()
		{
			audioAPI.PlaySound("ok.wav");
		}
		public void playError()
		{
			audioAPI.PlaySound("error.wav");
		}
		/// <summary>
		/// Any positive result code plays the OK sound; zero or a negative code plays the error
		/// sound.
		/// </summary>
		public void playResult( VelronixWS.CMResult result )
		{
			if( result.code > 0 )
				playOK();
			else
				playError();
		}
	}
}
