namespace CStageTestingFramework.csDllUtilities
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Wraps a native record-layout object and defines the single-character field type codes used
    /// in layout lists.
    /// </summary>
    public class csFormatLine
    {
        /// <summary>
        ///     Currency type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_CURRENCY_FLD = "$";

        /// <summary>
        ///     Alpha type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_ALPHA_FLD = "A";

        /// <summary>
        ///     Binary type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_BLOB_FLD = "B";

        /// <summary>
        ///     Date type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_DATE_FLD = "D";

        /// <summary>
        ///     Long type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_LONG_FLD = "I";

        /// <summary>
        ///     Unsigned long type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_ULONG_FLD = "W";

        /// <summary>
        ///     Boolean type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_BOOLEAN_FLD = "L";

        /// <summary>
        ///     Number type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_NUMBER_FLD = "N";

        /// <summary>
        ///     Short type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_SHORT_FLD = "S";

        /// <summary>
        ///     Stamp type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_STAMP_FLD = "@";

        /// <summary>
        ///     Time type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_TIME_FLD = "T";

        /// <summary>
        ///     Unsigned short type text value.  It can be in a comma delimited list.
        /// </summary>
        public const string ZD_USHORT_FLD = "U";

        /// <summary>
        ///     Binary type text value. It can be in a comma delimited list.
        /// </summary>
        public const string ZD_BINARY_FLD = "Y";

        /// <summary>
        ///     Record layout info.
        /// </summary>
        private unsafe ZdFormatLine* gZdFormatLine;

        /// <summary>
        ///     Builds the record layout from a comma delimited list of values and low-high ranges.
        /// </summary>
        /// <param name="sFormat">The list, for example "8000-8713, 8800-9136".</param>
        /// <param name="sName">The name of the line.</param>
        /// <param name="sType">The field type, one of the type text values above.</param>
        public unsafe csFormatLine(string sFormat, string sName, string sType)
        {
            this.gZdFormatLine = ZdFormatLine.Create(this.StringToChars(sFormat), (sbyte)sType[0]);
        }

        /// <summary>
        ///     Gets whether the passed value is in the record layout.
        /// </summary>
        /// <param name="sValue">The value to evaluate.</param>
        /// <returns>
        ///     Returns True if the record layout object contains the passed information.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetIsInFormatLine([MarshalAs(UnmanagedType.LPStr)] string sValue)
        {
            // gZdFormatLine is dereferenced without a null check, so the native object must be
            // attached before this is called. The value is passed as an unmanaged ANSI copy, freed
            // after the test.
            sbyte* pcValue = this.StringToChars(sValue);
            bool bInFormatLine = this.gZdFormatLine->IsInFormatLine(pcValue, true, true, true);
            Marshal.FreeHGlobal((IntPtr)pcValue);
            return bInFormatLine;
        }

        /// <summary>
        /// Convert string to chars.
        /// </summary>
        /// <param name="sString">String;.</param>
        /// <returns>Pointer char string.</returns>
        private unsafe sbyte* StringToChars([MarshalAs(UnmanagedType.LPStr)] string sString)
        {
            // Allocates unmanaged memory from the global heap through Marshal.StringToHGlobalAnsi;
            // a null string yields a null pointer. This method never frees the allocation.
            return (sbyte*)Marshal.StringToHGlobalAnsi(sString);
        }
    }
}
