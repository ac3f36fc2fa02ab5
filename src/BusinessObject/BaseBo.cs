using System;
using System.Collections;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Printing;

namespace SELBERO.DTM.BusinessObject
{
    /// <summary>
    /// When a variable can't be written.
    /// </summary>
    public enum enumReadOnlyHandling
    {
        No,
        /// <summary>
        /// Read-only while the DTM is not offline.
        /// </summary>
        DeviceIsOnline
    }

    /// <summary>
    /// The DTM's data set: its variables with their labels, defaults and read-only handling, the
    /// values that the GUI changed and not yet applied, and the print menus.
    /// </summary>
    [ComVisible(false)]
    public class BaseBo : CWBaseBusinessObject
    {
        private DeviceDescriptionList m_DeviceDescriptionList = null;
        private DeviceDesription m_DeviceDesription = null;
        private ArrayList m_PrintMenus = new ArrayList();
        /// <summary>
        /// Default values by variable id, for the variables that a reset brings back.
        /// </summary>
        private Hashtable m_Defaults = new Hashtable();
        private ArrayList m_OnlineReadOnly = new ArrayList();
        /// <summary>
        /// The last applied value of each variable that the GUI changed since.
        /// </summary>
        private Hashtable m_AppliedValues = new Hashtable();

        public BaseBo(string datapath)
        {
            m_DeviceDescriptionList = new DeviceDescriptionList(datapath);
        }

        #region Data set
        public DeviceDescriptionList DeviceDescriptionList
        {
            get { return m_DeviceDescriptionList; }
        }

        /// <summary>
        /// The description of the device type that the data set was built for.
        /// </summary>
        public DeviceDesription DeviceDesription
        {
            get { return m_DeviceDesription; }
        }

        /// <summary>
        /// False for a device type without a description.
        /// </summary>
        protected override bool InitializeDataset(string deviceName)
        {
            m_DeviceDesription = m_DeviceDescriptionList.GetDevice(deviceName);
            if (m_DeviceDesription == null)
            {
                return false;
            }
            OnInitializeDataset(m_DeviceDesription);
            return true;
        }

        protected virtual void OnInitializeDataset(DeviceDesription devdesc)
        {
        }

        /// <summary>
        /// Registers a variable under the name that GetVariableName gives its id. With
        /// bResetToDefault, ResetAllValuesToDefault brings its value back.
        /// </summary>
        protected void AddObjectInt(int id, object value, string unit, PERSISTENT persistent, bool bValid,
            DelegateValueChanged onchanged = null, enumReadOnlyHandling readonlyhandling = enumReadOnlyHandling.No, bool bResetToDefault = false)
        {
            CWGenericDataType obj = new CWGenericDataType(id, GetVariableName(id), value, persistent);
            if (onchanged != null)
            {
                obj.OnValueChanged += onchanged;
            }
            if (readonlyhandling == enumReadOnlyHandling.DeviceIsOnline)
            {
                m_OnlineReadOnly.Add(id);
            }
            if (bResetToDefault)
            {
                m_Defaults[id] = value;
            }
            AddObject(DATASET.LCC, obj);
        }

        /// <summary>
        /// The label of a name in the DTM's language, or the default text.
        /// </summary>
        public string GetLangString(string name, string defaulttext)
        {
            string text = null;
            if (DTMModule != null)
            {
                text = DTMModule.Resource.GetString(name);
            }
            return text ?? defaulttext;
        }

        /// <summary>
        /// Tells the frame that the tag changed.
        /// </summary>
        public void OnTagChanged(CWGenericDataType obj)
        {
            DTMModule.Events.OnParameterChanged(obj.Name);
        }

        public void ErrorMessage(string label, string parameter)
        {
            DTMModule.Events.OnErrorMessage(GetLangString(label, label).Replace("%s1", parameter));
        }
        #endregion

        #region Printing
        protected void AddPrintMenu(PrintRootMenu menu)
        {
            m_PrintMenus.Add(menu);
        }

        public PrintRootMenu GetPrintMenu(string name)
        {
            foreach (PrintRootMenu menu in m_PrintMenus)
            {
                if (menu.Name == name)
                {
                    return menu;
                }
            }
            return null;
        }
        #endregion

        #region Changes from the GUI
        /// <summary>
        /// Refuses a read-only variable; otherwise remembers the applied value and marks the
        /// variable changed.
        /// </summary>
        public override bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value)
        {
            CWGenericDataType obj = GetObject(enDataSet, ObjectId);
            if (obj == null || obj.ReadOnly)
            {
                return false;
            }
            if (!m_AppliedValues.ContainsKey(ObjectId))
            {
                m_AppliedValues[ObjectId] = obj.Value;
            }
            obj.Status = OBJECT_STATUS.CHANGED;
            return base.WriteGUIValue(enDataSet, ObjectId, Value);
        }

        public bool IsChanged
        {
            get { return m_AppliedValues.Count > 0; }
        }

        public void ApplyChanges()
        {
            foreach (int id in m_AppliedValues.Keys)
            {
                GetObject(DATASET.LCC, id).Status = OBJECT_STATUS.UNCHANGED;
            }
            m_AppliedValues.Clear();
        }

        public void DiscardChanges()
        {
            foreach (DictionaryEntry applied in m_AppliedValues)
            {
                CWGenericDataType obj = GetObject(DATASET.LCC, (int)applied.Key);
                obj.Value = applied.Value;
                obj.Status = OBJECT_STATUS.UNCHANGED;
            }
            m_AppliedValues.Clear();
        }

        /// <summary>
        /// Asks the user with the label of message; on yes, the variables registered with a reset
        /// get their defaults back as changes of the GUI.
        /// </summary>
        protected bool ResetAllValuesToDefault(string message)
        {
            if (!DTMModule.Events.UserDialog(GetLangString(message, message)))
            {
                return false;
            }
            foreach (DictionaryEntry def in m_Defaults)
            {
                WriteGUIValue(DATASET.LCC, (int)def.Key, def.Value);
            }
            return true;
        }

        protected override void OnOnlineStateChanged(FDT_STATE state)
        {
            foreach (int id in m_OnlineReadOnly)
            {
                GetObject(DATASET.LCC, id).ReadOnly = (state != FDT_STATE.Offline);
            }
        }
        #endregion
    }
}
