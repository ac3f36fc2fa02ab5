/*
 * Header strip that displays a device name, a description and a logo picture. It only stores the
 * three variable names a container gives it; the container resolves them and passes the resulting
 * texts and file name to the Set methods.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.DTM.UCPROG1;

namespace SELBERO.DTM.UI.Controls
{
    /// <summary>
    /// The header of the DTM's GUIs and windows: device name, description and picture. The
    /// Variable properties name the variables that a container fills it from.
    /// </summary>
    [ComVisible(false)]
    public class ctrlHeaderControl : UserControl
    {
        private Label lblDeviceName;
        private Label lblDeviceDescription;
        private PictureBox picDeviceLogo;
        /// <summary>
        /// Empty by default, so a container that sets no names looks up empty names.
        /// </summary>
        private string m_VariableDeviceName = "";
        private string m_VariableDeviceDescription = "";
        private string m_VariableDeviceLogo = "";

        public ctrlHeaderControl()
        {
            InitializeComponent();
        }

        public string VariableDeviceName
        {
            get { return m_VariableDeviceName; }
            set { m_VariableDeviceName = value; }
        }

        public string VariableDeviceDescription
        {
            get { return m_VariableDeviceDescription; }
            set { m_VariableDeviceDescription = value; }
        }

        public string VariableDeviceLogo
        {
            get { return m_VariableDeviceLogo; }
            set { m_VariableDeviceLogo = value; }
        }

        public void SetDeviceName(string name)
        {
            lblDeviceName.Text = name;
        }

        public void SetDeviceDescription(string description)
        {
            lblDeviceDescription.Text = description;
        }

        /// <summary>
        /// Shows the picture in the file; a missing file shows none.
        /// </summary>
        public void SetDeviceLogo(string filename)
        {
            Image logo = null;
            // File.Exists is false for null, an empty name or a directory, so such input clears
            // any earlier picture instead of throwing.
            if (File.Exists(filename))
            {
                using (Stream file = File.OpenRead(filename))
                {
                    logo = new Bitmap(file);
                }
            }
            picDeviceLogo.Image = logo;
        }

        /// <summary>
        /// The labels sit at fixed positions from the left. The picture is docked right and zooms
        /// the image to fit 90 by 90 pixels, keeping its aspect ratio.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDeviceName = new Label();
            this.lblDeviceDescription = new Label();
            this.picDeviceLogo = new PictureBox();
            this.SuspendLayout();
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.Font = new Font("Arial", 14.25F, FontStyle.Bold);
            this.lblDeviceName.ForeColor = Color.White;
            this.lblDeviceName.Location = new Point(12, 12);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Size = new Size(400, 28);
            // 
            // lblDeviceDescription
            // 
            this.lblDeviceDescription.ForeColor = Color.White;
            this.lblDeviceDescription.Location = new Point(12, 44);
            this.lblDeviceDescription.Name = "lblDeviceDescription";
            this.lblDeviceDescription.Size = new Size(400, 36);
            // 
            // picDeviceLogo
            // 
            this.picDeviceLogo.Dock = DockStyle.Right;
            this.picDeviceLogo.Name = "picDeviceLogo";
            this.picDeviceLogo.Size = new Size(90, 90);
            this.picDeviceLogo.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // ctrlHeaderControl
            // 
            this.BackColor = DtmConsts.CCOLOR_BRATEZA;
            this.Controls.Add(this.lblDeviceName);
            this.Controls.Add(this.lblDeviceDescription);
            this.Controls.Add(this.picDeviceLogo);
            this.Name = "ctrlHeaderControl";
            this.Size = new Size(678, 90);
            this.ResumeLayout(false);
        }
    }
}
