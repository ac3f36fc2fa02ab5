/*
 * About page whose display name is VAR.MenuAbout as text, so a container's tree item with that
 * name shows it. It holds a headline and three read-only rows for device, version and build date.
 * Each Variable property assigns one variable name to both the row's caption label and its value
 * box.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using CWGuiControls.GenericControl;
using SDKTYPELIBLib;
using SELBERO.DTM.UCPROG1;

namespace SELBERO.DTM.UI.Display
{
    /// <summary>
    /// A headline and the device, version and build date, each with its label; the Variable
    /// properties name what is shown.
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplayAbout : ctrlBaseDisplayControl
    {
        private BaseLabel lblHeadline;
        private BaseLabel lblCDevice;
        private BaseTextBox txtDevice;
        private BaseLabel lblCVersion;
        private BaseTextBox txtVersion;
        private BaseLabel lblCBuildDate;
        private BaseTextBox txtBuildDate;

        public ctrlDisplayAbout()
            : base(VAR.MenuAbout.ToString(), false)
        {
            InitializeComponent();
        }

        public string VariableHeadline
        {
            get { return lblHeadline.VariableName; }
            set { lblHeadline.VariableName = value; }
        }

        public string VariableDevice
        {
            get { return txtDevice.VariableName; }
            // Setting assigns the name to both label and box; the getter reads the box's.
            set { lblCDevice.VariableName = txtDevice.VariableName = value; }
        }

        public string VariableVersion
        {
            get { return txtVersion.VariableName; }
            set { lblCVersion.VariableName = txtVersion.VariableName = value; }
        }

        public string VariableBuildDate
        {
            get { return txtBuildDate.VariableName; }
            set { lblCBuildDate.VariableName = txtBuildDate.VariableName = value; }
        }

        /// <summary>
        /// Rows sit 24 pixels apart at 48, 72 and 96, below the headline at 12.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeadline = new BaseLabel();
            this.SuspendLayout();
            // 
            // lblHeadline
            // 
            this.lblHeadline.Font = new Font("Arial", 14.25F, FontStyle.Bold);
            this.lblHeadline.Location = new Point(12, 12);
            this.lblHeadline.Name = "lblHeadline";
            this.lblHeadline.Size = new Size(400, 24);
            this.lblHeadline.Text = "#Information#";
            this.Controls.Add(this.lblHeadline);
            InitializeRow(out lblCDevice, out txtDevice, "Device", 48);
            InitializeRow(out lblCVersion, out txtVersion, "Version", 72);
            InitializeRow(out lblCBuildDate, out txtBuildDate, "BuildDate", 96);
            // 
            // ctrlDisplayAbout
            // 
            this.Name = "ctrlDisplayAbout";
            this.Size = new Size(456, 352);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A label and a read-only value beside it.
        /// </summary>
        private void InitializeRow(out BaseLabel label, out BaseTextBox value, string name, int top)
        {
            // For the name Device, label lblCDevice with text #Device# spans x 28 to 164,
            // right-aligned. Box txtDevice starts at x 172, eight pixels to its right.
            label = new BaseLabel();
            label.Location = new Point(28, top);
            label.Name = "lblC" + name;
            label.Size = new Size(136, 20);
            label.Text = "#" + name + "#";
            label.TextAlign = ContentAlignment.MiddleRight;
            value = new BaseTextBox();
            // Read-only and skipped by the Tab key, since the page only shows values.
            value.AccessType = enumSDKAccessType.READONLY;
            value.Location = new Point(172, top);
            value.Name = "txt" + name;
            value.Size = new Size(176, 20);
            value.TabStop = false;
            this.Controls.Add(label);
            this.Controls.Add(value);
        }
    }
}
