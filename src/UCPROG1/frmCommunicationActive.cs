/*
 * Shows a topmost fixed dialog with a Cancel button and a seconds countdown while the program
 * waits for a device answer. Clicking Cancel sets a flag that callers read through Cancel. Because
 * the button's DialogResult is Cancel, the click also ends a modal ShowDialog. A one-second timer,
 * enabled when the form is built, counts down the timeout, which is given in milliseconds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELBERO.DTM.UCPROG1
{
	/// <summary>
	/// Summary description for frmCommunicationActive.
	/// </summary>
	
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	internal class frmCommunicationActive : Form
	{
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Label lblRetries;
		private SELBERO.DTM.UI.Controls.ctrlHeaderControl ctrlHeader;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by btCancel_Click and never reset, so Cancel stays true once pressed.
		/// </summary>
		private bool m_Cancel;
		private System.Windows.Forms.Timer timTimer;
		/// <summary>
		/// Remaining wait in milliseconds, lowered by 1000 on each timer tick.
		/// </summary>
		private int m_Timeout;


		/// <summary> Event occurs when user pushed cancel button. </summary>
		public event System.EventHandler OnCancelClick
		{
			add
			{
				// Handlers join btCancel_Click on the same event. That handler was added first in
				// InitializeComponent, so it runs first and Cancel already reads true inside them.
				this.btCancel.Click += value;
			}
			remove
			{
				this.btCancel.Click -= value;
			}
		}


		/// <summary> Creates and initializes the communication active form. </summary>
		public frmCommunicationActive(CWGenericBase.PacResource resource , String dtmname, String devicepicfilename, int timeout)
		{
			this.m_Cancel = false;
			this.m_Timeout = 0;

			InitializeComponent();

			this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
			
			this.m_Timeout = timeout;

			this.ctrlHeader.SetDeviceLogo(devicepicfilename);
			this.ctrlHeader.SetDeviceName(dtmname);
			this.ctrlHeader.SetDeviceDescription(SELBERO.DTM.General.ToolFunctions.GetLabel(resource, SELBERO.DTM.UCPROG1.VAR.LabelDeviceDescription.ToString()));

			// Read after InitializeComponent, which sets Name, so the context is
			// frmCommunicationActive.
			String strContext = this.Name;

			// Hides the #RETRIES# placeholder until the first tick.
			this.lblRetries.Text = "";

			this.Text = SELBERO.DTM.General.ToolFunctions.GetLabel(resource, strContext , strContext, "", dtmname, false);
			this.btCancel.Text = SELBERO.DTM.General.ToolFunctions.GetLabel(resource, strContext , this.btCancel.Name, this.btCancel.Text, "", false);
			this.lblComment.Text = SELBERO.DTM.General.ToolFunctions.GetLabel(resource, strContext , this.lblComment.Name, this.lblComment.Text, "", false);
		}


		/// <summary> Clean up any resources used.</summary>		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SELBERO.DTM.UCPROG1.frmCommunicationActive));
			this.ctrlHeader = new SELBERO.DTM.UI.Controls.ctrlHeaderControl();
			this.lblComment = new System.Windows.Forms.Label();
			this.btCancel = new System.Windows.Forms.Button();
			this.lblRetries = new System.Windows.Forms.Label();
			this.timTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// ctrlHeader
			// 
			this.ctrlHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.ctrlHeader.Location = new System.Drawing.Point(0, 0);
			this.ctrlHeader.Name = "ctrlHeader";
			this.ctrlHeader.Size = new System.Drawing.Size(678, 90);
			this.ctrlHeader.TabIndex = 4;
			this.ctrlHeader.VariableDeviceDescription = "";
			this.ctrlHeader.VariableDeviceLogo = "";
			this.ctrlHeader.VariableDeviceName = "";
			// 
			// lblComment
			// 
			this.lblComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComment.Location = new System.Drawing.Point(8, 96);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(664, 64);
			this.lblComment.TabIndex = 5;
			this.lblComment.Text = "The dtm is waiting for a communication answer. For abortingcommunication press the" +
				" Cancel button.";
			this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(592, 172);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(84, 20);
			this.btCancel.TabIndex = 6;
			this.btCancel.Text = "#Cancel#";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// lblRetries
			// 
			this.lblRetries.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRetries.Location = new System.Drawing.Point(12, 172);
			this.lblRetries.Name = "lblRetries";
			this.lblRetries.Size = new System.Drawing.Size(148, 16);
			this.lblRetries.TabIndex = 7;
			this.lblRetries.Text = "#RETRIES#";
			// 
			// timTimer
			// 
			this.timTimer.Enabled = true;
			this.timTimer.Interval = 1000;
			this.timTimer.Tick += new System.EventHandler(this.timTimer_Tick);
			// 
			// frmCommunicationActive
			// 
			this.AcceptButton = this.btCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(678, 200);
			this.ControlBox = false;
			this.Controls.Add(this.lblRetries);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.lblComment);
			this.Controls.Add(this.ctrlHeader);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmCommunicationActive";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "#CommunicationActive#";
			this.TopMost = true;
			this.ResumeLayout(false);

		}

		/// <summary> Whether cancel button was pressed. </summary>
		public bool Cancel
		{
			get
			{
				return this.m_Cancel;
			}
		}
		

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.m_Cancel = true;
		}


		private void timTimer_Tick(object sender, System.EventArgs e)
		{
			if (  !Disposing && !IsDisposed && this.m_Timeout > 0 )
			{
				// Integer division floors the seconds: with 3500 the ticks show 3, 2, 1 and 0 sec,
				// then at -500 the guard stops updates and the label keeps 0 sec.
				this.lblRetries.Text = (this.m_Timeout / 1000).ToString() + " sec";
				this.lblRetries.Refresh();

				this.m_Timeout = this.m_Timeout - 1000;
			}
		}
	}
}
