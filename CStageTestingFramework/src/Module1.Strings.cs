/*
 * Provides low-level helpers over raw 32-bit memory layouts, where every pointer is stored as an
 * int at a fixed byte offset. Checked byte iterators keep their position at offset 4 and check it
 * against their container's begin (offset 12) and end (offset 16) before reading or moving,
 * calling _invalid_parameter_noinfo on a bad position. Byte copy and fill routines return the far
 * end of the destination, so one call's result can feed the next. ZdString keeps its character
 * buffer at offset 4, and all of its comparisons, edits and appends go through GetCharAt or
 * GetMutableCharAt on that buffer. Vectors of ZdString pointers and of ints share one layout:
 * begin, end and capacity-end pointers at offsets 12, 16 and 20, with an operator object at offset
 * 8 used for construction and destruction.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Binds the iterator to _Pvector and sets its position to _Ptr. _Ptr must lie in the closed
    /// range from the container's begin to its end, so the end itself is accepted. For example,
    /// with begin 0x1000 and end 0x1010, 0x1010 passes but 0x1011 fails.
    /// </summary>
    internal static unsafe std.PointerIterator* SetPointerChecked(std.PointerIterator* _this, byte* _Ptr, std._Container_base_aux* _Pvector)
    {
        // The iterator is detached from any earlier container before it is attached to _Pvector.
        ResetIterator((std.IteratorWrapper*)_this);
        // A null container fails first, so the begin and end fields are read only when _Pvector is
        // non-null. The addresses are compared as unsigned 32-bit values.
        if (_Pvector == null || (uint)*(int*)((byte*)_Pvector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((byte*)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        // Attaching comes first, and then the position is written to offset 4, which
        // GetCurrentPointer, AdvanceChecked, IsEqual and GetRawPointer all read.
        AttachIterator((std._Iterator_base_aux*)_this, _Pvector);
        *(int*)((byte*)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Returns the byte address the iterator points at. Reading needs an attached iterator whose
    /// position is strictly below the container's end. So a position equal to end, which
    /// SetPointerChecked and AdvanceChecked allow, is rejected here.
    /// </summary>
    internal static unsafe byte* GetCurrentPointer(std.PointerIterator* _this)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)_this))
        {
            _invalid_parameter_noinfo();
        }
        // The end bound is taken from the attached container on each call, so it follows any
        // change to that container's end field.
        if ((uint)*(int*)((byte*)_this + 4) >= (uint)*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)_this) + 16))
        {
            _invalid_parameter_noinfo();
        }
        return (byte*)*(int*)((byte*)_this + 4);
    }

    /// <summary>
    /// Resetting the wrapper only resets its base part, which detaches the iterator from its
    /// container.
    /// </summary>
    internal static unsafe std.IteratorWrapper* ResetIterator(std.IteratorWrapper* _this)
    {
        ResetBase((std.IteratorBase*)_this);
        return _this;
    }

    internal static unsafe std.IteratorBase* ResetBase(std.IteratorBase* _this)
    {
        DetachIterator((std._Iterator_base_aux*)_this);
        return _this;
    }

    /// <summary>
    /// Reports the largest element count as uint.MaxValue. That value is positive, so the first
    /// return is the one taken.
    /// </summary>
    internal static unsafe uint GetMaxSize(std.StdObjectOperators* _this)
    {
        uint result = uint.MaxValue;
        if (0 < result)
        {
            return result;
        }
        return 1u;
    }

    /// <summary>
    /// Moves the position by _Off bytes, which may be negative. The new position must stay within
    /// the closed range from begin to end. For example, with begin 0x1000, end 0x1010 and position
    /// 0x100C: _Off 4 gives 0x1010 and is accepted, _Off 5 fails, and _Off -13 gives 0x0FFF, which
    /// is below begin and fails.
    /// </summary>
    internal static unsafe std.PointerIterator* AdvanceChecked(std.PointerIterator* _this, int _Off)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)_this))
        {
            _invalid_parameter_noinfo();
        }
        // The sum is formed in signed 32-bit arithmetic and then compared unsigned against both
        // bounds. The stored position is updated only after this check.
        if ((uint)(*(int*)((byte*)_this + 4) + _Off) > (uint)*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)_this) + 16) || (uint)(*(int*)((byte*)_this + 4) + _Off) < (uint)*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)_this) + 12))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)_this + 4) = *(int*)((byte*)_this + 4) + _Off;
        return _this;
    }

    /// <summary>
    /// Negates IsEqual, so it applies the same attachment and same-container checks.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqual(std.PointerIterator* _this, std.PointerIterator* _Right)
    {
        bool result = default(bool);
        if (!IsEqual(_this, _Right))
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Both iterators must belong to the same container, and _this must be attached. Equality then
    /// depends only on the positions stored at offset 4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqual(std.PointerIterator* _this, std.PointerIterator* _Right)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)_this) || !IsSameContainer((std._Iterator_base_aux*)_this, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        bool result = default(bool);
        if (*(int*)((byte*)_this + 4) == *(int*)((byte*)_Right + 4))
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Compares the bytes the two pointers point at, not the addresses themselves. On a tie it
    /// returns _Left. For example, if both point at the value 5, the result is _Left.
    /// </summary>
    internal static unsafe byte* MinPointer(byte* _Left, byte* _Right)
    {
        return (byte*)((*_Right < *_Left) ? _Right : _Left);
    }

    /// <summary>
    /// Copies the iterator range into _Ptr through CopyIteratorRange, using the operator object at
    /// offset 8 of the container. It returns what that helper returns.
    /// </summary>
    internal static unsafe byte* FindPointer(std.ByteContainer* _this, std.PointerIterator _First, std.PointerIterator _Last, byte* _Ptr)
    {
        return CopyIteratorRange(_First, _Last, _Ptr, (std.StdObjectOperators*)((byte*)_this + 8));
    }

    /// <summary>
    /// Forwards a raw byte range to UninitializedCopy, using the same operator object at offset 8.
    /// </summary>
    internal static unsafe byte* FindBytes(std.ByteContainer* _this, byte* _First, byte* _Last, byte* _Ptr)
    {
        return UninitializedCopy(_First, _Last, _Ptr, (std.StdObjectOperators*)((byte*)_this + 8));
    }

    /// <summary>
    /// Forwards a raw byte range to UninitializedCopyChecked, using the operator object at offset
    /// 8.
    /// </summary>
    internal static unsafe byte* FindBytesEnd(std.ByteContainer* _this, byte* _First, byte* _Last, byte* _Ptr)
    {
        return UninitializedCopyChecked(_First, _Last, _Ptr, (std.StdObjectOperators*)((byte*)_this + 8));
    }

    internal static unsafe std.AllocatorHolder* AllocatorPassthrough(std.AllocatorHolder* result, std.StdObjectOperators* _Al)
    {
        return result;
    }

    /// <summary>
    /// Passes a default tag so that overload resolution picks the GetIteratorPointer overload,
    /// which reads the raw pointer.
    /// </summary>
    internal static unsafe byte* GetCheckedPointer(std.CheckedIterator* _It)
    {
        return GetIteratorPointer(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    /// <summary>
    /// The tag selectors here return either a default value or the result pointer they are given.
    /// Only their types matter, since the type decides which copy or fill overload runs.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* SelectIteratorTag(std.random_access_iterator_tag* result, std.CheckedIterator* _First, std.CheckedIterator* _Last)
    {
        return result;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag SelectScalarTag(std.CheckedIterator* _First, std.CheckedIterator* _Last)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Writes the byte at _Val into every position from _First up to, but not including, _Last.
    /// Equal pointers write nothing. The loop tests only for inequality, so _Last must be reachable
    /// from _First.
    /// </summary>
    internal static unsafe void FillBytes(byte* _First, byte* _Last, byte* _Val)
    {
        while (_First != _Last)
        {
            *_First = *_Val;
            _First++;
        }
    }

    internal static unsafe byte* GetUncheckedPointer(byte** _It)
    {
        return GetUncheckedPointer(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    internal static unsafe std.random_access_iterator_tag* SelectRandomAccessTag(std.random_access_iterator_tag* result, byte** _First, byte** _Last)
    {
        return result;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag SelectScalarPtrTag(byte** _First, byte** _Last)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Copies the bytes in the range to _Dest with memmove_s, giving a destination size equal to
    /// the count. It returns the address one past the last byte written. For example, a 10-byte
    /// source returns _Dest + 10. An empty or reversed range copies nothing but still returns _Dest
    /// plus the count.
    /// </summary>
    internal static unsafe byte* CopyBytesForward(byte* _First, byte* _Last, byte* _Dest, std.random_access_iterator_tag iteratorTag, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        int count = (int)(_Last - _First);
        byte* result = _Dest + count;
        if (count > 0)
        {
            memmove_s(_Dest, (uint)count, _First, (uint)count);
        }
        return result;
    }

    /// <summary>
    /// Scalar bytes need no destruction, so this overload does nothing.
    /// </summary>
    internal static unsafe void NoOpDestroy(byte* _First, byte* _Last, std.StdObjectOperators* _Al, std._Scalar_ptr_iterator_tag pointerTag)
    {
    }

    internal static unsafe std._Undefined_move_tag SelectUndefinedMoveTag(byte** _It)
    {
        return default(std._Undefined_move_tag);
    }

    /// <summary>
    /// Forwards to FillBytesUnchecked. The operator object and the tags only select this overload.
    /// </summary>
    internal static unsafe void FillBytesCounted(byte* _First, uint _Count, byte* _Val, std.StdObjectOperators* _Al, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        FillBytesUnchecked(_First, _Count, _Val);
    }

    /// <summary>
    /// The tag parameter exists only for overload selection. The pointer comes from GetPointer.
    /// </summary>
    internal static unsafe byte* GetIteratorPointer(std.CheckedIterator* _It, std._Different_checked_iterator_base_type_tag baseTag)
    {
        return GetPointer(_It);
    }

    internal static unsafe byte* GetPointerChecked(std.PointerIterator* _It)
    {
        return GetCheckedIteratorPointer(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static unsafe std._Scalar_ptr_iterator_tag SelectPtrTag(std.PointerIterator* _First, byte** _Dest)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Has the same contract as CopyBytesForward, but the count goes through uint. A non-empty
    /// range copies its bytes with memmove_s, and the result is _Dest plus the count.
    /// </summary>
    internal static unsafe byte* CopyBytes(byte* _First, byte* _Last, byte* _Dest, std.StdObjectOperators* _Al, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        uint count = (uint)(int)(_Last - _First);
        byte* result = _Dest + (int)count;
        if (count > 0)
        {
            memmove_s(_Dest, count, _First, count);
        }
        return result;
    }

    /// <summary>
    /// For a plain pointer iterator the unchecked form is just the pointer value held at _It.
    /// </summary>
    internal static unsafe byte* GetUncheckedPointer(byte** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
    {
        return *_It;
    }

    /// <summary>
    /// Same copy as CopyBytes: a non-empty range is moved with memmove_s, and _Dest + count is
    /// returned as the next write position.
    /// </summary>
    internal static unsafe byte* CopyBytesChecked(byte* _First, byte* _Last, byte* _Dest, std.StdObjectOperators* _Al, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        uint count = (uint)(int)(_Last - _First);
        byte* result = _Dest + (int)count;
        if (count > 0)
        {
            memmove_s(_Dest, count, _First, count);
        }
        return result;
    }

    /// <summary>
    /// Moving and copying are the same for bytes, so this forwards to UninitializedCopy.
    /// </summary>
    internal static unsafe byte* MoveBytes(byte* _First, byte* _Last, byte* _Dest, std.StdObjectOperators* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        return UninitializedCopy(_First, _Last, _Dest, _Al);
    }

    /// <summary>
    /// Here _Dest marks the end of the destination. The bytes land just below it, and the start of
    /// the written block is returned. For example, copying 10 bytes with _Dest = 0x200 fills 0x1F6
    /// to 0x1FF and returns 0x1F6.
    /// </summary>
    internal static unsafe byte* CopyBytesBackward(byte* _First, byte* _Last, byte* _Dest, std.random_access_iterator_tag iteratorTag, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        byte* ptr = _Dest - (int)(_Last - _First);
        byte* result = ptr;
        int count = (int)(_Last - _First);
        if (count > 0)
        {
            memmove_s(ptr, (uint)count, _First, (uint)count);
        }
        return result;
    }

    /// <summary>
    /// Reads the position stored at offset 4 without any attachment or range check.
    /// </summary>
    internal static unsafe byte* GetPointer(std.CheckedIterator* _It)
    {
        return (byte*)*(int*)((byte*)_It + 4);
    }

    internal static unsafe byte* GetCheckedIteratorPointer(std.PointerIterator* _It, std._Different_checked_iterator_base_type_tag baseTag)
    {
        return GetRawPointer(_It);
    }

    internal static unsafe std.random_access_iterator_tag* SelectRandomTagPtr(std.random_access_iterator_tag* result, byte** _It)
    {
        return result;
    }

    /// <summary>
    /// Writes the byte at _Val _Count times, starting at _First. A count of 0 writes nothing.
    /// Unlike FillBytes, the stop condition is a count, not an end pointer.
    /// </summary>
    internal static unsafe void FillBytesRange(byte* _First, uint _Count, byte* _Val, std._Range_checked_iterator_tag checkedTag)
    {
        while (0 < _Count)
        {
            *_First = *_Val;
            _Count--;
            _First++;
        }
    }

    /// <summary>
    /// Returns the stored position at offset 4 unchecked, unlike GetCurrentPointer.
    /// </summary>
    internal static unsafe byte* GetRawPointer(std.PointerIterator* _It)
    {
        return (byte*)*(int*)((byte*)_It + 4);
    }

    /// <summary>
    /// Swaps the auxiliary pointers first. SwapAuxOwners then reads the first word of each
    /// container after that swap, so it receives the already exchanged values.
    /// </summary>
    internal static unsafe void SwapContainers(std._Container_base_aux* _this, std._Container_base_aux* _Right)
    {
        SwapAuxPointers((std._Aux_cont**)_this, (std._Aux_cont**)_Right);
        SwapAuxOwners(*(int*)_this, *(int*)_Right);
    }

    /// <summary>
    /// Resizes the character buffer at offset 4 to lNewLength.
    /// </summary>
    internal static unsafe void ResizeString(ZdString* _this, int lNewLength)
    {
        ResizeBuffer(_this, (std.CharBuffer*)((byte*)_this + 4), lNewLength);
    }

    /// <summary>
    /// Assigns from a C string through AssignCString and returns _this so calls can be chained.
    /// </summary>
    internal static unsafe ZdString* Assign(ZdString* _this, sbyte* rhs)
    {
        AssignCString(_this, rhs);
        return _this;
    }

    /// <summary>
    /// Each numeric Assign clears the string first and then appends the value. Without Clear, the
    /// formatted number would be added after the old text.
    /// </summary>
    internal static unsafe ZdString* Assign(ZdString* _this, short rhs)
    {
        Clear(_this);
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Assign(ZdString* _this, int rhs)
    {
        Clear(_this);
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* AssignLong(ZdString* _this, int rhs)
    {
        Clear(_this);
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Assign(ZdString* _this, float rhs)
    {
        Clear(_this);
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Assign(ZdString* _this, double rhs)
    {
        Clear(_this);
        AppendString(_this, rhs);
        return _this;
    }

    /// <summary>
    /// Compares the contents of the two buffers with strcmp, byte by byte up to the first
    /// terminator, not the object addresses. GetCharAt(0) fails on a buffer of length 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualTo(ZdString* _this, ZdString* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), GetCharAt((std.CharBuffer*)((byte*)rhs + 4), 0u)) == 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Compares against a raw C string, and rhs must be terminated. The ordering overloads below
    /// apply strcmp in the same way and test its sign.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualTo(ZdString* _this, sbyte* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), rhs) == 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualTo(ZdString* _this, ZdString* rhs)
    {
        return (!IsEqualTo(_this, rhs)) ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualTo(ZdString* _this, sbyte* rhs)
    {
        return (!IsEqualTo(_this, rhs)) ? true : false;
    }

    /// <summary>
    /// True when strcmp puts _this after rhs. For example, "abd" against "abc" gives a positive
    /// result, so this returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGreaterThan(ZdString* _this, ZdString* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), GetCharAt((std.CharBuffer*)((byte*)rhs + 4), 0u)) > 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGreaterThan(ZdString* _this, sbyte* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), rhs) > 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// True when strcmp is negative. For example, "ab" against "abc" stops at the shorter string's
    /// terminator, which sorts first, so this returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessThan(ZdString* _this, ZdString* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), GetCharAt((std.CharBuffer*)((byte*)rhs + 4), 0u)) < 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessThan(ZdString* _this, sbyte* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), rhs) < 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// True when strcmp is zero or positive, so equal strings count as greater or equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGreaterOrEqual(ZdString* _this, ZdString* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), GetCharAt((std.CharBuffer*)((byte*)rhs + 4), 0u)) >= 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGreaterOrEqual(ZdString* _this, sbyte* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), rhs) >= 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// True when strcmp is zero or negative.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessOrEqual(ZdString* _this, ZdString* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), GetCharAt((std.CharBuffer*)((byte*)rhs + 4), 0u)) <= 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessOrEqual(ZdString* _this, sbyte* rhs)
    {
        bool result = default(bool);
        if (strcmp(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), rhs) <= 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// The Append and Concatenate overloads all forward to the matching AppendString and return
    /// _this, so calls can be chained.
    /// </summary>
    internal static unsafe ZdString* Append(ZdString* _this, ZdString* rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Append(ZdString* _this, sbyte* rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Append(ZdString* _this, sbyte rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Append(ZdString* _this, short rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Append(ZdString* _this, int rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    /// <summary>
    /// Takes an int like Append(int) and calls the same AppendString overload.
    /// </summary>
    internal static unsafe ZdString* AppendLong(ZdString* _this, int rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Append(ZdString* _this, float rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Append(ZdString* _this, double rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    /// <summary>
    /// Exposes the start of the character buffer, read through the checked GetCharAt at index 0.
    /// </summary>
    internal static unsafe sbyte* GetCString(ZdString* _this)
    {
        return GetCharPointer(_this);
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, ZdString* rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, sbyte* rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, sbyte rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, short rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, int rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* ConcatenateLong(ZdString* _this, int rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, ushort rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, uint rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    /// <summary>
    /// Appends the uint value through the same overload as Concatenate(uint).
    /// </summary>
    internal static unsafe ZdString* AppendUnsignedLong(ZdString* _this, uint rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, float rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    internal static unsafe ZdString* Concatenate(ZdString* _this, double rhs)
    {
        AppendString(_this, rhs);
        return _this;
    }

    /// <summary>
    /// If both pointers refer to the same object, nothing is appended, so appending a string to
    /// itself leaves it unchanged. Otherwise the other string's characters are appended as a C
    /// string.
    /// </summary>
    internal static unsafe ZdString* AppendString(ZdString* _this, ZdString* sString)
    {
        if (_this != sString)
        {
            AppendString(_this, GetCharPointer(sString));
        }
        return _this;
    }

    /// <summary>
    /// Writes a terminator at index 0, which makes the length 0. The buffer and its size stay the
    /// same.
    /// </summary>
    internal static unsafe ZdString* Clear(ZdString* _this)
    {
        *GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), 0u) = 0;
        return _this;
    }

    /// <summary>
    /// Removes every cRemove byte in place using a read index and a write index. Kept bytes are
    /// copied down, and a terminator is written at the final write index. For example, "a-b-c" with
    /// '-' gives "abc", with the terminator at index 3. A cRemove of 0 never matches, because the
    /// loop stops at the terminator.
    /// </summary>
    internal static unsafe ZdString* RemoveChar(ZdString* _this, sbyte cRemove)
    {
        int readIndex = 0;
        int writeIndex = 0;
        while (*GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)readIndex) != 0)
        {
            if (*GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)readIndex) != cRemove)
            {
                *GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)writeIndex) = *GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)readIndex);
                writeIndex++;
            }
            readIndex++;
        }
        *GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)writeIndex) = 0;
        return _this;
    }

    /// <summary>
    /// Calls ZdDeblank on the buffer with both flags true. TrimLeft and TrimRight pass only one
    /// flag each.
    /// </summary>
    internal static unsafe ZdString* TrimBoth(ZdString* _this)
    {
        ZdDeblank(GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), true, true);
        return _this;
    }

    /// <summary>
    /// Searches using the other string's character pointer, through the C-string overload.
    /// </summary>
    internal static unsafe int FindStringPosition(ZdString* _this, ZdString* sString, uint lStart, [MarshalAs(UnmanagedType.U1)] bool bReverse)
    {
        return FindStringPosition(_this, GetCharPointer(sString), lStart, bReverse);
    }

    internal static unsafe sbyte* GetCharPointer(ZdString* _this)
    {
        return GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(ZdString* _this)
    {
        return GetLength(_this) == 0u;
    }

    /// <summary>
    /// Counts with strlen on every call, so the cost grows with the text length.
    /// </summary>
    internal static unsafe uint GetLength(ZdString* _this)
    {
        return strlen(GetCharAt((std.CharBuffer*)((byte*)_this + 4), 0u));
    }

    /// <summary>
    /// The available length is the buffer length minus one byte for the terminator, minus the
    /// current length. For example, a buffer of 32 holding 10 characters leaves 21.
    /// </summary>
    internal static unsafe uint GetAvailableLength(ZdString* _this)
    {
        return GetBufferLength((std.CharBuffer*)((byte*)_this + 4)) - 1u - GetLength(_this);
    }

    /// <summary>
    /// Inserts the other string's characters at lPosition through the C-string overload and returns
    /// _this.
    /// </summary>
    internal static unsafe ZdString* InsertString(ZdString* _this, ZdString* sString, uint lPosition)
    {
        InsertString(_this, GetCharPointer(sString), lPosition);
        return _this;
    }

    /// <summary>
    /// Swaps the character buffers and also the uint at offset 28, so both parts change hands
    /// together.
    /// </summary>
    internal static unsafe void SwapWith(ZdString* _this, ZdString* rhs)
    {
        SwapCharBuffers((std.CharBuffer*)((byte*)_this + 4), (std.CharBuffer*)((byte*)rhs + 4));
        SwapUints((uint*)((byte*)_this + 28), (uint*)((byte*)rhs + 28));
    }

    /// <summary>
    /// Applies tolower to each byte, in place, up to the terminator. The index reads go through the
    /// checked GetMutableCharAt.
    /// </summary>
    internal static unsafe ZdString* ToLower(ZdString* _this)
    {
        int index = 0;
        while (*GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)index) != 0)
        {
            sbyte* ch = GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)index);
            *ch = (sbyte)tolower(*ch);
            index++;
        }
        return _this;
    }

    /// <summary>
    /// Applies toupper to each byte in place, in the same way as ToLower.
    /// </summary>
    internal static unsafe ZdString* ToUpper(ZdString* _this)
    {
        int index = 0;
        while (*GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)index) != 0)
        {
            sbyte* ch = GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), (uint)index);
            *ch = (sbyte)toupper(*ch);
            index++;
        }
        return _this;
    }

    internal static unsafe ZdString* TrimLeft(ZdString* _this)
    {
        ZdDeblank(GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), true, false);
        return _this;
    }

    internal static unsafe ZdString* TrimRight(ZdString* _this)
    {
        ZdDeblank(GetMutableCharAt((std.CharBuffer*)((byte*)_this + 4), 0u), false, true);
        return _this;
    }

    /// <summary>
    /// Inserts sInsert at the front of sString. The existing text, including its terminator (length
    /// + 1 bytes), is shifted right by the insert length with memmove, which allows the overlap.
    /// strncpy then copies exactly the insert length with no terminator, so the shifted text stays
    /// attached. For example, "world" with "hello " becomes "hello world". The buffer must hold
    /// both lengths plus one byte.
    /// </summary>
    internal static unsafe sbyte* ZdInsertString(sbyte* sString, sbyte* sInsert)
    {
        uint moveCount = strlen(sString) + 1;
        uint insertLength = strlen(sInsert);
        memmove(sString + insertLength, sString, moveCount);
        strncpy(sString, sInsert, insertLength);
        return sString;
    }

    /// <summary>
    /// Shifts the text and its terminator right by wNumToInsert and fills the gap with cChar. For
    /// example, "42" with '0' and 3 becomes "00042". The buffer needs wNumToInsert spare bytes.
    /// </summary>
    internal static unsafe sbyte* ZdInsertChar(sbyte* sString, sbyte cChar, short wNumToInsert)
    {
        uint moveCount = strlen(sString) + 1;
        memmove(sString + (int)wNumToInsert, sString, moveCount);
        memset(sString, cChar, (uint)wNumToInsert);
        return sString;
    }

    /// <summary>
    /// Works on the exception sub-object at offset 4: InitializeException runs first, then
    /// ClearExceptionFields.
    /// </summary>
    internal static unsafe void RethrowException(ZdStringTokenizerException* _this)
    {
        InitializeException((ZdStringTokenizerException*)((byte*)_this + 4));
        ClearExceptionFields((ZdException*)((byte*)_this + 4));
    }

    internal static unsafe void InitializeException(ZdStringTokenizerException* _this)
    {
    }

    /// <summary>
    /// The tokenizer keeps its ZdString members 32 bytes apart: the source text at offset 0, then
    /// members at 32, 64 and 96.
    /// </summary>
    internal static unsafe ZdString* GetDelimiters(ZdStringTokenizer* _this)
    {
        return (ZdString*)((byte*)_this + 32);
    }

    internal static unsafe ZdString* GetSecondString(ZdStringTokenizer* _this)
    {
        return (ZdString*)((byte*)_this + 64);
    }

    internal static unsafe ZdString* GetThirdString(ZdStringTokenizer* _this)
    {
        return (ZdString*)((byte*)_this + 96);
    }

    /// <summary>
    /// Returns the element count of the container at offset 136 minus the index at offset 184. The
    /// result counts container entries, not characters.
    /// </summary>
    internal static unsafe uint GetRemainingLength(ZdStringTokenizer* _this)
    {
        return GetSize((std.StringContainer*)((byte*)_this + 136)) - (uint)*(int*)((byte*)_this + 184);
    }

    internal static unsafe sbyte* GetSourceString(ZdStringTokenizer* _this)
    {
        return GetCharPointer((ZdString*)_this);
    }

    /// <summary>
    /// More tokens remain while the index at offset 184 is below the container's size, compared as
    /// signed ints.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasMoreTokens(ZdStringTokenizer* _this)
    {
        return (*(int*)((byte*)_this + 184) < (int)GetSize((std.StringContainer*)((byte*)_this + 136))) ? true : false;
    }

    /// <summary>
    /// Skips a separator at the position stored at offset 132. A negative position is left alone.
    /// When the delimiter string matches there, the position moves past the delimiter's length.
    /// Otherwise a match of the string at offset 96 moves it past that string's length. At most one
    /// skip happens per call.
    /// </summary>
    internal static unsafe void AdvancePosition(ZdStringTokenizer* _this)
    {
        int* position = (int*)((byte*)_this + 132);
        if (*position >= 0)
        {
            if (IsDelimiterAt(_this, *position))
            {
                *position += (int)GetLength((ZdString*)((byte*)_this + 32));
            }
            else if (IsThirdStringAt(_this, *position))
            {
                *position += (int)GetLength((ZdString*)((byte*)_this + 96));
            }
        }
    }

    /// <summary>
    /// The bound is the buffer length, not the string length, so positions after the terminator are
    /// still accepted. The data pointer sits at offset 12 of the buffer.
    /// </summary>
    internal static unsafe sbyte* GetCharAt(std.CharBuffer* _this, uint _Pos)
    {
        if (_Pos >= GetBufferLength(_this))
        {
            _invalid_parameter_noinfo();
        }
        return (sbyte*)(*(int*)((byte*)_this + 12) + (int)_Pos);
    }

    /// <summary>
    /// Performs the same check and address calculation as GetCharAt, but returns a pointer the
    /// caller writes through.
    /// </summary>
    internal static unsafe sbyte* GetMutableCharAt(std.CharBuffer* _this, uint _Pos)
    {
        if (_Pos >= GetBufferLength(_this))
        {
            _invalid_parameter_noinfo();
        }
        return (sbyte*)(*(int*)((byte*)_this + 12) + (int)_Pos);
    }

    /// <summary>
    /// The elements are 4-byte pointers, so the byte distance from begin to end is shifted right by
    /// 2. For example, begin 0x1000 and end 0x100C gives 3.
    /// </summary>
    internal static unsafe uint GetSize(std.StringContainer* _this)
    {
        return (uint)(*(int*)((byte*)_this + 16) - *(int*)((byte*)_this + 12) >> 2);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(std.StringContainer* _this)
    {
        return (GetSize(_this) == 0) ? true : false;
    }

    /// <summary>
    /// Checks the index against GetSize, then returns the address of that slot, begin + _Pos * 4.
    /// </summary>
    internal static unsafe ZdString** GetElementAt(std.StringContainer* _this, uint _Pos)
    {
        if (_Pos >= GetSize(_this))
        {
            _invalid_parameter_noinfo();
        }
        return (ZdString**)(*(int*)((byte*)_this + 12) + (int)(_Pos * 4u));
    }

    /// <summary>
    /// An empty container is left unchanged. Otherwise the last slot is destroyed first, and then
    /// end moves back by one 4-byte element.
    /// </summary>
    internal static unsafe void PopBack(std.StringContainer* _this)
    {
        if (!IsEmpty(_this))
        {
            DestroyRange(_this, (ZdString**)(*(int*)((byte*)_this + 16) - 4), (ZdString**)*(int*)((byte*)_this + 16));
            *(int*)((byte*)_this + 16) -= 4;
        }
    }

    /// <summary>
    /// Builds an iterator at the begin pointer (offset 12), attached to this container.
    /// GetEndIterator uses the end pointer at offset 16.
    /// </summary>
    internal static unsafe std.IntIterator* GetBeginIterator(std.ContainerStorage* _this, std.IntIterator* result)
    {
        InitIntIteratorFromPointer(result, (int*)*(int*)((byte*)_this + 12), (std._Container_base_aux*)_this);
        return result;
    }

    internal static unsafe std.IntIterator* GetEndIterator(std.ContainerStorage* _this, std.IntIterator* result)
    {
        InitIntIteratorFromPointer(result, (int*)*(int*)((byte*)_this + 16), (std._Container_base_aux*)_this);
        return result;
    }

    /// <summary>
    /// Uses the same checked indexing as GetElementAt, applied to 4-byte ints.
    /// </summary>
    internal static unsafe int* GetIntAt(std.ContainerStorage* _this, uint _Pos)
    {
        if (_Pos >= GetIntSize(_this))
        {
            _invalid_parameter_noinfo();
        }
        return (int*)(*(int*)((byte*)_this + 12) + (int)(_Pos * 4u));
    }

    /// <summary>
    /// Mirrors PopBack for int storage: it does nothing when empty, and otherwise destroys the last
    /// int and moves end back 4 bytes.
    /// </summary>
    internal static unsafe void PopBackInt(std.ContainerStorage* _this)
    {
        if (!IsIntEmpty(_this))
        {
            DestroyIntRange(_this, (int*)(*(int*)((byte*)_this + 16) - 4), (int*)*(int*)((byte*)_this + 16));
            *(int*)((byte*)_this + 16) -= 4;
        }
    }

    internal static unsafe void DestroyIntVector(std.IntVectorAux* _this)
    {
        DestroyIntVectorImpl((std.IntVectorImpl*)_this);
    }

    internal static unsafe void DestroyStringVector(std.StringVectorAux* _this)
    {
        DestroyStringVectorImpl((std.StringVectorImpl*)_this);
    }

    /// <summary>
    /// A null begin pointer means no storage, so the result is 0. Otherwise it is the number of
    /// 4-byte slots from begin to capacity-end (offset 20).
    /// </summary>
    internal static unsafe uint GetCapacity(std.StringContainer* _this)
    {
        return (uint)((*(int*)((byte*)_this + 12) != 0) ? (*(int*)((byte*)_this + 20) - *(int*)((byte*)_this + 12) >> 2) : 0);
    }

    internal static unsafe std.StringIterator* GetBeginIterator(std.StringContainer* _this, std.StringIterator* result)
    {
        InitStringIterator(result, (ZdString**)*(int*)((byte*)_this + 12), (std._Container_base_aux*)_this);
        return result;
    }

    internal static unsafe std.StringCursor* GetEndIterator(std.StringContainer* _this, std.StringCursor* result)
    {
        InitStringCursor(result, (ZdString**)*(int*)((byte*)_this + 16), (std._Container_base_aux*)_this);
        return result;
    }

    internal static unsafe void DestroyRange(std.StringContainer* _this, ZdString** _First, ZdString** _Last)
    {
        DestroyStringRange(_First, _Last, (std.StdFormatOperators*)((byte*)_this + 8));
    }

    /// <summary>
    /// Destroys the live elements and then frees the full capacity, counted as (capacity-end minus
    /// begin) divided by 4. All three pointers are zeroed, so a later GetSize or GetCapacity
    /// reports 0. Calling it on an already empty container only zeroes the pointers.
    /// </summary>
    internal static unsafe void Reset(std.StringContainer* _this)
    {
        if (*(int*)((byte*)_this + 12) != 0)
        {
            DestroyRange(_this, (ZdString**)*(int*)((byte*)_this + 12), (ZdString**)*(int*)((byte*)_this + 16));
            DeallocateStrings((std.StdFormatOperators*)((byte*)_this + 8), (ZdString**)*(int*)((byte*)_this + 12), (uint)(*(int*)((byte*)_this + 20) - *(int*)((byte*)_this + 12) >> 2));
        }
        *(int*)((byte*)_this + 12) = 0;
        *(int*)((byte*)_this + 16) = 0;
        *(int*)((byte*)_this + 20) = 0;
    }

    /// <summary>
    /// Fills _Count slots with copies of _Val and returns the slot just past them, _Ptr + _Count *
    /// 4.
    /// </summary>
    internal static unsafe ZdString** UninitializedFill(std.StringContainer* _this, ZdString** _Ptr, uint _Count, ZdString** _Val)
    {
        UninitializedFillStrings(_Ptr, _Count, _Val, (std.StdFormatOperators*)((byte*)_this + 8));
        return (ZdString**)((byte*)_Ptr + (int)(_Count * 4u));
    }

    internal static unsafe std.StdFormatOperators* GetAllocator(std.StdFormatOperators* _this)
    {
        return _this;
    }

    /// <summary>
    /// Returns _this without reading _Right, so this assignment leaves the object as it was.
    /// </summary>
    [SpecialName]
    internal static unsafe std.StdFormatOperators* AssignAllocator(std.StdFormatOperators* _this, std.StdFormatOperators* _Right)
    {
        return _this;
    }

    /// <summary>
    /// Int-storage form of GetCapacity: 0 when begin is null, otherwise the slots up to offset 20.
    /// </summary>
    internal static unsafe uint GetIntCapacity(std.ContainerStorage* _this)
    {
        return (uint)((*(int*)((byte*)_this + 12) != 0) ? (*(int*)((byte*)_this + 20) - *(int*)((byte*)_this + 12) >> 2) : 0);
    }

    /// <summary>
    /// (end minus begin) divided by 4 gives the number of ints stored.
    /// </summary>
    internal static unsafe uint GetIntSize(std.ContainerStorage* _this)
    {
        return (uint)(*(int*)((byte*)_this + 16) - *(int*)((byte*)_this + 12) >> 2);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIntEmpty(std.ContainerStorage* _this)
    {
        return (GetIntSize(_this) == 0) ? true : false;
    }

    /// <summary>
    /// Forwards the range to the DestroyIntRange overload, together with the operator object at
    /// offset 8.
    /// </summary>
    internal static unsafe void DestroyIntRange(std.ContainerStorage* _this, int* _First, int* _Last)
    {
        DestroyIntRange(_First, _Last, (std.StdOwnerOperators*)((byte*)_this + 8));
    }
}
