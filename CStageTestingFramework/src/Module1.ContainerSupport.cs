// Module1's remaining container, string, timestamp, exception and set helpers (32-bit layout:
// pointers sit in 4-byte slots), written from what their callers and neighbours expect.
using System;

#pragma warning disable 1591

internal unsafe partial class Module1
{
    /// <summary>
    /// Tree and string-map teardown: a map entry's value starts with its string, the tree's
    /// destructor frees every node and the head, and the last base releases the auxiliary block
    /// that the container owns at offset 0.
    /// </summary>
    internal static void DestroyEntryValue(std.EntryValue* c) { DestroyString(GetEntryString(c)); }
    internal static void ViewTreeAsAllocBase(std.SortedTree* c)
    {
        ClearTree(c);
        FreeNode((std.NodeAllocator*)((byte*)c + 12), (std.TreeNode._Node*)*(int*)((byte*)c + 24), 1);
        *(int*)((byte*)c + 24) = 0;
        ViewAllocBaseAsLink((std.TreeAllocBase*)c);
    }

    internal static void ReleaseRootBase(std.TreeRootBase* c) { FreeOwnedAuxBlock((std.AuxBlockOwner*)c); }
    internal static void ReleaseListNode(std.ListNodeBase* c) { FreeOwnedAuxBlock((std.AuxBlockOwner*)c); }
    internal static void DisposeRangeOwnerBase(std.RangeOwnerBase* c) { FreeOwnedAuxBlock((std.AuxBlockOwner*)c); }
    internal static void DisposeRangeAdapterBase(std.RangeAdapterBase* c) { FreeRangeStorage((std.RangeContainer*)c); }

    /// <summary>
    /// The lists' contents belong to the staging library; only the object itself is freed.
    /// </summary>
    internal static void* DeleteSchemaListsIfFlagged(csSchemaIdentifierLists* c, uint d)
    {
        if ((d & 1) != 0)
            delete(c);

        return c;
    }

    /// <summary>
    /// A CRC object owns no memory, so destroying it releases nothing.
    /// </summary>
    internal static void DestroyCrc(CRC32* c) { }

    /// <summary>
    /// Text field of 28 bytes: up to 15 characters are kept inline from offset 4; a longer text
    /// lives in a block whose pointer is at offset 4. Length is at 20 and capacity at 24 (below 16
    /// means inline).
    /// </summary>
    internal static void AssignText(std.VectorProxy* c, sbyte* sText)
    {
        uint length = strlen(sText);
        uint capacity = *(uint*)((byte*)c + 24);
        if (length > 15 && length > capacity)
        {
            if (capacity > 15)
                delete((void*)*(int*)((byte*)c + 4));
            *(int*)((byte*)c + 4) = (int)@new(length + 1);
            *(uint*)((byte*)c + 24) = capacity = length;
        }
        memmove(capacity > 15 ? (sbyte*)*(int*)((byte*)c + 4) : (sbyte*)((byte*)c + 4), sText, length + 1);
        *(uint*)((byte*)c + 20) = length;
    }

    /// <summary>
    /// Copy construction: the tree gets its own auxiliary block and head, then the other tree's
    /// nodes. Assignment drops the current nodes first.
    /// </summary>
    internal static void CopyTree(std.SortedTree* c, std.SortedTree* _Right)
    {
        *(int*)c = (int)SetAuxContainer(AllocateBlock((std.AllocatorHolder*)((byte*)c + 4), 1), (std._Container_base_aux*)c);
        InitializeTreeHead(c);
        CopyTreeFrom(c, _Right);
    }

    internal static void AssignTree(std.SortedTree* c, std.SortedTree* _Right)
    {
        if (c != _Right)
        {
            ClearTree(c);
            CopyTreeFrom(c, _Right);
        }
    }

    /// <summary>
    /// Copies _Rootnode's subtree under _Wherenode, node by node with the same colours; a nil
    /// subtree gives this tree's head.
    /// </summary>
    internal static std.TreeNode._Node* CopySubtree(std.SortedTree* c, std.TreeNode._Node* _Rootnode, std.TreeNode._Node* _Wherenode)
    {
        std.TreeNode._Node* head = (std.TreeNode._Node*)*(int*)((byte*)c + 24);
        if (*IsNilFlagOf(_Rootnode) != 0)
            return head;

        std.TreeNode._Node* node = AllocateTreeNodes((std.NodeAllocator*)((byte*)c + 12), 1);
        *(int*)ParentLinkOf(node) = (int)_Wherenode;
        InitKeyValuePair(GetNodeKeyRef(node), GetNodeIntValue(_Rootnode), (ZdString*)((byte*)GetNodeKeyRef(_Rootnode) + 4));
        *ColorFlagOf(node) = *ColorFlagOf(_Rootnode);
        *IsNilFlagOf(node) = 0;
        *(int*)LeftLinkOf(node) = (int)CopySubtree(c, (std.TreeNode._Node*)*(int*)LeftLinkOf(_Rootnode), node);
        *(int*)RightLinkOf(node) = (int)CopySubtree(c, (std.TreeNode._Node*)*(int*)RightLinkOf(_Rootnode), node);
        return node;
    }

    /// <summary>
    /// A new node with null links, black (colour 1) and not nil; InitializeTreeHead makes it the
    /// nil head. CreateHeadNode does the same for a string map.
    /// </summary>
    internal static std.TreeNode._Node* AllocateHeadNode(std.SortedTree* c)
    {
        std.TreeNode._Node* node = AllocateTreeNodes((std.NodeAllocator*)((byte*)c + 12), 1);
        memset(node, 0, 12);
        *ColorFlagOf(node) = 1;
        *IsNilFlagOf(node) = 0;
        return node;
    }

    internal static std.NodeEntry._Node* CreateHeadNode(std.StringMap* c)
    {
        std.NodeEntry._Node* node = AllocateSetNodes((std.SetNodeAllocator*)((byte*)c + 12), 1);
        memset(node, 0, 12);
        *(SetNodeIsNilFlagOf(node) - 1) = 1;
        *SetNodeIsNilFlagOf(node) = 0;
        return node;
    }

    /// <summary>
    /// The string map's head (offset 24) holds the root in its parent link and the leftmost and
    /// rightmost nodes in its left and right links.
    /// </summary>
    internal static std.NodeEntry._Node** StringMapRootLink(std.StringMap* c) { return SetNodeParentLinkOf((std.NodeEntry._Node*)*(int*)((byte*)c + 24)); }
    internal static std.NodeEntry._Node** SetLeftmostLink(std.StringMap* c) { return SetNodeLeftLinkOf((std.NodeEntry._Node*)*(int*)((byte*)c + 24)); }
    internal static std.NodeEntry._Node** SetRightmostLink(std.StringMap* c) { return SetNodeRightLinkOf((std.NodeEntry._Node*)*(int*)((byte*)c + 24)); }
    internal static std.NodeEntry._Node* FindSetRightmost(std.NodeEntry._Node* _Pnode)
    {
        while (*SetNodeIsNilFlagOf((std.NodeEntry._Node*)*(int*)SetNodeRightLinkOf(_Pnode)) == 0)
            _Pnode = (std.NodeEntry._Node*)*(int*)SetNodeRightLinkOf(_Pnode);

        return _Pnode;
    }

    /// <summary>
    /// A string-map iterator has the sorted tree iterator's layout (container word, node at 4).
    /// </summary>
    internal static std.StringMap.iterator* InitStringMapIterator(std.StringMap.iterator* d, std.NodeEntry._Node* _Pnode, std.StringMap* _Plist)
    {
        InitConstIterator((std.SortedTree.const_iterator*)d, (std.TreeNode._Node*)_Pnode, (std.SortedTree*)_Plist);
        return d;
    }

    internal static void ResetConstIteratorBase(std.ConstIteratorBase* c) { ResetIteratorBase((std.IteratorBaseAdapter*)c); }

    /// <summary>
    /// Allocators: count elements of the type's size; the typed hint is not used.
    /// </summary>
    internal static std._Aux_cont* AllocateAuxContainers(uint _Count, std._Aux_cont* _Hint) { return (std._Aux_cont*)@new(_Count * 4); }
    internal static std.TreeNode._Node* AllocateTreeNodeBlock(uint _Count, std.TreeNode._Node* _Hint) { return (std.TreeNode._Node*)@new(_Count * (uint)sizeof(std.TreeNode._Node)); }
    internal static std.NodeEntry._Node* AllocateSetNodeBlock(uint _Count, std.NodeEntry._Node* _Hint) { return (std.NodeEntry._Node*)@new(_Count * (uint)sizeof(std.NodeEntry._Node)); }
    internal static int* AllocateIntArray(uint _Count, int* _Hint) { return (int*)@new(_Count * 4); }
    internal static ZdFormatRange* AllocateRangeBlock(uint _Count, int _Hint) { return (ZdFormatRange*)@new(_Count * 96); }
    internal static ZdFormatLine* AllocateLineBlock(uint _Count, int _Hint) { return (ZdFormatLine*)@new(_Count * 88); }
    internal static sbyte* AllocateBlock(std.BlockHandle* c, uint _Count) { return (sbyte*)@new(_Count); }
    internal static void DeallocateStrings(std.StdFormatOperators* c, ZdString** _Ptr, uint _Count) { delete(_Ptr); }
    /// <summary>
    /// Chars are one byte, so any 32-bit count fits.
    /// </summary>
    internal static uint MaxBlockSize(std.BlockHandle* c) { return uint.MaxValue; }

    /// <summary>
    /// Char buffers: clearing keeps the block and only drops the characters; resizing pads with
    /// _Val and moves to a block of exactly the new size when the old one is too small.
    /// </summary>
    internal static void ClearBuffer(std.CharBuffer* c)
    {
        FillBuffer(c, (sbyte*)*(int*)((byte*)c + 12), (sbyte*)*(int*)((byte*)c + 16));
        *(int*)((byte*)c + 16) = *(int*)((byte*)c + 12);
    }

    internal static void ResizeCharBuffer(std.CharBuffer* c, uint _Newsize, sbyte _Val)
    {
        uint size = GetBufferLength(c);
        sbyte* first = (sbyte*)*(int*)((byte*)c + 12);
        if (_Newsize < size)
        {
            FillBuffer(c, first + _Newsize, (sbyte*)*(int*)((byte*)c + 16));
            *(int*)((byte*)c + 16) = (int)(first + _Newsize);
        }
        else if (size < _Newsize)
        {
            if (GetBufferCapacity(c) < _Newsize)
            {
                sbyte* block = AllocateBlock((std.BlockHandle*)((byte*)c + 8), _Newsize);
                sbyte* last = CopyBytesIntoVector(c, first, (sbyte*)*(int*)((byte*)c + 16), block);
                ClearVector(c);
                *(int*)((byte*)c + 12) = (int)block;
                *(int*)((byte*)c + 16) = (int)last;
                *(int*)((byte*)c + 20) = (int)(block + _Newsize);
            }
            *(int*)((byte*)c + 16) = (int)FillCharBuffer(c, (sbyte*)*(int*)((byte*)c + 16), _Newsize - size, &_Val);
        }
    }

    internal static sbyte* CopyChars(sbyte* _First, sbyte* _Last, sbyte* _Dest)
    {
        return CopyBytesForward(_First, _Last, _Dest, default(std.random_access_iterator_tag), default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static void DestroyCharRange(sbyte* _First, sbyte* _Last, std.BlockHandle* _Al) { DestroyByteRange(_First, _Last, _Al, default(std._Scalar_ptr_iterator_tag)); }
    internal static void FillCharsWithAllocator(sbyte* _First, uint _Count, sbyte* _Val, std.BlockHandle* _Al)
    {
        FillBytesCount(_First, _Count, _Val, _Al, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static sbyte* CopyIteratorBytesUnchecked(std.ByteIterator _First, std.ByteIterator _Last, sbyte* _Ptr, std.BlockHandle* _Al)
    {
        return CopyBytesForwardWithAllocator(GetIteratorBytePointer(&_First), GetIteratorBytePointer(&_Last), _Ptr, _Al, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    /// <summary>
    /// Swapping two char buffers exchanges their auxiliary blocks and their three pointers.
    /// </summary>
    internal static void SwapCharBuffers(std.CharBuffer* c, std.CharBuffer* _Right)
    {
        SwapContainers((std._Container_base_aux*)c, (std._Container_base_aux*)_Right);
        SwapUints((uint*)((byte*)c + 12), (uint*)((byte*)_Right + 12));
        SwapUints((uint*)((byte*)c + 16), (uint*)((byte*)_Right + 16));
        SwapUints((uint*)((byte*)c + 20), (uint*)((byte*)_Right + 20));
    }

    internal static void SwapUints(uint* _Left, uint* _Right) { uint t = *_Left; *_Left = *_Right; *_Right = t; }
    internal static void SwapAuxPointers(std._Aux_cont** _Left, std._Aux_cont** _Right) { SwapUints((uint*)_Left, (uint*)_Right); }
    /// <summary>
    /// After the auxiliary blocks were swapped, each block's owner word (offset 0) is swapped too,
    /// so every block points back at its new container.
    /// </summary>
    internal static void SwapAuxOwners(int _Left, int _Right) { SwapUints((uint*)_Left, (uint*)_Right); }

    /// <summary>
    /// int vectors: assign is erase-all then insert; insert moves the tail up in place or, when
    /// the capacity is short, builds a block half again as large (at least the new size).
    /// </summary>
    internal static void AssignIntRangeCore(std.IntVector* c, uint _Count, int* _Val)
    {
        int value = *_Val;
        std.IntVectorConstIterator where = default(std.IntVectorConstIterator);
        *(int*)((byte*)c + 16) = *(int*)((byte*)c + 12);
        MakeVectorBeginIterator(c, (std.IntVectorIterator*)&where);
        InsertIntRangeCore(c, where, _Count, &value);
    }

    internal static void InsertIntRangeCore(std.IntVector* c, std.IntVectorConstIterator _Where, uint _Count, int* _Val)
    {
        int value = *_Val;
        int* first = (int*)*(int*)((byte*)c + 12);
        int* last = (int*)*(int*)((byte*)c + 16);
        int* where = (int*)_Where._Myptr;
        uint size = GetIntVectorSize(c);
        if (_Count == 0)
            return;
        if (GetVectorMaxSize(c) - size < _Count)
            ThrowLengthError();

        if (GetVectorCount(c) < size + _Count)
        {
            uint capacity = GetVectorCount(c) + GetVectorCount(c) / 2;
            if (capacity < size + _Count)
                capacity = size + _Count;
            int* block = AllocateIntBlock((std.StdHandleOperators*)((byte*)c + 8), capacity);
            int* end = CopyIntsIntoVector(c, first, where, block);
            end = FillIntRange(c, end, _Count, &value);
            end = CopyIntsIntoVector(c, where, last, end);
            if (first != null)
                delete(first);
            *(int*)((byte*)c + 12) = (int)block;
            *(int*)((byte*)c + 16) = (int)end;
            *(int*)((byte*)c + 20) = (int)((byte*)block + capacity * 4);
        }
        else
        {
            memmove((byte*)where + _Count * 4, where, (uint)((byte*)last - (byte*)where));
            FillIntsWithValue(where, (int*)((byte*)where + _Count * 4), &value);
            *(int*)((byte*)c + 16) = (int)((byte*)last + _Count * 4);
        }
    }

    internal static void FillIntsUninitialized(int* _First, uint _Count, int* _Val, std.StdHandleOperators* _Al)
    {
        FillIntsCount(_First, _Count, _Val, _Al, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static int* CopyIntsUninitialized(int* _First, int* _Last, int* _Dest, std.StdHandleOperators* _Al)
    {
        return CopyIntsForwardChecked(_First, _Last, _Dest, _Al, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static void FillIntsCountUnchecked(int* _First, uint _Count, int* _Val) { FillIntsCountChecked(_First, _Count, _Val, default(std._Range_checked_iterator_tag)); }
    internal static void InitIntIteratorFromPointer(std.IntIterator* c, int* _Ptr, std._Container_base_aux* _Pvector) { SetVectorIteratorPosition((std.IntVectorConstIterator*)c, _Ptr, _Pvector); }
    /// <summary>
    /// ints and string pointers have no destructors.
    /// </summary>
    internal static void DestroyIntRange(int* _First, int* _Last, std.StdOwnerOperators* _Al) { }
    internal static void DestroyStringRange(ZdString** _First, ZdString** _Last, std.StdFormatOperators* _Al) { }
    internal static void DestroyIntVectorImpl(std.IntVectorImpl* c)
    {
        std.ContainerStorage* storage = (std.ContainerStorage*)c;
        if (*(int*)((byte*)storage + 12) != 0)
        {
            DestroyIntRange(storage, (int*)*(int*)((byte*)storage + 12), (int*)*(int*)((byte*)storage + 16));
            delete((void*)*(int*)((byte*)storage + 12));
        }
        *(int*)((byte*)storage + 12) = 0;
        *(int*)((byte*)storage + 16) = 0;
        *(int*)((byte*)storage + 20) = 0;
    }

    internal static void DestroyStringVectorImpl(std.StringVectorImpl* c) { Reset((std.StringContainer*)c); }
    internal static void UninitializedFillStrings(ZdString** _Ptr, uint _Count, ZdString** _Val, std.StdFormatOperators* _Al)
    {
        for (; _Count > 0; _Count--, _Ptr = (ZdString**)((byte*)_Ptr + 4))
            *(int*)_Ptr = *(int*)_Val;
    }

    internal static void InitStringIterator(std.StringIterator* c, ZdString** _Ptr, std._Container_base_aux* _Pvector) { SetPointerChecked((std.PointerIterator*)c, (byte*)_Ptr, _Pvector); }
    internal static void InitStringCursor(std.StringCursor* c, ZdString** _Ptr, std._Container_base_aux* _Pvector) { InitStringIterator((std.StringIterator*)c, _Ptr, _Pvector); }

    /// <summary>
    /// Byte storage: uninitialized copies and fills of plain bytes.
    /// </summary>
    internal static byte* UninitializedCopy(byte* _First, byte* _Last, byte* _Dest, std.StdObjectOperators* _Al)
    {
        return CopyBytes(_First, _Last, _Dest, _Al, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static byte* UninitializedCopyChecked(byte* _First, byte* _Last, byte* _Dest, std.StdObjectOperators* _Al)
    {
        return CopyBytesChecked(_First, _Last, _Dest, _Al, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static byte* CopyIteratorRange(std.PointerIterator _First, std.PointerIterator _Last, byte* _Ptr, std.StdObjectOperators* _Al)
    {
        return UninitializedCopy(GetPointerChecked(&_First), GetPointerChecked(&_Last), _Ptr, _Al);
    }

    internal static void FillBytesUnchecked(byte* _First, uint _Count, byte* _Val) { FillBytesRange(_First, _Count, _Val, default(std._Range_checked_iterator_tag)); }

    /// <summary>
    /// Format ranges (96 bytes) and lines (88 bytes): copies assign element by element, clearing
    /// destroys the elements and keeps the block, uninitialized fills construct copies of *_Val.
    /// </summary>
    internal static ZdFormatRange* CopyRanges(ZdFormatRange* _First, ZdFormatRange* _Last, ZdFormatRange* _Dest)
    {
        return CopyRangesForward(_First, _Last, _Dest, default(std.forward_iterator_tag), default(std._Nonscalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static ZdFormatLine* CopyLines(ZdFormatLine* _First, ZdFormatLine* _Last, ZdFormatLine* _Dest)
    {
        return CopyLinesForward(_First, _Last, _Dest, default(std.forward_iterator_tag), default(std._Nonscalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static void ClearRanges(std.RangeContainer* c)
    {
        DestroyRangeElements(c, (ZdFormatRange*)*(int*)((byte*)c + 12), (ZdFormatRange*)*(int*)((byte*)c + 16));
        *(int*)((byte*)c + 16) = *(int*)((byte*)c + 12);
    }

    internal static void ClearLines(std.LineContainer* c)
    {
        DestroyLineElements(c, (ZdFormatLine*)*(int*)((byte*)c + 12), (ZdFormatLine*)*(int*)((byte*)c + 16));
        *(int*)((byte*)c + 16) = *(int*)((byte*)c + 12);
    }

    internal static void DestroyRanges(ZdFormatRange* _First, ZdFormatRange* _Last, std.StdNumericOperators* _Al) { DestroyRanges(_First, _Last, _Al, default(std._Nonscalar_ptr_iterator_tag)); }
    internal static void DestroyLines(ZdFormatLine* _First, ZdFormatLine* _Last, std.StdFacetOperators* _Al) { DestroyLines(_First, _Last, _Al, default(std._Nonscalar_ptr_iterator_tag)); }
    internal static void FillRangesWithAllocator(ZdFormatRange* _Ptr, uint _Count, ZdFormatRange* _Val, std.StdNumericOperators* _Al)
    {
        for (; _Count > 0; _Count--, _Ptr = (ZdFormatRange*)((byte*)_Ptr + 96))
            ConstructRangeAt(_Al, _Ptr, _Val);
    }

    internal static void FillLinesWithAllocator(ZdFormatLine* _Ptr, uint _Count, ZdFormatLine* _Val, std.StdFacetOperators* _Al)
    {
        for (; _Count > 0; _Count--, _Ptr = (ZdFormatLine*)((byte*)_Ptr + 88))
            ConstructLineAt(_Al, _Ptr, _Val);
    }

    internal static ZdFormatLine* GetLineAt(std.LineContainer* c, uint _Pos)
    {
        if (_Pos >= GetLineListCount(c)) _invalid_parameter_noinfo();
        return (ZdFormatLine*)(*(int*)((byte*)c + 12) + (int)(_Pos * 88));
    }

    /// <summary>
    /// Shrinking destroys the surplus lines; growing appends blank (zeroed) lines, moving to a
    /// block of exactly the new size when the old one is too small.
    /// </summary>
    internal static void ResizeLineContainer(std.LineContainer* c, uint _Newsize)
    {
        uint size = GetLineListCount(c);
        ZdFormatLine* first = (ZdFormatLine*)*(int*)((byte*)c + 12);
        if (_Newsize < size)
        {
            DestroyLineElements(c, (ZdFormatLine*)((byte*)first + _Newsize * 88), (ZdFormatLine*)*(int*)((byte*)c + 16));
            *(int*)((byte*)c + 16) = (int)((byte*)first + _Newsize * 88);
        }
        else if (size < _Newsize)
        {
            ZdFormatLine blank = default(ZdFormatLine);
            if (GetLineAllocatedCount(c) < _Newsize)
            {
                ZdFormatLine* block = AllocateLines((std.StdFacetOperators*)((byte*)c + 8), _Newsize);
                ZdFormatLine* last = CopyLinesWithAllocator(c, first, (ZdFormatLine*)*(int*)((byte*)c + 16), block);
                FreeLineStorage(c);
                *(int*)((byte*)c + 12) = (int)block;
                *(int*)((byte*)c + 16) = (int)last;
                *(int*)((byte*)c + 20) = (int)((byte*)block + _Newsize * 88);
            }
            *(int*)((byte*)c + 16) = (int)FillLineBuffer(c, (ZdFormatLine*)*(int*)((byte*)c + 16), _Newsize - size, &blank);
        }
    }

    /// <summary>
    /// The line keeps its value text in the text field at 32 (read back by GetFormatLine) and the
    /// separator that splits it into values and ranges at 84.
    /// </summary>
    internal static void SetFormatLineValue(ZdFormatLine* c, sbyte* sValue, sbyte cSeparator)
    {
        AssignText(GetLineSecondaryRange(c), sValue);
        *(sbyte*)((byte*)c + 84) = cSeparator;
    }

    /// <summary>
    /// Steps a char cursor (container word, position at 4); the -4 container word skips the check.
    /// </summary>
    internal static void AdvanceLocaleCursor(std.LocaleCursor* c, int _Off)
    {
        if (*(int*)c != -4 && !IsSecureIteratorValid((std._Iterator_base_secure*)c))
            _invalid_parameter_noinfo();

        *(int*)((byte*)c + 4) += _Off;
    }

    /// <summary>
    /// ZdString: a buffer at 4 whose characters end with a terminator; its length counts that
    /// terminator. The int at 28 travels with the buffer on copy and swap.
    /// </summary>
    internal static void DestroyString(ZdString* c) { ClearVector((std.CharBuffer*)((byte*)c + 4)); }
    internal static void CopyConstructString(ZdString* c, ZdString* d)
    {
        *(int*)c = *(int*)d;
        memset((byte*)c + 4, 0, 24);
        CopyStringValue(c, d);
    }

    /// <summary>
    /// Makes room for lNewLength characters plus the terminator; a shorter length cuts the text.
    /// </summary>
    internal static void ResizeBuffer(ZdString* c, std.CharBuffer* _Buffer, int lNewLength)
    {
        ResizeCharBuffer(_Buffer, (uint)lNewLength + 1u);
        *GetMutableCharAt(_Buffer, (uint)lNewLength) = 0;
    }

    internal static void AssignCString(ZdString* c, sbyte* rhs)
    {
        uint count = strlen(rhs);
        if (GetBufferLength((std.CharBuffer*)((byte*)c + 4)) < count + 1u)
            ResizeBuffer(c, (std.CharBuffer*)((byte*)c + 4), (int)count);
        memmove(GetMutableCharAt((std.CharBuffer*)((byte*)c + 4), 0u), rhs, count + 1u);
    }

    internal static ZdString* AppendString(ZdString* c, sbyte* sString)
    {
        uint length = GetLength(c);
        uint count = strlen(sString);
        if (GetBufferLength((std.CharBuffer*)((byte*)c + 4)) < length + count + 1u)
            ResizeBuffer(c, (std.CharBuffer*)((byte*)c + 4), (int)(length + count));
        memmove(GetMutableCharAt((std.CharBuffer*)((byte*)c + 4), length), sString, count + 1u);
        return c;
    }

    internal static ZdString* AppendString(ZdString* c, sbyte rhs)
    {
        sbyte* text = stackalloc sbyte[2];
        text[0] = rhs;
        text[1] = 0;
        return AppendString(c, text);
    }

    /// <summary>
    /// Numbers are appended as their invariant-culture text.
    /// </summary>
    internal static ZdString* AppendNumberText(ZdString* c, IFormattable value)
    {
        string sText = value.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
        sbyte* text = stackalloc sbyte[sText.Length + 1];
        for (int i = 0; i < sText.Length; i++)
            text[i] = (sbyte)sText[i];
        text[sText.Length] = 0;
        return AppendString(c, text);
    }

    internal static ZdString* AppendString(ZdString* c, short rhs) { return AppendNumberText(c, rhs); }
    internal static ZdString* AppendString(ZdString* c, ushort rhs) { return AppendNumberText(c, rhs); }
    internal static ZdString* AppendString(ZdString* c, int rhs) { return AppendNumberText(c, rhs); }
    internal static ZdString* AppendString(ZdString* c, uint rhs) { return AppendNumberText(c, rhs); }
    internal static ZdString* AppendString(ZdString* c, float rhs) { return AppendNumberText(c, rhs); }
    internal static ZdString* AppendString(ZdString* c, double rhs) { return AppendNumberText(c, rhs); }

    /// <summary>
    /// Position of sString in the text from lStart on, or -1; reversed, the last one that starts at
    /// or before lStart.
    /// </summary>
    internal static int FindStringPosition(ZdString* c, sbyte* sString, uint lStart, bool bReverse)
    {
        sbyte* text = GetCharPointer(c);
        uint length = GetLength(c);
        uint count = strlen(sString);
        if (!bReverse)
        {
            sbyte* found = lStart <= length ? FindSubstring(text + lStart, sString) : null;
            return found == null ? -1 : (int)(found - text);
        }

        if (count > length)
            return -1;
        for (long i = Math.Min(lStart, length - count); i >= 0; i--)
        {
            if (memcmp(text + i, sString, count) == 0)
                return (int)i;
        }
        return -1;
    }

    internal static ZdString* InsertString(ZdString* c, sbyte* sString, uint lPosition)
    {
        uint length = GetLength(c);
        uint count = strlen(sString);
        if (GetBufferLength((std.CharBuffer*)((byte*)c + 4)) < length + count + 1u)
            ResizeBuffer(c, (std.CharBuffer*)((byte*)c + 4), (int)(length + count));
        ZdInsertString(GetMutableCharAt((std.CharBuffer*)((byte*)c + 4), lPosition), sString);
        return c;
    }

    /// <summary>
    /// Removes blanks from the start and/or the end of sString in place.
    /// </summary>
    internal static sbyte* ZdDeblank(sbyte* sString, bool bLeft, bool bRight)
    {
        if (bRight)
        {
            sbyte* end = sString + strlen(sString);
            while (end > sString && end[-1] == ' ')
                end--;
            *end = 0;
        }
        if (bLeft)
        {
            sbyte* start = sString;
            while (*start == ' ')
                start++;
            memmove(sString, start, strlen(start) + 1u);
        }
        return sString;
    }

    /// <summary>
    /// Tokenizer: does the delimiter string (32) or the string at 96 start at lPosition of the
    /// source text (0)?
    /// </summary>
    internal static bool IsDelimiterAt(ZdStringTokenizer* c, int lPosition) { return IsTokenizerStringAt(c, lPosition, GetDelimiters(c)); }
    internal static bool IsThirdStringAt(ZdStringTokenizer* c, int lPosition) { return IsTokenizerStringAt(c, lPosition, GetThirdString(c)); }
    internal static bool IsTokenizerStringAt(ZdStringTokenizer* c, int lPosition, ZdString* sFind)
    {
        uint count = GetLength(sFind);
        return count != 0 && (uint)lPosition + count <= GetLength((ZdString*)c) && memcmp(GetSourceString(c) + lPosition, GetCharPointer(sFind), count) == 0;
    }

    /// <summary>
    /// Timestamps are ASCII digits: YYYYMMDD at 4, hours 12, minutes 14, seconds 16 and
    /// milliseconds at 18 (the 3-digit field GetTimestampYear reads). Total seconds count from
    /// 1 January 1970.
    /// </summary>
    internal static uint GetTimestampMilliseconds(ZdTimestamp* c)
    {
        return ((GetTimestampHour(c) * 60u + GetTimestampMinute(c)) * 60u + GetTimestampSecond(c)) * 1000u + GetTimestampYear(c);
    }

    internal static void SetTimestampMilliseconds(ZdTimestamp* c, uint ulMilliseconds)
    {
        SetTimestampDigits(c, 12, ulMilliseconds / 3600000u, 2);
        SetTimestampDigits(c, 14, ulMilliseconds / 60000u % 60u, 2);
        SetTimestampDigits(c, 16, ulMilliseconds / 1000u % 60u, 2);
        SetTimestampDigits(c, 18, ulMilliseconds % 1000u, 3);
    }

    internal static uint GetTimestampTotalSeconds(ZdTimestamp* c)
    {
        DateTime when = new DateTime(GetTimestampYearFull(c), GetTimestampMonth(c), GetTimestampDay(c), GetTimestampHour(c), GetTimestampMinute(c), GetTimestampSecond(c));
        return (uint)(when - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    internal static void SetTimestampTotalSeconds(ZdTimestamp* c, uint ulSeconds)
    {
        DateTime when = new DateTime(1970, 1, 1).AddSeconds(ulSeconds);
        SetTimestampDigits(c, 4, (uint)when.Year, 4);
        SetTimestampDigits(c, 8, (uint)when.Month, 2);
        SetTimestampDigits(c, 10, (uint)when.Day, 2);
        SetTimestampDigits(c, 12, (uint)when.Hour, 2);
        SetTimestampDigits(c, 14, (uint)when.Minute, 2);
        SetTimestampDigits(c, 16, (uint)when.Second, 2);
    }

    internal static void SetTimestampDigits(ZdTimestamp* c, int iOffset, uint uValue, int iDigits)
    {
        for (int i = iDigits - 1; i >= 0; i--, uValue /= 10)
            *((sbyte*)c + iOffset + i) = (sbyte)('0' + uValue % 10);
    }

    /// <summary>
    /// ZdException texts (message 4, module 8, source 12) are private copies in 4-byte slots.
    /// The error and malformed-data parts add no fields of their own.
    /// </summary>
    internal static void ClearExceptionFields(ZdException* c)
    {
        FreeTextSlot((int*)((byte*)c + 4));
        FreeTextSlot((int*)((byte*)c + 8));
        FreeTextSlot((int*)((byte*)c + 12));
    }

    internal static void ClearNotImplementedErrorFields(ZdNotImplementedError* c) { }
    internal static void ResetMalformedDetails(ZdMalformedDataException* c) { }
    internal static void SetExceptionModule(ZdException* c, sbyte* sModule) { CopyTextToSlot((int*)((byte*)c + 8), sModule); }
    internal static void SetExceptionSource(ZdException* c, sbyte* sSource) { CopyTextToSlot((int*)((byte*)c + 12), sSource); }
    internal static void FreeTextSlot(int* pSlot) { delete((void*)*pSlot); *pSlot = 0; }
    internal static void CopyTextToSlot(int* pSlot, sbyte* sText)
    {
        delete((void*)*pSlot);
        *pSlot = (int)@new(strlen(sText) + 1u);
        strcpy((sbyte*)*pSlot, sText);
    }

    /// <summary>
    /// printf-style: varArgs is a 32-bit argument list (4-byte slots, 8 for a double). Flags,
    /// width and precision are read past but not applied.
    /// </summary>
    internal static void FormatExceptionMessage(ZdException* c, sbyte* varArgs, sbyte* sFormat)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        for (sbyte* p = sFormat; *p != 0; p++)
        {
            if (*p != '%')
            {
                text.Append((char)(byte)*p);
                continue;
            }
            do p++; while (*p != 0 && "-+ #.0123456789lhI".IndexOf((char)*p) >= 0);
            if (*p == 0)
                break;
            switch ((char)*p)
            {
                case 'd': case 'i': text.Append(*(int*)varArgs); break;
                case 'u': text.Append(*(uint*)varArgs); break;
                case 'x': text.Append((*(uint*)varArgs).ToString("x")); break;
                case 'X': text.Append((*(uint*)varArgs).ToString("X")); break;
                case 'c': text.Append((char)*(byte*)varArgs); break;
                case 's': text.Append(new string((sbyte*)*(int*)varArgs)); break;
                case 'e': case 'f': case 'g': text.Append((*(double*)varArgs).ToString(System.Globalization.CultureInfo.InvariantCulture)); varArgs += 4; break;
                default: text.Append((char)*p); continue;
            }
            varArgs += 4;
        }

        IntPtr message = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(text.ToString());
        SetExceptionMessage(c, (sbyte*)message);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(message);
    }

    /// <summary>
    /// A file exception holds its file name at 4 and its ZdException part at 8. The part
    /// destructor is handed the ZdException view, so the name is the word just before it; an
    /// LRECL exception (LRECL at 4, ZdException at 8) keeps it before its file view at 36.
    /// </summary>
    internal static void ClearFileExceptionFields(ZdFileException* c) { FreeTextSlot((int*)((byte*)c - 4)); }
    internal static void CopyFileExceptionFields(ZdFileException* c, ZdFileException* rhs)
    {
        CopyTextToSlot((int*)((byte*)c + 4), (sbyte*)*(int*)((byte*)rhs + 4));
        CopyExceptionFields((ZdException*)((byte*)c + 8), (ZdException*)((byte*)rhs + 8));
    }

    internal static void CopyLrecLExceptionFields(ZdLRECLException* c, ZdLRECLException* rhs)
    {
        SetLrecl(c, GetLrecl(rhs));
        CopyTextToSlot((int*)((byte*)c + 32), (sbyte*)*(int*)((byte*)rhs + 32));
        CopyExceptionFields((ZdException*)((byte*)c + 8), (ZdException*)((byte*)rhs + 8));
    }

    /// <summary>
    /// ZdSet: records 1 to the total count (8) are bits of the byte vector at 20; flushing recounts
    /// the selected records (12) from those bits.
    /// </summary>
    internal static void FlushSet(ZdSet* c)
    {
        int selected = 0;
        for (int r = 1; r <= *(int*)((byte*)c + 8); r++)
        {
            if ((*GetByteAt((std.ByteContainer*)((byte*)c + 20), (uint)GetRecordByteIndex(c, r)) & GetRecordBitMask(c, r)) != 0)
                selected++;
        }
        *(int*)((byte*)c + 12) = selected;
    }

    internal static void CheckRecordNumber(ZdSet* c, int lRecNum)
    {
        if (lRecNum < 1 || lRecNum > *(int*)((byte*)c + 8))
            throw new ArgumentOutOfRangeException("lRecNum", "Record number is not in the set.");
    }
}
