// Native object types that Module1 reaches through byte offsets (32-bit build). Each size fits
// the largest offset Module1 touches; the nested enums carry the numbers Module1 stores.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct ZdString { }

[StructLayout(LayoutKind.Sequential, Size = 96)]
internal struct ZdFormatRange
{
    /// <summary>
    /// Stored as an int at offset 88; see Module1.IsInRange.
    /// </summary>
    internal enum RangeType
    {
        Single = 0,
        Inclusive = 1,
        LowInclusive = 2,
        HighInclusive = 3,
        Exclusive = 4,
    }
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct ZdFormat { }

[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct ZdSet { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ZdException
{
    /// <summary>
    /// Stored as an int at offset 16.
    /// </summary>
    internal enum Level
    {
        Normal = 0,
        Warning = 1,
        Notify = 2,
        Critical = 3,
    }
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct ZdFileException { }

[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct ZdLRECLException { }

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct ZdNotImplementedError { }

[StructLayout(LayoutKind.Sequential, Size = 60)]
internal struct ZdMalformedDataException { }

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct ZdStringTokenizerException { }

[StructLayout(LayoutKind.Sequential, Size = 188)]
internal struct ZdStringTokenizer { }

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct ZdTimestamp { }

/// <summary>
/// The C runtime's broken-down time (struct tm): nine ints.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct CalendarTime
{
    internal int tm_sec;
    internal int tm_min;
    internal int tm_hour;
    internal int tm_mday;
    internal int tm_mon;
    internal int tm_year;
    internal int tm_wday;
    internal int tm_yday;
    internal int tm_isdst;
}

internal struct CRC32 { }

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct csNAACCRManager { }

internal struct csSchemaIdentifierLists { }

/// <summary>
/// Version 1 staging card: 2204 bytes, the layout of datacard_v1_layout.xml.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 2204)]
public struct datacard_v1 { }

/// <summary>
/// Version 2 staging card: 3360 bytes, the layout of datacard_v2_layout.xml.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 3360)]
public struct datacard_v2 { }

/// <summary>
/// One format line: a comma-separated list of values and low-high ranges of one field type, as
/// csFormatLine builds it. The list text and the type are kept in the line's own fields; each
/// entry is tested as a ZdFormatRange with Module1.IsInRange.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 88)]
internal unsafe struct ZdFormatLine
{
    [FieldOffset(64)] private sbyte* gsFormat;
    [FieldOffset(72)] private sbyte gcDataType;
    [FieldOffset(84)] private sbyte gcSeparator;

    internal static ZdFormatLine* Create(sbyte* sFormat, sbyte cDataType)
    {
        ZdFormatLine* line = (ZdFormatLine*)Marshal.AllocHGlobal(sizeof(ZdFormatLine));
        Module1.memset(line, 0, (uint)sizeof(ZdFormatLine));
        line->gsFormat = sFormat;
        line->gcDataType = cDataType;
        line->gcSeparator = (sbyte)',';
        return line;
    }

    /// <summary>
    /// True when the value, blanks trimmed, equals one listed value or lies inside one low-high
    /// range (both ends included). A value that is not a whole number is in no range.
    /// </summary>
    internal bool IsInFormatLine(sbyte* sValue, bool bTrimValue, bool bIncludeLow, bool bIncludeHigh)
    {
        string sText = new string(sValue);
        int lValue;
        if (!int.TryParse(bTrimValue ? sText.Trim() : sText, out lValue))
            return false;
        ZdFormatRange range;
        foreach (string sEntry in new string(gsFormat).Split((char)gcSeparator))
        {
            string[] sBounds = sEntry.Split('-');
            int lLow, lHigh;
            if (!int.TryParse(sBounds[0].Trim(), out lLow))
                continue;
            lHigh = lLow;
            if (sBounds.Length == 2 && !int.TryParse(sBounds[1].Trim(), out lHigh))
                continue;
            // Type 1 is [low, high], 2 [low, high), 3 (low, high], 4 (low, high).
            *(int*)((byte*)&range + 88) = (int)(bIncludeLow
                ? (bIncludeHigh ? ZdFormatRange.RangeType.Inclusive : ZdFormatRange.RangeType.LowInclusive)
                : (bIncludeHigh ? ZdFormatRange.RangeType.HighInclusive : ZdFormatRange.RangeType.Exclusive));
            *(int*)((byte*)&range + 8) = lLow;
            *(int*)((byte*)&range + 48) = lHigh;
            if (Module1.IsInRange(&range, lValue))
                return true;
        }
        return false;
    }
}
