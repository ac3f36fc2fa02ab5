/*
 * COM-visible container control that shows device information in a single docked ctrlDisplayAbout.
 * The constructor builds the child through InitializeComponent, then binds the header, button and
 * display fields to VAR entries by name. The displayed texts therefore come from those variables,
 * not from the designer values, which are all empty strings. COM registration and unregistration
 * are passed on to CWFDTGuiConainer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using CWGuiControls.Container;
using CWGuiControls.GenericControl;

using DtmConsts = SELBERO.DTM.UCPROG1.DtmConsts;
using VAR = SELBERO.DTM.UCPROG1.VAR;

namespace SELBERO.DTM.UI.Container
{
    /// <summary>
    /// ctrlAbout	: Container for the dialog, which shows device information
    /// </summary>
    [ProgId("AlriDor.AboutControl")]
    [Guid("97A93D8B-BA20-4FB7-A243-843748343A05"), ComVisible(true)]
    public class ctrlAbout : UI.Controls.ctrlBaseContainerWithTree
    {
        private SELBERO.DTM.UI.Display.ctrlDisplayAbout ctrlDisplayAbout;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Called during COM registration of the assembly; the container helper registers this
        /// type.
        /// </summary>
        [ComRegisterFunction()]
        static void ComRegister(Type t)
        {
            CWFDTGuiConainer.ComRegisterGui(t);
        }
        [ComUnregisterFunction()]
        static void ComUnregister(Type t)
        {
            CWFDTGuiConainer.ComUnregisterGui(t);
        }

        public ctrlAbout()
        {
            //
            // Required for Windows Form Designer support
            //
            components = null;

            // Must run before the setup below, which uses the ctrlDisplayAbout created here.
            InitializeComponent();
            //
            // Setup variable names
            //
            this.SetHeaderVariables(VAR.VarDeviceName.ToString(),
                VAR.LabelDeviceDescription.ToString(),
                VAR.VarDevicePicture.ToString());
            // Only the first of the four button slots gets a variable name.
            this.SetButttonVariables(VAR.ButtonClose.ToString(), "", "", "");

            this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;

            //
            // Setup display format
            //
            ctrlDisplayAbout.SetDisplayName(VAR.MenuAbout.ToString());
            // These are variable names taken from the VAR members, not the texts shown.
            ctrlDisplayAbout.VariableHeadline = VAR.LabelDisplayInformation.ToString();
            ctrlDisplayAbout.VariableDevice = VAR.VarDeviceGroup.ToString();
            ctrlDisplayAbout.VariableVersion = VAR.VarDtmVersion.ToString();
            ctrlDisplayAbout.VariableBuildDate = VAR.VarDtmBuildDate.ToString();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Base disposal runs whether or not disposing is set, after the components container
            // is disposed.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlDisplayAbout = new SELBERO.DTM.UI.Display.ctrlDisplayAbout();
            this.SuspendLayout();
            // 
            // ctrlDisplayAbout
            // 
            this.ctrlDisplayAbout.ClipRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ctrlDisplayAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDisplayAbout.Location = new System.Drawing.Point(0, 0);
            this.ctrlDisplayAbout.Name = "ctrlDisplayAbout";
            this.ctrlDisplayAbout.Size = new System.Drawing.Size(456, 352);
            this.ctrlDisplayAbout.TabIndex = 3;
            this.ctrlDisplayAbout.TabStop = false;
            this.ctrlDisplayAbout.VariableBuildDate = "";
            this.ctrlDisplayAbout.VariableDevice = "";
            this.ctrlDisplayAbout.VariableHeadline = "";
            this.ctrlDisplayAbout.VariableVersion = "";
            // 
            // ctrlAbout
            // 
            this.Controls.Add(this.ctrlDisplayAbout);
            this.Name = "ctrlAbout";
            this.Size = new System.Drawing.Size(456, 372);
            this.Controls.SetChildIndex(this.ctrlDisplayAbout, 0);
            this.ResumeLayout(false);
        }
        #endregion

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // The display is made visible only after base.OnLoad has run.
            ctrlDisplayAbout.Visible = true;
        }

    }
}
