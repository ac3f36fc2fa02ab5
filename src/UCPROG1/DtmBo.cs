/*
 * Builds the business object's variable dataset, a printable documentation tree and the set of
 * selectable serial ports, and reacts to communication changes and GUI writes. OnInitializeDataset
 * registers each variable through AddObjectInt with its default, persistence and read-only
 * handling, and then assembles the print menus. It calls SetAvailablePorts last, because that
 * method looks up the serial port variable, which must already exist. OnCommunicationSet and
 * OnCommunicationReleased switch the handling of that same variable. WriteGUIValue runs the
 * reset-to-defaults action before every write goes on to the base class.
 */
using System;

using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Printing;
using System.Runtime.InteropServices;
using RS232;

namespace SELBERO.DTM.UCPROG1
{
    [ComVisible(false)]
    public class DtmBo : BaseBo
    {
        public DtmBo(string datapath)
            : base(datapath)
        {
        }

        /// <summary>
        /// Replaces the allowed enumeration values of the serial port variable with the COM port
        /// numbers found at call time, so the port list offers only ports that exist then.
        /// VarSerialPort must be registered before this runs.
        /// </summary>
        private void SetAvailablePorts()
        {
            RS232PortDetection detection = new RS232PortDetection();
            int[] existingCOMPorts = null;

            // detection of existing COM ports
            detection.DetectCOMPorts();
            existingCOMPorts = detection.GetExistingCOMPortArray();
            detection = null;

            CWGenericDataType serialport = GetObject(DATASET.LCC, (int)VAR.VarSerialPort);
            serialport.ValidEnums = existingCOMPorts;
        }

        /// <summary>
        /// An exception from any registration step skips every later step, including the print
        /// menus and port detection. It is only traced, so the caller sees no failure.
        /// </summary>
        protected override void OnInitializeDataset(DeviceDescription.DeviceDesription devdesc)
        {
            try
            {
                Tracer.TraceIn();

                AddObjectInt((int)VAR.VarDeviceName, devdesc.DeviceName, "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarDevicePicture, devdesc.DevicePicture, "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarDeviceGroup, devdesc.DeviceName, "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarDtmVersion, DtmConsts.CDEV_VERSION, "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarDtmBuildDate, DtmConsts.CDEV_DATE.ToShortDateString(), "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarDtmCopyright, "", "", PERSISTENT.No, true);
                // The next four entries pass a null change callback and enumReadOnlyHandling.No
                // explicitly, where the entries above rely on AddObjectInt's defaults for those
                // arguments.
                AddObjectInt((int)VAR.VarDeviceManufacturer, DtmConsts.CDEV_COMPANY, "", PERSISTENT.No, true,null,SELBERO.DTM.BusinessObject.enumReadOnlyHandling.No);
                AddObjectInt((int)VAR.VarDeviceType, DtmConsts.CDEV_MODULE, "", PERSISTENT.No, true,null,SELBERO.DTM.BusinessObject.enumReadOnlyHandling.No);
                AddObjectInt((int)VAR.VarDeviceFunction, GetLangString(VAR.LabelDeviceDescription.ToString(), ""), "", PERSISTENT.No, true, null, SELBERO.DTM.BusinessObject.enumReadOnlyHandling.No);
                AddObjectInt((int)VAR.VarDevicePartNumber, devdesc.DevicePartnumber, "", PERSISTENT.No, true,null,SELBERO.DTM.BusinessObject.enumReadOnlyHandling.No);

                // user
                //---------------------------------------------
                AddObjectInt((int)VAR.VarTag, "", "", PERSISTENT.YesNoDeviceReset, true, this.OnTagChanged, SELBERO.DTM.BusinessObject.enumReadOnlyHandling.DeviceIsOnline, true);

                // rs232
                //---------------------------------------------
                AddObjectInt((int)VAR.VarConnected, "", "", PERSISTENT.No, true); 
                
                // radio button list
                AddObjectInt((int)VAR.VarSerialPort, (byte)1, "", PERSISTENT.YesNoDeviceReset, true, null, SELBERO.DTM.BusinessObject.enumReadOnlyHandling.DeviceIsOnline, true);
                // Fixed settings in the usual baud, data bits, parity, stop bits notation: 9600
                // baud, 8 data bits, no parity, 1 stop bit. The value is not persisted, so every
                // initialization sets this default again.
                AddObjectInt((int)VAR.VarSerialSettings, "9600,8,N,1", "", PERSISTENT.No, true,null,SELBERO.DTM.BusinessObject.enumReadOnlyHandling.No); 

                // action
                AddObjectInt((int)VAR.VarActionCheckConnection, 0, "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarReset, 0, "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarResetDtmToDefaults, 0, "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarCommLogger, 0, "", PERSISTENT.No, true);
                AddObjectInt((int)VAR.VarLogLine, "", "", PERSISTENT.No, true);

                //----------------------
                // printing
                PrintRootMenu prtRoot = new PrintRootMenu(Tracer, VAR.MenuConfiguration.ToString());

                PrintMenu prtOverview = null;
                PrintMenu prtConfiguration = null;
                PrintMenu prtMenu1 = null;

                AddPrintMenu(prtRoot);
                prtOverview = new PrintMenu(Tracer, VAR.MenuOverview.ToString());
                prtRoot.AddSubNode(prtOverview);
                // prtMenu1 is reused for each group, and each group is attached to its parent
                // before the variable is reassigned, so no group is lost.
                prtMenu1 = new PrintMenu(Tracer, VAR.LabelSensorInfo.ToString());
                prtMenu1.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceManufacturer.ToString()));
                prtMenu1.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceType.ToString()));
                prtMenu1.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceFunction.ToString()));
                prtMenu1.AddSubNode(new PrintVariable(Tracer, VAR.VarDevicePartNumber.ToString()));
                prtOverview.AddSubNode(prtMenu1);

                prtConfiguration = new PrintMenu(Tracer, VAR.MenuConfiguration.ToString());
                prtOverview.AddSubNode(prtConfiguration);

                prtMenu1 = new PrintMenu(Tracer, VAR.LabelUserSpecificInfo.ToString());
                prtMenu1.AddSubNode(new PrintVariable(Tracer, VAR.VarTag.ToString()));
                prtConfiguration.AddSubNode(prtMenu1);

                prtMenu1 = new PrintMenu(Tracer, VAR.LabelRs232Communication.ToString());
                prtMenu1.AddSubNode(new PrintVariable(Tracer, VAR.VarSerialPort.ToString()));
                prtMenu1.AddSubNode(new PrintVariable(Tracer, VAR.VarSerialSettings.ToString()));
                prtConfiguration.AddSubNode(prtMenu1);

                SetAvailablePorts();

                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Maps a numeric id back to its VAR member name. An id with no VAR member yields its
        /// number as text, e.g. 9999 becomes "9999".
        /// </summary>
        protected override string GetVariableName(int var)
        {
            return ((VAR)var).ToString();
        }

        /// <summary>
        /// Without a communication set, the serial port variable gets NOT_DO_ANYTHING handling;
        /// OnCommunicationSet switches it back to GUI_DO_SET_COMMUNICATION.
        /// </summary>
        protected override void OnCommunicationReleased()
        {
            CWGenericDataType serialport = this.GetObject(DATASET.LCC, (int)VAR.VarSerialPort);
            serialport.Handling = HANDLING.NOT_DO_ANYTHING;
        }

        protected override void OnCommunicationSet()
        {
            CWGenericDataType serialport = this.GetObject(DATASET.LCC, (int)VAR.VarSerialPort);
            serialport.Handling = HANDLING.GUI_DO_SET_COMMUNICATION;
        }

        #region "Callback methods - in general"
        /// <summary>
        /// The reset action runs before the value is handed to the base class. The base result is
        /// returned for every id, including the reset case.
        /// </summary>
        public override bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value)
        {
            bool bStatus = false;
            switch ((VAR)ObjectId)
            {
                case VAR.VarResetDtmToDefaults:
                    ResetAllValuesToDefault(VAR.MsgResetDtmToDefaults.ToString());
                    break;

                default:
                    break;
            };

            bStatus = base.WriteGUIValue(enDataSet, ObjectId, Value);

            return bStatus;
        }

        #endregion
    }
}
