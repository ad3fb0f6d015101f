// Module1: the C runtime calls (libc through "msvcrt.dll", the rest in C#), the checked
// iterator and length-error helpers, and the small helpers of the container code.
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

internal unsafe partial class Module1
{
    // size_t is 64 bits wide on a 64-bit runtime, so the externs take nuint and the wrappers keep
    // the uint signatures that Module1 calls.
    [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)] private static extern void* NativeMemcpy(void* _Dst, void* _Src, nuint _Size);
    [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)] private static extern void* NativeMemset(void* _Dst, int _Val, nuint _Size);
    [DllImport("msvcrt.dll", EntryPoint = "memcmp", CallingConvention = CallingConvention.Cdecl)] private static extern int NativeMemcmp(void* _Buf1, void* _Buf2, nuint _Size);
    [DllImport("msvcrt.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl)] private static extern void* NativeMemmove(void* _Dst, void* _Src, nuint _Size);
    [DllImport("msvcrt.dll", EntryPoint = "strlen", CallingConvention = CallingConvention.Cdecl)] private static extern nuint NativeStrlen(sbyte* _Str);
    [DllImport("msvcrt.dll", EntryPoint = "strncpy", CallingConvention = CallingConvention.Cdecl)] private static extern sbyte* NativeStrncpy(sbyte* _Dest, sbyte* _Source, nuint _Count);
    [DllImport("msvcrt.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl)] private static extern void* NativeMalloc(nuint _Size);
    [DllImport("msvcrt.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)] private static extern void NativeFree(void* _Memory);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int strcmp(sbyte* _Str1, sbyte* _Str2);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern sbyte* strcpy(sbyte* _Dest, sbyte* _Source);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int tolower(int _C);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int toupper(int _C);
    [DllImport("msvcrt.dll", EntryPoint = "strchr", CallingConvention = CallingConvention.Cdecl)] internal static extern sbyte* NativeFindChar(sbyte* _Str, int _Ch);
    [DllImport("msvcrt.dll", EntryPoint = "strstr", CallingConvention = CallingConvention.Cdecl)] internal static extern sbyte* NativeFindSubstring(sbyte* _Str, sbyte* _SubStr);

    internal static void* memcpy(void* _Dst, void* _Src, uint _Size) { return NativeMemcpy(_Dst, _Src, _Size); }
    internal static void* memset(void* _Dst, int _Val, uint _Size) { return NativeMemset(_Dst, _Val, _Size); }
    internal static int memcmp(void* _Buf1, void* _Buf2, uint _Size) { return NativeMemcmp(_Buf1, _Buf2, _Size); }
    internal static void* memmove(void* _Dst, void* _Src, uint _Size) { return NativeMemmove(_Dst, _Src, _Size); }
    internal static uint strlen(sbyte* _Str) { return (uint)NativeStrlen(_Str); }
    internal static sbyte* strncpy(sbyte* _Dest, sbyte* _Source, uint _Count) { return NativeStrncpy(_Dest, _Source, _Count); }

    /// <summary>
    /// operator new: a failed allocation throws instead of returning null.
    /// </summary>
    internal static void* @new(uint _Size)
    {
        void* p = NativeMalloc(_Size == 0u ? 1u : _Size);
        if (p == null) throw new OutOfMemoryException();
        return p;
    }

    internal static void delete(void* _Ptr) { NativeFree(_Ptr); }

    /// <summary>
    /// Returns 0 on success. A null pointer, or a destination smaller than the count, goes to the
    /// invalid-parameter handler (EINVAL 22, ERANGE 34) and nothing is copied.
    /// </summary>
    internal static int memmove_s(void* _Dst, uint _DstSize, void* _Src, uint _Count)
    {
        if (_Count == 0u) return 0;
        if (_Dst == null || _Src == null || _DstSize < _Count)
        {
            _invalid_parameter_noinfo();
            return _DstSize < _Count ? 34 : 22;
        }

        memmove(_Dst, _Src, _Count);
        return 0;
    }

    /// <summary>
    /// Compares as if both strings were lower case; "abc" and "ABD" give a negative result.
    /// </summary>
    internal static int stricmp(sbyte* _Str1, sbyte* _Str2)
    {
        int c1, c2;
        do
        {
            c1 = tolower((byte)*_Str1++);
            c2 = tolower((byte)*_Str2++);
        }
        while (c1 == c2 && c1 != 0);
        return c1 - c2;
    }

    /// <summary>
    /// The remainder of x / y with the sign of x, as C's fmod: fmod(1.25, 1.0) is 0.25.
    /// </summary>
    internal static double fmod(double _X, double _Y) { return _X % _Y; }

    /// <summary>
    /// Seconds since 1970-01-01 UTC, also stored into *_Time when _Time is not null.
    /// </summary>
    internal static long _time64(long* _Time)
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        if (_Time != null) *_Time = now;
        return now;
    }

    // One broken-down time shared by _gmtime64 and _localtime64, as in the C runtime: each call
    // overwrites the previous result.
    private static CalendarTime* gCalendarTime;

    internal static CalendarTime* _gmtime64(long* _Time)
    {
        if (_Time == null || *_Time < 0) return null;
        return FillCalendarTime(DateTimeOffset.FromUnixTimeSeconds(*_Time).UtcDateTime, false);
    }

    internal static CalendarTime* _localtime64(long* _Time)
    {
        if (_Time == null || *_Time < 0) return null;
        DateTime localTime = DateTimeOffset.FromUnixTimeSeconds(*_Time).LocalDateTime;
        return FillCalendarTime(localTime, localTime.IsDaylightSavingTime());
    }

    private static CalendarTime* FillCalendarTime(DateTime t, bool bDst)
    {
        if (gCalendarTime == null) gCalendarTime = (CalendarTime*)@new((uint)sizeof(CalendarTime));
        gCalendarTime->tm_sec = t.Second;
        gCalendarTime->tm_min = t.Minute;
        gCalendarTime->tm_hour = t.Hour;
        gCalendarTime->tm_mday = t.Day;
        gCalendarTime->tm_mon = t.Month - 1;
        gCalendarTime->tm_year = t.Year - 1900;
        gCalendarTime->tm_wday = (int)t.DayOfWeek;
        gCalendarTime->tm_yday = t.DayOfYear - 1;
        gCalendarTime->tm_isdst = bDst ? 1 : 0;
        return gCalendarTime;
    }

    /// <summary>
    /// The C runtime's handler for an invalid argument (a checked iterator out of range, a null
    /// pointer): the call does not go on.
    /// </summary>
    internal static void _invalid_parameter_noinfo() { throw new ArgumentException("Invalid parameter passed to a C runtime function."); }

    /// <summary>
    /// A checked iterator's first word is its container's auxiliary block (the container's own
    /// first word; 0 = no container), whose first word is the container (GetAuxContainer). When two
    /// containers swap, their blocks change owners and iterators follow their elements. The
    /// container's begin and end are at +12 and +16; the iterator's position is at +4.
    /// </summary>
    internal static bool IsIteratorAttached(std._Iterator_base_aux* it) { return *(int*)it != 0; }
    internal static bool IsSameContainer(std._Iterator_base_aux* it, std._Iterator_base_aux* _Right) { return *(int*)it == *(int*)_Right; }
    internal static std._Container_base_aux* GetIteratorContainer(std._Iterator_base_aux* it) { return *(int*)it == 0 ? null : GetAuxContainer((std._Aux_cont*)*(int*)it); }
    internal static void AttachIterator(std._Iterator_base_aux* it, std._Container_base_aux* _Pcont) { *(int*)it = *(int*)_Pcont; }
    internal static void DetachIterator(std._Iterator_base_aux* it) { *(int*)it = 0; }

    /// <summary>
    /// A container asked to hold more elements than its allocator's maximum.
    /// </summary>
    internal static void ThrowLengthError() { throw new InvalidOperationException("vector<T> too long"); }

    /// <summary>
    /// StringMap nodes: left at 0, parent at 4, right at 8, the ZdString value from 12 (32 bytes),
    /// the color at 44 and the nil flag at 45.
    /// </summary>
    internal static sbyte* SetNodeIsNilFlagOf(std.NodeEntry._Node* _Pnode) { return (sbyte*)((byte*)_Pnode + 45); }
    internal static std.NodeEntry._Node** SetNodeLeftLinkOf(std.NodeEntry._Node* _Pnode) { return (std.NodeEntry._Node**)_Pnode; }
    internal static std.NodeEntry._Node** SetNodeParentLinkOf(std.NodeEntry._Node* _Pnode) { return (std.NodeEntry._Node**)((byte*)_Pnode + 4); }
    internal static std.NodeEntry._Node** SetNodeRightLinkOf(std.NodeEntry._Node* _Pnode) { return (std.NodeEntry._Node**)((byte*)_Pnode + 8); }

    /// <summary>
    /// Chars need no construction, so copying into raw storage is a plain copy; returns the end.
    /// </summary>
    internal static sbyte* CopyBytesUnchecked(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.BlockHandle* _Al)
    {
        return CopyBytesForwardWithAllocator(_First, _Last, _Dest, _Al, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    /// <summary>
    /// The size is not needed to free a block.
    /// </summary>
    internal static void DeallocateBlock(std.BlockHandle* _Al, sbyte* _Ptr, uint _Count) { delete(_Ptr); }

    /// <summary>
    /// Copy-constructs each 96-byte range of [first, last) into raw storage at dest; returns the
    /// end of what was written.
    /// </summary>
    internal static ZdFormatRange* UninitializedCopyRanges(ZdFormatRange* first, ZdFormatRange* last, ZdFormatRange* dest, std.StdNumericOperators* allocator)
    {
        for (; first != last; first = (ZdFormatRange*)((byte*)first + 96), dest = (ZdFormatRange*)((byte*)dest + 96))
            ConstructRangeAt(allocator, dest, first);
        return dest;
    }

    /// <summary>
    /// Same as UninitializedCopyRanges for 88-byte lines.
    /// </summary>
    internal static ZdFormatLine* UninitializedCopyLines(ZdFormatLine* first, ZdFormatLine* last, ZdFormatLine* dest, std.StdFacetOperators* allocator)
    {
        for (; first != last; first = (ZdFormatLine*)((byte*)first + 88), dest = (ZdFormatLine*)((byte*)dest + 88))
            ConstructLineAt(allocator, dest, first);
        return dest;
    }

    internal static ZdFormatLine* UninitializedCopyLineIterators(std.LineIterator first, std.LineIterator last, ZdFormatLine* dest, std.StdFacetOperators* allocator)
    {
        return UninitializedCopyLines(GetLineIteratorPointer(&first), GetLineIteratorPointer(&last), dest, allocator);
    }

    /// <summary>
    /// A format line (88 bytes) holds text fields at +4 and +32 (the layout AssignText writes) and
    /// its separator at +84; its other bytes are plain values. A copy gives each text its own
    /// storage, and destruction frees the texts kept outside the line.
    /// </summary>
    internal static ZdFormatLine* AssignLine(ZdFormatLine* dest, ZdFormatLine* src)
    {
        if (dest != src)
        {
            AssignText((std.VectorProxy*)((byte*)dest + 4), GetText((std.VectorProxy*)((byte*)src + 4)));
            AssignText((std.VectorProxy*)((byte*)dest + 32), GetText((std.VectorProxy*)((byte*)src + 32)));
            *(int*)dest = *(int*)src;
            memcpy((byte*)dest + 60, (byte*)src + 60, 28u);
        }

        return dest;
    }

    internal static void ConstructLineCopy(ZdFormatLine* ptr, ZdFormatLine* value)
    {
        if (ptr != null)
        {
            memset(ptr, 0, 88u);
            AssignLine(ptr, value);
        }
    }

    internal static void DestroyFormatLine(ZdFormatLine* ptr)
    {
        for (int offset = 4; offset <= 32; offset += 28)
            if (*(uint*)((byte*)ptr + offset + 24) > 15u) delete((void*)*(int*)((byte*)ptr + offset + 4));
    }

    /// <summary>
    /// Up to 15 characters sit inline from +4; a capacity (+24) above 15 means +4 points to them.
    /// </summary>
    internal static sbyte* GetText(std.VectorProxy* c) { return *(uint*)((byte*)c + 24) > 15u ? (sbyte*)*(int*)((byte*)c + 4) : (sbyte*)((byte*)c + 4); }

    internal static void FillCharsUnchecked(sbyte* first, uint count, sbyte* value) { FillBytesCountTagged(first, count, value, default(std._Range_checked_iterator_tag)); }

    /// <summary>
    /// A range owns nothing outside its 96 bytes: copy-construction copies them, destruction has
    /// nothing to release.
    /// </summary>
    internal static void ConstructRangeCopy(ZdFormatRange* ptr, ZdFormatRange* value) { if (ptr != null) memcpy(ptr, value, 96u); }
    internal static void DestroyFormatRange(ZdFormatRange* ptr) { }

    /// <summary>
    /// Secure char iterator: first word the container (-4 = unchecked), second the position.
    /// </summary>
    internal static sbyte* GetSecureCharPointer(std.SecureCharIterator* it)
    {
        if (*(int*)it != -4 && !IsSecureIteratorValid((std._Iterator_base_secure*)it))
            _invalid_parameter_noinfo();
        return (sbyte*)*(int*)((byte*)it + 4);
    }

    internal static std.SecureCharIterator* AdvanceSecureCharIterator(std.SecureCharIterator* it)
    {
        if (*(int*)it != -4 && !IsSecureIteratorValid((std._Iterator_base_secure*)it))
            _invalid_parameter_noinfo();
        *(int*)((byte*)it + 4) += 1;
        return it;
    }

    /// <summary>
    /// Gives the bit vector the size ResetSet gives it (the total count at +8 plus 8 bytes), all
    /// bits clear, and marks the set allocated (+16).
    /// </summary>
    internal static void AllocateSetBits(ZdSet* set)
    {
        ClearBuffer((std.ByteContainer*)((byte*)set + 20));
        ResizeByteBuffer((std.ByteContainer*)((byte*)set + 20), (uint)(*(int*)((byte*)set + 8) + 8), 0);
        *((byte*)set + 16) = 1;
    }

    internal static byte* GetByteBufferBegin(std.ByteContainer* buffer) { return (byte*)*(int*)((byte*)buffer + 12); }

    /// <summary>
    /// Copies the scalar fields (+4 to +16); the caller assigns the bit vector.
    /// </summary>
    internal static void CopySetScalars(ZdSet* set, ZdSet* rhs)
    {
        *(int*)((byte*)set + 4) = *(int*)((byte*)rhs + 4);
        *(int*)((byte*)set + 8) = *(int*)((byte*)rhs + 8);
        *(int*)((byte*)set + 12) = *(int*)((byte*)rhs + 12);
        *((byte*)set + 16) = *((byte*)rhs + 16);
    }

    /// <summary>
    /// The first selected record (its bit set) after lAbsolute (0 = from the start), or 0 when
    /// there is none.
    /// </summary>
    internal static uint NextSelectedRecord(ZdSet* set, int lAbsolute)
    {
        std.ByteContainer* bits = (std.ByteContainer*)((byte*)set + 20);
        for (int lRecord = lAbsolute + 1; lRecord <= *(int*)((byte*)set + 8); lRecord++)
            if ((*GetByteAt(bits, (uint)GetRecordByteIndex(set, lRecord)) & GetRecordBitMask(set, lRecord)) != 0) return (uint)lRecord;
        return 0u;
    }

    /// <summary>
    /// The last selected record before lAbsolute, or 0 when there is none.
    /// </summary>
    internal static uint PreviousSelectedRecord(ZdSet* set, int lAbsolute)
    {
        std.ByteContainer* bits = (std.ByteContainer*)((byte*)set + 20);
        for (int lRecord = lAbsolute - 1; lRecord >= 1; lRecord--)
            if ((*GetByteAt(bits, (uint)GetRecordByteIndex(set, lRecord)) & GetRecordBitMask(set, lRecord)) != 0) return (uint)lRecord;
        return 0u;
    }

    /// <summary>
    /// Empties the buffer and keeps its storage.
    /// </summary>
    internal static void EmptyByteBuffer(std.ByteContainer* buffer)
    {
        DestroyBufferRange(buffer, (byte*)*(int*)((byte*)buffer + 12), (byte*)*(int*)((byte*)buffer + 16));
        *(int*)((byte*)buffer + 16) = *(int*)((byte*)buffer + 12);
    }

    internal static byte* CopyByteRange(byte* first, byte* last, byte* dest)
    {
        return CopyBytesForward(first, last, dest, default(std.random_access_iterator_tag), default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    /// <summary>
    /// Resizes to newSize bytes: a shorter size drops the tail, a longer one appends copies of
    /// value, moving the bytes to exactly newSize of new storage when the capacity is too small.
    /// </summary>
    internal static void ResizeByteBuffer(std.ByteContainer* buffer, uint newSize, byte value)
    {
        uint size = GetByteCount(buffer);
        byte* first = (byte*)*(int*)((byte*)buffer + 12);
        if (newSize < size)
        {
            DestroyBufferRange(buffer, first + newSize, (byte*)*(int*)((byte*)buffer + 16));
            *(int*)((byte*)buffer + 16) = (int)(first + newSize);
        }
        else if (size < newSize)
        {
            if (BufferFreeCapacity(buffer) < newSize)
            {
                byte* ptr = AllocateBytes((std.StdObjectOperators*)((byte*)buffer + 8), newSize);
                byte* last = FindBytes(buffer, first, (byte*)*(int*)((byte*)buffer + 16), ptr);
                ClearBuffer(buffer);
                *(int*)((byte*)buffer + 12) = (int)ptr;
                *(int*)((byte*)buffer + 16) = (int)last;
                *(int*)((byte*)buffer + 20) = (int)(ptr + newSize);
            }

            *(int*)((byte*)buffer + 16) = (int)CopyBytesReturnEnd(buffer, (byte*)*(int*)((byte*)buffer + 16), newSize - size, &value);
        }
    }

    /// <summary>
    /// The owner's first word is the auxiliary block it owns (see SwapContainers); it is freed.
    /// </summary>
    internal static void FreeOwnedAuxBlock(std.AuxBlockOwner* owner)
    {
        delete((void*)*(int*)owner);
        *(int*)owner = 0;
    }

    /// <summary>
    /// Bytes have no destructors.
    /// </summary>
    internal static void DestroyBytes(byte* first, byte* last, std.StdObjectOperators* allocator) { }

    internal static void UninitializedFillBytes(byte* ptr, uint count, byte* value, std.StdObjectOperators* allocator)
    {
        FillBytesCounted(ptr, count, value, allocator, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static byte* AllocateByteBlock(uint count, byte* hint) { return (byte*)@new(count); }
}
