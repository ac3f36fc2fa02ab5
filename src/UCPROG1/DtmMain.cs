/*
 * Main COM-visible DTM that wires DtmComm and DtmBo together, publishes parameter, function,
 * information and documentation data to the FDT frame, and executes function calls. The
 * constructor initializes both modules and then starts a label SDK module through a component
 * manager. The static registration functions register and unregister the class under
 * DtmConsts.CCLASSID. Four functions are offered, and only help is executed here, by opening a
 * language-specific help file. Incoming parameter XML updates the tag before the base applies it,
 * and the license check always passes.
 */
using System;

using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Printing;
using SELBERO.DTM.BusinessObject;
using System.IO;
using XPComponent.CustomSDK1Manager;

using System.Xml;

namespace SELBERO.DTM.UCPROG1
{
    [System.Runtime.InteropServices.ProgIdAttribute(DtmConsts.CPROGID + ".DtmMain")]
    [System.Runtime.InteropServices.GuidAttribute(DtmConsts.CCLASSID)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class DtmMain : CWCommDTM
    {
        // register classic DTM
        [System.Runtime.InteropServices.ComRegisterFunction]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1801:ReviewUnusedParameters", MessageId = "key")]
        public static void RegisterClass(string key)
        {
            // Called on COM registration with the registry key. Everything is delegated to
            // CWBaseDTM with this class id, and UnregisterClass undoes it the same way.
            CWBaseDTM.RegisterAll(key, DtmConsts.CCLASSID);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1801:ReviewUnusedParameters", MessageId = "key")]
        private static void UnregisterClass(string key)
        {
            CWBaseDTM.UnregisterAll(key, DtmConsts.CCLASSID);
        }

        /// <summary>
        /// If InitializeComponents fails, a message box is shown but construction goes on to the
        /// SDK manager. Exceptions are traced, and the object is still created.
        /// </summary>
        public DtmMain()
        {
            try
            {
                Tracer.TraceIn();
                
                Configuration.ExportMode = CWBaseDefinitions.EXPORT.FLAT;

                if (!InitializeComponents(
                    new DtmComm(Tracer),
                    new DtmBo(DtmDataPath)))
                {
                    System.Windows.Forms.MessageBox.Show("Environment could not be initialized!");
                }

                // The manager is stored and fetched back under the same "SDKManager" key. The
                // label module starts only if that component implements ICompModuleProvider2.
                Components.AddComponent("SDKManager", new XPCustomManager());
                IComponent xpm = Components.GetComponent("SDKManager");
                if (xpm is ICompModuleProvider2)
                { 
                    ICompModuleProvider2 c = xpm as ICompModuleProvider2;
                    System.Type t = typeof(CodeWrights.SDKModule.LabelModule.LabelModuleBase);
                    c.StartModule("LabelModule", t, "", 0);
                }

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
        /// Returns true only when every step ran. The bus category GUID matches the one in
        /// InitializeChannels.
        /// </summary>
        protected override bool CalculateParameters(ref ParameterInfo ParameterInfo)
        {
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();

                ParameterInfo.Initialize(
                                DtmDeviceName,
                                DtmConsts.CDEV_COMPANY,
                                DTMACCESS.YES_DTM_ISBROWSABLE_BY_ITSELF,
                                DtmConsts.CDEV_VERSION,
                                DtmConsts.CDEV_DATE);

                // Uses the same language string that DtmBo stores in VarDeviceFunction.
                ParameterInfo.Description = (BOModule as BaseBo).GetLangString(VAR.LabelDeviceDescription.ToString(), "");

                ParameterInfo.AddLanguage(LANGUAGE_ID.en_US);
                ParameterInfo.AddLanguage(LANGUAGE_ID.de_DE);

                ParameterInfo.AddBusCategory("A12EA18C-3799-40B6-80F9-36A9E4CE51C3", DtmConsts.CDEV_MODULE, COMMTYPE.SERIAL);
                // Reads VarTag's string form at call time; HandleIDtm_ParameterSetParameters
                // writes this same variable.
                ParameterInfo.Tag = BOModule.GetObject(
                    DATASET.LCC,
                    (int)VAR.VarTag).String;

                bStatus = true;
                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }

            return bStatus;
        }

        /// <summary>
        /// Registers configuration as a standard function, and monitor, help and about as user
        /// functions. Captions come from language strings, with '#'-marked fallbacks. Help has
        /// REQUEST_ONLY and no control ProgId, so HandleIDtm_InvokeFunctionRequest serves it.
        /// </summary>
        protected override bool CalculateFunctions(ref FunctionInfo FuncInfo)
        {
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();

                // standard:
                FuncInfo.AddStandardFunction(
                    APPLIDS.HOSTAPPLICATION_DENKEN,
                    "",
                    "",
                    DtmConsts.CFUNCID_CONFIGURATION,
                    STATUS.ALLOWED_ENABLED,
                    FEATURE.WANTS_SPECIAL_PANE,
                    "",
                    "",
                    DATASET.LCC,
                    DtmConsts.CGUI_PROGID_CONFIGURATION);

                // specific
                FuncInfo.AddUserFunction(
                                (BOModule as BaseBo).GetLangString(VAR.MenuMonitor.ToString(), "#LogMonitor#"),
                                "",
                                "",
                                DtmConsts.CFUNCID_MONITOR,
                                STATUS.ALLOWED_ENABLED,
                                FEATURE.CONFIGURE_DIALOG,
                                "",
                                "",
                                DATASET.LCC,
                                DtmConsts.CGUI_PROGID_MONITOR);
                FuncInfo.AddUserFunction(
                                (BOModule as BaseBo).GetLangString(VAR.MenuHelp.ToString(), "#Help...#"),
                                "",
                                "",
                                DtmConsts.CFUNCID_HELP,
                                STATUS.ALLOWED_ENABLED,
                                FEATURE.REQUEST_ONLY,
                                "",
                                "",
                                DATASET.LCC);
                FuncInfo.AddUserFunction(
                                (BOModule as BaseBo).GetLangString(VAR.LabelAbout.ToString(), "#About#"),
                                "",
                                "",
                                DtmConsts.CFUNCID_ABOUT,
                                STATUS.ALLOWED_ENABLED,
                                FEATURE.CONFIGURE_DIALOG,
                                "",
                                "",
                                DATASET.LCC,
                                DtmConsts.CGUI_PROGID_ABOUT);
                
                bStatus = true;
                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }

            return bStatus;
        }

        /// <summary>
        /// Adds one channel named CCHANNEL_NAME that supports one protocol GUID, and returns true
        /// unconditionally.
        /// </summary>
        protected override bool InitializeChannels(string deviceName)
        {
            bool bStatus = false;

            string[] supp = new string[1];
            supp[0] = "A12EA18C-3799-40B6-80F9-36A9E4CE51C3";
            AddChannel(
                new DtmChannel(
                    GeneralConsts.CCHANNEL_NAME,
                    this,
                    CommModule,
                    BOModule,
                    supp));

            bStatus = true;
            return bStatus;
        }

        /// <summary>
        /// The license check succeeds for any device name, and UncheckLicense is empty.
        /// </summary>
        protected override bool CheckLicense(string DtmDeviceName)
        {
            return true;
        }

        protected override void UncheckLicense()
        {
        }

        /// <summary>
        /// The function list is recalculated before the base builds the reply. If recalculation
        /// fails, false is returned and the base isn't called.
        /// </summary>
        protected override bool HandleIDtm_GetFunctions(
            string operationState, ref string FktInfo)
        {
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();

                bStatus = RecalculateFunctions(false);
                if (bStatus)
                {
                    // default method
                    bStatus = base.HandleIDtm_GetFunctions(operationState, ref FktInfo);
                }

                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }

            return bStatus;
        }

        /// <summary>
        /// Only CFUNCID_HELP is handled; any other id returns false and fires no finished event.
        /// </summary>
        protected override bool HandleIDtm_InvokeFunctionRequest(
            string invokeId,
            long functionId,
            string functionCall)
        {
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();

                bool bFireResult = false;

                switch (functionId)
                {
                    case DtmConsts.CFUNCID_HELP:
                        string filename = "";
                        // $(LCID) becomes LanguageId in uppercase hex without padding, e.g. 1031
                        // gives "407" and 1033 gives "409". If that file is missing, the default
                        // help name gets the same substitution and is used as is.
                        filename = (BOModule as BaseBo).DeviceDesription.HelpFilename.Replace("$(LCID)", LanguageId.ToString("X"));
                        if (File.Exists(filename) == false)
                        {
                            filename = (BOModule as BaseBo).DeviceDesription.DefHelpFilename.Replace("$(LCID)", LanguageId.ToString("X"));
                        }
                        // invoke (non blocking)
                        bStatus = ToolFunctions.RunShellExecute(filename);

                        // The finished event carries the shell execute result as its status.
                        bFireResult = true;
                        break;

                    default:
                        break;
                }
                
                if (bFireResult)
                {
                    Events.OnInvokedFunctionFinished(
                        invokeId,
                        bStatus);
                }

                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }

            return bStatus;
        }

        /// <summary>
        /// Adds one device type entry per name from the device description list. A null list leaves
        /// only the module-level information.
        /// </summary>
        protected override void HandleIDtmInformation_GetInformation(
            ref InformationInfo DtmInfo)
        {
            try
            {
                Tracer.TraceIn();

                string[] namelist = null;

                DtmInfo.Initialize(
                    DtmConsts.CDEV_MODULE,
                    DtmConsts.CDEV_COMPANY,
                    DTMACCESS.YES_DTM_ISBROWSABLE_BY_ITSELF,
                    DtmConsts.CDEV_VERSION,
                    DtmConsts.CDEV_DATE);

                // device types within this DTM
                namelist = (BOModule as BaseBo).DeviceDescriptionList.GetDeviceNameList();
                if (namelist != null)
                {
                    for (int i = 0; i < namelist.Length; i++)
                    {
                        DtmInfo.AddDeviceType(
                            DtmConsts.GetDTMInfo(namelist[i], DtmDataPath));
                    }
                }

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
        /// Only CFUNCID_CONFIGURATION maps to a menu, and its name matches the print root that
        /// DtmBo created. Other ids, a missing menu or empty XML give false.
        /// </summary>
        protected override bool HandleIDtmDocumentation_GetDocumentation(
            string strXMLFDTFunctionCall,
            int functionId,
            ref string strXMLFDTDocumentation)
        {
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();

                string menu = "";
                switch (functionId)
                {
                    case DtmConsts.CFUNCID_CONFIGURATION:
                        menu = VAR.MenuConfiguration.ToString();
                        break;
                    default:
                        break;
                }
                if (menu != "")
                {
                    PrintRootMenu printCfg = (BOModule as BaseBo).GetPrintMenu(menu);
                    if (printCfg != null)
                    {
                        strXMLFDTDocumentation = printCfg.GetPrintXml(this);
                        bStatus = (strXMLFDTDocumentation != "");
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }

            return bStatus;
        }

        /// <summary>
        /// If the document carries a tag attribute on its DtmDevice element, the value is copied
        /// into VarTag and marked CHANGED before the base applies the rest. Without one, VarTag is
        /// left as is. The base result is returned.
        /// </summary>
        protected override bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument)
        {
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();

                XmlSeeker seeker = new XmlSeeker(FdtXmlDocument);
                XmlNode node = null;
                node = seeker.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag");
                if(node != null){
                    CWGenericDataType value = (BOModule as BaseBo).GetObject(DATASET.LCC, (int)VAR.VarTag);
                    value.Value = node.InnerText;
                    value.Status = OBJECT_STATUS.CHANGED;
                }
                

                bStatus = base.HandleIDtmParameter_SetParameters(parameterPath, FdtXmlDocument);

                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }

            return bStatus;
        }
    }
}
