/*
 * Reads and writes raw memory laid out as records: format lines kept in a line container at offset
 * 36 of a format, 96-byte range records, 88-byte line records, and a byte bitmap of set records.
 * Every container shares one layout reached by pointer arithmetic: an allocator at offset 8, a
 * 32-bit begin pointer at 12, an end pointer at 16 and a capacity end at 20. Counts are therefore
 * pointer differences divided by the element size. The range and line containers follow the same
 * sequence of assign, reserve, destroy and free. Their iterators keep a container link plus a
 * current pointer at offset 4, which advances and dereferences check against that container's
 * bounds. A range record holds a kind code at offset 88 and two 40-byte value slots at 8 and 48,
 * which the IsInRange overloads read as the type they are given.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Reaches the line container embedded at offset 36 of the format and returns the element at
    /// lLineIndex. The index is cast to uint, so a negative value arrives as a large unsigned
    /// index.
    /// </summary>
    internal unsafe static ZdFormatLine* GetLine(ZdFormat* self, int lLineIndex)
    {
        return GetLineAt((std.LineContainer*)((nint)self + 36), (uint)lLineIndex);
    }

    /// <summary>
    /// Reads the same embedded container at offset 36 that GetLine indexes, so the two agree on
    /// which lines exist.
    /// </summary>
    internal unsafe static int GetLineCount(ZdFormat* self)
    {
        return (int)GetLineListCount((std.LineContainer*)((nint)self + 36));
    }

    /// <summary>
    /// Looks up the line as GetLine does and returns the address at offset 4 inside it, the same
    /// pointer GetLineChildRange yields.
    /// </summary>
    internal unsafe static std.VectorProxy* GetLineRangeCursor(ZdFormat* self, int lLineIndex)
    {
        return GetLineChildRange(GetLineAt((std.LineContainer*)((nint)self + 36), (uint)lLineIndex));
    }

    /// <summary>
    /// Record numbers start at 1 and eight share a byte: records 1 to 8 map to byte 0 and record 9
    /// to byte 1. A record number of 0 gives -1/8, which C# truncates to 0.
    /// </summary>
    internal unsafe static int GetRecordByteIndex(ZdSet* self, int lRecordNumber)
    {
        return (lRecordNumber - 1) / 8;
    }

    /// <summary>
    /// Bits are assigned most significant first within a byte: record 1 gives 128 &gt;&gt; 0 = 128,
    /// record 8 gives 128 &gt;&gt; 7 = 1, and record 10 gives 128 &gt;&gt; 1 = 64.
    /// </summary>
    internal unsafe static byte GetRecordBitMask(ZdSet* self, int lRecordNumber)
    {
        return (byte)(128 >> (lRecordNumber - 1) % 8);
    }

    /// <summary>
    /// A nonzero byte at offset 16 marks the set as dirty, and only then is FlushSet called; when
    /// the flag is zero the bitmap is read as it stands.
    /// </summary>
    internal unsafe static void FlushIfDirty(ZdSet* self)
    {
        if (*(byte*)((nint)self + 16) != 0)
        {
            FlushSet(self);
        }
    }

    /// <summary>
    /// The number check and the dirty flush come before the bitmap byte at offset 20 is read, and
    /// GetByteAt still guards the byte index against the container length.
    /// </summary>
    internal unsafe static bool IsRecordSet(ZdSet* self, int lRecNum)
    {
        CheckRecordNumber(self, lRecNum);
        FlushIfDirty(self);
        // Combines the byte index and the mask from the helpers above. Example: record 10 reads
        // byte 1 and tests it with mask 64, so the result is true only when that bit is set.
        return (*GetByteAt((std.ByteContainer*)((nint)self + 20), (uint)GetRecordByteIndex(self, lRecNum)) & GetRecordBitMask(self, lRecNum)) != 0;
    }

    /// <summary>
    /// Both steps act on the same address, offset 40 of the exception. It is treated first as
    /// malformed-data details and then as base exception fields, and the details are reset before
    /// the shared fields are cleared.
    /// </summary>
    internal unsafe static void ResetMalformedState(ZdMalformedDataException* self)
    {
        ResetMalformedDetails((ZdMalformedDataException*)((nint)self + 40));
        ClearExceptionFields((ZdException*)((nint)self + 40));
    }

    /// <summary>
    /// The pointer comparison skips the copy when both arguments name the same record. Returning
    /// self lets assignments chain.
    /// </summary>
    internal unsafe static ZdFormatRange* AssignRange(ZdFormatRange* self, ZdFormatRange* rhs)
    {
        if (self != rhs)
        {
            CopyRangeFields(self, rhs);
        }
        return self;
    }

    /// <summary>
    /// Two ranges are equal when the kind code at 88 matches and both 40-byte slots match byte for
    /// byte. The byte at offset 92, which CopyRangeFields copies, plays no part in equality.
    /// </summary>
    internal unsafe static bool RangeEquals(ZdFormatRange* self, ZdFormatRange* rhs)
    {
        return (*(int*)((nint)self + 88) == *(int*)((nint)rhs + 88)) && (memcmp((void*)((nint)self + 8), (void*)((nint)rhs + 8), 40u) == 0) && (memcmp((void*)((nint)self + 48), (void*)((nint)rhs + 48), 40u) == 0);
    }

    /// <summary>
    /// Orders ranges lexicographically: kind code first, then the low slot, then the high slot,
    /// each slot compared as raw bytes by memcmp. Example: kinds 1 and 2 decide at once; with equal
    /// kinds and identical low slots, the high slots decide.
    /// </summary>
    internal unsafe static bool RangeLessThan(ZdFormatRange* self, ZdFormatRange* rhs)
    {
        int lowComparison;
        bool isLess = *(int*)((nint)self + 88) < *(int*)((nint)rhs + 88);
        if (!isLess && (*(int*)((nint)self + 88) == *(int*)((nint)rhs + 88)))
        {
            lowComparison = memcmp((void*)((nint)self + 8), (void*)((nint)rhs + 8), 40u);
            isLess = lowComparison < 0;
            // Only a zero low-slot comparison lets the high slot decide; a positive memcmp result
            // leaves isLess false.
            if (!isLess && (lowComparison == 0))
            {
                isLess = memcmp((void*)((nint)self + 48), (void*)((nint)rhs + 48), 40u) < 0;
            }
        }
        return isLess;
    }

    /// <summary>
    /// Built on RangeEquals, so it ignores the byte at offset 92 in the same way.
    /// </summary>
    internal unsafe static bool RangeNotEquals(ZdFormatRange* self, ZdFormatRange* rhs)
    {
        return !RangeEquals(self, rhs);
    }

    /// <summary>
    /// Copies the kind code, the byte at 92 and both value slots. Bytes 0 to 7 and from 93 onward
    /// keep whatever self already held.
    /// </summary>
    internal unsafe static void CopyRangeFields(ZdFormatRange* self, ZdFormatRange* rhs)
    {
        *(int*)((nint)self + 88) = *(int*)((nint)rhs + 88);
        *((sbyte*)self + 92) = *((sbyte*)rhs + 92);
        memcpy((void*)((nint)self + 8), (void*)((nint)rhs + 8), 40u);
        memcpy((void*)((nint)self + 48), (void*)((nint)rhs + 48), 40u);
    }

    /// <summary>
    /// Kind 0 tests equality with the low slot. Kinds 1 to 4 test between the low and high slots: 1
    /// includes both ends, 2 excludes the high end, 3 excludes the low end, and 4 excludes both.
    /// Any other kind returns false, and a NaN value fails every kind. Example with low 1.0 and
    /// high 2.0: the value 2.0 passes kinds 1 and 3 but fails kinds 2 and 4.
    /// </summary>
    internal unsafe static bool IsInRange(ZdFormatRange* self, double dValue)
    {
        bool inRange = false;
        switch (*(int*)((nint)self + 88))
        {

            case 0:
                {
                    inRange = dValue == *(double*)((nint)self + 8);
                    break;
                }


            case 1:
                {
                    inRange = (dValue >= *(double*)((nint)self + 8)) && (dValue <= *(double*)((nint)self + 48));
                    break;
                }


            case 2:
                {
                    inRange = (dValue >= *(double*)((nint)self + 8)) && (dValue < *(double*)((nint)self + 48));
                    break;
                }


            case 3:
                {
                    inRange = (dValue > *(double*)((nint)self + 8)) && (dValue <= *(double*)((nint)self + 48));
                    break;
                }


            case 4:
                {
                    inRange = (dValue > *(double*)((nint)self + 8)) && (dValue < *(double*)((nint)self + 48));
                    break;
                }
        }
        return inRange;
    }

    /// <summary>
    /// Uses the same kind codes as the double overload but reads the first 4 bytes of each slot as
    /// int. Example: with low 5, high 10 and kind 2, the values 5 to 9 pass.
    /// </summary>
    internal unsafe static bool IsInRange(ZdFormatRange* self, int lValue)
    {
        bool inRange = false;
        switch (*(int*)((nint)self + 88))
        {

            case 0:
                {
                    inRange = lValue == *(int*)((nint)self + 8);
                    break;
                }


            case 1:
                {
                    inRange = (lValue >= *(int*)((nint)self + 8)) && (lValue <= *(int*)((nint)self + 48));
                    break;
                }


            case 2:
                {
                    inRange = (lValue >= *(int*)((nint)self + 8)) && (lValue < *(int*)((nint)self + 48));
                    break;
                }


            case 3:
                {
                    inRange = (lValue > *(int*)((nint)self + 8)) && (lValue <= *(int*)((nint)self + 48));
                    break;
                }


            case 4:
                {
                    inRange = (lValue > *(int*)((nint)self + 8)) && (lValue < *(int*)((nint)self + 48));
                    break;
                }
        }
        return inRange;
    }

    /// <summary>
    /// Reads the first 2 bytes of each slot as short. Both sides promote to int before the
    /// comparison, so negative bounds order as signed values.
    /// </summary>
    internal unsafe static bool IsInRange(ZdFormatRange* self, short wValue)
    {
        bool inRange = false;
        switch (*(int*)((nint)self + 88))
        {

            case 0:
                {
                    inRange = wValue == *(short*)((nint)self + 8);
                    break;
                }


            case 1:
                {
                    inRange = (wValue >= *(short*)((nint)self + 8)) && (wValue <= *(short*)((nint)self + 48));
                    break;
                }


            case 2:
                {
                    inRange = (wValue >= *(short*)((nint)self + 8)) && (wValue < *(short*)((nint)self + 48));
                    break;
                }


            case 3:
                {
                    inRange = (wValue > *(short*)((nint)self + 8)) && (wValue <= *(short*)((nint)self + 48));
                    break;
                }


            case 4:
                {
                    inRange = (wValue > *(short*)((nint)self + 8)) && (wValue < *(short*)((nint)self + 48));
                    break;
                }
        }
        return inRange;
    }

    /// <summary>
    /// Each slot is read as int and cast to uint, so a stored negative bound compares as a large
    /// unsigned value: a low of -1 reads as 4294967295. Kind 0 compares through an int cast, which
    /// matches the same bit patterns.
    /// </summary>
    internal unsafe static bool IsInRange(ZdFormatRange* self, uint ulValue)
    {
        bool inRange = false;
        switch (*(int*)((nint)self + 88))
        {

            case 0:
                {
                    inRange = (int)ulValue == *(int*)((nint)self + 8);
                    break;
                }


            case 1:
                {
                    inRange = (ulValue >= (uint)(*(int*)((nint)self + 8))) && (ulValue <= (uint)(*(int*)((nint)self + 48)));
                    break;
                }


            case 2:
                {
                    inRange = (ulValue >= (uint)(*(int*)((nint)self + 8))) && (ulValue < (uint)(*(int*)((nint)self + 48)));
                    break;
                }


            case 3:
                {
                    inRange = (ulValue > (uint)(*(int*)((nint)self + 8))) && (ulValue <= (uint)(*(int*)((nint)self + 48)));
                    break;
                }


            case 4:
                {
                    inRange = (ulValue > (uint)(*(int*)((nint)self + 8))) && (ulValue < (uint)(*(int*)((nint)self + 48)));
                    break;
                }
        }
        return inRange;
    }

    /// <summary>
    /// Reads the first 2 bytes of each slot as ushort, using the kind codes of the double overload.
    /// Example: with low 0, high 65535 and kind 1, every value passes.
    /// </summary>
    internal unsafe static bool IsInRange(ZdFormatRange* self, ushort uwValue)
    {
        bool inRange = false;
        switch (*(int*)((nint)self + 88))
        {

            case 0:
                {
                    inRange = uwValue == *(ushort*)((nint)self + 8);
                    break;
                }


            case 1:
                {
                    inRange = (uwValue >= *(ushort*)((nint)self + 8)) && (uwValue <= *(ushort*)((nint)self + 48));
                    break;
                }


            case 2:
                {
                    inRange = (uwValue >= *(ushort*)((nint)self + 8)) && (uwValue < *(ushort*)((nint)self + 48));
                    break;
                }


            case 3:
                {
                    inRange = (uwValue > *(ushort*)((nint)self + 8)) && (uwValue <= *(ushort*)((nint)self + 48));
                    break;
                }


            case 4:
                {
                    inRange = (uwValue > *(ushort*)((nint)self + 8)) && (uwValue < *(ushort*)((nint)self + 48));
                    break;
                }
        }
        return inRange;
    }

    /// <summary>
    /// Returns the kind code at offset 88 as RangeType without checking that it names a defined
    /// member.
    /// </summary>
    internal unsafe static ZdFormatRange.RangeType GetRangeType(ZdFormatRange* self)
    {
        return (ZdFormatRange.RangeType)(*(int*)((nint)self + 88));
    }

    /// <summary>
    /// Sets the kind code to 0, which IsInRange treats as an equality test, and zeroes both slots.
    /// The byte at 92 and the first 8 bytes keep their values.
    /// </summary>
    internal unsafe static void ResetRange(ZdFormatRange* self)
    {
        *(int*)((nint)self + 88) = 0;
        memset((void*)((nint)self + 8), 0, 40u);
        memset((void*)((nint)self + 48), 0, 40u);
    }

    /// <summary>
    /// Returns strcmp's result: negative, zero or positive as left sorts before, equal to or after
    /// right, byte by byte. Both strings must end with a null byte.
    /// </summary>
    internal unsafe static int CompareOrdinal(sbyte* left, sbyte* right)
    {
        return strcmp(left, right);
    }

    /// <summary>
    /// stricmp ignores letter case, so strings that differ only in case compare as 0.
    /// </summary>
    internal unsafe static int CompareIgnoreCase(sbyte* left, sbyte* right)
    {
        return stricmp(left, right);
    }

    /// <summary>
    /// The secondary range sits at offset 32 of a line and the child range at offset 4. Both
    /// results are addresses inside the line itself, not copies.
    /// </summary>
    internal unsafe static std.VectorProxy* GetLineSecondaryRange(ZdFormatLine* self)
    {
        return (std.VectorProxy*)((nint)self + 32);
    }

    internal unsafe static std.VectorProxy* GetLineChildRange(ZdFormatLine* self)
    {
        return (std.VectorProxy*)((nint)self + 4);
    }

    /// <summary>
    /// The data type code is one signed byte at offset 60 of the format, the same byte SetDataType
    /// writes.
    /// </summary>
    internal unsafe static sbyte GetDataType(ZdFormat* self)
    {
        return *(sbyte*)((nint)self + 60);
    }

    internal unsafe static void SetDataType(ZdFormat* self, sbyte cDataType)
    {
        *(sbyte*)((nint)self + 60) = cDataType;
    }

    /// <summary>
    /// Passes strcmp's result through unchanged, so callers should test only its sign.
    /// </summary>
    internal unsafe static int CompareStringsOrdinal(sbyte* left, sbyte* right)
    {
        return strcmp(left, right);
    }

    internal unsafe static int CompareStringsIgnoreCase(sbyte* left, sbyte* right)
    {
        return stricmp(left, right);
    }

    /// <summary>
    /// Forwards to the three-argument overload with zero as the fill character.
    /// </summary>
    internal unsafe static void ResizeCharBuffer(std.CharBuffer* self, uint _Newsize)
    {
        ResizeCharBuffer(self, _Newsize, (sbyte)0);
    }

    /// <summary>
    /// Tests only the reported length; capacity plays no part in whether the buffer counts as
    /// empty.
    /// </summary>
    internal unsafe static bool IsBufferEmpty(std.CharBuffer* self)
    {
        return GetBufferLength(self) == 0;
    }

    /// <summary>
    /// Assigns element by element, in three cases after the self check. If self already holds at
    /// least as many records, the source is copied over the front and the surplus destroyed: with 5
    /// held and 3 incoming, 3 are copied, 2 destroyed, and end becomes begin plus 288 bytes. If the
    /// source fits the capacity, the part matching the current count is copied over and the rest
    /// built at the end. Otherwise the old block is freed and an exact-size block reserved.
    /// </summary>
    internal unsafe static std.RangeContainer* AssignRanges(std.RangeContainer* self, std.RangeContainer* _Right)
    {
        ZdFormatRange* sourceSplit;
        if (self != _Right)
        {
            // An empty source goes to ClearRanges, so none of the copy branches ever sees a zero
            // count.
            if (GetRangeCount(_Right) == 0)
            {
                ClearRanges(self);
            }
            else if (GetRangeCount(_Right) <= GetRangeCount(self))
            {
                ZdFormatRange*  copiedEnd = CopyRanges((ZdFormatRange*)(*(int*)((nint)_Right + 12)), (ZdFormatRange*)(*(int*)((nint)_Right + 16)), (ZdFormatRange*)(*(int*)((nint)self + 12)));
                DestroyRangeElements(self, copiedEnd, (ZdFormatRange*)(*(int*)((nint)self + 16)));
                *(int*)((nint)self + 16) = *(int*)((nint)self + 12) + (int)(GetRangeCount(_Right) * 96);
            }
            else if (GetRangeCount(_Right) <= GetRangeCapacity(self))
            {
                // sourceSplit marks the first source record that has no existing record in self to
                // copy over. With 3 held and 5 incoming, it is the source begin plus 288 bytes.
                sourceSplit = (ZdFormatRange*)(*(int*)((nint)_Right + 12) + (int)(GetRangeCount(self) * 96));
                CopyRanges((ZdFormatRange*)(*(int*)((nint)_Right + 12)), sourceSplit, (ZdFormatRange*)(*(int*)((nint)self + 12)));
                *(int*)((nint)self + 16) = (int)CopyConstructRanges(self, sourceSplit, (ZdFormatRange*)(*(int*)((nint)_Right + 16)), (ZdFormatRange*)(*(int*)((nint)self + 16)));
            }
            else
            {
                // The old records and block are released before the reserve; a null begin means
                // there is nothing to release.
                if (*(int*)((nint)self + 12) != 0)
                {
                    DestroyRangeElements(self, (ZdFormatRange*)(*(int*)((nint)self + 12)), (ZdFormatRange*)(*(int*)((nint)self + 16)));
                    DeallocateRanges((std.StdNumericOperators*)((nint)self + 8), (ZdFormatRange*)(*(int*)((nint)self + 12)), (uint)((*(int*)((nint)self + 20) - *(int*)((nint)self + 12)) / 96));
                }
                // The reserved capacity is exactly the source count, and the copy runs only when
                // the reservation reports success.
                if (ReserveRanges(self, GetRangeCount(_Right)))
                {
                    *(int*)((nint)self + 16) = (int)CopyConstructRanges(self, (ZdFormatRange*)(*(int*)((nint)_Right + 12)), (ZdFormatRange*)(*(int*)((nint)_Right + 16)), (ZdFormatRange*)(*(int*)((nint)self + 12)));
                }
            }
        }
        return self;
    }

    /// <summary>
    /// Builds an iterator bound to this container from the begin pointer at offset 12;
    /// InitRangeIterator checks that the pointer lies within the container.
    /// </summary>
    internal unsafe static std.MutableRangeIterator* GetRangeBeginIterator(std.RangeContainer* self, std.MutableRangeIterator* result)
    {
        InitRangeIterator(result, (ZdFormatRange*)(*(int*)((nint)self + 12)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static std.MutableRangeIterator* GetRangeEndIterator(std.RangeContainer* self, std.MutableRangeIterator* result)
    {
        InitRangeIterator(result, (ZdFormatRange*)(*(int*)((nint)self + 16)), (std._Container_base_aux*)self);
        return result;
    }

    /// <summary>
    /// Divides the byte distance by the 96-byte element size: begin and end 960 bytes apart give 10
    /// records. An empty container with null pointers gives 0.
    /// </summary>
    internal unsafe static uint GetRangeCount(std.RangeContainer* self)
    {
        return (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) / 96);
    }

    /// <summary>
    /// A position at or past the count is reported through _invalid_parameter_noinfo. The returned
    /// address is begin plus _Pos times 96.
    /// </summary>
    internal unsafe static ZdFormatRange* GetRangeAt(std.RangeContainer* self, uint _Pos)
    {
        if (_Pos >= GetRangeCount(self))
        {
            _invalid_parameter_noinfo();
        }
        return (ZdFormatRange*)(*(int*)((nint)self + 12) + (int)(_Pos * 96));
    }

    /// <summary>
    /// Uses the same three-way assignment as AssignRanges, applied to 88-byte line records:
    /// overwrite and trim, overwrite and extend within capacity, or free and reserve exactly the
    /// source count.
    /// </summary>
    internal unsafe static std.LineContainer* AssignLines(std.LineContainer* self, std.LineContainer* _Right)
    {
        ZdFormatLine* sourceSplit;
        if (self != _Right)
        {
            if (GetLineListCount(_Right) == 0)
            {
                ClearLines(self);
            }
            else if (GetLineListCount(_Right) <= GetLineListCount(self))
            {
                ZdFormatLine*   copiedEnd = CopyLines((ZdFormatLine*)(*(int*)((nint)_Right + 12)), (ZdFormatLine*)(*(int*)((nint)_Right + 16)), (ZdFormatLine*)(*(int*)((nint)self + 12)));
                DestroyLineElements(self, copiedEnd, (ZdFormatLine*)(*(int*)((nint)self + 16)));
                *(int*)((nint)self + 16) = *(int*)((nint)self + 12) + (int)(GetLineListCount(_Right) * 88);
            }
            else if (GetLineListCount(_Right) <= GetLineAllocatedCount(self))
            {
                // Example: with 2 lines held and 4 incoming, the split is the source begin plus
                // 176 bytes. The first two lines are copied over existing ones and the other two
                // are built past self's end.
                sourceSplit = (ZdFormatLine*)(*(int*)((nint)_Right + 12) + (int)(GetLineListCount(self) * 88));
                CopyLines((ZdFormatLine*)(*(int*)((nint)_Right + 12)), sourceSplit, (ZdFormatLine*)(*(int*)((nint)self + 12)));
                *(int*)((nint)self + 16) = (int)CopyLinesWithAllocator(self, sourceSplit, (ZdFormatLine*)(*(int*)((nint)_Right + 16)), (ZdFormatLine*)(*(int*)((nint)self + 16)));
            }
            else
            {
                // The existing block is destroyed and freed before ReserveLines runs; a null begin
                // skips this step.
                if (*(int*)((nint)self + 12) != 0)
                {
                    DestroyLineElements(self, (ZdFormatLine*)(*(int*)((nint)self + 12)), (ZdFormatLine*)(*(int*)((nint)self + 16)));
                    DeallocateLines((std.StdFacetOperators*)((nint)self + 8), (ZdFormatLine*)(*(int*)((nint)self + 12)), (uint)((*(int*)((nint)self + 20) - *(int*)((nint)self + 12)) / 88));
                }
                if (ReserveLines(self, GetLineListCount(_Right)))
                {
                    *(int*)((nint)self + 16) = (int)CopyLinesWithAllocator(self, (ZdFormatLine*)(*(int*)((nint)_Right + 12)), (ZdFormatLine*)(*(int*)((nint)_Right + 16)), (ZdFormatLine*)(*(int*)((nint)self + 12)));
                }
            }
        }
        return self;
    }

    /// <summary>
    /// Begin and end iterators read offsets 12 and 16 and stay bound to this container for the
    /// checks made later.
    /// </summary>
    internal unsafe static std.MutableLineIterator* GetLineBeginIterator(std.LineContainer* self, std.MutableLineIterator* result)
    {
        InitLineIterator(result, (ZdFormatLine*)(*(int*)((nint)self + 12)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static std.MutableLineIterator* GetLineEndIterator(std.LineContainer* self, std.MutableLineIterator* result)
    {
        InitLineIterator(result, (ZdFormatLine*)(*(int*)((nint)self + 16)), (std._Container_base_aux*)self);
        return result;
    }

    /// <summary>
    /// Divides the byte distance by 88: begin and end 264 bytes apart give 3 lines.
    /// </summary>
    internal unsafe static uint GetLineListCount(std.LineContainer* self)
    {
        return (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) / 88);
    }

    /// <summary>
    /// Elements here are single bytes, so the count is the raw pointer difference.
    /// </summary>
    internal unsafe static uint GetByteCount(std.ByteContainer* self)
    {
        return (uint)(*(int*)((nint)self + 16) - *(int*)((nint)self + 12));
    }

    /// <summary>
    /// An index at or beyond the count is reported through _invalid_parameter_noinfo before the
    /// address begin plus _Pos is formed.
    /// </summary>
    internal unsafe static byte* GetByteAt(std.ByteContainer* self, uint _Pos)
    {
        if (_Pos >= GetByteCount(self))
        {
            _invalid_parameter_noinfo();
        }
        return (byte*)(*(int*)((nint)self + 12) + (int)_Pos);
    }

    /// <summary>
    /// Detaches the iterator and clears its stored pointer through the base reset.
    /// </summary>
    internal unsafe static std.MutableRangeIterator* ResetRangeIterator(std.MutableRangeIterator* self)
    {
        ResetIteratorBase((std.RangeIterator*)self);
        return self;
    }

    /// <summary>
    /// The base dereference rejects an iterator that is detached or sits at or past the container
    /// end.
    /// </summary>
    internal unsafe static ZdFormatRange* DereferenceRangeIterator(std.MutableRangeIterator* self)
    {
        return DereferenceIteratorBase((std.RangeIterator*)self);
    }

    /// <summary>
    /// The check runs through IteratorEquals, so iterators from different containers are reported
    /// there as well.
    /// </summary>
    internal unsafe static bool IteratorNotEquals(std.RangeIterator* self, std.RangeIterator* _Right)
    {
        return !IteratorEquals(self, _Right);
    }

    internal unsafe static void DisposeRangeAdapter(std.RangeAdapter* self)
    {
        DisposeRangeAdapterBase((std.RangeAdapterBase*)self);
    }

    internal unsafe static void DisposeRangeOwner(std.RangeOwner* self)
    {
        DisposeRangeOwnerBase((std.RangeOwnerBase*)self);
    }

    /// <summary>
    /// A null begin means no block, so the result is 0 without any subtraction. Otherwise capacity
    /// is the distance from begin to capacity end divided by 96.
    /// </summary>
    internal unsafe static uint GetRangeCapacity(std.RangeContainer* self)
    {
        int capacity;
        if (*(int*)((nint)self + 12) == 0)
        {
            capacity = 0;
        }
        else
        {
            capacity = (*(int*)((nint)self + 20) - *(int*)((nint)self + 12)) / 96;
        }
        return (uint)capacity;
    }

    /// <summary>
    /// This overload yields a base RangeIterator rather than the mutable kind, with the same begin
    /// pointer and container binding.
    /// </summary>
    internal unsafe static std.RangeIterator* GetRangeBeginIterator(std.RangeContainer* self, std.RangeIterator* result)
    {
        InitIteratorBase(result, (ZdFormatRange*)(*(int*)((nint)self + 12)), (std._Container_base_aux*)self);
        return result;
    }

    /// <summary>
    /// Overwrites begin, end and capacity end without freeing, so callers free any old block first.
    /// A zero capacity leaves the container empty and returns false. A capacity above the allocator
    /// maximum raises ThrowLengthError with the pointers already zeroed.
    /// </summary>
    internal unsafe static bool ReserveRanges(std.RangeContainer* self, uint _Capacity)
    {
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        bool reserved;
        if (_Capacity == 0)
        {
            reserved = false;
        }
        else
        {
            // The allocator's maximum caps the request; a larger capacity goes to ThrowLengthError
            // and no block is allocated.
            if (GetRangeStorageCapacity(self) < _Capacity)
            {
                ThrowLengthError();
            }
            else
            {
                // begin and end both start at the block, so the container is empty. Capacity end
                // is the block plus _Capacity times 96; for 4 records that is 384 bytes.
                ZdFormatRange*  block = AllocateRanges((std.StdNumericOperators*)((nint)self + 8), _Capacity);
                *(int*)((nint)self + 12) = (int)block;
                *(int*)((nint)self + 16) = (int)block;
                *(int*)((nint)self + 20) = (int)block + (int)_Capacity * 96;
            }
            reserved = true;
        }
        return reserved;
    }

    /// <summary>
    /// Destroys the records in [_First, _Last) through the allocator at offset 8; the memory itself
    /// stays allocated.
    /// </summary>
    internal unsafe static void DestroyRangeElements(std.RangeContainer* self, ZdFormatRange* _First, ZdFormatRange* _Last)
    {
        DestroyRanges(_First, _Last, (std.StdNumericOperators*)((nint)self + 8));
    }

    /// <summary>
    /// Destroys and deallocates only when a block exists. All three pointers end up null in every
    /// case, so the container reads as empty with zero capacity.
    /// </summary>
    internal unsafe static void FreeRangeStorage(std.RangeContainer* self)
    {
        if (*(int*)((nint)self + 12) != 0)
        {
            DestroyRangeElements(self, (ZdFormatRange*)(*(int*)((nint)self + 12)), (ZdFormatRange*)(*(int*)((nint)self + 16)));
            DeallocateRanges((std.StdNumericOperators*)((nint)self + 8), (ZdFormatRange*)(*(int*)((nint)self + 12)), (uint)((*(int*)((nint)self + 20) - *(int*)((nint)self + 12)) / 96));
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Fills _Count records from _Ptr with copies of _Val and returns the address just past them,
    /// _Ptr plus _Count times 96.
    /// </summary>
    internal unsafe static ZdFormatRange* UninitFillRanges(std.RangeContainer* self, ZdFormatRange* _Ptr, uint _Count, ZdFormatRange* _Val)
    {
        FillRangesWithAllocator(_Ptr, _Count, _Val, (std.StdNumericOperators*)((nint)self + 8));
        return (ZdFormatRange*)((nint)_Ptr + (int)(_Count * 96));
    }

    internal unsafe static std.StdNumericOperators* GetRangeAllocator(std.StdNumericOperators* self)
    {
        return self;
    }

    /// <summary>
    /// Returns self and reads nothing from other.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.StdNumericOperators* AssignRangeAllocator(std.StdNumericOperators* self, std.StdNumericOperators* other)
    {
        return self;
    }

    /// <summary>
    /// Releases the block at _Ptr with delete. Callers pass a count computed as capacity end minus
    /// begin, divided by 96.
    /// </summary>
    internal unsafe static void DeallocateRanges(std.StdNumericOperators* self, ZdFormatRange* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Gives capacity in 88-byte lines, or 0 when begin is null.
    /// </summary>
    internal unsafe static uint GetLineAllocatedCount(std.LineContainer* self)
    {
        int capacity;
        if (*(int*)((nint)self + 12) == 0)
        {
            capacity = 0;
        }
        else
        {
            capacity = (*(int*)((nint)self + 20) - *(int*)((nint)self + 12)) / 88;
        }
        return (uint)capacity;
    }

    /// <summary>
    /// Builds base line iterators through InitLineCursor, which checks the pointer against this
    /// container.
    /// </summary>
    internal unsafe static std.LineIterator* GetLineBeginIterator(std.LineContainer* self, std.LineIterator* result)
    {
        InitLineCursor(result, (ZdFormatLine*)(*(int*)((nint)self + 12)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static std.LineIterator* GetLineEndIterator(std.LineContainer* self, std.LineIterator* result)
    {
        InitLineCursor(result, (ZdFormatLine*)(*(int*)((nint)self + 16)), (std._Container_base_aux*)self);
        return result;
    }

    /// <summary>
    /// Same contract as ReserveRanges: the old pointers are overwritten unfreed, a zero capacity
    /// returns false, and an oversize capacity raises ThrowLengthError.
    /// </summary>
    internal unsafe static bool ReserveLines(std.LineContainer* self, uint _Capacity)
    {
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        bool reserved;
        if (_Capacity == 0)
        {
            reserved = false;
        }
        else
        {
            // A request above the allocator's maximum goes to ThrowLengthError with no block
            // allocated.
            if (GetLineStorageCapacity(self) < _Capacity)
            {
                ThrowLengthError();
            }
            else
            {
                // Example: for 3 lines, capacity end lies 264 bytes past begin, and end equals
                // begin.
                ZdFormatLine*   block = AllocateLines((std.StdFacetOperators*)((nint)self + 8), _Capacity);
                *(int*)((nint)self + 12) = (int)block;
                *(int*)((nint)self + 16) = (int)block;
                *(int*)((nint)self + 20) = (int)block + (int)_Capacity * 88;
            }
            reserved = true;
        }
        return reserved;
    }

    internal unsafe static void DestroyLineElements(std.LineContainer* self, ZdFormatLine* _First, ZdFormatLine* _Last)
    {
        DestroyLines(_First, _Last, (std.StdFacetOperators*)((nint)self + 8));
    }

    /// <summary>
    /// Mirrors FreeRangeStorage for lines: it destroys and deallocates when a block exists, then
    /// nulls all three pointers.
    /// </summary>
    internal unsafe static void FreeLineStorage(std.LineContainer* self)
    {
        if (*(int*)((nint)self + 12) != 0)
        {
            DestroyLineElements(self, (ZdFormatLine*)(*(int*)((nint)self + 12)), (ZdFormatLine*)(*(int*)((nint)self + 16)));
            DeallocateLines((std.StdFacetOperators*)((nint)self + 8), (ZdFormatLine*)(*(int*)((nint)self + 12)), (uint)((*(int*)((nint)self + 20) - *(int*)((nint)self + 12)) / 88));
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }

    internal unsafe static std.StdFacetOperators* GetLineAllocator(std.StdFacetOperators* self)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.StdFacetOperators* AssignLineAllocator(std.StdFacetOperators* self, std.StdFacetOperators* other)
    {
        return self;
    }

    /// <summary>
    /// Releases the line block at _Ptr with delete; the count the callers compute is not passed on.
    /// </summary>
    internal unsafe static void DeallocateLines(std.StdFacetOperators* self, ZdFormatLine* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// InitLineCursor checks the pointer range and attaches the iterator to the container.
    /// </summary>
    internal unsafe static std.MutableLineIterator* InitLineIterator(std.MutableLineIterator* self, ZdFormatLine* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitLineCursor((std.LineIterator*)self, _Ptr, _Pvector);
        return self;
    }

    /// <summary>
    /// Moves by _Off whole lines, subject to AdvanceLineCursor's bounds checks.
    /// </summary>
    internal unsafe static std.MutableLineIterator* AdvanceLineIterator(std.MutableLineIterator* self, int _Off)
    {
        AdvanceLineCursor((std.LineIterator*)self, _Off);
        return self;
    }

    /// <summary>
    /// Rejects a detached iterator and any pointer at or past the container end, since end does not
    /// address a line.
    /// </summary>
    internal unsafe static ZdFormatLine* DereferenceLineIterator(std.LineIterator* self)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)self))
        {
            _invalid_parameter_noinfo();
        }
        if ((uint)(*(int*)((nint)self + 4)) >= (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)self) + 16)))
        {
            _invalid_parameter_noinfo();
        }
        return (ZdFormatLine*)(*(int*)((nint)self + 4));
    }

    /// <summary>
    /// Only self is checked for attachment, and both iterators must share a container. Example:
    /// self 264 bytes past _Right gives 3; the reverse order gives -3.
    /// </summary>
    internal unsafe static int LineIteratorDistance(std.LineIterator* self, std.LineIterator* _Right)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)self) || (!IsSameContainer((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right)))
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)self + 4) - *(int*)((nint)_Right + 4)) / 88;
    }

    /// <summary>
    /// InitIteratorBase does the range check and attachment; this wrapper only returns itself.
    /// </summary>
    internal unsafe static std.MutableRangeIterator* InitRangeIterator(std.MutableRangeIterator* self, ZdFormatRange* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitIteratorBase((std.RangeIterator*)self, _Ptr, _Pvector);
        return self;
    }

    /// <summary>
    /// The cast selects the RangeIterator overload, which holds the end check, instead of this
    /// method calling itself.
    /// </summary>
    internal unsafe static std.MutableRangeIterator* IncrementRangeIterator(std.MutableRangeIterator* self)
    {
        IncrementRangeIterator((std.RangeIterator*)self);
        return self;
    }

    internal unsafe static std.MutableRangeIterator* AdvanceRangeIterator(std.MutableRangeIterator* self, int _Off)
    {
        AdvanceRangeIterator((std.RangeIterator*)self, _Off);
        return self;
    }

    /// <summary>
    /// Detaches through the core reset chain, then nulls the pointer at offset 4 so a reused
    /// iterator starts empty.
    /// </summary>
    internal unsafe static std.RangeIterator* ResetIteratorBase(std.RangeIterator* self)
    {
        ResetIteratorCore((std.IteratorCore*)self);
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Requires an attached iterator whose pointer lies below the end pointer at offset 16 of its
    /// container.
    /// </summary>
    internal unsafe static ZdFormatRange* DereferenceIteratorBase(std.RangeIterator* self)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)self))
        {
            _invalid_parameter_noinfo();
        }
        if ((uint)(*(int*)((nint)self + 4)) >= (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)self) + 16)))
        {
            _invalid_parameter_noinfo();
        }
        return (ZdFormatRange*)(*(int*)((nint)self + 4));
    }

    /// <summary>
    /// Both iterators must belong to the same container; they are then equal when their stored
    /// pointers at offset 4 are the same.
    /// </summary>
    internal unsafe static bool IteratorEquals(std.RangeIterator* self, std.RangeIterator* _Right)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)self) || (!IsSameContainer((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right)))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Forwards to AdvanceLocaleCursor and returns self for chaining.
    /// </summary>
    internal unsafe static std.NativeLocale* AdvanceRangeCursor(std.NativeLocale* self, int _Off)
    {
        AdvanceLocaleCursor((std.LocaleCursor*)self, _Off);
        return self;
    }

    internal unsafe static sbyte* GetCharCursorPointer(std.BufferCursor* self)
    {
        return GetCurrentBytePointer((std.ByteIterator*)self);
    }

    /// <summary>
    /// The reset passes down to ResetIteratorCoreBase and then DetachIterator, which unlinks the
    /// iterator from its container.
    /// </summary>
    internal unsafe static std.IteratorCore* ResetIteratorCore(std.IteratorCore* self)
    {
        ResetIteratorCoreBase((std.IteratorCoreBase*)self);
        return self;
    }

    internal unsafe static std.IteratorCoreBase* ResetIteratorCoreBase(std.IteratorCoreBase* self)
    {
        DetachIterator((std._Iterator_base_aux*)self);
        return self;
    }

    /// <summary>
    /// Fills _Count chars at _Ptr with *_Val through the allocator at offset 8 and returns _Ptr
    /// plus _Count, the first position after the fill.
    /// </summary>
    internal unsafe static sbyte* FillCharBuffer(std.CharBuffer* self, sbyte* _Ptr, uint _Count, sbyte* _Val)
    {
        FillCharsWithAllocator(_Ptr, _Count, _Val, (std.BlockHandle*)((nint)self + 8));
        return (sbyte*)((nint)_Ptr + (int)_Count);
    }

    /// <summary>
    /// The allocator at offset 8 supplies the maximum record count that ReserveRanges checks
    /// against.
    /// </summary>
    internal unsafe static uint GetRangeStorageCapacity(std.RangeContainer* self)
    {
        return GetMaxRangeCount((std.StdNumericOperators*)((nint)self + 8));
    }

    /// <summary>
    /// Passes a fixed 0 as the second argument; self is not consulted.
    /// </summary>
    internal unsafe static ZdFormatRange* AllocateRanges(std.StdNumericOperators* self, uint _Count)
    {
        return AllocateRangeBlock(_Count, 0);
    }

    internal unsafe static uint GetLineStorageCapacity(std.LineContainer* self)
    {
        return GetMaxLineCount((std.StdFacetOperators*)((nint)self + 8));
    }

    /// <summary>
    /// Returns _Ptr plus _Count times 88, the address after the last filled line; 2 lines give 176
    /// bytes.
    /// </summary>
    internal unsafe static ZdFormatLine* FillLineBuffer(std.LineContainer* self, ZdFormatLine* _Ptr, uint _Count, ZdFormatLine* _Val)
    {
        FillLinesWithAllocator(_Ptr, _Count, _Val, (std.StdFacetOperators*)((nint)self + 8));
        return (ZdFormatLine*)((nint)_Ptr + (int)(_Count * 88));
    }

    internal unsafe static ZdFormatLine* AllocateLines(std.StdFacetOperators* self, uint _Count)
    {
        return AllocateLineBlock(_Count, 0);
    }

    /// <summary>
    /// Accepts any pointer from begin to end inclusive, so an end iterator is valid here even
    /// though it cannot be dereferenced. A null container is rejected. ValidateIterator runs before
    /// the check, and attachment happens only after it.
    /// </summary>
    internal unsafe static std.LineIterator* InitLineCursor(std.LineIterator* self, ZdFormatLine* _Ptr, std._Container_base_aux* _Pvector)
    {
        ValidateIterator((std.IteratorHandle*)self);
        if ((_Pvector == null) || ((uint)(*(int*)((nint)_Pvector + 12))) > (ulong)_Ptr || ((ulong)_Ptr > (uint)(*(int*)((nint)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        AttachIterator((std._Iterator_base_aux*)self, _Pvector);
        *(int*)((nint)self + 4) = (int)_Ptr;
        return self;
    }

    /// <summary>
    /// The target is the current pointer plus _Off times 88 and must lie between begin and end
    /// inclusive. Example: from begin, an _Off of -1 lands 88 bytes below begin and is rejected,
    /// while stepping from the last line to end is allowed.
    /// </summary>
    internal unsafe static std.LineIterator* AdvanceLineCursor(std.LineIterator* self, int _Off)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)self))
        {
            _invalid_parameter_noinfo();
        }
        if ((uint)(*(int*)((nint)self + 4) + _Off * 88) > (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)self) + 16)) || (uint)(*(int*)((nint)self + 4) + _Off * 88) < (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)self) + 12)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + _Off * 88;
        return self;
    }

    /// <summary>
    /// Applies the same end-inclusive bounds rule as InitLineCursor, but first resets the core so
    /// any earlier container link is dropped before the new one is attached.
    /// </summary>
    internal unsafe static std.RangeIterator* InitIteratorBase(std.RangeIterator* self, ZdFormatRange* _Ptr, std._Container_base_aux* _Pvector)
    {
        ResetIteratorCore((std.IteratorCore*)self);
        if ((_Pvector == null) || ((uint)(*(int*)((nint)_Pvector + 12))) > (ulong)_Ptr || ((ulong)_Ptr > (uint)(*(int*)((nint)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        AttachIterator((std._Iterator_base_aux*)self, _Pvector);
        *(int*)((nint)self + 4) = (int)_Ptr;
        return self;
    }

    /// <summary>
    /// An iterator already at end is rejected; otherwise it moves forward by one 96-byte record.
    /// </summary>
    internal unsafe static std.RangeIterator* IncrementRangeIterator(std.RangeIterator* self)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)self))
        {
            _invalid_parameter_noinfo();
        }
        if ((uint)(*(int*)((nint)self + 4)) >= (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)self) + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 96;
        return self;
    }
}
