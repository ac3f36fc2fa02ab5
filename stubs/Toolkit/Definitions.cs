// Stand-in for the DTM toolkit's definitions (CWBaseDefinitions) and the designer enums of its GUI
// library: the members that the DTM's code names.
namespace CWBaseDefinitions
{
    public enum DATASET { LCC, DS_PD_INFORMATION }
    public enum PD_INFORMATION_INDEX { PDI_PHYSICAL_TAG }
    public enum PERSISTENT { No, YesNoDeviceReset }
    public enum HANDLING { NOT_DO_ANYTHING, GUI_DO_SET_COMMUNICATION }
    public enum OBJECT_STATUS { UNCHANGED, CHANGED }
    public enum FDT_STATE { Offline, Connecting, VirtuallyOnline, Online, Closing }
    public enum COMMUNICATION_ERROR { CERR_OK, CERR_DEVICE_TIMEOUT }
    public enum APPLIDS { HOSTAPPLICATION_DENKEN }
    public enum STATUS { ALLOWED_ENABLED }
    public enum FEATURE { WANTS_SPECIAL_PANE, CONFIGURE_DIALOG, REQUEST_ONLY }
    public enum EXPORT { FLAT }
    public enum DTMACCESS { YES_DTM_ISBROWSABLE_BY_ITSELF }
    public enum COMMTYPE { SERIAL }
    public enum LANGUAGE_ID { en_US = 1033, de_DE = 1031 }
}

namespace CWGenericBase
{
    public enum TRACE_MODULE { TRACE_DEFAULT, TRACE_MODULE }
    public enum TRACE_LEVEL { TRACE_IN }
}

namespace SDKTYPELIBLib
{
    public enum enumSDKAccessType { SDK_READ = 1, READONLY = 2 }
}

namespace CWGuiControls
{
    public enum enumSDKLabelUsage { LABELUSAGE_NORMAL, SDK_BOTH }
    public enum enumWriteValueMode { VALUE_ONLY, OnFocusLost }
    /// <summary>Raised by a control or display when the user changed a value through it.</summary>
    public delegate void DelegateOnChanged(object sender);
}

namespace CWGuiControls.GenericControl
{
    public enum EnumBaseLabelType { NONE, SDK_MODULELABEL }
    public enum enumSDKShowEnumItems { ShowEnumIndex_Only }
}
