/*
 * Works on raw memory through fixed byte offsets: checked iterator stepping and comparison,
 * pointer min/max, and copy, fill and destroy loops over 96-byte range records and 88-byte line
 * records. It also implements a record-selection set kept as a bit buffer. Iterator helpers read a
 * position int at offset 4 and report a bad position or a foreign container through
 * _invalid_parameter_noinfo. Record sets number records from 1 and map each to one bit, most
 * significant bit first. They step between selected records with NextSelectedRecord and
 * PreviousSelectedRecord, and their byte container holds begin, end and end-of-storage pointers at
 * offsets 12, 16 and 20, with an allocator at offset 8.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Moves a range iterator by whole 96-byte elements after checking that it is attached; a
    /// negative offset moves backward, and the iterator itself is updated and returned.
    /// </summary>
    internal static unsafe std.RangeIterator* AdvanceRangeIterator(std.RangeIterator* it, int offset)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)it))
        {
            _invalid_parameter_noinfo();
        }

        // Elements are 96 bytes, so the step is offset * 96; an offset of 2 moves 192 bytes. The
        // new position must stay within the bounds at offsets 12 and 16 of GetIteratorContainer's
        // result, compared unsigned. Landing exactly on the upper bound is allowed.
        if ((uint)(*(int*)((byte*)it + 4) + offset * 96) > (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)it) + 16)) || (uint)(*(int*)((byte*)it + 4) + offset * 96) < (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)it) + 12)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)((byte*)it + 4) = *(int*)((byte*)it + 4) + offset * 96;
        return it;
    }

    /// <summary>
    /// Returns the signed number of 96-byte elements from right to it; for positions 400 and 112
    /// the byte gap is 288, giving 3. Both iterators must be attached to the same container, and a
    /// gap that is not a multiple of 96 is truncated toward zero by integer division.
    /// </summary>
    internal static unsafe int RangeIteratorDistance(std.RangeIterator* it, std.RangeIterator* right)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)it) || !IsSameContainer((std._Iterator_base_aux*)it, (std._Iterator_base_aux*)right))
        {
            _invalid_parameter_noinfo();
        }

        return (*(int*)((byte*)it + 4) - *(int*)((byte*)right + 4)) / 96;
    }

    /// <summary>
    /// Reads the position at offset 4 as a pointer. Unlike the advance helpers, the bound check
    /// here is strict, so a position equal to the upper bound at offset 16 is rejected because
    /// there is no byte there to read.
    /// </summary>
    internal static unsafe sbyte* GetCurrentBytePointer(std.ByteIterator* it)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)it))
        {
            _invalid_parameter_noinfo();
        }

        if ((uint)(*(int*)((byte*)it + 4)) >= (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)it) + 16)))
        {
            _invalid_parameter_noinfo();
        }

        return *(sbyte**)((byte*)it + 4);
    }

    /// <summary>
    /// Calls ValidateIteratorBase, which passes the iterator to DetachIterator, and returns the
    /// same pointer.
    /// </summary>
    internal static unsafe std.IteratorHandle* ValidateIterator(std.IteratorHandle* it)
    {
        ValidateIteratorBase((std.IteratorBase2*)it);
        return it;
    }

    internal static unsafe std.IteratorBase2* ValidateIteratorBase(std.IteratorBase2* it)
    {
        DetachIterator((std._Iterator_base_aux*)it);
        return it;
    }

    /// <summary>
    /// The constant is positive, so the branch always returns 44739242 and never the fallback of 1;
    /// the allocator argument is not read.
    /// </summary>
    internal static unsafe uint GetMaxRangeCount(std.StdNumericOperators* allocator)
    {
        uint maxCount = 44739242u;
        uint result;
        if (0u < maxCount)
        {
            result = maxCount;
        }
        else
        {
            result = 1u;
        }

        return result;
    }

    /// <summary>
    /// Same shape as GetMaxRangeCount: the branch always returns 48806446, and the allocator is not
    /// read.
    /// </summary>
    internal static unsafe uint GetMaxLineCount(std.StdFacetOperators* allocator)
    {
        uint maxCount = 48806446u;
        uint result;
        if (0u < maxCount)
        {
            result = maxCount;
        }
        else
        {
            result = 1u;
        }

        return result;
    }

    /// <summary>
    /// Negates IteratorEqual, so it runs the same attachment and same-container checks before
    /// comparing positions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.LineIterator* it, std.LineIterator* right)
    {
        int different;
        if (!IteratorEqual(it, right))
        {
            different = 1;
        }
        else
        {
            different = 0;
        }

        return different != 0;
    }

    /// <summary>
    /// Treats the cursor as a byte iterator, so it moves by offset single bytes under
    /// AdvanceByteIterator's bounds checks.
    /// </summary>
    internal static unsafe std.BufferCursor* AdvanceIteratorHandle(std.BufferCursor* it, int offset)
    {
        AdvanceByteIterator((std.ByteIterator*)it, offset);
        return it;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEqual(std.LineIterator* it, std.LineIterator* right)
    {
        // Both iterators must pass IsIteratorAttached and IsSameContainer before their positions at
        // offset 4 are compared.
        if (!IsIteratorAttached((std._Iterator_base_aux*)it) || !IsSameContainer((std._Iterator_base_aux*)it, (std._Iterator_base_aux*)right))
        {
            _invalid_parameter_noinfo();
        }

        int equal;
        if (*(int*)((byte*)it + 4) == *(int*)((byte*)right + 4))
        {
            equal = 1;
        }
        else
        {
            equal = 0;
        }

        return equal != 0;
    }

    /// <summary>
    /// Byte-granular counterpart of AdvanceRangeIterator: the new position is position plus offset
    /// and must lie between the bounds at offsets 12 and 16 inclusive, compared unsigned. From
    /// position 100 with bounds 96 and 110, offset 10 is accepted and offset 11 is rejected.
    /// </summary>
    internal static unsafe std.ByteIterator* AdvanceByteIterator(std.ByteIterator* it, int offset)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)it))
        {
            _invalid_parameter_noinfo();
        }

        if ((uint)(*(int*)((byte*)it + 4) + offset) > (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)it) + 16)) || (uint)(*(int*)((byte*)it + 4) + offset) < (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)it) + 12)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)((byte*)it + 4) = *(int*)((byte*)it + 4) + offset;
        return it;
    }

    /// <summary>
    /// The Max helpers return a pointer to the larger value, not a copy. On a tie they return left,
    /// since right wins only when *left &lt; *right; for doubles any comparison with NaN is false,
    /// so left is returned.
    /// </summary>
    internal static unsafe double* MaxDoublePointer(double* left, double* right)
    {
        double* result;
        if (*left < *right)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    internal static unsafe short* MaxShortPointer(short* left, short* right)
    {
        short* result;
        if (*left < *right)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    internal static unsafe ushort* MaxUShortPointer(ushort* left, ushort* right)
    {
        ushort* result;
        if (*left < *right)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    internal static unsafe int* MaxIntPointer(int* left, int* right)
    {
        int* result;
        if (*left < *right)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    internal static unsafe uint* MaxUIntPointer(uint* left, uint* right)
    {
        uint* result;
        if (*left < *right)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    /// <summary>
    /// The Min helpers return right only when *right &lt; *left, so a tie or a NaN comparison
    /// yields left, matching the Max helpers' preference for left.
    /// </summary>
    internal static unsafe double* MinDoublePointer(double* left, double* right)
    {
        double* result;
        if (*right < *left)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    internal static unsafe short* MinShortPointer(short* left, short* right)
    {
        short* result;
        if (*right < *left)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    internal static unsafe ushort* MinUShortPointer(ushort* left, ushort* right)
    {
        ushort* result;
        if (*right < *left)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    internal static unsafe int* MinIntPointer(int* left, int* right)
    {
        int* result;
        if (*right < *left)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    internal static unsafe uint* MinUIntPointer(uint* left, uint* right)
    {
        uint* result;
        if (*right < *left)
        {
            result = right;
        }
        else
        {
            result = left;
        }

        return result;
    }

    /// <summary>
    /// Copy-constructs the ranges from first up to last into uninitialized memory at ptr through
    /// UninitializedCopyRanges, passing the allocator found 8 bytes into the container.
    /// </summary>
    internal static unsafe ZdFormatRange* CopyConstructRanges(std.RangeContainer* container, ZdFormatRange* first, ZdFormatRange* last, ZdFormatRange* ptr)
    {
        return UninitializedCopyRanges(first, last, ptr, (std.StdNumericOperators*)((byte*)container + 8));
    }

    /// <summary>
    /// Takes the source as line iterators by value rather than raw pointers, then copies through
    /// UninitializedCopyLineIterators with the allocator at offset 8 of the container.
    /// </summary>
    internal static unsafe ZdFormatLine* CopyConstructLines(std.LineContainer* container, std.LineIterator first, std.LineIterator last, ZdFormatLine* ptr)
    {
        return UninitializedCopyLineIterators(first, last, ptr, (std.StdFacetOperators*)((byte*)container + 8));
    }

    /// <summary>
    /// CopyLinesWithAllocator and CopyLinesUninitialized make the identical call to
    /// UninitializedCopyLines.
    /// </summary>
    internal static unsafe ZdFormatLine* CopyLinesWithAllocator(std.LineContainer* container, ZdFormatLine* first, ZdFormatLine* last, ZdFormatLine* ptr)
    {
        return UninitializedCopyLines(first, last, ptr, (std.StdFacetOperators*)((byte*)container + 8));
    }

    internal static unsafe ZdFormatLine* CopyLinesUninitialized(std.LineContainer* container, ZdFormatLine* first, ZdFormatLine* last, ZdFormatLine* ptr)
    {
        return UninitializedCopyLines(first, last, ptr, (std.StdFacetOperators*)((byte*)container + 8));
    }

    /// <summary>
    /// Byte counterpart: the allocator handle lives at offset 8 of the character buffer and goes to
    /// CopyBytesUnchecked.
    /// </summary>
    internal static unsafe sbyte* CopyBytesWithAllocator(std.CharBuffer* buffer, sbyte* first, sbyte* last, sbyte* ptr)
    {
        return CopyBytesUnchecked(first, last, ptr, (std.BlockHandle*)((byte*)buffer + 8));
    }

    internal static unsafe ZdFormatRange* CopyRangesWithAllocator(std.RangeContainer* container, ZdFormatRange* first, ZdFormatRange* last, ZdFormatRange* ptr)
    {
        return UninitializedCopyRanges(first, last, ptr, (std.StdNumericOperators*)((byte*)container + 8));
    }

    /// <summary>
    /// The identity and tag helpers below only return one of their arguments or a default tag
    /// value; their other parameters are not read, so no memory is touched.
    /// </summary>
    internal static unsafe std.AllocatorHolder* RangeIdentityIterator(std.AllocatorHolder* holder, std.StdNumericOperators* allocator)
    {
        return holder;
    }

    internal static unsafe std.AllocatorHolder* LineIdentityIterator(std.AllocatorHolder* holder, std.StdFacetOperators* allocator)
    {
        return holder;
    }

    internal static unsafe std.random_access_iterator_tag* IdentityIteratorTag(std.random_access_iterator_tag* tag, std.NativeLocale* iterator)
    {
        return tag;
    }

    /// <summary>
    /// Resolves to the overload taking an unchanged-base tag, which dereferences it and returns the
    /// stored element pointer.
    /// </summary>
    internal static unsafe ZdFormatRange* UnwrapRangeIterator(ZdFormatRange** it)
    {
        return UnwrapRangeIterator(it, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    internal static unsafe std.random_access_iterator_tag* RangeRandomAccessTag(std.random_access_iterator_tag* tag, ZdFormatRange** first, ZdFormatRange** last)
    {
        return tag;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag RangeNonscalarTag(ZdFormatRange** first, ZdFormatRange** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe ZdFormatLine* UnwrapLineIterator(ZdFormatLine** it)
    {
        return UnwrapLineIterator(it, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    internal static unsafe std.random_access_iterator_tag* LineRandomAccessTag(std.random_access_iterator_tag* tag, ZdFormatLine** first, ZdFormatLine** last)
    {
        return tag;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag LineNonscalarTag(ZdFormatLine** first, ZdFormatLine** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Destroys each 96-byte range from first up to last. Last must be reachable from first in
    /// 96-byte steps, and an empty span, where first equals last, destroys nothing.
    /// </summary>
    internal static unsafe void DestroyRanges(ZdFormatRange* first, ZdFormatRange* last, std.StdNumericOperators* allocator, std._Nonscalar_ptr_iterator_tag pointerTag)
    {
        while (first != last)
        {
            DestroyRangeAt(allocator, first);
            first = (ZdFormatRange*)((byte*)first + 96);
        }
    }

    /// <summary>
    /// Same loop for 88-byte line records, through DestroyLineAt.
    /// </summary>
    internal static unsafe void DestroyLines(ZdFormatLine* first, ZdFormatLine* last, std.StdFacetOperators* allocator, std._Nonscalar_ptr_iterator_tag pointerTag)
    {
        while (first != last)
        {
            DestroyLineAt(allocator, first);
            first = (ZdFormatLine*)((byte*)first + 88);
        }
    }

    /// <summary>
    /// Assigns the one value to every 88-byte line from first up to last with AssignLine, so each
    /// element receives a copy of the same source.
    /// </summary>
    internal static unsafe void FillLines(ZdFormatLine* first, ZdFormatLine* last, ZdFormatLine* value)
    {
        while (first != last)
        {
            AssignLine(first, value);
            first = (ZdFormatLine*)((byte*)first + 88);
        }
    }

    internal static unsafe std._Undefined_move_tag UndefinedMoveTagLines(ZdFormatLine** it)
    {
        return default(std._Undefined_move_tag);
    }

    /// <summary>
    /// Copies the single byte *value into every position from first up to last, rereading *value on
    /// each pass.
    /// </summary>
    internal static unsafe void FillBytes(sbyte* first, sbyte* last, sbyte* value)
    {
        while (first != last)
        {
            *first = *value;
            first++;
        }
    }

    internal static unsafe std._Undefined_move_tag UndefinedMoveTagBytes(sbyte** it)
    {
        return default(std._Undefined_move_tag);
    }

    /// <summary>
    /// Only first, count and value are used; the allocator and both tags are passed to nothing.
    /// </summary>
    internal static unsafe void FillBytesCount(sbyte* first, uint count, sbyte* value, std.BlockHandle* allocator, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        FillCharsUnchecked(first, count, value);
    }

    /// <summary>
    /// Assigns value to each 96-byte range in turn through AssignRange.
    /// </summary>
    internal static unsafe void FillRanges(ZdFormatRange* first, ZdFormatRange* last, ZdFormatRange* value)
    {
        while (first != last)
        {
            AssignRange(first, value);
            first = (ZdFormatRange*)((byte*)first + 96);
        }
    }

    internal static unsafe std._Undefined_move_tag UndefinedMoveTagRanges(ZdFormatRange** it)
    {
        return default(std._Undefined_move_tag);
    }

    /// <summary>
    /// The construct and destroy helpers ignore the allocator and act on ptr alone. Construction
    /// copies from value through ConstructRangeCopy or ConstructLineCopy, and destruction calls
    /// DestroyFormatRange or DestroyFormatLine.
    /// </summary>
    internal static unsafe void ConstructRangeAt(std.StdNumericOperators* allocator, ZdFormatRange* ptr, ZdFormatRange* value)
    {
        ConstructRangeCopy(ptr, value);
    }

    internal static unsafe void DestroyRangeAt(std.StdNumericOperators* allocator, ZdFormatRange* ptr)
    {
        DestroyFormatRange(ptr);
    }

    internal static unsafe void ConstructLineAt(std.StdFacetOperators* allocator, ZdFormatLine* ptr, ZdFormatLine* value)
    {
        ConstructLineCopy(ptr, value);
    }

    internal static unsafe void DestroyLineAt(std.StdFacetOperators* allocator, ZdFormatLine* ptr)
    {
        DestroyFormatLine(ptr);
    }

    /// <summary>
    /// Reinterprets the node as a secure character iterator and returns its current character
    /// pointer.
    /// </summary>
    internal static unsafe sbyte* GetBytePointerFromNode(std.NativeLocale* node)
    {
        return GetSecureCharPointer((std.SecureCharIterator*)node);
    }

    /// <summary>
    /// Steps the node once through AdvanceSecureCharIterator and returns the same node pointer.
    /// </summary>
    internal static unsafe std.NativeLocale* AdvanceNodeIterator(std.NativeLocale* node)
    {
        AdvanceSecureCharIterator((std.SecureCharIterator*)node);
        return node;
    }

    /// <summary>
    /// Negates IteratorEqualSecure, so it inherits that method's validation and its skip when the
    /// first int is -4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqualSecure(std.SecureCharIterator* it, std.SecureCharIterator* right)
    {
        int different;
        if (!IteratorEqualSecure(it, right))
        {
            different = 1;
        }
        else
        {
            different = 0;
        }

        return different != 0;
    }

    /// <summary>
    /// When the int at offset 0 is -4, the validity and same-container checks are skipped and only
    /// the positions at offset 4 are compared. Otherwise a failed check goes to
    /// _invalid_parameter_noinfo before the comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEqualSecure(std.SecureCharIterator* it, std.SecureCharIterator* right)
    {
        if (*(int*)it != -4)
        {
            if (!IsSecureIteratorValid((std._Iterator_base_secure*)it) || !IsSecureIteratorEqual((std._Iterator_base_secure*)it, (std._Iterator_base_secure*)right))
            {
                _invalid_parameter_noinfo();
            }
        }

        int equal;
        if (*(int*)((byte*)it + 4) == *(int*)((byte*)right + 4))
        {
            equal = 1;
        }
        else
        {
            equal = 0;
        }

        return equal != 0;
    }

    internal static unsafe ZdFormatRange* UnwrapRangeIterator(ZdFormatRange** it, std._Unchanged_checked_iterator_base_type_tag baseTag)
    {
        return *it;
    }

    /// <summary>
    /// Copies forward by assignment into already constructed destination ranges and returns one
    /// past the last range written; for three ranges the result is dest plus 288 bytes. When the
    /// spans overlap, walking forward is correct when dest lies before first.
    /// </summary>
    internal static unsafe ZdFormatRange* CopyRangesForward(ZdFormatRange* first, ZdFormatRange* last, ZdFormatRange* dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        while (first != last)
        {
            AssignRange(dest, first);
            dest = (ZdFormatRange*)((byte*)dest + 96);
            first = (ZdFormatRange*)((byte*)first + 96);
        }

        return dest;
    }

    /// <summary>
    /// Uses the different-base tag overload, which reads the element pointer stored at offset 4 of
    /// the line iterator without any attachment or bounds check.
    /// </summary>
    internal static unsafe ZdFormatLine* UnwrapLineIteratorDifferent(std.LineIterator* it)
    {
        return UnwrapLinesDifferent(it, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag DifferentTagLines(std.LineIterator* first, ZdFormatLine** dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe ZdFormatLine* UnwrapLineIterator(ZdFormatLine** it, std._Unchanged_checked_iterator_base_type_tag baseTag)
    {
        return *it;
    }

    /// <summary>
    /// Line counterpart of CopyRangesForward with an 88-byte stride; it returns one past the last
    /// line written.
    /// </summary>
    internal static unsafe ZdFormatLine* CopyLinesForward(ZdFormatLine* first, ZdFormatLine* last, ZdFormatLine* dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        while (first != last)
        {
            AssignLine(dest, first);
            dest = (ZdFormatLine*)((byte*)dest + 88);
            first = (ZdFormatLine*)((byte*)first + 88);
        }

        return dest;
    }

    /// <summary>
    /// Despite the move tag, the lines are copy-constructed through UninitializedCopyLines; the
    /// tags select no other path.
    /// </summary>
    internal static unsafe ZdFormatLine* MoveLinesUninitialized(ZdFormatLine* first, ZdFormatLine* last, ZdFormatLine* dest, std.StdFacetOperators* allocator, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        return UninitializedCopyLines(first, last, dest, allocator);
    }

    /// <summary>
    /// Likewise forwards to CopyBytesUnchecked; the tags are not read.
    /// </summary>
    internal static unsafe sbyte* MoveBytesUninitialized(sbyte* first, sbyte* last, sbyte* dest, std.BlockHandle* allocator, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        return CopyBytesUnchecked(first, last, dest, allocator);
    }

    /// <summary>
    /// Dest marks the end of the destination, and the bytes land just before it: six bytes copied
    /// to end p occupy p-6 up to p, and p-6 is returned. memmove_s tolerates overlapping source and
    /// destination, and an empty span skips the call and returns dest.
    /// </summary>
    internal static unsafe sbyte* MoveBytesBackward(sbyte* first, sbyte* last, sbyte* dest, std.random_access_iterator_tag iteratorTag, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        int count = (int)(last - first);
        sbyte* start = dest - count;
        if (count > 0)
        {
            memmove_s(start, (uint)count, first, (uint)count);
        }

        return start;
    }

    internal static unsafe ZdFormatRange* MoveRangesUninitialized(ZdFormatRange* first, ZdFormatRange* last, ZdFormatRange* dest, std.StdNumericOperators* allocator, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        return UninitializedCopyRanges(first, last, dest, allocator);
    }

    internal static unsafe ZdFormatLine* UnwrapLinesDifferent(std.LineIterator* it, std._Different_checked_iterator_base_type_tag baseTag)
    {
        return GetLineIteratorPointer(it);
    }

    /// <summary>
    /// Copies from the end toward the front: each step moves last and dest back 88 bytes before
    /// assigning, and the new start of the destination is returned. Going backward keeps
    /// overlapping spans correct when the destination ends after the source end.
    /// </summary>
    internal static unsafe ZdFormatLine* CopyLinesBackward(ZdFormatLine* first, ZdFormatLine* last, ZdFormatLine* dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        while (first != last)
        {
            last = (ZdFormatLine*)((byte*)last - 88);
            dest = (ZdFormatLine*)((byte*)dest - 88);
            AssignLine(dest, last);
        }

        return dest;
    }

    internal static unsafe std.random_access_iterator_tag* ByteIteratorTag(std.random_access_iterator_tag* tag, sbyte** it)
    {
        return tag;
    }

    /// <summary>
    /// Same backward walk for 96-byte ranges, through AssignRange.
    /// </summary>
    internal static unsafe ZdFormatRange* CopyRangesBackward(ZdFormatRange* first, ZdFormatRange* last, ZdFormatRange* dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        while (first != last)
        {
            last = (ZdFormatRange*)((byte*)last - 96);
            dest = (ZdFormatRange*)((byte*)dest - 96);
            AssignRange(dest, last);
        }

        return dest;
    }

    /// <summary>
    /// Reads the pointer at offset 4 with no validation, so any attachment or bounds checks have to
    /// run before this call.
    /// </summary>
    internal static unsafe ZdFormatLine* GetLineIteratorPointer(std.LineIterator* it)
    {
        return *(ZdFormatLine**)((byte*)it + 4);
    }

    /// <summary>
    /// Returns the position difference in bytes, not elements; positions 20 and 12 give 8, and a
    /// negative result means it is before right. Validation follows the same -4 rule as
    /// IteratorEqualSecure.
    /// </summary>
    internal static unsafe int CompareSecureIterators(std.SecureCharIterator* it, std.SecureCharIterator* right)
    {
        if (*(int*)it != -4)
        {
            if (!IsSecureIteratorValid((std._Iterator_base_secure*)it) || !IsSecureIteratorEqual((std._Iterator_base_secure*)it, (std._Iterator_base_secure*)right))
            {
                _invalid_parameter_noinfo();
            }
        }

        return *(int*)((byte*)it + 4) - *(int*)((byte*)right + 4);
    }

    /// <summary>
    /// Writes *value count times starting at first; a count of 0 writes nothing, and the checked
    /// tag is not read.
    /// </summary>
    internal static unsafe void FillBytesCountTagged(sbyte* first, uint count, sbyte* value, std._Range_checked_iterator_tag checkedTag)
    {
        while (0u < count)
        {
            *first = *value;
            count--;
            first++;
        }
    }

    internal static unsafe void EnsureAllocatedSet(ZdSet* set)
    {
        // AllocateSetBits runs only while the byte flag at offset 16 is zero; IsSetAllocated and
        // ResetSet use the same flag.
        if (*((byte*)set + 16) == 0)
        {
            AllocateSetBits(set);
        }
    }

    /// <summary>
    /// Keeps the first n bits, where n is the int at offset 12, and zeroes every later bit of the
    /// buffer at offset 20. With n = 10, byteIndex is 1 and bitOffset is 2, so mask is 0x3F. Byte 1
    /// keeps its top two bits, for records 9 and 10, and all bytes from index 2 to the end are
    /// zeroed.
    /// </summary>
    internal static unsafe void ClearSetBits(ZdSet* set)
    {
        int byteIndex = *(int*)((byte*)set + 12) / 8;
        short bitOffset = (short)(*(int*)((byte*)set + 12) % 8);
        byte mask = (byte)(255 >> bitOffset);
        std.ByteContainer* buffer = (std.ByteContainer*)((byte*)set + 20);
        byte* target = GetByteBufferBegin(buffer) + byteIndex;
        *target = (byte)(*target & ~mask);
        memset(GetByteAt(buffer, (uint)(byteIndex + 1)), 0, GetByteCount(buffer) - (uint)(byteIndex + 1));
    }

    /// <summary>
    /// Reports the same flag at offset 16 that EnsureAllocatedSet reads and ResetSet clears.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSetAllocated(ZdSet* set)
    {
        return *((byte*)set + 16) != 0;
    }

    /// <summary>
    /// Bytes needed for one bit per record, rounded up: 8 records need 1 byte, 9 need 2, and 0
    /// needs none.
    /// </summary>
    internal static int RecordsToBytes(int lRecords)
    {
        int result;
        if (lRecords != 0)
        {
            result = (lRecords - 1) / 8 + 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Maps a 1-based record number to its 64-record block: records 1 through 64 give 0, and record
    /// 65 gives 1.
    /// </summary>
    internal static int RecordToBlockIndex(int lRecord)
    {
        return (lRecord - 1) / 64;
    }

    /// <summary>
    /// Number of 64-record blocks covering lRecords: 64 gives 1 and 65 gives 2. Integer division
    /// truncates toward zero, so 0 records also gives 1, unlike RecordsToBytes.
    /// </summary>
    internal static int BlocksForRecords(int lRecords)
    {
        return (lRecords - 1) / 64 + 1;
    }

    /// <summary>
    /// Mask of the bits from the top of the record's byte down to and including its own bit. Shift
    /// binds looser than subtraction, so record 3 gives 255 &lt;&lt; 5, which truncates to 0xE0,
    /// covering records 1 to 3 of that byte. The set argument is not read.
    /// </summary>
    internal static unsafe byte HighBitMaskForRecord(ZdSet* set, int lRecordNumber)
    {
        return (byte)(255u << 7 - (lRecordNumber - 1) % 8);
    }

    /// <summary>
    /// Mask of the record's own bit and every lower bit in its byte: record 3 gives 255 &gt;&gt; 2
    /// = 0x3F, covering records 3 to 8 of that byte. Records 8 apart share a mask.
    /// </summary>
    internal static unsafe byte LowBitMaskForRecord(ZdSet* set, int lRecordNumber)
    {
        return (byte)(255 >> (lRecordNumber - 1) % 8);
    }

    /// <summary>
    /// Copies the scalar fields through CopySetScalars, then the bit buffer at offset 20 through
    /// AssignBuffer, and returns set.
    /// </summary>
    internal static unsafe ZdSet* AssignSet(ZdSet* set, ZdSet* rhs)
    {
        // Self-assignment is skipped, so CopySetScalars and the buffer copy never see the same
        // object on both sides.
        if (set != rhs)
        {
            CopySetScalars(set, rhs);
            AssignBuffer((std.ByteContainer*)((byte*)set + 20), (std.ByteContainer*)((byte*)rhs + 20));
        }

        return set;
    }

    /// <summary>
    /// Converts an absolute record number to its 1-based rank among selected records, or 0 when
    /// that record is not selected; a nonzero ulAbsoluteStart supplies a known pair of absolute
    /// number and rank to walk from. If NextSelectedRecord steps through selected records 4, 7 and
    /// 9, asking for 9 from no start goes 4 (1), 7 (2), 9 (3) and returns 3. Asking for 8 stops at
    /// 9 and returns 0.
    /// </summary>
    internal static unsafe uint FindSelectedRecordNumber(ZdSet* set, uint ulAbsoluteNumber, uint ulAbsoluteStart, uint ulWhichSelectedIsAbsoluteStart)
    {
        uint absolute;
        uint selected;
        if (ulAbsoluteStart != 0u)
        {
            selected = ulWhichSelectedIsAbsoluteStart;
            absolute = ulAbsoluteStart;
        }
        else
        {
            selected = 1u;
            // Without a starting pair, the walk begins at NextSelectedRecord(set, 0), which counts as
            // selected record 1.
            absolute = NextSelectedRecord(set, 0);
        }

        // An exact match on the starting point returns its rank without any walk.
        if (ulAbsoluteNumber != absolute)
        {
            if (ulAbsoluteNumber < absolute)
            {
                // Each PreviousSelectedRecord step counts back one selected record. A 0 from
                // PreviousSelectedRecord ends the walk, and the test below then turns the result into 0.
                while (absolute > 0u && absolute > ulAbsoluteNumber)
                {
                    absolute = PreviousSelectedRecord(set, (int)absolute);
                    selected--;
                }
            }
            else
            {
                // Walks forward while below the target. A 0 from NextSelectedRecord ends the walk,
                // and the check below then turns the result into 0.
                while (absolute > 0u && absolute < ulAbsoluteNumber)
                {
                    absolute = NextSelectedRecord(set, (int)absolute);
                    selected++;
                }
            }

            if (ulAbsoluteNumber != absolute)
            {
                selected = 0u;
            }
        }

        return selected;
    }

    /// <summary>
    /// Returns the 1-based position of the first set bit at or after ucInitPos, where position 0 is
    /// the most significant bit, or 0 when none is found. For ucByte 0x20 and ucInitPos 0, the mask
    /// passes 0x80 and 0x40 before matching at position 2, so the result is 3.
    /// </summary>
    internal static byte FindFirstSetBitInByte(byte ucInitPos, byte ucByte)
    {
        byte result;
        if (ucByte == 0)
        {
            result = 0;
        }
        else if (ucInitPos >= 8)
        {
            result = 0;
        }
        else
        {
            byte position = ucInitPos;
            byte mask = (byte)(128 >> position);
            while (position < 8 && (ucByte & mask) == 0)
            {
                position = (byte)(position + 1u);
                mask = (byte)((uint)mask >> 1);
            }

            // If the loop ran off the end, position is 8 and (8 + 1) % 9 turns it into 0; a found
            // position 0 to 7 becomes 1 to 8.
            result = (byte)((position + 1) % 9);
        }

        return result;
    }

    /// <summary>
    /// Searches 64 bits held in 8 bytes, starting at bit ucInitPos, where bit 0 is the top bit of
    /// the first byte, and returns a 1-based bit number or 0. The first read treats all 8 bytes as
    /// one long, so an all-zero block returns at once.
    /// </summary>
    internal static unsafe byte FindFirstSetBit(byte ucInitPos, byte* pucBytes)
    {
        byte result;
        if (*(long*)pucBytes == 0L)
        {
            result = 0;
        }
        else if (ucInitPos >= 64)
        {
            result = 0;
        }
        else
        {
            byte bitOffset = (byte)(ucInitPos % 8);
            byte byteIndex = (byte)(ucInitPos / 8);
            // Only the starting byte honours bitOffset; later bytes are searched from bit 0.
            // Starting at bit 10, byte 1 is searched from its bit 2.
            byte found = FindFirstSetBitInByte(bitOffset, pucBytes[byteIndex]);
            byteIndex = (byte)(byteIndex + 1u);
            while (found == 0 && byteIndex < 8)
            {
                found = FindFirstSetBitInByte(0, pucBytes[byteIndex]);
                byteIndex = (byte)(byteIndex + 1u);
            }

            if (found != 0)
            {
                // ByteIndex is one past the byte that matched, so (byteIndex - 1) * 8 adds that
                // byte's base: a match at 1-based bit 3 of byte 1 yields 3 + 8 = 11.
                found = (byte)(found + (byteIndex - 1u) * 8u);
            }

            result = found;
        }

        return result;
    }

    /// <summary>
    /// The int at offset 12 is also the bit count that ClearSetBits keeps, while the int at offset
    /// 8 read by GetSetTotalCount sizes the buffer in ResetSet.
    /// </summary>
    internal static unsafe int GetSelectedCount(ZdSet* set)
    {
        return *(int*)((byte*)set + 12);
    }

    internal static unsafe int GetSetTotalCount(ZdSet* set)
    {
        return *(int*)((byte*)set + 8);
    }

    /// <summary>
    /// Returns the absolute record number holding the lGotoSelectedRecNum-th selected record, or 0
    /// when a step runs out. Without a positive lStartAbs, the walk begins at the first selected
    /// record with rank 1. With selected records at 4, 7 and 9, asking for rank 3 takes two
    /// NextSelectedRecord steps and returns 9.
    /// </summary>
    internal static unsafe int GotoSelectedRecord(ZdSet* set, int lGotoSelectedRecNum, int lStartAbs, int lStartSelected)
    {
        int absolute;
        int selected;
        if (lStartAbs > 0)
        {
            selected = lStartSelected;
            absolute = lStartAbs;
        }
        else
        {
            absolute = (int)NextSelectedRecord(set, 0);
            selected = 1;
        }

        // A target at or below the current rank takes the backward branch; an equal rank runs
        // neither loop's body and returns the starting absolute number.
        if (lGotoSelectedRecNum > selected)
        {
            while (absolute > 0 && selected != lGotoSelectedRecNum)
            {
                selected = selected + 1;
                absolute = (int)NextSelectedRecord(set, absolute);
            }
        }
        else
        {
            while (absolute > 0 && selected != lGotoSelectedRecNum)
            {
                absolute = (int)PreviousSelectedRecord(set, absolute);
                selected = selected - 1;
            }
        }

        return absolute;
    }

    /// <summary>
    /// Zeroes the bit buffer and the int at offset 4.
    /// </summary>
    internal static unsafe void ResetSet(ZdSet* set)
    {
        if (*((byte*)set + 16) != 0)
        {
            // Reserves eight bytes beyond the count at offset 8, and the memset below zeroes that
            // same length; a count of 100 gives 108 bytes. Clearing the flag at offset 16 makes
            // EnsureAllocatedSet call AllocateSetBits again.
            ReserveBuffer((std.ByteContainer*)((byte*)set + 20), (uint)(*(int*)((byte*)set + 8) + 8));
            *((byte*)set + 16) = 0;
        }

        // A total count of 0 or less skips the memset, but the int at offset 4 is still cleared
        // below.
        if (*(int*)((byte*)set + 8) > 0)
        {
            memset(GetByteBufferBegin((std.ByteContainer*)((byte*)set + 20)), 0, (uint)(*(int*)((byte*)set + 8) + 8));
        }

        *(int*)((byte*)set + 4) = 0;
    }

    /// <summary>
    /// Layout: begin is at offset 12, end at 16, and end of storage at 20. An empty source goes to
    /// EmptyByteBuffer. A source no longer than the current contents overwrites them and the surplus
    /// is destroyed. One that fits the existing storage overwrites the current bytes and appends the
    /// rest through FindBytes. Anything larger releases the storage and allocates exactly the
    /// source length.
    /// </summary>
    internal static unsafe std.ByteContainer* AssignBuffer(std.ByteContainer* buffer, std.ByteContainer* right)
    {
        // Self-assignment returns buffer untouched.
        if (buffer != right)
        {
            if (GetByteCount(right) == 0u)
            {
                EmptyByteBuffer(buffer);
            }
            else if (GetByteCount(right) <= GetByteCount(buffer))
            {
                // For a 4-byte source into a 10-byte buffer, CopyByteRange writes 4 bytes at begin
                // and returns begin + 4, DestroyBufferRange runs over the 6 leftover bytes, and
                // end becomes begin + 4.
                byte* newLast = CopyByteRange(*(byte**)((byte*)right + 12), *(byte**)((byte*)right + 16), *(byte**)((byte*)buffer + 12));
                DestroyBufferRange(buffer, newLast, *(byte**)((byte*)buffer + 16));
                *(byte**)((byte*)buffer + 16) = *(byte**)((byte*)buffer + 12) + (int)GetByteCount(right);
            }
            else if (GetByteCount(right) <= BufferFreeCapacity(buffer))
            {
                // BufferFreeCapacity returns end of storage minus begin, so this branch fits in
                // the current allocation. A 12-byte source into 5 bytes with capacity 16 copies
                // the first 5 over the existing bytes, and FindBytes places the remaining 7
                // starting at the old end and returns the new end.
                byte* middle = *(byte**)((byte*)right + 12) + (int)GetByteCount(buffer);
                CopyByteRange(*(byte**)((byte*)right + 12), middle, *(byte**)((byte*)buffer + 12));
                *(byte**)((byte*)buffer + 16) = FindBytes(buffer, middle, *(byte**)((byte*)right + 16), *(byte**)((byte*)buffer + 16));
            }
            else
            {
                // Frees the old block only when begin is set. AllocateBuffer then nulls the
                // pointers and sizes the new block to exactly the source length.
                if (*(byte**)((byte*)buffer + 12) != null)
                {
                    DestroyBufferRange(buffer, *(byte**)((byte*)buffer + 12), *(byte**)((byte*)buffer + 16));
                    DeallocateRaw((std.StdObjectOperators*)((byte*)buffer + 8), *(byte**)((byte*)buffer + 12), (uint)(*(int*)((byte*)buffer + 20) - *(int*)((byte*)buffer + 12)));
                }

                // GetByteCount(right) is nonzero here, since the empty source was handled by the
                // first branch.
                if (AllocateBuffer(buffer, GetByteCount(right)))
                {
                    *(byte**)((byte*)buffer + 16) = FindBytes(buffer, *(byte**)((byte*)right + 12), *(byte**)((byte*)right + 16), *(byte**)((byte*)buffer + 12));
                }
            }
        }

        return buffer;
    }

    /// <summary>
    /// Both GetBeginIterator overloads and both GetEndIterator overloads bind the iterator to this
    /// buffer through SetPointerChecked, at begin (offset 12) or end (offset 16).
    /// </summary>
    internal static unsafe std.CheckedIterator* GetBeginIterator(std.ByteContainer* buffer, std.CheckedIterator* where)
    {
        ConstructNodeFromPointer(where, *(byte**)((byte*)buffer + 12), (std._Container_base_aux*)buffer);
        return where;
    }

    internal static unsafe std.CheckedIterator* GetEndIterator(std.ByteContainer* buffer, std.CheckedIterator* where)
    {
        ConstructNodeFromPointer(where, *(byte**)((byte*)buffer + 16), (std._Container_base_aux*)buffer);
        return where;
    }

    /// <summary>
    /// Passes newSize and a third argument of 0 to ResizeByteBuffer; ResetSet uses it to size the
    /// bit buffer.
    /// </summary>
    internal static unsafe void ReserveBuffer(std.ByteContainer* buffer, uint newSize)
    {
        ResizeByteBuffer(buffer, newSize, 0);
    }

    internal static unsafe void ReleaseOwner(std.ByteAuxBlockOwner* owner)
    {
        FreeOwnedAuxBlock((std.AuxBlockOwner*)owner);
    }

    /// <summary>
    /// The value is the total capacity, end of storage minus begin, not capacity minus size; a
    /// buffer with no storage reports 0.
    /// </summary>
    internal static unsafe uint BufferFreeCapacity(std.ByteContainer* buffer)
    {
        int capacity;
        if (*(int*)((byte*)buffer + 12) == 0)
        {
            capacity = 0;
        }
        else
        {
            capacity = *(int*)((byte*)buffer + 20) - *(int*)((byte*)buffer + 12);
        }

        return (uint)capacity;
    }

    internal static unsafe std.PointerIterator* GetBeginIterator(std.ByteContainer* buffer, std.PointerIterator* where)
    {
        SetPointerChecked(where, *(byte**)((byte*)buffer + 12), (std._Container_base_aux*)buffer);
        return where;
    }

    internal static unsafe std.PointerIterator* GetEndIterator(std.ByteContainer* buffer, std.PointerIterator* where)
    {
        SetPointerChecked(where, *(byte**)((byte*)buffer + 16), (std._Container_base_aux*)buffer);
        return where;
    }

    /// <summary>
    /// Zeroes all three pointers first, so a zero request leaves an empty buffer and returns false.
    /// On success, begin and end point at the new block and end of storage is begin + capacity; 16
    /// bytes puts it at begin + 16.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateBuffer(std.ByteContainer* buffer, uint capacity)
    {
        *(int*)((byte*)buffer + 12) = 0;
        *(int*)((byte*)buffer + 16) = 0;
        *(int*)((byte*)buffer + 20) = 0;
        bool result;
        if (capacity == 0u)
        {
            result = false;
        }
        else
        {
            // Requests above GetBufferCapacity go to ThrowLengthError and leave the pointers null.
            if (GetBufferCapacity(buffer) < capacity)
            {
                ThrowLengthError();
            }
            else
            {
                *(byte**)((byte*)buffer + 12) = AllocateBytes((std.StdObjectOperators*)((byte*)buffer + 8), capacity);
                *(byte**)((byte*)buffer + 16) = *(byte**)((byte*)buffer + 12);
                *(byte**)((byte*)buffer + 20) = *(byte**)((byte*)buffer + 12) + (int)capacity;
            }

            result = true;
        }

        return result;
    }

    /// <summary>
    /// Hands the range and the allocator at offset 8 to DestroyBytes.
    /// </summary>
    internal static unsafe void DestroyBufferRange(std.ByteContainer* buffer, byte* first, byte* last)
    {
        DestroyBytes(first, last, (std.StdObjectOperators*)((byte*)buffer + 8));
    }

    /// <summary>
    /// Releases storage and leaves all three pointers null; with begin already null, only the
    /// zeroing happens.
    /// </summary>
    internal static unsafe void ClearBuffer(std.ByteContainer* buffer)
    {
        if (*(byte**)((byte*)buffer + 12) != null)
        {
            DestroyBufferRange(buffer, *(byte**)((byte*)buffer + 12), *(byte**)((byte*)buffer + 16));
            DeallocateRaw((std.StdObjectOperators*)((byte*)buffer + 8), *(byte**)((byte*)buffer + 12), (uint)(*(int*)((byte*)buffer + 20) - *(int*)((byte*)buffer + 12)));
        }

        *(int*)((byte*)buffer + 12) = 0;
        *(int*)((byte*)buffer + 16) = 0;
        *(int*)((byte*)buffer + 20) = 0;
    }

    /// <summary>
    /// The allocator helpers carry no state: construction and assignment just return the left
    /// pointer.
    /// </summary>
    internal static unsafe std.StdObjectOperators* ConstructAllocator(std.StdObjectOperators* allocator)
    {
        return allocator;
    }

    internal static unsafe std.StdObjectOperators* AssignAllocator(std.StdObjectOperators* left, std.StdObjectOperators* right)
    {
        return left;
    }

    /// <summary>
    /// Only ptr is used: it is passed to delete, and the allocator and count are ignored.
    /// </summary>
    internal static unsafe void DeallocateRaw(std.StdObjectOperators* allocator, byte* ptr, uint count)
    {
        delete(ptr);
    }

    /// <summary>
    /// Reinterprets the checked iterator as a pointer iterator and binds it to ptr and the
    /// container through SetPointerChecked.
    /// </summary>
    internal static unsafe std.CheckedIterator* ConstructNodeFromPointer(std.CheckedIterator* it, byte* ptr, std._Container_base_aux* container)
    {
        SetPointerChecked((std.PointerIterator*)it, ptr, container);
        return it;
    }

    /// <summary>
    /// Reads the current pointer through GetCurrentPointer on the same memory viewed as a pointer
    /// iterator.
    /// </summary>
    internal static unsafe byte* GetNodePointer(std.CheckedIterator* it)
    {
        return GetCurrentPointer((std.PointerIterator*)it);
    }

    /// <summary>
    /// The maximum length comes from GetMaxSize of the allocator at offset 8, and AllocateBuffer
    /// compares requests against it.
    /// </summary>
    internal static unsafe uint GetBufferCapacity(std.ByteContainer* buffer)
    {
        return GetMaxSize((std.StdObjectOperators*)((byte*)buffer + 8));
    }

    /// <summary>
    /// UninitializedFillBytes fills count bytes at ptr from value, and the return is one past them:
    /// a count of 5 gives ptr + 5.
    /// </summary>
    internal static unsafe byte* CopyBytesReturnEnd(std.ByteContainer* buffer, byte* ptr, uint count, byte* value)
    {
        UninitializedFillBytes(ptr, count, value, (std.StdObjectOperators*)((byte*)buffer + 8));
        return ptr + (int)count;
    }

    /// <summary>
    /// The allocator is not read; AllocateByteBlock receives the count and null.
    /// </summary>
    internal static unsafe byte* AllocateBytes(std.StdObjectOperators* allocator, uint count)
    {
        return AllocateByteBlock(count, null);
    }

    /// <summary>
    /// Moves by offset through AdvanceChecked on the same memory viewed as a pointer iterator, and
    /// returns the iterator.
    /// </summary>
    internal static unsafe std.CheckedIterator* AdvanceNodeIteratorOffset(std.CheckedIterator* it, int offset)
    {
        AdvanceChecked((std.PointerIterator*)it, offset);
        return it;
    }
}
