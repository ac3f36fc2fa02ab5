/*
 * Defines the channel name used by the channel and by the device module constant.
 */
using System.Runtime.InteropServices;
using CWGenericBase;
using CWBaseDefinitions;

namespace SELBERO.DTM.General
{
    [ComVisible(false)]
    internal class GeneralConsts
    {
        public const string CCHANNEL_NAME = "UC-PROG1";
    }
}
