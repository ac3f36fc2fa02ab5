using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace SELBERO.DTM.DeviceDescription
{
    /// <summary>
    /// One device type, read from a device description (*.devdesc.xml) in the data folder. File
    /// names in it are relative to that folder.
    /// </summary>
    [ComVisible(false)]
    public class DeviceDesription
    {
        private XmlElement m_Device = null;
        private string m_DataPath = "";

        public DeviceDesription(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            m_Device = doc.DocumentElement;
            m_DataPath = Path.GetDirectoryName(filename);
        }

        public string DeviceName
        {
            get { return m_Device.GetAttribute("Name"); }
        }

        public string DevicePartnumber
        {
            get { return m_Device.GetAttribute("PartNumber"); }
        }

        public string DevicePicture
        {
            get { return Path.Combine(m_DataPath, m_Device.GetAttribute("Picture")); }
        }

        /// <summary>
        /// May hold "$(LCID)" for the language.
        /// </summary>
        public string HelpFilename
        {
            get { return Path.Combine(m_DataPath, m_Device.GetAttribute("HelpFile")); }
        }

        public string DefHelpFilename
        {
            get { return Path.Combine(m_DataPath, m_Device.GetAttribute("DefaultHelpFile")); }
        }
    }

    /// <summary>
    /// Every device description in the data folder.
    /// </summary>
    [ComVisible(false)]
    public class DeviceDescriptionList
    {
        private ArrayList m_Devices = new ArrayList();

        public DeviceDescriptionList(string datapath)
        {
            if (Directory.Exists(datapath))
            {
                string[] files = Directory.GetFiles(datapath, "*.devdesc.xml");
                System.Array.Sort(files);
                foreach (string file in files)
                {
                    m_Devices.Add(new DeviceDesription(file));
                }
            }
        }

        public string[] GetDeviceNameList()
        {
            string[] names = new string[m_Devices.Count];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = ((DeviceDesription)m_Devices[i]).DeviceName;
            }
            return names;
        }

        /// <summary>
        /// The description of a device type; null when there is none.
        /// </summary>
        public DeviceDesription GetDevice(string devicename)
        {
            foreach (DeviceDesription device in m_Devices)
            {
                if (device.DeviceName == devicename)
                {
                    return device;
                }
            }
            return null;
        }
    }
}
