// Small GUI and platform helpers the form calls: error boxes and the operating system type.
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace NaaccrUtilities
{
    public enum csOSType
    {
        Windows,
        Linux,
        Mac
    }

    public class csUtils
    {
        /// <summary>
        /// Mono reports macOS as Unix unless it says MacOSX, so Unix counts as Linux.
        /// </summary>
        public static csOSType GetOSType()
        {
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Unix:
                    return csOSType.Linux;
                case PlatformID.MacOSX:
                    return csOSType.Mac;
                default:
                    return csOSType.Windows;
            }
        }

        /// <summary>
        /// Opens a file, folder or link with the desktop's default program. Mono on Linux no longer
        /// hands these to the desktop itself, so xdg-open is called there.
        /// </summary>
        public static void ShellOpen(string sTarget)
        {
            if (GetOSType() == csOSType.Linux)
                Process.Start("xdg-open", "\"" + sTarget + "\"");
            else
                Process.Start(sTarget);
        }
    }

    public class csGuiUtils
    {
        /// <summary>
        /// Shows the exception's message, or with bShowDetails its full text and stack trace.
        /// </summary>
        public static void ShowErrorMessageBox(Exception e, bool bShowDetails)
        {
            ShowErrorMessageBox(bShowDetails ? e.ToString() : e.Message);
        }

        public static void ShowErrorMessageBox(string sMessage)
        {
            MessageBox.Show(sMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
