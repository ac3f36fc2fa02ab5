/*
 * Declares the callback signature for transaction responses and the VAR enumeration of resource
 * keys for labels, menus, buttons, messages and variables. Member names are turned into strings
 * with ToString and passed to label lookups, as frmConnect does with LabelDeviceDescription.
 */
namespace SELBERO.DTM.UCPROG1
{
  public delegate void DelegateOnTransactionResponse(UCPROG1TransactionInfo info);
  internal enum VAR
  {
    /// <summary>
    /// Numbering starts at 1, so each later member is one more than the one before it.
    /// VarDeviceName is 2, and default(VAR), which is 0, matches no member.
    /// </summary>
    Invalid = 1,
    VarDeviceName,
    VarDevicePicture,
    LabelDeviceDescription,
    ButtonClose,
    ButtonApply,
    ButtonDiscard,
    ButtonDefault,
    MenuAbout,
    LabelAbout,
    LabelDisplayInformation,
    VarDeviceGroup,
    VarDtmVersion,
    VarDtmBuildDate,
    MenuOverview,
    LabelSensorInfo,
    LabelUserSpecificInfo,
    VarDeviceType,
    VarDeviceFunction,
    VarDeviceManufacturer,
    VarDevicePartNumber,
    VarTag,
    MenuConfiguration,
    LabelRs232Communication,
    LabelPhysicalLayer,
    LabelPhysicalLayerDescription,
    LabelPhysicalLayerLoad,
    LabelPhysicalLayerLogic,
    LabelPhysicalLayerConnect,
    LabelPhysicalLayerLoadDescription,
    LabelPhysicalLayerLogicDescription,
    LabelPhysicalLayerConnectDescription,
    VarSerialPort,
    VarSerialSettings,
    MenuMonitor,
    ButtonClear,
    VarLogLine,
    MenuHelp,
    MsgSetPortError,
    MsgOpenPortError,
    MsgResetDtmToDefaults,
    VarDtmCopyright,
    VarConnected,
    VarActionCheckConnection,
    VarReset,
    VarResetDtmToDefaults,
    VarCommLogger
  };
}
