/*
 * Builds a COM-visible configuration container that hosts three display controls in an inherited
 * panel and connects them to the container's tree, header and buttons. The constructor first lets
 * InitializeComponent create the displays. It then registers the tree entries and the header and
 * button variable names through base methods, and sets the About display's variable names. Finally
 * it routes change notifications from the device-info and configuration displays to
 * OnDisplayChanged.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using CWGuiControls.Container;
using SELBERO.DTM.UCPROG1;
using SELBERO.DTM.UI.Display;
using SELBERO.DTM.UI.Controls;


namespace SELBERO.DTM.UI.Container {

	/// <summary>
	/// DTM - ctrlConfiguration
	/// </summary>
    [ComVisible(true)]
    [Guid("2A02BA2E-F8C9-4982-BBA8-315FCD2FB8F8")]
    [ProgId("AlriDor.ConfigurationControl")]
    public class ctrlConfiguration : ctrlBaseContainerWithTree {

        #region Designer generated items

        private System.ComponentModel.Container components = null;
        private ctrlDisplayAbout ctrlDisplayAbout;
        private ctrlDisplayDeviceInfo ctrlDisplayDeviceInfo;
        private ctrlDisplayConfiguration ctrlDisplayConfiguration;

        #endregion

        #region GUI registration

        /// <summary>
        /// Invoked by .NET COM registration for this type; the work is handed to
        /// CWFDTGuiConainer.ComRegisterGui, mirrored by ComUnregister below.
        /// </summary>
        [ComRegisterFunction()]
        private static void ComRegister( System.Type t ) {
            CWFDTGuiConainer.ComRegisterGui( t );
        }

        [ComUnregisterFunction()]
        private static void ComUnregister( System.Type t ) {
            CWFDTGuiConainer.ComUnregisterGui( t );
        }

        #endregion

        #region Constructor and destructor

        /// <summary>
		/// Constructor
		/// </summary>
        public ctrlConfiguration() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Set visual attributes
			this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
			// Set default behavior
			base.DefaultWriteValueMode = CWGuiControls.enumWriteValueMode.OnFocusLost;
		    // Add the menu items for the tree control and set the variable names for the display control
            base.AddTreeItem( VAR.MenuOverview.ToString()           , 0 );
            base.AddTreeItem( VAR.MenuConfiguration.ToString()      , 0 );
            base.AddTreeItem( VAR.MenuAbout.ToString()              , 0 );
            // Each VAR member is passed as its ToString() text, so the base methods receive
            // variable names as strings.
            base.SetHeaderVariables( VAR.VarDeviceName.ToString(), VAR.LabelDeviceDescription.ToString(), VAR.VarDevicePicture.ToString() );
            base.SetButttonVariables( VAR.ButtonClose.ToString(), VAR.ButtonApply.ToString(), VAR.ButtonDiscard.ToString(), VAR.ButtonDefault.ToString());
		    // Set display variables
            this.ctrlDisplayAbout.SetDisplayName( VAR.MenuAbout.ToString() );
            // These assignments rely on InitializeComponent having already created
            // ctrlDisplayAbout; if they ran before it, the field would still be null and a
            // NullReferenceException would follow.
            this.ctrlDisplayAbout.VariableHeadline = VAR.LabelDisplayInformation.ToString();
		    this.ctrlDisplayAbout.VariableDevice   = VAR.VarDeviceGroup.ToString();
		    this.ctrlDisplayAbout.VariableVersion  = VAR.VarDtmVersion.ToString();
		    this.ctrlDisplayAbout.VariableBuildDate= VAR.VarDtmBuildDate.ToString();
            // Register to be notified about user actions on a display
            this.ctrlDisplayDeviceInfo.OnChanged += new CWGuiControls.DelegateOnChanged( this.OnDisplayChanged );
            // Only the device-info and configuration displays report edits this way; the About
            // display gets no OnChanged subscription here.
            this.ctrlDisplayConfiguration.OnChanged += new CWGuiControls.DelegateOnChanged( this.OnDisplayChanged );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Designer components are disposed only on explicit disposal, not from a finalizer,
			// while the base class is given the call in both cases.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

        #region Designer code
        /// <summary>
        /// All three displays go into pnlMain with Dock Fill and the same 256x288 size, so they
        /// cover the same area and overlap one another.
        /// </summary>
        private void InitializeComponent() {
            this.ctrlDisplayAbout = new ctrlDisplayAbout();
            this.ctrlDisplayDeviceInfo = new ctrlDisplayDeviceInfo();
            this.ctrlDisplayConfiguration = new ctrlDisplayConfiguration();
            this.pnlMain.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add( this.ctrlDisplayConfiguration );
            this.pnlMain.Controls.Add( this.ctrlDisplayDeviceInfo );
            this.pnlMain.Controls.Add( this.ctrlDisplayAbout );
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size( 256, 288 );
            // 
            // ctrlDisplayAbout
            // 
            this.ctrlDisplayAbout.ClipRectangle = new Rectangle( 0, 0, 0, 0 );
            this.ctrlDisplayAbout.Dock = DockStyle.Fill;
            this.ctrlDisplayAbout.Location = new Point( 0, 0 );
            this.ctrlDisplayAbout.Name = "ctrlDisplayAbout";
            this.ctrlDisplayAbout.Size = new Size( 256, 288 );
            this.ctrlDisplayAbout.TabIndex = 0;
            // 
            // ctrlDisplayDeviceInfo
            // 
            this.ctrlDisplayDeviceInfo.AutoScroll = true;
            this.ctrlDisplayDeviceInfo.ClipRectangle = new Rectangle( 0, 0, 0, 0 );
            this.ctrlDisplayDeviceInfo.Dock = DockStyle.Fill;
            this.ctrlDisplayDeviceInfo.Location = new Point( 0, 0 );
            this.ctrlDisplayDeviceInfo.Name = "ctrlDisplayDeviceInfo";
            this.ctrlDisplayDeviceInfo.Size = new Size( 256, 288 );
            this.ctrlDisplayDeviceInfo.TabIndex = 1;
            // 
            // ctrlDisplayConfiguration
            // 
            this.ctrlDisplayConfiguration.AutoScroll = true;
            this.ctrlDisplayConfiguration.ClipRectangle = new Rectangle( 0, 0, 0, 0 );
            this.ctrlDisplayConfiguration.Dock = DockStyle.Fill;
            this.ctrlDisplayConfiguration.Location = new Point( 0, 0 );
            this.ctrlDisplayConfiguration.Name = "ctrlDisplayConfiguration";
            this.ctrlDisplayConfiguration.Size = new Size( 256, 288 );
            this.ctrlDisplayConfiguration.TabIndex = 2;
            // 
            // ctrlConfiguration
            // 
            this.Name = "ctrlConfiguration";
            this.Size = new Size( 424, 448 );
            this.pnlMain.ResumeLayout( false );

        }
        #endregion

  }
}
