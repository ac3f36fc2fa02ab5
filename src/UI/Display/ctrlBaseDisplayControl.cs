using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGuiControls;

namespace SELBERO.DTM.UI.Display
{
    /// <summary>
    /// A page of a GUI, shown for the tree item of its name. It reports the user's changes in its
    /// controls as OnChanged.
    /// </summary>
    [ComVisible(false)]
    public class ctrlBaseDisplayControl : UserControl
    {
        private string m_DisplayName = "";
        private Rectangle m_ClipRectangle = Rectangle.Empty;

        public event DelegateOnChanged OnChanged;

        public ctrlBaseDisplayControl()
            : this("", false)
        {
        }

        public ctrlBaseDisplayControl(string displayname, bool autoscroll)
        {
            m_DisplayName = displayname;
            this.AutoScroll = autoscroll;
        }

        public string DisplayName
        {
            get { return m_DisplayName; }
        }

        public void SetDisplayName(string displayname)
        {
            m_DisplayName = displayname;
        }

        public Rectangle ClipRectangle
        {
            get { return m_ClipRectangle; }
            set { m_ClipRectangle = value; }
        }

        /// <summary>
        /// Handler for the OnChanged of the display's controls.
        /// </summary>
        protected void OnVarChanged(object sender)
        {
            if (OnChanged != null)
            {
                OnChanged(this);
            }
        }
    }
}
