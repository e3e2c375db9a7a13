/*
 * Owns at most one barcode reader and wraps its lifecycle and scanning calls. InitBarcode creates
 * the reader for the first supported device and sets trigger aiming. TermBarcode cancels any scan,
 * disposes the reader and clears the field so InitBarcode can run again. StartScan takes the
 * trigger mode from the global config and starts a timed scan, StopScan cancels it, and the
 * Attach/Detach methods forward handlers to the reader's scan and status events. Apart from
 * InitBarcode, each method does nothing when no reader exists. The three caught library exception
 * types are shown in a message box instead of being rethrown, and any other exception propagates.
 */
using System.Windows.Forms;
using Symbol.Barcode2;

namespace ZalvaTra
{
    /// <summary>
    /// Barcode API class.
    /// </summary>
    public class ScanAPI
    {
	    public Barcode2 myBarcode2 = null;		
		
        /// <summary>
        /// Initial barcode.
        /// </summary>
        public bool InitBarcode()
        {
            // A reader already exists, so the method reports failure without creating a second
            // reader or changing the first.
            if (myBarcode2 != null)
            {
                return false;
            }
            try
            {
                // Uses the first supported device. The field is assigned before configuration so
                // that a failure below can be cleaned up by TermBarcode.
                myBarcode2 = new Barcode2(Symbol.Barcode2.Devices.SupportedDevices[0]);
            
                // Imager and laser readers get trigger aiming, and any other reader type keeps its
                // current aim setting.
                switch( myBarcode2.Config.Reader.ReaderType )
                {
                case Symbol.Barcode2.READER_TYPES.IMAGER:
					myBarcode2.Config.Reader.ReaderSpecific.ImagerSpecific.AimType = Symbol.Barcode2.AIM_TYPE.AIM_TYPE_TRIGGER;
					break;
                case Symbol.Barcode2.READER_TYPES.LASER:
					myBarcode2.Config.Reader.ReaderSpecific.LaserSpecific.AimType = Symbol.Barcode2.AIM_TYPE.AIM_TYPE_TRIGGER;
					break;
                }
            // Applies the reader settings changed above.
            myBarcode2.Config.Reader.Set();
            }
            catch(Symbol.Barcode2.OperationFailureException ex)
            {
                MessageBox.Show("InitBarcode\nOperationFailure\n" + ex.Message + 
                    "\nResult = " + (Symbol.Barcode2.Results)ex.Result);
                // Disposes the partly configured reader and clears the field, so a later
                // InitBarcode call can start over.
                TermBarcode();
                return false;
            }
            catch(Symbol.Barcode2.InvalidRequestException ex)
            {
                MessageBox.Show("InitBarcode\nInvalidRequest\n" + ex.Message);
                TermBarcode();
                return false;
            }
            catch(Symbol.Barcode2.InvalidIndexerException ex)
            {
                MessageBox.Show("InitBarcode\nInvalidIndexer\n" + ex.Message);
                TermBarcode();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Terminate barcode.
        /// </summary>
        public void TermBarcode()
        {
            if (myBarcode2 != null)
            {
                try
                {
					// cancel any pending scan and release it
					StopScan();
                    // If cancelling or disposing throws, the field is not cleared and the reader
                    // stays referenced.
                    myBarcode2.Dispose();
                    myBarcode2 = null;
                }
                catch(Symbol.Barcode2.OperationFailureException ex)
                {
                    MessageBox.Show("TermBarcode\nOperationFailure\n" + ex.Message + 
                        "\nResult = " + (Symbol.Barcode2.Results)ex.Result);
                }
                catch(Symbol.Barcode2.InvalidRequestException ex)
                {
                    MessageBox.Show("TermBarcode\nInvalidRequest\n" + ex.Message);
                }
                catch(Symbol.Barcode2.InvalidIndexerException ex)
                {
                    MessageBox.Show("TermBarcode\nInvalidIndexer\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Start scanning.
        /// </summary>
		public void StartScan()
		{
			if( myBarcode2 != null )
			{
				try
				{
					// Requires GlobalInstance.config to be assigned before scanning starts.
					if( ZalvaTra.GlobalInstance.config.triggerSoftAlways == true )
					{
						// SOFT mode
						if( myBarcode2.Config.TriggerMode != TRIGGERMODES.SOFT )
							myBarcode2.Config.TriggerMode = TRIGGERMODES.SOFT;
					}
                    else
                    {
					// HARD mode
						myBarcode2.Config.TriggerMode = TRIGGERMODES.HARD;
					}
					myBarcode2.Config.ScanDataSize = 7905;
					// 10*1000 gives a 10000 ms (10 second) scan window. ScanDataSize and the
					// trigger mode are set again on every start.
					myBarcode2.Scan(10*1000);		// sent parameter is scan duration (in milliseconds) 
				}
				catch(Symbol.Barcode2.OperationFailureException ex)
				{
					MessageBox.Show("StartScan\nOperationFailure\n" + ex.Message + 
						"\nResult = " + (Symbol.Barcode2.Results)ex.Result);
				}
				catch(Symbol.Barcode2.InvalidRequestException ex)
				{
					MessageBox.Show("StartScan\nInvalidRequest\n" + ex.Message);
				}
				catch(Symbol.Barcode2.InvalidIndexerException ex)
				{
					MessageBox.Show("StartScan\nInvalidIndexer\n" + ex.Message);
				}
			}
		}
	
		/// <summary>
		/// Stop scanning.
		/// </summary>
        public void StopScan()
        {
			if( myBarcode2 != null )
			{
				try
				{
					myBarcode2.ScanCancel();
				}
				catch(Symbol.Barcode2.OperationFailureException ex)
				{
					MessageBox.Show("StopScan\nOperationFailure\n" + ex.Message + 
						"\nResult = " + (Symbol.Barcode2.Results)ex.Result);
				}
				catch(Symbol.Barcode2.InvalidRequestException ex)
				{
					MessageBox.Show("StopScan\nInvalidRequest\n" + ex.Message);
				}
				catch(Symbol.Barcode2.InvalidIndexerException ex)
				{
					MessageBox.Show("StopScan\nInvalidIndexer\n" + ex.Message);
				}
			}
		}
	
		/// <summary>
		/// System only reference to the barcode object.
		/// </summary>
		public Symbol.Barcode2.Barcode2 Barcode2
		{
			get	{ return myBarcode2; }
		}
	
		/// <summary>
		/// A handler passed before a reader exists is dropped, because there is no event to
		/// subscribe it to.
		/// </summary>
		public void AttachScanNotify(Symbol.Barcode2.Barcode2.OnScanHandler ScanNotifyHandler)
		{
			if( myBarcode2 != null )
			{
				myBarcode2.OnScan += ScanNotifyHandler;
			}
		}
	
		public void DetachScanNotify(Symbol.Barcode2.Barcode2.OnScanHandler ScanNotifyHandler)
		{
			if( myBarcode2 != null )
			{
				myBarcode2.OnScan -= ScanNotifyHandler;
			}
		}
		public void AttachStatusNotify(Symbol.Barcode2.Barcode2.OnStatusHandler StatusNotifyHandler)
		{
			if( myBarcode2 != null )
			{
				myBarcode2.OnStatus += StatusNotifyHandler;
			}
		}
		public void DetachStatusNotify(Symbol.Barcode2.Barcode2.OnStatusHandler StatusNotifyHandler)
		{
			if( myBarcode2 != null )
			{
				myBarcode2.OnStatus -= StatusNotifyHandler;
			}
		}
	}

	public delegate void ScanEvent(object sender);
}
