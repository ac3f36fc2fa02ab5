/*
 * Builds a configuration page with a serial-port section and a physical-layer section, binding
 * each label, the port combo box and the settings text box to a named variable through
 * VariableName. The constructor first lets InitializeComponent create and place the controls with
 * empty variable names, then assigns the real names from VAR. Only the port combo box is wired to
 * OnVarChanged. Dispose releases the component container before handing off to the base class.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CWGuiControls.Container;
using CWGuiControls.GenericControl;
using SELBERO.DTM.UCPROG1;

namespace SELBERO.DTM.UI.Display
{
	/// <summary>
	/// Produkt 147-1  Service- /Konfigurationsschnittstelle
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ctrlDisplayConfiguration : ctrlBaseDisplayControl
	{
		#region private member
		private CWGuiControls.GenericControl.BaseLabel lblCSerialPort;
		private CWGuiControls.GenericControl.BaseLabel lblHeadlineSerialPort;
		private CWGuiControls.GenericControl.BaseComboBox cmbSerialPort;
		private CWGuiControls.GenericControl.BaseTextBox txtSerialSettings;
		private CWGuiControls.GenericControl.BaseLabel lblCSerialSettings;
		private CWGuiControls.GenericControl.BaseLabel lblHeadlinePhysicalLayer;
		private CWGuiControls.GenericControl.BaseLabel lblCLoad;
		private CWGuiControls.GenericControl.BaseLabel lblLoad;
		private CWGuiControls.GenericControl.BaseLabel lblLogic;
		private CWGuiControls.GenericControl.BaseLabel lblCLogic;
		private CWGuiControls.GenericControl.BaseLabel lblConnect;
		private CWGuiControls.GenericControl.BaseLabel lblCConnect;
		private CWGuiControls.GenericControl.BaseLabel lblPhsicInfo;

		private System.ComponentModel.Container components = null;
		#endregion

		#region public construction
		/// <summary>
		/// Constructor
		/// </summary>
		public ctrlDisplayConfiguration():base(	VAR.MenuConfiguration.ToString()
			, false )
		{
			// Must run first: the fields are null until it creates them, and it sets every
			// VariableName to empty, which would overwrite names assigned earlier.
			InitializeComponent();

			//LabelHeadline Serial Port
			this.lblHeadlineSerialPort.VariableName = VAR.LabelRs232Communication.ToString();

			//LabelSerialPort
			this.lblCSerialPort.VariableName = VAR.VarSerialPort.ToString();

			//ComboSerialPort
			this.cmbSerialPort.VariableName = VAR.VarSerialPort.ToString();
			// The settings text box and all labels use READONLY access, so the port selection is
			// the only change routed to OnVarChanged.
			this.cmbSerialPort.OnChanged += new CWGuiControls.DelegateOnChanged(OnVarChanged);

			//lblSerialSettings
			this.lblCSerialSettings.VariableName = VAR.VarSerialSettings.ToString();

			//txtSerialSettings
			this.txtSerialSettings.VariableName	= VAR.VarSerialSettings.ToString();

			//LabelHeadline Physical Layer
			this.lblHeadlinePhysicalLayer.VariableName	= VAR.LabelPhysicalLayer.ToString();

			// This label sits at x=360, to the right of the caption and value columns (28 to 350),
			// beside the load, logic and connect rows.
			this.lblPhsicInfo.VariableName				= VAR.LabelPhysicalLayerDescription.ToString();

			//lblCLoad
			this.lblCLoad.VariableName					= VAR.LabelPhysicalLayerLoad.ToString();

			//lblLoad
			this.lblLoad.VariableName					= VAR.LabelPhysicalLayerLoadDescription.ToString();

			//lblCLogic
			this.lblCLogic.VariableName					= VAR.LabelPhysicalLayerLogic.ToString();

			//lblLogic
			this.lblLogic.VariableName					= VAR.LabelPhysicalLayerLogicDescription.ToString();

			//lblCConnect
			this.lblCConnect.VariableName				= VAR.LabelPhysicalLayerConnect.ToString();

			//lblConnect
			this.lblConnect.VariableName				= VAR.LabelPhysicalLayerConnectDescription.ToString();

		}
		#endregion

		#region protected implementation
		/// <summary>
		/// Ressourcen freigeben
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
			// Runs whether disposing is true or false, after the owned components are freed.
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Caption labels sit at x=28, 136 wide and right-aligned, with values at x=172 or 174, 176
		/// wide. Rows step by 24 pixels: 136, 160 and 184.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblCSerialPort = new CWGuiControls.GenericControl.BaseLabel();
			this.lblHeadlineSerialPort = new CWGuiControls.GenericControl.BaseLabel();
			this.cmbSerialPort = new CWGuiControls.GenericControl.BaseComboBox();
			this.txtSerialSettings = new CWGuiControls.GenericControl.BaseTextBox();
			this.lblCSerialSettings = new CWGuiControls.GenericControl.BaseLabel();
			this.lblHeadlinePhysicalLayer = new CWGuiControls.GenericControl.BaseLabel();
			this.lblCLoad = new CWGuiControls.GenericControl.BaseLabel();
			this.lblLoad = new CWGuiControls.GenericControl.BaseLabel();
			this.lblLogic = new CWGuiControls.GenericControl.BaseLabel();
			this.lblCLogic = new CWGuiControls.GenericControl.BaseLabel();
			this.lblConnect = new CWGuiControls.GenericControl.BaseLabel();
			this.lblCConnect = new CWGuiControls.GenericControl.BaseLabel();
			this.lblPhsicInfo = new CWGuiControls.GenericControl.BaseLabel();
			this.SuspendLayout();
			// 
			// lblCSerialPort
			// 
			this.lblCSerialPort.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblCSerialPort.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblCSerialPort.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblCSerialPort.Location = new System.Drawing.Point(28, 44);
			this.lblCSerialPort.Name = "lblCSerialPort";
			this.lblCSerialPort.Size = new System.Drawing.Size(136, 20);
			this.lblCSerialPort.Supplement = "";
			this.lblCSerialPort.TabIndex = 10;
			this.lblCSerialPort.Text = "#Port#";
			this.lblCSerialPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCSerialPort.UseValidity = true;
			this.lblCSerialPort.VariableName = "";
			this.lblCSerialPort.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblHeadlineSerialPort
			// 
			this.lblHeadlineSerialPort.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblHeadlineSerialPort.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeadlineSerialPort.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblHeadlineSerialPort.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblHeadlineSerialPort.Location = new System.Drawing.Point(12, 12);
			this.lblHeadlineSerialPort.Name = "lblHeadlineSerialPort";
			this.lblHeadlineSerialPort.Size = new System.Drawing.Size(252, 24);
			this.lblHeadlineSerialPort.Supplement = "";
			this.lblHeadlineSerialPort.TabIndex = 10;
			this.lblHeadlineSerialPort.Text = "#Serial Port#";
			this.lblHeadlineSerialPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblHeadlineSerialPort.UseValidity = true;
			this.lblHeadlineSerialPort.VariableName = "";
			this.lblHeadlineSerialPort.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// cmbSerialPort
			// 
			this.cmbSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSerialPort.ItemVariable = "";
			this.cmbSerialPort.Location = new System.Drawing.Point(172, 44);
			this.cmbSerialPort.Name = "cmbSerialPort";
			this.cmbSerialPort.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.cmbSerialPort.Scope = "GLOBAL";
			this.cmbSerialPort.ShowEnumItems = CWGuiControls.GenericControl.enumSDKShowEnumItems.ShowEnumIndex_Only;
			this.cmbSerialPort.Size = new System.Drawing.Size(176, 21);
			this.cmbSerialPort.TabIndex = 27;
			// 
			// txtSerialSettings
			// 
			this.txtSerialSettings.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.txtSerialSettings.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.txtSerialSettings.Location = new System.Drawing.Point(172, 68);
			this.txtSerialSettings.MaxLength = 24;
			this.txtSerialSettings.Name = "txtSerialSettings";
			this.txtSerialSettings.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.txtSerialSettings.Size = new System.Drawing.Size(176, 20);
			this.txtSerialSettings.TabIndex = 31;
			this.txtSerialSettings.TabStop = false;
			this.txtSerialSettings.Text = "";
			this.txtSerialSettings.UseValidity = true;
			this.txtSerialSettings.ValidationVariableName = "";
			this.txtSerialSettings.ValidCharacters = "";
			this.txtSerialSettings.VariableName = "";
			// 
			// lblCSerialSettings
			// 
			this.lblCSerialSettings.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblCSerialSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCSerialSettings.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblCSerialSettings.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblCSerialSettings.Location = new System.Drawing.Point(28, 68);
			this.lblCSerialSettings.Name = "lblCSerialSettings";
			this.lblCSerialSettings.Size = new System.Drawing.Size(136, 20);
			this.lblCSerialSettings.Supplement = "";
			this.lblCSerialSettings.TabIndex = 30;
			this.lblCSerialSettings.Text = "#Settings#";
			this.lblCSerialSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCSerialSettings.UseValidity = true;
			this.lblCSerialSettings.VariableName = "";
			this.lblCSerialSettings.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblHeadlinePhysicalLayer
			// 
			this.lblHeadlinePhysicalLayer.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblHeadlinePhysicalLayer.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeadlinePhysicalLayer.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblHeadlinePhysicalLayer.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblHeadlinePhysicalLayer.Location = new System.Drawing.Point(12, 104);
			this.lblHeadlinePhysicalLayer.Name = "lblHeadlinePhysicalLayer";
			this.lblHeadlinePhysicalLayer.Size = new System.Drawing.Size(252, 24);
			this.lblHeadlinePhysicalLayer.Supplement = "";
			this.lblHeadlinePhysicalLayer.TabIndex = 32;
			this.lblHeadlinePhysicalLayer.Text = "#Physical Layer#";
			this.lblHeadlinePhysicalLayer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblHeadlinePhysicalLayer.UseValidity = true;
			this.lblHeadlinePhysicalLayer.VariableName = "";
			this.lblHeadlinePhysicalLayer.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblCLoad
			// 
			this.lblCLoad.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblCLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCLoad.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblCLoad.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblCLoad.Location = new System.Drawing.Point(28, 136);
			this.lblCLoad.Name = "lblCLoad";
			this.lblCLoad.Size = new System.Drawing.Size(136, 20);
			this.lblCLoad.Supplement = "";
			this.lblCLoad.TabIndex = 33;
			this.lblCLoad.Text = "#Load#";
			this.lblCLoad.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCLoad.UseValidity = true;
			this.lblCLoad.VariableName = "";
			this.lblCLoad.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblLoad
			// 
			this.lblLoad.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblLoad.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLoad.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblLoad.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblLoad.Location = new System.Drawing.Point(174, 136);
			this.lblLoad.Name = "lblLoad";
			this.lblLoad.Size = new System.Drawing.Size(176, 20);
			this.lblLoad.Supplement = "";
			this.lblLoad.TabIndex = 34;
			this.lblLoad.Text = "#Load#";
			this.lblLoad.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblLoad.UseValidity = true;
			this.lblLoad.VariableName = "";
			this.lblLoad.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblLogic
			// 
			this.lblLogic.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblLogic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblLogic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLogic.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblLogic.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblLogic.Location = new System.Drawing.Point(174, 160);
			this.lblLogic.Name = "lblLogic";
			this.lblLogic.Size = new System.Drawing.Size(176, 20);
			this.lblLogic.Supplement = "";
			this.lblLogic.TabIndex = 36;
			this.lblLogic.Text = "#Logic#";
			this.lblLogic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblLogic.UseValidity = true;
			this.lblLogic.VariableName = "";
			this.lblLogic.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblCLogic
			// 
			this.lblCLogic.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblCLogic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCLogic.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblCLogic.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblCLogic.Location = new System.Drawing.Point(28, 160);
			this.lblCLogic.Name = "lblCLogic";
			this.lblCLogic.Size = new System.Drawing.Size(136, 20);
			this.lblCLogic.Supplement = "";
			this.lblCLogic.TabIndex = 35;
			this.lblCLogic.Text = "#Logic#";
			this.lblCLogic.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCLogic.UseValidity = true;
			this.lblCLogic.VariableName = "";
			this.lblCLogic.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblConnect
			// 
			this.lblConnect.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblConnect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblConnect.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblConnect.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblConnect.Location = new System.Drawing.Point(174, 184);
			this.lblConnect.Name = "lblConnect";
			this.lblConnect.Size = new System.Drawing.Size(176, 20);
			this.lblConnect.Supplement = "";
			this.lblConnect.TabIndex = 38;
			this.lblConnect.Text = "#Connect#";
			this.lblConnect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblConnect.UseValidity = true;
			this.lblConnect.VariableName = "";
			this.lblConnect.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblCConnect
			// 
			this.lblCConnect.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblCConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCConnect.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblCConnect.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblCConnect.Location = new System.Drawing.Point(28, 184);
			this.lblCConnect.Name = "lblCConnect";
			this.lblCConnect.Size = new System.Drawing.Size(136, 20);
			this.lblCConnect.Supplement = "";
			this.lblCConnect.TabIndex = 37;
			this.lblCConnect.Text = "#Connect#";
			this.lblCConnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCConnect.UseValidity = true;
			this.lblCConnect.VariableName = "";
			this.lblCConnect.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// lblPhsicInfo
			// 
			this.lblPhsicInfo.AccessType = SDKTYPELIBLib.enumSDKAccessType.READONLY;
			this.lblPhsicInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPhsicInfo.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.NONE;
			this.lblPhsicInfo.LabelUsage = CWGuiControls.enumSDKLabelUsage.LABELUSAGE_NORMAL;
			this.lblPhsicInfo.Location = new System.Drawing.Point(360, 104);
			this.lblPhsicInfo.Name = "lblPhsicInfo";
			this.lblPhsicInfo.Size = new System.Drawing.Size(228, 132);
			this.lblPhsicInfo.Supplement = "";
			this.lblPhsicInfo.TabIndex = 39;
			this.lblPhsicInfo.Text = "#Physic Info#";
			this.lblPhsicInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblPhsicInfo.UseValidity = true;
			this.lblPhsicInfo.VariableName = "";
			this.lblPhsicInfo.WriteValueMode = CWGuiControls.enumWriteValueMode.VALUE_ONLY;
			// 
			// ctrlDisplayConfiguration
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.lblPhsicInfo);
			this.Controls.Add(this.lblConnect);
			this.Controls.Add(this.lblCConnect);
			this.Controls.Add(this.lblLogic);
			this.Controls.Add(this.lblCLogic);
			this.Controls.Add(this.lblLoad);
			this.Controls.Add(this.lblCLoad);
			this.Controls.Add(this.lblHeadlinePhysicalLayer);
			this.Controls.Add(this.txtSerialSettings);
			this.Controls.Add(this.lblCSerialSettings);
			this.Controls.Add(this.cmbSerialPort);
			this.Controls.Add(this.lblCSerialPort);
			this.Controls.Add(this.lblHeadlineSerialPort);
			this.Name = "ctrlDisplayConfiguration";
			this.Size = new System.Drawing.Size(596, 276);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
