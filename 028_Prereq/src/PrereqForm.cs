using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using Prereq;

namespace Prereq
{
	/// <summary>
	/// Form that runs the system check and shows its progress.
	/// </summary>
	public class PrereqForm : System.Windows.Forms.Form
	{
		public bool bActivatedOnce;
		private System.Windows.Forms.Label lbl_SysCheckOne;
		private System.Windows.Forms.ProgressBar pbr_SystemCheck;
		private System.Windows.Forms.Label lbl_SystemCheckTwo;
		private System.Windows.Forms.Label lbl_SysChk3;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        string _ConfigFile;
        bool _FailOnError;
        string _OutputFile;

        PrereqConfigRunResults _Results;

        Thread oThread;

        public PrereqForm()
        {
            /* Required for Windows Form Designer support */
            InitializeComponent();

            this.Hide();
            this.Visible = false;
        }

        public PrereqForm(string ConfigFile, bool FailOnError, string OutputFile)
        {
            /* Required for Windows Form Designer support */
            InitializeComponent();

            this.Hide();
            this.Visible = false;

            this._ConfigFile = ConfigFile;
            this._FailOnError = FailOnError;
            this._OutputFile = OutputFile;
        }

		private void PrereqForm_Activated(object sender, System.EventArgs e)
		{
			// Activated fires every time the form regains focus, so the flag keeps the check from
			// starting more than once.
			if (bActivatedOnce == false)
			{
                btn_OK.Enabled = false;
                btn_Cancel.Enabled = false;
                
                // Lets the disabled buttons repaint before the worker thread starts.
                Application.DoEvents();

                //Create and start the thread
                oThread = new Thread(new ThreadStart(this.CheckSystem));
                // Runs the checks off the UI thread; the Update methods marshal back with
                // BeginInvoke.
                oThread.Start();

                bActivatedOnce = true;
			}
		}

        public void CheckSystem()
        {
            Prereq q = new Prereq(
                _ConfigFile,
                _FailOnError,
                _OutputFile,
                this
                );

            // Called on the worker thread, so everything in SetPrereqConfigRunResults runs there,
            // including message boxes and Application.Exit.
            SetPrereqConfigRunResults(
                q.Run()
                );
        }

        private void PrereqForm_Load(object sender, System.EventArgs e)
        {

        }

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
            Application.Exit();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
            Application.Exit();
		}

		private void btn_ViewLogFile_Click(object sender, System.EventArgs e)
		{
            string name= Path.GetFileName(WindowsIdentity.GetCurrent().Name).ToString();
            // Two levels above the ApplicationData folder, then the user name and "Application
            // Data", where the log file is opened from.
            string dir = Directory.GetParent(Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName).FullName;
            dir = string.Format(@"{0}\{1}\Application Data",dir,name);

            Process proc = new Process();
            proc.StartInfo.FileName = "notepad.exe";
            proc.StartInfo.Arguments = @dir + @"\SystemCheckLog.txt";
            proc.Start();
		}

        //Override Dispose method of base class.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_SysCheckOne = new System.Windows.Forms.Label();
            this.pbr_SystemCheck = new System.Windows.Forms.ProgressBar();
            this.lbl_SystemCheckTwo = new System.Windows.Forms.Label();
            this.lbl_SysChk3 = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_SysCheckOne
            // 
            this.lbl_SysCheckOne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_SysCheckOne.Location = new System.Drawing.Point(12, 29);
            this.lbl_SysCheckOne.Name = "lbl_SysCheckOne";
            this.lbl_SysCheckOne.Size = new System.Drawing.Size(428, 33);
            this.lbl_SysCheckOne.TabIndex = 0;
            this.lbl_SysCheckOne.Text = "Act! Setup will verify the system configuration to ensure proper setup. You may be asked to perform certain actions to allow proper setup of the application.";
            // 
            // pbr_SystemCheck
            // 
            this.pbr_SystemCheck.Location = new System.Drawing.Point(15, 135);
            this.pbr_SystemCheck.Name = "pbr_SystemCheck";
            this.pbr_SystemCheck.Size = new System.Drawing.Size(425, 20);
            this.pbr_SystemCheck.TabIndex = 1;
            // 
            // lbl_SystemCheckTwo
            // 
            this.lbl_SystemCheckTwo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_SystemCheckTwo.Location = new System.Drawing.Point(12, 231);
            this.lbl_SystemCheckTwo.Name = "lbl_SystemCheckTwo";
            this.lbl_SystemCheckTwo.Size = new System.Drawing.Size(428, 39);
            this.lbl_SystemCheckTwo.TabIndex = 3;
            this.lbl_SystemCheckTwo.Text = "Warning: If your Act! database is shared in a workgroup, all users must upgrade.  Synchronizing and backing up your database is recommended before proceeding.";
            // 
            // lbl_SysChk3
            // 
            this.lbl_SysChk3.Location = new System.Drawing.Point(12, 109);
            this.lbl_SysChk3.Name = "lbl_SysChk3";
            this.lbl_SysChk3.Size = new System.Drawing.Size(428, 23);
            this.lbl_SysChk3.TabIndex = 4;
            this.lbl_SysChk3.Text = "Checking OS Requirements...";
            // 
            // btn_OK
            // 
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(280, 301);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(77, 22);
            this.btn_OK.TabIndex = 5;
            this.btn_OK.Text = "&OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(363, 301);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(77, 22);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // PrereqForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 327);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.lbl_SysChk3);
            this.Controls.Add(this.lbl_SystemCheckTwo);
            this.Controls.Add(this.pbr_SystemCheck);
            this.Controls.Add(this.lbl_SysCheckOne);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrereqForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Activated += new System.EventHandler(this.PrereqForm_Activated);
            this.Load += new System.EventHandler(this.PrereqForm_Load);
            this.Text = "Act! System Check";
            this.ResumeLayout(false);

        }

        public void SetPrereqConfigRunResults(PrereqConfigRunResults Results)
        {
            this._Results = Results;

            // Only the first failed task is reported; its name must be a section in the output
            // file holding DisplayMessage and Severity, or GetValue throws.
            if (!this._Results.Success)
            {
                string strMessage = "";
                StreamReader oReader = new StreamReader(this._OutputFile);
                AccessINI ini = new AccessINI(oReader);
                oReader.Close ();
                //Retreive the message that should be displayed to the
                //user from the OutputFile
                strMessage = ini.GetValue(this._Results.FailedTaskNames[0].ToString(), "DisplayMessage");
                //If the severity level of the failed task was 1 we need to
                //display a dialog with the message back to the user
                if (ini.GetValue(this._Results.FailedTaskNames[0].ToString(), "Severity") == "1")
                {
                    MessageBox.Show(strMessage, Strings.Z_Title_short, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                    // Opens for writing under HKLM; a null key means it does not exist and Status
                    // is not set.
                    RegistryKey oReg = Registry.LocalMachine.OpenSubKey(@"Software\ACT\ACTSysCheck", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (oReg != null)
                    {
                        oReg.SetValue("Status", "failed");
                    }
                    else
                    {
                        MessageBox.Show(strMessage, "Set Reg Failed!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // Exits whether the run succeeded or failed.
            Application.Exit();
        }

        /// <summary>
        /// Used to update the system progress bar.
        /// </summary>
        /// <param name="_Increment">The amount to increment the progress bar.</param>
        public void UpdateProgressBar(int _Increment)
        {
            // Controls may only be touched on the thread that created them; BeginInvoke queues the
            // call there without waiting.
            if (this.InvokeRequired)	// check if we are in a different thread
            {
                this.BeginInvoke(new _UpdateProgressBar(UpdateProgressBar), 
                    new object[]{_Increment});	// if so, invoke from invoking thread
                return;
            }

            // if we havent returned yet, we are in the original thread
            this.pbr_SystemCheck.Increment(_Increment);		// modify needed control from invoking thread
        }

        /// <summary>
        /// Update the label that lets the users know what check we are processing.
        /// </summary>
        /// <param name="Msg">The message for the label.</param>
        public void UpdateUI(string Msg)
        {
            if (this.InvokeRequired)	// check if we are in a different thread
            {
                this.BeginInvoke(new _UpdateUI(UpdateUI), 
                    new object[]{Msg});	// if so, invoke from invoking thread
                return;
            }

            // if we havent returned yet, we are in the original thread
            lbl_SysChk3.Text = Msg;		// modify needed control from invoking thread
        }

        /// <summary>
        /// Enables or disables a button from any thread.
        /// </summary>
        /// <param name="b1">The Button to update</param>
        /// <param name="bFlag">The status to update the button to</param>
        public void UpdateButton(Button b1, bool bFlag)
        {
            if (this.InvokeRequired)	// check if we are in a different thread
            {
                this.BeginInvoke(new _UpdateButton(UpdateButton), 
                    new object[]{b1, bFlag});	// if so, invoke from invoking thread
                return;
            }

            // if we havent returned yet, we are in the original thread
            b1.Enabled = bFlag;		// modify needed control from invoking thread
        }
    }
}
