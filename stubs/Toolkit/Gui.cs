// Stand-in for the toolkit's GUI library: the controls that show a label or a variable of the
// DTM, and the container that a frame hands the DTM to, which binds the controls inside it.
using System;
using System.Drawing;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGenericBase;
using SDKTYPELIBLib;

namespace CWGuiControls.GenericControl
{
    internal interface IBoundControl
    {
        void Bind(CWBaseDTM dtm);
    }

    /// <summary>Follows a variable for a control, from any thread, and writes the user's edits. The control is shown the variable and its value as text at the time of the change.</summary>
    internal class VariableBinding
    {
        private readonly Control m_Control;
        private readonly Action<CWGenericDataType, string> m_Show;
        private readonly CWBaseBusinessObject m_BO;

        private VariableBinding(Control control, CWBaseBusinessObject bo, CWGenericDataType obj, Action<CWGenericDataType, string> show)
        {
            m_Control = control;
            m_BO = bo;
            Object = obj;
            m_Show = show;
            obj.OnValueChanged += Changed;
            obj.OnReadOnlyChanged += Changed;
            control.Disposed += delegate { obj.OnValueChanged -= Changed; obj.OnReadOnlyChanged -= Changed; };
        }

        public CWGenericDataType Object { get; private set; }

        public static VariableBinding Create(Control control, CWBaseDTM dtm, string name, Action<CWGenericDataType, string> show, bool bShowNow)
        {
            CWGenericDataType obj = dtm.BOModule.GetObjectByName(name);
            if (obj == null) return null;
            if (bShowNow) show(obj, obj.String);
            return new VariableBinding(control, dtm.BOModule, obj, show);
        }

        public bool Write(object value) { return m_BO.WriteGUIValue(DATASET.LCC, Object.Id, value); }

        private void Changed(CWGenericDataType obj)
        {
            if (m_Control.IsDisposed) return;
            if (m_Control.IsHandleCreated && m_Control.InvokeRequired) m_Control.BeginInvoke(m_Show, obj, obj.String);
            else m_Show(obj, obj.String);
        }

        public static void ShowLabel(Control control, CWBaseDTM dtm, string name)
        {
            string text = dtm.LabelModule?.GetLabel(name);
            if (!string.IsNullOrEmpty(text)) control.Text = text;
        }
    }

    public class BaseLabel : Label, IBoundControl
    {
        public enumSDKAccessType AccessType { get; set; }
        public enumSDKLabelUsage LabelUsage { get; set; }
        public EnumBaseLabelType LabelType { get; set; }
        public string Supplement { get; set; }
        public bool UseValidity { get; set; }
        public string VariableName { get; set; }
        public enumWriteValueMode WriteValueMode { get; set; }

        void IBoundControl.Bind(CWBaseDTM dtm) { VariableBinding.ShowLabel(this, dtm, VariableName); }
    }

    public class BaseButton : Button, IBoundControl
    {
        public enumSDKAccessType AccessType { get; set; }
        public enumSDKLabelUsage LabelUsage { get; set; }
        public bool UseValidity { get; set; }
        public bool UseValueColor { get; set; }
        public Color ValueColor { get; set; }
        public string VariableName { get; set; }

        void IBoundControl.Bind(CWBaseDTM dtm) { VariableBinding.ShowLabel(this, dtm, VariableName); }
    }

    public class BaseTextBox : TextBox, IBoundControl
    {
        private VariableBinding m_Binding;
        private bool m_DesignReadOnly;

        public event DelegateOnChanged OnChanged;

        public enumSDKAccessType AccessType { get; set; }
        public enumSDKLabelUsage LabelUsage { get; set; }
        public Color ReadOnlyBackColor { get; set; }
        public bool UseValidity { get; set; }
        public string ValidationVariableName { get; set; }
        public string ValidCharacters { get; set; }
        public string VariableName { get; set; }

        void IBoundControl.Bind(CWBaseDTM dtm)
        {
            m_DesignReadOnly = ReadOnly || AccessType == enumSDKAccessType.READONLY;
            m_Binding = VariableBinding.Create(this, dtm, VariableName, Show, true);
        }

        private void Show(CWGenericDataType obj, string value)
        {
            Text = value;
            ReadOnly = m_DesignReadOnly || obj.ReadOnly;
        }

        /// <summary>The edit is written when the user leaves the field.</summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (m_Binding == null || ReadOnly || Text == m_Binding.Object.String) return;
            if (m_Binding.Write(Text)) OnChanged?.Invoke(this);
            else Text = m_Binding.Object.String;
        }
    }

    public class BaseComboBox : ComboBox, IBoundControl
    {
        private VariableBinding m_Binding;
        private bool m_Updating;

        public event DelegateOnChanged OnChanged;

        public string ItemVariable { get; set; }
        public Color ReadOnlyBackColor { get; set; }
        public string Scope { get; set; }
        public enumSDKShowEnumItems ShowEnumItems { get; set; }
        public string VariableName { get; set; }

        void IBoundControl.Bind(CWBaseDTM dtm)
        {
            m_Binding = VariableBinding.Create(this, dtm, VariableName, Show, true);
        }

        /// <summary>Lists the variable's valid values and selects its value.</summary>
        private void Show(CWGenericDataType obj, string value)
        {
            m_Updating = true;
            Items.Clear();
            foreach (int item in obj.ValidEnums ?? new int[0]) Items.Add(item.ToString());
            SelectedIndex = Items.IndexOf(value);
            Enabled = !obj.ReadOnly;
            m_Updating = false;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (m_Updating || m_Binding == null || SelectedIndex < 0) return;
            if (m_Binding.Write(int.Parse((string)SelectedItem))) OnChanged?.Invoke(this);
            else Show(m_Binding.Object, m_Binding.Object.String);
        }
    }

    public class BaseLogListBox : ListBox, IBoundControl
    {
        public enumSDKAccessType AccessType { get; set; }
        public enumSDKLabelUsage LabelUsage { get; set; }
        public bool UseValidity { get; set; }
        public string VariableName { get; set; }

        /// <summary>Each new value of the variable becomes a line.</summary>
        void IBoundControl.Bind(CWBaseDTM dtm)
        {
            VariableBinding.Create(this, dtm, VariableName, (obj, value) => Items.Add(value), false);
        }
    }
}

namespace CWGuiControls.Container
{
    using CWGuiControls.GenericControl;

    public static class CWFDTGuiConainer
    {
        /// <summary>Marks a GUI's class under HKEY_CLASSES_ROOT\CLSID.</summary>
        public static void ComRegisterGui(Type t)
        {
            using (Microsoft.Win32.RegistryKey k = CWBaseDTM.OpenRegistryKey(GuiKey(t), true)) k.SetValue("FdtGui", t.FullName);
        }

        public static void ComUnregisterGui(Type t)
        {
            using (Microsoft.Win32.RegistryKey k = CWBaseDTM.OpenRegistryKey(GuiKey(t), false)) k?.DeleteValue("FdtGui", false);
        }

        private static string GuiKey(Type t) { return "HKEY_CLASSES_ROOT\\CLSID\\" + t.GUID.ToString("B").ToUpper(); }
    }

    /// <summary>A DTM's GUI, as the frame hosts it.</summary>
    public class CWFDTGuiControlContainer : UserControl
    {
        public CWBaseDTM DTM { get; private set; }

        /// <summary>The frame hands the GUI its DTM; the controls inside are bound to it.</summary>
        public void Init(CWBaseDTM dtm)
        {
            DTM = dtm;
            Bind(this);
            OnDtmSet();
        }

        protected virtual void OnDtmSet() { }

        private void Bind(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                (c as IBoundControl)?.Bind(DTM);
                Bind(c);
            }
        }
    }
}
