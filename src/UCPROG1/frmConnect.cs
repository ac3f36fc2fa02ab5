/*
 * Dialog that reports connection retries and lets the user stop them. The constructor fills its
 * texts from the resource, with lblRetries left empty until the first retry. IncrementRetries can
 * be called from any thread: it counts the attempt, raises the cancel flag at the limit, and
 * updates the label on the UI thread. Whoever runs the attempts reads Cancel, which the Cancel
 * button or the retry limit sets.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SELBERO.DTM.UI.Controls;
using SELBERO.DTM.General;

namespace SELBERO.DTM.UCPROG1
{
	/// <summary> 
	/// Summary description for frmConnect.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	internal class frmConnect : System.Windows.Forms.Form
	{
    /// <summary>
    /// The 10000th call to IncrementRetries sets the cancel flag.
    /// </summary>
    const int CMAX_RETRIES = 10000;
    private System.Windows.Forms.Label lblComment;
    private System.Windows.Forms.Button btCancel;
    private System.Windows.Forms.Label lblRetries;
    private SELBERO.DTM.UI.Controls.ctrlHeaderControl ctrlHeader;

		// Required designer variable.
		private System.ComponentModel.Container components = null;
    /// <summary>
    /// Only ever set to true, by the button or the retry limit, so a cancelled form stays
    /// cancelled.
    /// </summary>
    private bool m_Cancel;
    /// <summary>
    /// Template in which "%s1" is replaced by the current retry count.
    /// </summary>
    private string m_RetryString;
    private int m_RetryCount;

		public frmConnect(CWGenericBase.PacResource resource,string dtmname,string devicepicfilename)
		{
      m_Cancel = false;
      m_RetryString = "";
      m_RetryCount = 0;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
      this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
      ctrlHeader.SetDeviceLogo(devicepicfilename);
      ctrlHeader.SetDeviceName(dtmname);
      ctrlHeader.SetDeviceDescription(ToolFunctions.GetLabel(resource,VAR.LabelDeviceDescription.ToString()));
      string formname = this.Name;
      lblRetries.Text = "";
      // Loads the retry template under the label's own name, while the label itself stays blank.
      m_RetryString = ToolFunctions.GetLabel(resource,formname,lblRetries.Name,"","",false);
      this.Text = ToolFunctions.GetLabel(resource,formname,formname,"",dtmname,false);
      btCancel.Text = ToolFunctions.GetLabel(resource,formname,btCancel.Name,btCancel.Text,"",false);
      lblComment.Text = ToolFunctions.GetLabel(resource,formname,lblComment.Name,lblComment.Text,"",false);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmConnect));
      this.ctrlHeader = new SELBERO.DTM.UI.Controls.ctrlHeaderControl();
      this.lblComment = new System.Windows.Forms.Label();
      this.btCancel = new System.Windows.Forms.Button();
      this.lblRetries = new System.Windows.Forms.Label();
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
      this.lblComment.Text = "The dtm tries to establish a connection with the device. This is only possible in the first 30 seconds after a power cycle. Please restart the device. For stopping " +
          "the connection press the Cancel button.";
      this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
      // frmConnect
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
      this.Name = "frmConnect";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "#Connect#";
      this.TopMost = true;
      this.ResumeLayout(false);

    }
		#endregion

    public bool Cancel 
    {
      get
      {
        return m_Cancel;
      }
    }

    internal int IncrementRetries()
    {
      m_RetryCount++;
      if (m_RetryCount>=CMAX_RETRIES)
      {
        m_Cancel = true;
      }
      // On the UI thread the label updates at once. From another thread BeginInvoke queues the
      // update and returns without waiting, so the label may trail the returned count.
      if (this.InvokeRequired == false)
      {
        this.UpdateRetries();
      }
      else
      {
        this.BeginInvoke(new DelegateUpdateRetries(this.UpdateRetries));
      }
      return m_RetryCount;
    }

    private void btCancel_Click(object sender, System.EventArgs e)
    {
      // Only raises the flag. Stopping the attempts is left to whoever reads Cancel.
      m_Cancel = true;
    }

    private delegate void DelegateUpdateRetries();
    void UpdateRetries()
    {
      // A queued update can run after the form is closed, so disposed or disposing forms are
      // skipped.
      if (this.IsDisposed==false)
      {
        if (this.Disposing==false)
        {
          // With the template "Retries: %s1" and a count of 3, the label shows "Retries: 3".
          lblRetries.Text = m_RetryString.Replace("%s1",m_RetryCount.ToString());
          // Repaints right away, so the count shows even while the thread is busy.
          lblRetries.Refresh();
        }
      }
    }
	}
}
