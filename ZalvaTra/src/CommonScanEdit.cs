/*
 * Text-box helpers that turn a typed or scanned barcode into a checked value. Each helper hooks
 * its TextBox so that Enter runs Scan. Scan passes the text to CheckBarcode and calls the callback
 * given at construction, with the helper as the argument, only when the check returns true. The
 * base check drops the first character and requires the rest to parse as an Int32; when it fails,
 * it shows a message and empties the box. The authorisation helper adds a leading-E test before
 * the base check and a web service lookup after it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Symbol.Barcode2;

using ZalvaTra.VelronixWS;

namespace ZalvaTra
{
    public abstract class CommonScanEdit
    {
        protected TextBox Edit;
        protected ScanEvent _onAfterCorrectScan;

        public abstract void Scan();

        #region Check Barcode

        /// <summary>
        /// The first character is cut before parsing. The value must have at least one character,
        /// which the authorisation override checks before calling here. Because value is passed by
        /// ref, the caller gets the trimmed text back whether or not the check passes. For example,
        /// "E1234" comes back as "1234" with true, and "E12A" comes back as "12A" with false.
        /// </summary>
        public virtual bool CheckBarcode(ref string value)
        {
                bool result = false;
                value = value.Remove(0, 1);
                try
                {
                    // The number is discarded, because only the parse matters. Non-digits and
                    // numbers outside the Int32 range both throw, and both land in the catch.
                    Convert.ToInt32(value);
                    result = true;
                }
                catch
                {
                    MessageBox.Show("Please scan the correct Barcode");
                    Edit.Text = string.Empty;
                }
                return result;
        }

        #endregion

        /// <summary>
        /// Only a carriage return, the Enter key, triggers Scan. Every other key is left to the
        /// TextBox as usual.
        /// </summary>
        public void _onKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                Scan();
        }

        /// <summary>
        /// The KeyPress subscription made here is what connects the box to Scan.
        /// </summary>
        public CommonScanEdit(TextBox edit, ScanEvent onAfterCorrectScan)
        {
            Edit = edit;
            Edit.KeyPress += new KeyPressEventHandler(_onKeyPress);
            _onAfterCorrectScan = onAfterCorrectScan;
        }
    }

    public class AuthorisationScanEdit : CommonScanEdit
    {
        public override void Scan()
        {
            string value = Edit.Text;
            if (CheckBarcode(ref value))
                _onAfterCorrectScan(this);
        }

        public override bool CheckBarcode(ref string value)
        {
            bool result = false;
            // Emptiness is tested first so that indexing [0] cannot fail. ToUpper lets "e1234"
            // pass as well as "E1234".
            if (value == string.Empty || value.ToUpper()[0] != 'E')
            {
                MessageBox.Show("Incorrect format of Employee barcode");
                Edit.Text = string.Empty;
                return result;
            }
            if (!base.CheckBarcode(ref value))
                return result;
            // After the base check, value holds only the digits, so this second conversion cannot
            // fail.
            AuthorisationEmployee authEmp = WebService.CheckAuthorisationEmployee(Convert.ToInt32(value));
            if (authEmp == AuthorisationEmployee.NotFound)
            {
                MessageBox.Show("Employee not found");
                Edit.Text = string.Empty;
            }
            if (authEmp == AuthorisationEmployee.NotAuthorised)
            {
                MessageBox.Show("This Employee is not authorised");
                Edit.Text = string.Empty;
            }
            // Any lookup result other than OK leaves result false. Only NotFound and NotAuthorised
            // show a message.
            if (authEmp == AuthorisationEmployee.OK)
                result = true;
            return result;
        }

        public AuthorisationScanEdit(TextBox edit, ScanEvent onAfterCorrectScan)
            : base(edit, onAfterCorrectScan)
        {
        }
    }

    public class ReasonCodeScanEdit : CommonScanEdit
    {
        public bool IsAuthorisationRequired;
        public int RescanReasonCodeID;

        public override void Scan()
        {
            string value = Edit.Text;
            if (CheckBarcode(ref value))
                _onAfterCorrectScan(this);
        }

        /// <summary>
        /// Both public fields are reset on every scan before the result is returned.
        /// </summary>
        public override bool CheckBarcode(ref string value)
        {
            IsAuthorisationRequired = false;
            RescanReasonCodeID = 0;
            return false;
        }

        public ReasonCodeScanEdit(TextBox edit, ScanEvent onAfterCorrectScan)
            : base(edit, onAfterCorrectScan)
        {
        }
    }
}
