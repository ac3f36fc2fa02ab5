/*
 * Displays device information as labelled text boxes under two bold section headings split by a
 * thin separator. Each label and box pair is bound to the same variable name from VAR. The vendor,
 * device type, functions and part number boxes are read-only. The tag box is not marked ReadOnly,
 * and its changes go to OnVarChanged, inherited from the base control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELBERO.DTM.UI.Display
{
	/// <summary>
	/// This UserControl displays the Device Info.
	/// </summary>
	
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ctrlDisplayDeviceInfo : ctrlBaseDisplayControl
	{
		private System.ComponentModel.Container components;
		private CWGuiControls.GenericControl.BaseLabel lblCVendor;
		private CWGuiControls.GenericControl.BaseTextBox txtVendor;
		private CWGuiControls.GenericControl.BaseTextBox txtDeviceType;
		private CWGuiControls.GenericControl.BaseLabel lblCDeviceType;
		private CWGuiControls.GenericControl.BaseTextBox txtDeviceFunctions;
		private CWGuiControls.GenericControl.BaseLabel lblCDeviceFunctions;
		private CWGuiControls.GenericControl.BaseTextBox txtOrderNumber;
		private CWGuiControls.GenericControl.BaseLabel lblCOrderNumber;
		/// <summary>
		/// A group box only 4 pixels tall, used as a horizontal rule; it is anchored left and right
		/// so it widens with the control.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private CWGuiControls.GenericControl.BaseLabel lblMenuUserSpecificInfo;
		private CWGuiControls.GenericControl.BaseTextBox txtTag;
		private CWGuiControls.GenericControl.BaseLabel lblCTag;
		private CWGuiControls.GenericControl.BaseLabel lblMenuSensorInformation;

		/// <summary> Create a display control for device info. </summary>
		public ctrlDisplayDeviceInfo() : base(SELBERO.DTM.UCPROG1.VAR.MenuOverview.ToString(), false)
		{
			
			// Must come first: InitializeComponent sets every VariableName to an empty string, so
			// bindings assigned before it would be wiped out.
			InitializeComponent();

			this.lblMenuSensorInformation.VariableName = SELBERO.DTM.UCPROG1.VAR.LabelSensorInfo.ToString();

			this.lblCVendor.VariableName = SELBERO.DTM.UCPROG1.VAR.VarDeviceManufacturer.ToString();
			this.txtVendor.VariableName = SELBERO.DTM.UCPROG1.VAR.VarDeviceManufacturer.ToString();

			this.lblCDeviceType.VariableName = SELBERO.DTM.UCPROG1.VAR.VarDeviceType.ToString();
			this.txtDeviceType.VariableName = SELBERO.DTM.UCPROG1.VAR.VarDeviceType.ToString();

			this.lblCDeviceFunctions.VariableName = SELBERO.DTM.UCPROG1.VAR.VarDeviceFunction.ToString();
			this.txtDeviceFunctions.VariableName = SELBERO.DTM.UCPROG1.VAR.VarDeviceFunction.ToString();

			this.lblCOrderNumber.VariableName = SELBERO.DTM.UCPROG1.VAR.VarDevicePartNumber.ToString();
			this.txtOrderNumber.VariableName = SELBERO.DTM.UCPROG1.VAR.VarDevicePartNumber.ToString();

			this.lblMenuUserSpecificInfo.VariableName = SELBERO.DTM.UCPROG1.VAR.LabelUserSpecificInfo.ToString();

			this.lblCTag.VariableName = SELBERO.DTM.UCPROG1.VAR.VarTag.ToString();
			this.txtTag.VariableName = SELBERO.DTM.UCPROG1.VAR.VarTag.ToString();
			this.txtTag.OnChanged += new CWGuiControls.DelegateOnChanged(OnVarChanged);
		}

		/// <summary> Clean up any resources used. </summary>		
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


		/// <summary>
		/// Lays out headings at y 8 and 164, four label and box rows 24 pixels apart from y 44, and
		/// the tag row at y 200. The tag is limited to 24 characters against 32 for the other
		/// boxes, and AutoScroll adds scroll bars when the 560 by 496 content no longer fits.
		/// </summary>
		private void InitializeComponent() 
		{
			this.lblMenuSensorInformation = new CWGuiControls.GenericControl.BaseLabel();
			this.lblCVendor = new CWGuiControls.GenericControl.BaseLabel();
			this.txtVendor = new CWGuiControls.GenericControl.BaseTextBox();
			this.txtDeviceType = new CWGuiControls.GenericControl.BaseTextBox();
			this.lblCDeviceType = new CWGuiControls.GenericControl.BaseLabel();
			this.txtDeviceFunctions = new CWGuiControls.GenericControl.BaseTextBox();
			this.lblCDeviceFunctions = new CWGuiControls.GenericControl.BaseLabel();
			this.txtOrderNumber = new CWGuiControls.GenericControl.BaseTextBox();
			this.lblCOrderNumber = new CWGuiControls.GenericControl.BaseLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblMenuUserSpecificInfo = new CWGuiControls.GenericControl.BaseLabel();
			this.txtTag = new CWGuiControls.GenericControl.BaseTextBox();
			this.lblCTag = new CWGuiControls.GenericControl.BaseLabel();
			this.SuspendLayout();
			// 
			// lblMenuSensorInformation
			// 			
			this.lblMenuSensorInformation.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.lblMenuSensorInformation.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMenuSensorInformation.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.SDK_MODULELABEL;
			this.lblMenuSensorInformation.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.lblMenuSensorInformation.Location = new System.Drawing.Point(8, 8);
			this.lblMenuSensorInformation.Name = "lblMenuSensorInformation";
			this.lblMenuSensorInformation.Size = new System.Drawing.Size(508, 23);
			this.lblMenuSensorInformation.TabIndex = 6;
			this.lblMenuSensorInformation.Text = "#MenuSensorInformation#";
			this.lblMenuSensorInformation.UseValidity = true;
			this.lblMenuSensorInformation.VariableName = "";
			// 
			// lblCVendor
			// 
			this.lblCVendor.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.lblCVendor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCVendor.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.SDK_MODULELABEL;
			this.lblCVendor.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.lblCVendor.Location = new System.Drawing.Point(36, 44);
			this.lblCVendor.Name = "lblCVendor";
			this.lblCVendor.Size = new System.Drawing.Size(136, 20);
			this.lblCVendor.TabIndex = 1;
			this.lblCVendor.Text = "#Vendor#";
			this.lblCVendor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCVendor.UseValidity = true;
			this.lblCVendor.VariableName = "";
			// 
			// txtVendor
			// 
			this.txtVendor.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.txtVendor.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.txtVendor.Location = new System.Drawing.Point(176, 44);
			this.txtVendor.MaxLength = 32;
			this.txtVendor.Name = "txtVendor";
			this.txtVendor.ReadOnly = true;
			this.txtVendor.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.txtVendor.Size = new System.Drawing.Size(176, 20);
			this.txtVendor.TabIndex = 5;
			this.txtVendor.TabStop = false;
			this.txtVendor.Text = "";
			this.txtVendor.UseValidity = true;
			this.txtVendor.ValidationVariableName = "";
			this.txtVendor.ValidCharacters = "";
			this.txtVendor.VariableName = "";
			// 
			// txtDeviceType
			// 
			this.txtDeviceType.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.txtDeviceType.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.txtDeviceType.Location = new System.Drawing.Point(176, 68);
			this.txtDeviceType.MaxLength = 32;
			this.txtDeviceType.Name = "txtDeviceType";
			this.txtDeviceType.ReadOnly = true;
			this.txtDeviceType.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.txtDeviceType.Size = new System.Drawing.Size(176, 20);
			this.txtDeviceType.TabIndex = 9;
			this.txtDeviceType.TabStop = false;
			this.txtDeviceType.Text = "";
			this.txtDeviceType.UseValidity = true;
			this.txtDeviceType.ValidationVariableName = "";
			this.txtDeviceType.ValidCharacters = "";
			this.txtDeviceType.VariableName = "";
			// 
			// lblCDeviceType
			// 
			this.lblCDeviceType.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.lblCDeviceType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCDeviceType.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.SDK_MODULELABEL;
			this.lblCDeviceType.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.lblCDeviceType.Location = new System.Drawing.Point(36, 68);
			this.lblCDeviceType.Name = "lblCDeviceType";
			this.lblCDeviceType.Size = new System.Drawing.Size(136, 20);
			this.lblCDeviceType.TabIndex = 8;
			this.lblCDeviceType.Text = "#DeviceType#";
			this.lblCDeviceType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCDeviceType.UseValidity = true;
			this.lblCDeviceType.VariableName = "";
			// 
			// txtDeviceFunctions
			// 
			this.txtDeviceFunctions.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.txtDeviceFunctions.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.txtDeviceFunctions.Location = new System.Drawing.Point(176, 92);
			this.txtDeviceFunctions.MaxLength = 32;
			this.txtDeviceFunctions.Name = "txtDeviceFunctions";
			this.txtDeviceFunctions.ReadOnly = true;
			this.txtDeviceFunctions.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.txtDeviceFunctions.Size = new System.Drawing.Size(176, 20);
			this.txtDeviceFunctions.TabIndex = 11;
			this.txtDeviceFunctions.TabStop = false;
			this.txtDeviceFunctions.Text = "";
			this.txtDeviceFunctions.UseValidity = true;
			this.txtDeviceFunctions.ValidationVariableName = "";
			this.txtDeviceFunctions.ValidCharacters = "";
			this.txtDeviceFunctions.VariableName = "";
			// 
			// lblCDeviceFunctions
			// 
			this.lblCDeviceFunctions.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.lblCDeviceFunctions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCDeviceFunctions.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.SDK_MODULELABEL;
			this.lblCDeviceFunctions.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.lblCDeviceFunctions.Location = new System.Drawing.Point(36, 92);
			this.lblCDeviceFunctions.Name = "lblCDeviceFunctions";
			this.lblCDeviceFunctions.Size = new System.Drawing.Size(136, 20);
			this.lblCDeviceFunctions.TabIndex = 10;
			this.lblCDeviceFunctions.Text = "#DeviceFunctions#";
			this.lblCDeviceFunctions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCDeviceFunctions.UseValidity = true;
			this.lblCDeviceFunctions.VariableName = "";
			// 
			// txtOrderNumber
			// 
			this.txtOrderNumber.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.txtOrderNumber.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.txtOrderNumber.Location = new System.Drawing.Point(176, 116);
			this.txtOrderNumber.MaxLength = 32;
			this.txtOrderNumber.Name = "txtOrderNumber";
			this.txtOrderNumber.ReadOnly = true;
			this.txtOrderNumber.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.txtOrderNumber.Size = new System.Drawing.Size(176, 20);
			this.txtOrderNumber.TabIndex = 13;
			this.txtOrderNumber.TabStop = false;
			this.txtOrderNumber.Text = "";
			this.txtOrderNumber.UseValidity = true;
			this.txtOrderNumber.ValidationVariableName = "";
			this.txtOrderNumber.ValidCharacters = "";
			this.txtOrderNumber.VariableName = "";
			// 
			// lblCOrderNumber
			// 
			this.lblCOrderNumber.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.lblCOrderNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCOrderNumber.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.SDK_MODULELABEL;
			this.lblCOrderNumber.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.lblCOrderNumber.Location = new System.Drawing.Point(36, 116);
			this.lblCOrderNumber.Name = "lblCOrderNumber";
			this.lblCOrderNumber.Size = new System.Drawing.Size(136, 20);
			this.lblCOrderNumber.TabIndex = 12;
			this.lblCOrderNumber.Text = "#OrderNumber#";
			this.lblCOrderNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCOrderNumber.UseValidity = true;
			this.lblCOrderNumber.VariableName = "";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Location = new System.Drawing.Point(8, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(542, 4);
			this.groupBox1.TabIndex = 26;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "groupBox1";
			// 
			// lblMenuUserSpecificInfo
			// 			
			this.lblMenuUserSpecificInfo.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.lblMenuUserSpecificInfo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMenuUserSpecificInfo.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.SDK_MODULELABEL;
			this.lblMenuUserSpecificInfo.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.lblMenuUserSpecificInfo.Location = new System.Drawing.Point(8, 164);
			this.lblMenuUserSpecificInfo.Name = "lblMenuUserSpecificInfo";
			this.lblMenuUserSpecificInfo.Size = new System.Drawing.Size(504, 23);
			this.lblMenuUserSpecificInfo.TabIndex = 27;
			this.lblMenuUserSpecificInfo.Text = "#MenuUserSpecificInfo#";
			this.lblMenuUserSpecificInfo.UseValidity = true;
			this.lblMenuUserSpecificInfo.VariableName = "";
			// 
			// txtTag
			// 
			this.txtTag.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.txtTag.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.txtTag.Location = new System.Drawing.Point(176, 200);
			this.txtTag.MaxLength = 24;
			this.txtTag.Name = "txtTag";
			this.txtTag.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.txtTag.Size = new System.Drawing.Size(176, 20);
			this.txtTag.TabIndex = 29;
			this.txtTag.TabStop = false;
			this.txtTag.Text = "";
			this.txtTag.UseValidity = true;
			this.txtTag.ValidationVariableName = "";
			this.txtTag.ValidCharacters = "";
			this.txtTag.VariableName = "";
			// 
			// lblCTag
			// 
			this.lblCTag.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
			this.lblCTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCTag.LabelType = CWGuiControls.GenericControl.EnumBaseLabelType.SDK_MODULELABEL;
			this.lblCTag.LabelUsage = CWGuiControls.enumSDKLabelUsage.SDK_BOTH;
			this.lblCTag.Location = new System.Drawing.Point(32, 200);
			this.lblCTag.Name = "lblCTag";
			this.lblCTag.Size = new System.Drawing.Size(136, 20);
			this.lblCTag.TabIndex = 28;
			this.lblCTag.Text = "#Tag#";
			this.lblCTag.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCTag.UseValidity = true;
			this.lblCTag.VariableName = "";
			// 
			// ctrlDisplayDeviceInof
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.txtTag);
			this.Controls.Add(this.txtOrderNumber);
			this.Controls.Add(this.txtDeviceFunctions);
			this.Controls.Add(this.txtDeviceType);
			this.Controls.Add(this.txtVendor);
			this.Controls.Add(this.lblCTag);
			this.Controls.Add(this.lblMenuUserSpecificInfo);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblCOrderNumber);
			this.Controls.Add(this.lblCDeviceFunctions);
			this.Controls.Add(this.lblCDeviceType);
			this.Controls.Add(this.lblCVendor);
			this.Controls.Add(this.lblMenuSensorInformation);
			this.Name = "ctrlDisplayDeviceInof";
			this.Size = new System.Drawing.Size(560, 496);
			this.ResumeLayout(false);

		}
	}
}
