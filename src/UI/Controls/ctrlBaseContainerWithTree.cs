/*
 * Base for a device window: a subclass registers tree items, header variable names and button
 * labels, then OnDtmSet resolves them through the DTM's business object. Header texts come from
 * variable values or language strings, and tree item texts from language strings. Selecting a tree
 * item shows the child of pnlMain whose DisplayName equals the item's Name and hides every other
 * child. Apply and Discard are enabled only while changes are pending: OnDisplayChanged turns them
 * on, Apply and Discard forward to the business object and turn them off, and Default writes a
 * reset request and then reads IsChanged. Items and header variables must be registered before
 * OnDtmSet runs, because it translates texts only then.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGuiControls;
using CWGuiControls.Container;
using CWGuiControls.GenericControl;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.UCPROG1;
using SELBERO.DTM.UI.Display;

namespace SELBERO.DTM.UI.Controls
{
    /// <summary>
    /// A GUI with the header, a tree whose items show the display of the same name in pnlMain,
    /// and the buttons Close, Apply, Discard and Default. Without tree items, tree and pnlMain
    /// are hidden.
    /// </summary>
    [ComVisible(false)]
    public class ctrlBaseContainerWithTree : CWFDTGuiControlContainer
    {
        /// <summary>
        /// Subclasses add their display pages here; ShowDisplay also hides any child that is not a
        /// ctrlBaseDisplayControl.
        /// </summary>
        protected Panel pnlMain;
        private ctrlHeaderControl ctrlHeader;
        private TreeView trvMenu;
        private FlowLayoutPanel pnlButtons;
        private BaseButton btClose;
        private BaseButton btApply;
        private BaseButton btDiscard;
        private BaseButton btDefault;
        private enumWriteValueMode m_DefaultWriteValueMode = enumWriteValueMode.VALUE_ONLY;

        public ctrlBaseContainerWithTree()
        {
            InitializeComponent();
        }

        public enumWriteValueMode DefaultWriteValueMode
        {
            get { return m_DefaultWriteValueMode; }
            set { m_DefaultWriteValueMode = value; }
        }

        protected void AddTreeItem(string name, int imageindex)
        {
            // The key is kept in Name, which OnDtmSet translates into Text and ShowDisplay matches
            // against DisplayName; until then the item shows the raw key. The same index serves as
            // both the normal and the selected image.
            TreeNode node = new TreeNode(name, imageindex, imageindex);
            node.Name = name;
            trvMenu.Nodes.Add(node);
        }

        protected void SetHeaderVariables(string devicename, string devicedescription, string devicelogo)
        {
            ctrlHeader.VariableDeviceName = devicename;
            ctrlHeader.VariableDeviceDescription = devicedescription;
            ctrlHeader.VariableDeviceLogo = devicelogo;
        }

        /// <summary>
        /// The labels of the four buttons; an empty name hides its button.
        /// </summary>
        protected void SetButttonVariables(string close, string apply, string discard, string defaults)
        {
            // Only an empty string hides a button; null is not equal to "" in SetButtonVariable,
            // so a null label leaves its button visible.
            SetButtonVariable(btClose, close);
            SetButtonVariable(btApply, apply);
            SetButtonVariable(btDiscard, discard);
            SetButtonVariable(btDefault, defaults);
        }

        private static void SetButtonVariable(BaseButton button, string name)
        {
            button.VariableName = name;
            button.Visible = (name != "");
        }

        /// <summary>
        /// A display reports a change: it can be applied or discarded.
        /// </summary>
        protected void OnDisplayChanged(object sender)
        {
            // The sender is not looked at, so a change in any display enables both buttons.
            SetChanged(true);
        }

        private void SetChanged(bool changed)
        {
            btApply.Enabled = changed;
            btDiscard.Enabled = changed;
        }

        /// <summary>
        /// Every use below assumes the DTM's business object is a BaseBo; any other type makes this
        /// null.
        /// </summary>
        private BaseBo BO
        {
            get { return DTM.BOModule as BaseBo; }
        }

        protected override void OnDtmSet()
        {
            // Name and logo come from variable values and the description from the language
            // strings. Each tree item's text also comes from the language strings, with its own
            // key passed as the second argument.
            ctrlHeader.SetDeviceName(VariableText(ctrlHeader.VariableDeviceName));
            ctrlHeader.SetDeviceDescription(BO.GetLangString(ctrlHeader.VariableDeviceDescription, ""));
            ctrlHeader.SetDeviceLogo(VariableText(ctrlHeader.VariableDeviceLogo));
            foreach (TreeNode node in trvMenu.Nodes)
            {
                node.Text = BO.GetLangString(node.Name, node.Name);
            }
            // With no items both the tree and pnlMain are hidden and no display is shown.
            trvMenu.Visible = pnlMain.Visible = (trvMenu.Nodes.Count > 0);
            if (trvMenu.Nodes.Count > 0)
            {
                trvMenu.SelectedNode = trvMenu.Nodes[0];
                // Called directly as well, so the first display appears whether or not setting
                // SelectedNode raises AfterSelect.
                ShowDisplay(trvMenu.Nodes[0].Name);
            }
            // The buttons follow the business object's pending state at this moment.
            SetChanged(BO.IsChanged);
        }

        private string VariableText(string name)
        {
            CWGenericBase.CWGenericDataType obj = BO.GetObjectByName(name);
            // A missing variable gives "", so the header shows an empty name, and SetDeviceLogo
            // finds no file and shows no picture.
            return obj == null ? "" : obj.String;
        }

        private void ShowDisplay(string name)
        {
            foreach (Control display in pnlMain.Controls)
            {
                ctrlBaseDisplayControl d = display as ctrlBaseDisplayControl;
                // Example: with displays About and Settings and the name About, only About is
                // visible. Two displays sharing a name would both show, and an unknown name hides
                // all.
                display.Visible = (d != null && d.DisplayName == name);
            }
        }

        #region Event handlers
        private void trvMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowDisplay(e.Node.Name);
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            // FindForm is null when the control sits on no form, and then Close does nothing.
            Form form = FindForm();
            if (form != null)
            {
                form.Close();
            }
        }

        private void btApply_Click(object sender, EventArgs e)
        {
            BO.ApplyChanges();
            // Both buttons are disabled after the call whatever ApplyChanges did.
            SetChanged(false);
        }

        private void btDiscard_Click(object sender, EventArgs e)
        {
            BO.DiscardChanges();
            SetChanged(false);
        }

        private void btDefault_Click(object sender, EventArgs e)
        {
            // Defaults are requested by writing 1 to VarResetDtmToDefaults in the LCC data set.
            // The buttons then follow IsChanged, since the write itself gives no change state
            // back.
            BO.WriteGUIValue(DATASET.LCC, (int)VAR.VarResetDtmToDefaults, 1);
            SetChanged(BO.IsChanged);
        }
        #endregion

        /// <summary>
        /// Docking is laid out from the last added control to the first. So ctrlHeader takes the
        /// full top, pnlButtons the full bottom, trvMenu the left 160 pixels between them, and
        /// pnlMain the rest. With RightToLeft flow, btClose, added first, sits at the right edge
        /// and btDefault farthest left.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new Panel();
            this.ctrlHeader = new ctrlHeaderControl();
            this.trvMenu = new TreeView();
            this.pnlButtons = new FlowLayoutPanel();
            this.btClose = new BaseButton();
            this.btApply = new BaseButton();
            this.btDiscard = new BaseButton();
            this.btDefault = new BaseButton();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            // 
            // ctrlHeader
            // 
            this.ctrlHeader.Dock = DockStyle.Top;
            this.ctrlHeader.Name = "ctrlHeader";
            // 
            // trvMenu
            // 
            this.trvMenu.Dock = DockStyle.Left;
            this.trvMenu.HideSelection = false;
            this.trvMenu.Name = "trvMenu";
            this.trvMenu.Width = 160;
            this.trvMenu.AfterSelect += new TreeViewEventHandler(this.trvMenu_AfterSelect);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pnlButtons.Height = 36;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Controls.AddRange(new Control[] { this.btClose, this.btApply, this.btDiscard, this.btDefault });
            InitializeButton(this.btClose, "btClose", "#Close#", new EventHandler(this.btClose_Click));
            InitializeButton(this.btApply, "btApply", "#Apply#", new EventHandler(this.btApply_Click));
            InitializeButton(this.btDiscard, "btDiscard", "#Discard#", new EventHandler(this.btDiscard_Click));
            InitializeButton(this.btDefault, "btDefault", "#Default#", new EventHandler(this.btDefault_Click));
            // 
            // ctrlBaseContainerWithTree
            // 
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.trvMenu);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.ctrlHeader);
            this.Name = "ctrlBaseContainerWithTree";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Every button gets the same 92 by 22 size and its single click handler here.
        /// </summary>
        private static void InitializeButton(BaseButton button, string name, string text, EventHandler click)
        {
            button.Name = name;
            button.Size = new Size(92, 22);
            button.Text = text;
            button.Click += click;
        }
    }
}
