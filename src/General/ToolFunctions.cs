using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using CWGenericBase;

namespace SELBERO.DTM.General
{
    [ComVisible(false)]
    internal class ToolFunctions
    {
        /// <summary>
        /// The bytes as ASCII text, with a carriage return shown as "&lt;CR&gt;"; null gives "".
        /// </summary>
        public static string ByteToString(byte[] data)
        {
            StringBuilder text = new StringBuilder();
            if (data != null)
            {
                foreach (byte b in data)
                {
                    text.Append(b == 0x0D ? "<CR>" : ((char)b).ToString());
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// The label of a name in the current language, or "" when there is none.
        /// </summary>
        public static string GetLabel(PacResource resource, string name)
        {
            return GetLabel(resource, "", name, "", "", false);
        }

        /// <summary>
        /// The label of a control in a context (a form's name), keyed "context.name"; a form's own
        /// text is keyed by its name alone. Without a label the default stays. A supplement is
        /// joined with " - ", after the label or, with bSupplementFirst, before it.
        /// </summary>
        public static string GetLabel(PacResource resource, string context, string name, string defaultText, string supplement, bool bSupplementFirst)
        {
            string key = (context == "" || context == name) ? name : context + "." + name;
            string text = resource.GetString(key) ?? defaultText;
            if (supplement != "")
            {
                text = bSupplementFirst ? supplement + " - " + text : text + " - " + supplement;
            }
            return text;
        }

        /// <summary>
        /// Opens a file with the program that the system gives it, without waiting; on Unix
        /// through xdg-open, since Mono's shell execute only runs executables.
        /// </summary>
        public static bool RunShellExecute(string filename)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + filename + "\"") { UseShellExecute = false });
                }
                else
                {
                    Process.Start(new ProcessStartInfo(filename) { UseShellExecute = true });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
