/*
 * Provides a COM-visible monitor panel that shows a log list above a bottom strip holding a Clear
 * button. InitializeComponent builds and docks the controls, the constructor then binds both
 * controls to their VAR variable names, and clicking the button empties the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGuiControls.Container;
using SELBERO.DTM.UCPROG1;
using SELBERO.DTM.UI.Controls;
using SELBERO.DTM.UI.Display;

namespace SELBERO.DTM.UI.Container {
    /// <summary>
    /// DTM - ctrlMonitor
    /// </summary>
    [ComVisible(true)]
    [Guid("DF964D19-84FD-4888-A9D4-FF9BE5C70F7E")]
    [ProgId("AlriDor.MonitorControl")]
    public class ctrlMonitor : CWFDTGuiControlContainer {
        #region Designer generated items

        Panel panelBottom;
        CWGuiControls.GenericControl.BaseLogListBox lstLog;
        CWGuiControls.GenericControl.BaseButton btMonitorClear;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region GUI registration

        /// <summary>
        /// COM registration hooks, delegated to CWFDTGuiConainer in the same way as in
        /// ctrlConfiguration.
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

        #region Construction and destruction

        /// <summary>
        /// Standard constructor
        /// </summary>
        public ctrlMonitor() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Set visual attributes
            this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
            // Set control parameters
            this.btMonitorClear.VariableName = VAR.ButtonClear.ToString();
            // These names must be set after InitializeComponent, which assigns an empty
            // VariableName to both controls and would otherwise overwrite them.
            this.lstLog.VariableName         = VAR.VarLogLine.ToString();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if ( components != null ) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Designer Code
        /// <summary>
        /// After the controls are added, the SetChildIndex calls leave lstLog at child index 0 and
        /// panelBottom at 1. WinForms docks from the highest index down, so the 40-pixel bottom
        /// panel is placed first and the list fills the remaining 282 of the 322-pixel height. The
        /// button, anchored Top|Right at x 426 with width 92, keeps its 4-pixel gap to the right
        /// edge when resized.
        /// </summary>
        private void InitializeComponent() {
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btMonitorClear = new CWGuiControls.GenericControl.BaseButton();
            this.lstLog = new CWGuiControls.GenericControl.BaseLogListBox();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btMonitorClear);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 282);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(522, 40);
            this.panelBottom.TabIndex = 0;
            // 
            // btMonitorClear
            // 
            this.btMonitorClear.AccessType = ((SDKTYPELIBLib.enumSDKAccessType)(1));
            this.btMonitorClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btMonitorClear.LabelUsage = ((CWGuiControls.enumSDKLabelUsage)(0));
            this.btMonitorClear.Location = new System.Drawing.Point(426, 12);
            this.btMonitorClear.Name = "btMonitorClear";
            this.btMonitorClear.Size = new System.Drawing.Size(92, 20);
            this.btMonitorClear.TabIndex = 2;
            this.btMonitorClear.Text = "#Clear#";
            this.btMonitorClear.UseValidity = true;
            this.btMonitorClear.UseValueColor = false;
            this.btMonitorClear.ValueColor = System.Drawing.Color.Empty;
            this.btMonitorClear.VariableName = "";
            this.btMonitorClear.Click += new System.EventHandler(this.btMonitorClear_Click);
            // 
            // lstLog
            // 
            this.lstLog.AccessType = ((SDKTYPELIBLib.enumSDKAccessType)(1));
            this.lstLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLog.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lstLog.IntegralHeight = false;
            this.lstLog.ItemHeight = 14;
            this.lstLog.LabelUsage = ((CWGuiControls.enumSDKLabelUsage)(0));
            this.lstLog.Location = new System.Drawing.Point(0, 0);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(522, 282);
            this.lstLog.TabIndex = 1;
            this.lstLog.UseValidity = true;
            this.lstLog.VariableName = "";
            // 
            // ctrlMonitor
            // 
            this.Controls.Add(this.lstLog);
            this.Controls.Add(this.panelBottom);
            this.Name = "ctrlMonitor";
            this.Size = new System.Drawing.Size(522, 322);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.lstLog, 0);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        #region Event Handlers

        /// <summary>
        /// Clears only the list's Items collection; the button's variable binding plays no part in
        /// this handler.
        /// </summary>
        private void btMonitorClear_Click(object sender, System.EventArgs e) {
            this.lstLog.Items.Clear();
        }

        #endregion

    }
}
