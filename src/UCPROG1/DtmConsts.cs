/*
 * Constants that identify the DTM to COM and the FDT frame, map its function ids to GUI control
 * ProgIds and class ids, and supply version and vendor data, plus a helper that builds the device
 * type info for one device name. The help function has no GUI control constants. DtmMain uses
 * these for registration, parameters, functions and information.
 */
using System;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using System.Drawing;
using SELBERO.DTM.General;

namespace SELBERO.DTM.UCPROG1
{
    [ComVisible(false)]
    internal class DtmConsts
    {
        /// <summary>
        /// Used as DtmMain's COM GUID and for its registration. CPROGID plus ".DtmMain" forms its
        /// ProgId, and CPROGID also prefixes the GUI control ProgIds below.
        /// </summary>
        public const string CCLASSID = "0847C0CB-2308-4CEA-8CDC-CF7C6ABF88F3";
        public const string CPROGID = "AlriDor";

        /// <summary>
        /// configuration (IfdtConfiguration)
        /// </summary>
        public const int CFUNCID_CONFIGURATION = 100;
        /// <summary>
        /// configuration (IfdtConfiguration)
        /// </summary>
        public const string CGUI_PROGID_CONFIGURATION = "AlriDor.ConfigurationControl";
        public const string CGUI_CLASSID_CONFIGURATION = "2A02BA2E-F8C9-4982-BBA8-315FCD2FB8F8";
        /// <summary>
        /// help (IfdtHelp)
        /// </summary>
        public const int CFUNCID_HELP = 190;
        /// <summary>
        /// monitoring (IfdtMonitor)
        /// </summary>
        public const int CFUNCID_MONITOR = 200;
        public const string CGUI_PROGID_MONITOR = "AlriDor.MonitorControl";
        public const string CGUI_CLASSID_MONITOR = "DF964D19-84FD-4888-A9D4-FF9BE5C70F7E";
        /// <summary>
        /// about (IfdtAbout)
        /// </summary>
        public const int CFUNCID_ABOUT = 300;
        public const string CGUI_PROGID_ABOUT = "AlriDor.AboutControl";
        public const string CGUI_CLASSID_ABOUT = "97A93D8B-BA20-4FB7-A243-843748343A05";

        /// <summary>
        /// device parameters
        /// </summary>
        public const string CDEV_MODULE = GeneralConsts.CCHANNEL_NAME;
        public const string CREGBASE = "SOFTWARE\\SELBERO\\DORDEVEL+QUADALIO\\DTMS\\AlriDor";
        public const string CDEVDTM_VERSION = "1.1.0";
        public const string CDEV_VERSION = CDEVDTM_VERSION + ".1";
        public const string CDEV_COMPANY = "DORDEVEL+QUADALIO GmbH";
        public static readonly string CDEV_ICON = "UCPROG1DTM.ico";
        public static readonly DateTime CDEV_DATE = new DateTime(2006, 12, 6, 0, 0, 0, 0);

        public static readonly Color CCOLOR_DEFBACKCOLOR = System.Windows.Forms.Control.DefaultBackColor;
        public static readonly Color CCOLOR_BRATEZA = Color.FromArgb(65, 75, 90);

        // Helper
        // --------------------------------------
        internal static DeviceTypeInfo GetDTMInfo(string devname, string datapath)
        {
            DeviceTypeInfo dtmDTInfo = new DeviceTypeInfo(
                 devname,
                 DtmConsts.CDEV_COMPANY,
                 "", // model
                 "", // physical layers
                 "", // revision
                 DTMACCESS.YES_DTM_ISBROWSABLE_BY_ITSELF,
                 DtmConsts.CDEVDTM_VERSION,
                 DtmConsts.CDEV_DATE);
            
            // Same bus category GUID that DtmMain uses for the channel's supported protocol and in
            // the parameter info; change them together.
            dtmDTInfo.AddBusCategory(
                                    "A12EA18C-3799-40B6-80F9-36A9E4CE51C3",
                                    DtmConsts.CDEV_MODULE,
                                    COMMTYPE.SERIAL);

            dtmDTInfo.AddLanguage(LANGUAGE_ID.en_US);
            dtmDTInfo.AddLanguage(LANGUAGE_ID.de_DE);

            // The icon path is the data path, a backslash and the icon file name, e.g.
            // <datapath>\UCPROG1DTM.ico.
            dtmDTInfo.SetIcon(datapath + "\\" + CDEV_ICON);
            return dtmDTInfo;
        }
    }
}
