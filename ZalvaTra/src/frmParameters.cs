/*
 * Edits the web service URL and the "trigger soft always" flag held in the shared configuration.
 * Load copies both values into the controls. Save writes them back, persists them through
 * Parameters.Save and closes the form. Back closes without writing anything, so edits are lost.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalvaTra
{
	public class frmParameters : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label lbURL;
        private System.Windows.Forms.TextBox txtURL;
        private System.Windows.Forms.Button btBack;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.CheckBox cbTriggerSoftAlways;
        /// <summary>
        /// Необходимая переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmParameters()
        {
            //
            // Обязательный вызов для поддержки конструктора форм Windows
            //
            InitializeComponent();
        }

        private void btBack_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmParameters_Load(object sender, EventArgs e)
        {
            txtURL.Text = GlobalInstance.config.WSUrl;
            cbTriggerSoftAlways.Checked = GlobalInstance.config.triggerSoftAlways;
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            // The URL is stored exactly as typed, including an empty string, with no format check.
            GlobalInstance.config.WSUrl = txtURL.Text;
            GlobalInstance.config.triggerSoftAlways = cbTriggerSoftAlways.Checked;
            // This persists the values just assigned, so Parameters.Save must follow the two
            // assignments above.
            Parameters.Save();
            Close();
        }
        #region Кода, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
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
            lbURL = new Label();
            txtURL = new TextBox();
            btBack = new Button();
            btSave = new Button();
            cbTriggerSoftAlways = new CheckBox();
            SuspendLayout();
            // 
            // lbURL
            // 
            lbURL.Location = new Point(15, 42);
            lbURL.Name = "lbURL";
            lbURL.Size = new Size(281, 20);
            lbURL.Text = "WEB Service URL";
            // 
            // txtURL
            // 
            txtURL.Location = new Point(15, 65);
            txtURL.Name = "txtURL";
            txtURL.Size = new Size(281, 23);
            txtURL.TabIndex = 1;
            // 
            // btBack
            // 
            btBack.BackColor = Color.DimGray;
            btBack.ForeColor = Color.White;
            btBack.Location = new Point(15, 210);
            btBack.Name = "btBack";
            btBack.Size = new Size(87, 35);
            btBack.TabIndex = 2;
            btBack.Text = "< Back";
            btBack.Click += new EventHandler(btBack_Click);
            // 
            // btSave
            // 
            btSave.BackColor = Color.DimGray;
            btSave.ForeColor = Color.White;
            btSave.Location = new Point(209, 210);
            btSave.Name = "btSave";
            btSave.Size = new Size(87, 35);
            btSave.TabIndex = 3;
            btSave.Text = "Save";
            btSave.Click += new EventHandler(btSave_Click);
            // 
            // cbTriggerSoftAlways
            // 
            cbTriggerSoftAlways.Location = new Point(11, 94);
            cbTriggerSoftAlways.Name = "cbTriggerSoftAlways";
            cbTriggerSoftAlways.Size = new Size(186, 20);
            cbTriggerSoftAlways.TabIndex = 5;
            cbTriggerSoftAlways.Text = "Trigger Soft Always";
            // 
            // frmParameters
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            BackColor = Color.Silver;
            ClientSize = new Size(318, 275);
            Controls.Add(cbTriggerSoftAlways);
            Controls.Add(btSave);
            Controls.Add(btBack);
            Controls.Add(txtURL);
            Controls.Add(lbURL);
            Name = "frmParameters";
            Text = "ZalvaTra - Parameters";
            Load += new EventHandler(frmParameters_Load);
            ResumeLayout(false);
        }
        #endregion
    }
}
