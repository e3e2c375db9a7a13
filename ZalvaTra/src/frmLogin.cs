/*
 * Login screen and session keeper. On load it reads the saved parameters, checks that the web
 * service is reachable, and checks the service and database versions; a version mismatch closes
 * the form. A login with a non-empty name and password that the service accepts starts an activity
 * timer and opens the main form. Each tick reports activity to the service. When the service no
 * longer knows the login, the tick clears the authorised flag and closes the scan forms and the
 * main form. The form refuses to close while the operator is authorised.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalvaTra
{
    public class frmLogin : System.Windows.Forms.Form 
    {
        private StatusBar statusBar;
        private Button btParameter;
        private Button btLogin;
        private Timer timer;
        private PictureBox pictureBox;
        private TextBox txtLogin;
        private Label lbLogin;
        private Label lbPass;
        private TextBox txtPass;
        private Button btCancel;
        /// <summary>
        /// Необходимая переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmLogin()
        {
            // The wait cursor shows during designer setup, and then the previous cursor comes
            // back.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            Cursor.Current = currentCursor;
        }

        private void btParameter_Click(object sender, EventArgs e)
        {
            // The parameters form opens modeless, so each click opens another instance.
            new frmParameters().Show();
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            // Parameters are loaded before the first web service call.
            Parameters.Load();

            bool result = WebService.checkConnectToWS();
            if (!result)
            {
                MessageBox.Show(Constants.WS_NOT_AVAILABLE);
            }
            else
            {
                // The version check runs only after the connection check succeeds.
                result = GlobalInstance.config.checkVerIsCorrect();
                if (!result)
                {
                    // The service version is shown with its dots removed, so "1.2.3" prints as
                    // 123.
                    MessageBox.Show("Failed to load application. Incorrect version." + "\nApp. ver. " +
                        Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version) + "\nWS ver. " +
                        WebService.GetVersionWS().Replace(".","") + "\nMin WS ver. " +
                        Constants.MIN_WS_VER.ToString() + "\nDB ver. " +
                        WebService.GetVersionDB() + "\nMin DB ver. " +
                        Constants.MIN_DB_VER.ToString());
                    Close();
                }
                else
                    txtLogin.Text = GlobalInstance.config.login;
            }
        }

        private void frmLogin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While the operator is authorised, closing is cancelled. The timer tick clears the
            // flag when the session ends.
            if (GlobalInstance.config.isAuthorized)
            {
                MessageBox.Show(Constants.OPERATOR_AUTHORIZED);
                e.Cancel = true;
            }
        }

        private void btLogin_Click(object sender, EventArgs e)
        {
            // Only a fully empty field is refused. A name made of spaces goes on to the service.
            if (txtLogin.Text == String.Empty)
            {
                MessageBox.Show("Please enter Login");
                return;
            }
            if (txtPass.Text == String.Empty)
            {
                MessageBox.Show("Please enter Password");
                return;
            }
            if (WebService.Login(txtLogin.Text, txtPass.Text))
                loadMainScreen();
        }

        private void loadMainScreen()
        {
            int minutes = GlobalInstance.config.velronixParameter.UserActivityUpdateTime;
            // The setting is in minutes, and zero or negative values become one minute. For
            // example, 5 gives 300000 ms and 0 gives 60000 ms. Either way it replaces the
            // designer's 120000 ms interval.
            if (minutes <= 0)
                minutes = 1;
            timer.Interval = minutes * 60000;
            timer.Enabled = true;

            // The main form is kept in the config so that timer_Tick can close it later.
            GlobalInstance.config.main = new frmMain(this);
            GlobalInstance.config.main.Show();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            bool isLoginExists = WebService.UpdateUserActivity();
            // The timer is stopped first so no later tick repeats the teardown. The scan forms are
            // closed before the main form; a closing pick-list form hands back the one under it.
            if (!isLoginExists)
            {
                timer.Enabled = false;
                GlobalInstance.config.isAuthorized = false;
                // Each pass closes whatever form the config holds at that moment. The loop ends
                // only when a close leaves no other form in the config.
                while (GlobalInstance.config.scan != null)
                {
                    Form scan = GlobalInstance.config.scan;
                    GlobalInstance.config.scan = null;
                    scan.Close();
                }
                if (GlobalInstance.config.main != null)
                {
                    // The field is cleared after closing so that a later tick does not close the
                    // main form again.
                    GlobalInstance.config.main.Close();
                    GlobalInstance.config.main = null;
                }
            }
        }

        private void frmLogin_Closed(object sender, EventArgs e)
        {
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // This ends the whole message loop, not just this form, so the finally block in Main
            // runs next.
            Application.Exit();
        }
        #region Кода, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is only disposed when it was created, and only during explicit disposal.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btParameter = new System.Windows.Forms.Button();
            this.btLogin = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer();
            this.pictureBox = new PictureBox();
            this.txtLogin = new TextBox();
            this.lbLogin = new Label();
            this.lbPass = new Label();
            this.txtPass = new TextBox();
            this.btCancel = new Button();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 251);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(318, 24);
            // 
            // btParameter
            // 
            this.btParameter.BackColor = Color.FromArgb(224,224,224);
            this.btParameter.Location = new System.Drawing.Point(81, 209);
            this.btParameter.Name = "btParameter";
            this.btParameter.Size = new System.Drawing.Size(164, 26);
            this.btParameter.TabIndex = 3;
            this.btParameter.Text = "Parameters";
            this.btParameter.Click += new System.EventHandler(this.btParameter_Click);
            // 
            // btLogin
            // 
            this.btLogin.BackColor = Color.FromArgb(224, 224, 224);
            this.btLogin.Location = new System.Drawing.Point(81, 131);
            this.btLogin.Name = "btLogin";
            this.btLogin.Size = new System.Drawing.Size(78, 26);
            this.btLogin.TabIndex = 7;
            this.btLogin.Text = "Login";
            this.btLogin.Click += new System.EventHandler(this.btLogin_Click);
            // 
            // timer
            // 
            this.timer.Interval = 120000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // pictureBox
            //
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(318, 245);
            this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(81, 73);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(164, 23);
            this.txtLogin.TabIndex = 10;
            // 
            // lbLogin
            // 
            this.lbLogin.BackColor = Color.White;
            this.lbLogin.Location = new System.Drawing.Point(-6, 76);
            this.lbLogin.Name = "lbLogin";
            this.lbLogin.Size = new System.Drawing.Size(81, 20);
            this.lbLogin.Text = "Login:";
            this.lbLogin.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbPass
            // 
            this.lbPass.BackColor = Color.White;
            this.lbPass.Location = new System.Drawing.Point(7, 105);
            this.lbPass.Name = "lbPass";
            this.lbPass.Size = new System.Drawing.Size(68, 20);
            this.lbPass.Text = "Password:";
            this.lbPass.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(81, 102);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(164, 23);
            this.txtPass.TabIndex = 13;
            // 
            // btCancel
            // 
            this.btCancel.BackColor = Color.FromArgb(224, 224, 224);
            this.btCancel.Location = new System.Drawing.Point(167, 131);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(78, 26);
            this.btCancel.TabIndex = 15;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(318, 275);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.lbPass);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lbLogin);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.btLogin);
            this.Controls.Add(this.btParameter);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.pictureBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.Text = "ZalvaTra - Login";
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.Closed += new System.EventHandler(this.frmLogin_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmLogin_Closing);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
