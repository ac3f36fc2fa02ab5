// Stand-in for the toolkit's business-object store: variables by data set and id, their change
// notification, and the persistent values that the frame saves and loads.
using System;
using System.Collections;
using System.Xml.Linq;
using CWBaseDefinitions;

namespace CWGenericBase
{
    public delegate void DelegateValueChanged(CWGenericDataType obj);

    public class CWGenericDataType
    {
        private object m_Value;
        private bool m_ReadOnly;

        public CWGenericDataType(int id, string name, object value, PERSISTENT persistent)
        {
            Id = id;
            Name = name;
            m_Value = value;
            Persistent = persistent;
        }

        /// <summary>Raised when the value changes; an equal value is no change.</summary>
        public event DelegateValueChanged OnValueChanged;

        public event DelegateValueChanged OnReadOnlyChanged;

        public int Id { get; private set; }
        public string Name { get; private set; }
        public PERSISTENT Persistent { get; private set; }
        public OBJECT_STATUS Status { get; set; }
        public HANDLING Handling { get; set; }
        public int[] ValidEnums { get; set; }

        public object Value
        {
            get { return m_Value; }
            set
            {
                if (Equals(m_Value, value)) return;
                m_Value = value;
                OnValueChanged?.Invoke(this);
            }
        }

        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                if (m_ReadOnly == value) return;
                m_ReadOnly = value;
                OnReadOnlyChanged?.Invoke(this);
            }
        }

        public string String { get { return m_Value == null ? "" : m_Value.ToString(); } }

        public int Int { get { return Convert.ToInt32(m_Value); } }
    }

    public class CWBaseBusinessObject
    {
        private readonly Hashtable m_Objects = new Hashtable();

        public CWTracer Tracer { get; internal set; } = new CWTracer();
        public CWBaseDTM DTMModule { get; internal set; }

        public ICollection Objects { get { return m_Objects.Values; } }

        protected void AddObject(DATASET dataset, CWGenericDataType obj)
        {
            m_Objects[dataset + ":" + obj.Id] = obj;
        }

        public CWGenericDataType GetObject(DATASET dataset, int id)
        {
            string key = dataset + ":" + id;
            if (dataset != DATASET.LCC && !m_Objects.ContainsKey(key))
            {
                AddObject(dataset, new CWGenericDataType(id, "", "", PERSISTENT.No));
            }
            return (CWGenericDataType)m_Objects[key];
        }

        public CWGenericDataType GetObject(DATASET dataset, PD_INFORMATION_INDEX index)
        {
            return GetObject(dataset, (int)index);
        }

        public CWGenericDataType GetObjectByName(string name)
        {
            foreach (CWGenericDataType obj in m_Objects.Values)
            {
                if (obj.Name == name && name != "") return obj;
            }
            return null;
        }

        protected virtual string GetVariableName(int id)
        {
            return id.ToString();
        }

        /// <summary>Builds the data set of a device type; false when the type is unknown.</summary>
        protected virtual bool InitializeDataset(string deviceName)
        {
            return true;
        }

        public virtual bool WriteGUIValue(DATASET dataset, int id, object value)
        {
            GetObject(dataset, id).Value = value;
            return true;
        }

        protected virtual void OnCommunicationSet() { }

        protected virtual void OnCommunicationReleased() { }

        protected virtual void OnOnlineStateChanged(FDT_STATE state) { }

        internal bool Initialize(string deviceName) { return InitializeDataset(deviceName); }

        internal void CommunicationSet() { OnCommunicationSet(); }

        internal void CommunicationReleased() { OnCommunicationReleased(); }

        internal void OnlineStateChanged(FDT_STATE state) { OnOnlineStateChanged(state); }

        internal void Release() { m_Objects.Clear(); }

        internal XElement SaveData()
        {
            XElement data = new XElement("Data");
            foreach (CWGenericDataType obj in m_Objects.Values)
            {
                if (obj.Persistent != PERSISTENT.No)
                {
                    data.Add(new XElement("Variable", new XAttribute("name", obj.Name), new XAttribute("value", obj.String)));
                }
            }
            return data;
        }

        internal void LoadData(XElement data)
        {
            foreach (XElement var in data.Elements("Variable"))
            {
                CWGenericDataType obj = GetObjectByName((string)var.Attribute("name"));
                if (obj != null && obj.Persistent != PERSISTENT.No)
                {
                    string text = (string)var.Attribute("value");
                    obj.Value = obj.Value == null ? text : Convert.ChangeType(text, obj.Value.GetType());
                }
            }
        }
    }
}
