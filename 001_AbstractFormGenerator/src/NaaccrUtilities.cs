// Small GUI and platform helpers the form calls: error boxes and the operating system type.
using System;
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
