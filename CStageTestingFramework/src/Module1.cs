/*
 * Provides raw-memory helpers for a sorted binary tree, a string-keyed map, a growable character
 * buffer and a set of loader records, all reached through pointer arithmetic on fixed byte
 * offsets. Each tree keeps a head node at offset 24 whose parent, left and right links hold the
 * root, leftmost and rightmost nodes, with the element count at offset 28. Clearing, copying and
 * initialising all restore that arrangement. Lookups run a lower-bound walk and then test the
 * result against the key, and iterators step in order by climbing to a successor. The loader
 * helpers copy fixed-width fields between a datacard block at offset 208 and a flat record buffer,
 * and release owned lists, library handles and manager objects.
 */
using System;

#pragma warning disable 1591

internal unsafe partial class Module1
{
    /// <summary>
    /// Releases the value stored 12 bytes into a map node, past the three link pointers at offsets
    /// 0, 4 and 8.
    /// </summary>
    internal static void NodeToValue(std.NodeEntry._Node* c) { DestroyEntryValue((std.EntryValue*)((byte*)c + 12)); }
    /// <summary>
    /// Each of these one-line views reinterprets the same pointer as the next base layout in turn,
    /// so a sorted map ends up in ReleaseRootBase without any field being touched on the way.
    /// </summary>
    internal static void ViewSortedMapAsTree(std.SortedMap* c) { ViewTreeAsAllocBase((std.SortedTree*)c); }
    internal static void ViewAllocBaseAsLink(std.TreeAllocBase* c) { ViewLinkBaseAsNode((std.TreeLinkBase*)c); }
    internal static void ViewLinkBaseAsNode(std.TreeLinkBase* c) { ViewNodeAsHeadBase((std.TreeNode*)c); }
    internal static void ViewNodeAsHeadBase(std.TreeNode* c) { ViewHeadBaseAsRootBase((std.TreeHeadBase*)c); }
    internal static void ViewHeadBaseAsRootBase(std.TreeHeadBase* c) { ReleaseRootBase((std.TreeRootBase*)c); }
    /// <summary>
    /// A node's left link sits at offset 0, its parent at 4 and its right at 8; the traversals
    /// below read links through these three accessors.
    /// </summary>
    internal static std.TreeNode._Node** LeftLinkOf(std.TreeNode._Node* _Pnode) { return (std.TreeNode._Node**)_Pnode; }
    internal static std.TreeNode._Node** ParentLinkOf(std.TreeNode._Node* _Pnode) { return (std.TreeNode._Node**)((byte*)_Pnode + 4); }
    internal static std.TreeNode._Node** RightLinkOf(std.TreeNode._Node* _Pnode) { return (std.TreeNode._Node**)((byte*)_Pnode + 8); }
    /// <summary>
    /// Begin points at the leftmost node, which the head's left link holds; on an empty tree that
    /// link holds the head itself, so begin equals end.
    /// </summary>
    internal static std.SortedTree.iterator* BeginIterator(std.SortedTree* c, std.SortedTree.iterator* d)
    {
        InitIterator(d, *LeftmostLink(c), c);
        return d;
    }

    /// <summary>
    /// End is the head node stored at offset 24 of the tree, so a successor walk that climbs past
    /// the root lands here.
    /// </summary>
    internal static std.SortedTree.iterator* EndIterator(std.SortedTree* c, std.SortedTree.iterator* d)
    {
        InitIterator(d, *(std.TreeNode._Node**)((byte*)c + 24), c);
        return d;
    }

    /// <summary>
    /// The allocator and count are ignored; one node is freed per call.
    /// </summary>
    internal static void FreeNode(std.NodeAllocator* c, std.TreeNode._Node* _Ptr, uint _Count) { delete(_Ptr); }
    internal static void ReleaseNodeHandle(std.NodeHandleAllocator* c, std.TreeNode._Node** _Ptr)
    {
        ReleaseNodeSlot(_Ptr);
    }

    /// <summary>
    /// Frees the nodes from the root down, then restores the empty-tree state: root, leftmost and
    /// rightmost point back at the head and the count at offset 28 becomes zero, so no link still
    /// refers to a freed node.
    /// </summary>
    internal static void ClearTree(std.SortedTree* c)
    {
        EraseSubtree(c, *RootLink(c));
        *RootLink(c) = *(std.TreeNode._Node**)((byte*)c + 24);
        *(int*)((byte*)c + 28) = 0;
        *LeftmostLink(c) = *(std.TreeNode._Node**)((byte*)c + 24);
        *RightmostLink(c) = *(std.TreeNode._Node**)((byte*)c + 24);
    }

    internal static std.TreeNode._Node** LeftmostLink(std.SortedTree* c) { return LeftLinkOf(*(std.TreeNode._Node**)((byte*)c + 24)); }
    /// <summary>
    /// Initialises the iterator through its const base; the two share one layout, with the node
    /// pointer at offset 4.
    /// </summary>
    internal static std.SortedTree.iterator* InitIterator(std.SortedTree.iterator* c, std.TreeNode._Node* _Pnode, std.SortedTree* _Plist)
    {
        InitConstIterator((std.SortedTree.const_iterator*)c, _Pnode, _Plist);
        return c;
    }

    /// <summary>
    /// Both iterators must be attached and belong to the same container before the node pointers at
    /// offset 4 are compared; two iterators on one tree are equal only when they refer to the same
    /// node, end included.
    /// </summary>
    internal static bool ConstIteratorEquals(std.SortedTree.const_iterator* c, std.SortedTree.const_iterator* _Right)
    {
        if (!IsIteratorAttached((std._Iterator_base_aux*)c) || !IsSameContainer((std._Iterator_base_aux*)c, (std._Iterator_base_aux*)_Right))
            _invalid_parameter_noinfo();

        return ((*(std.TreeNode._Node**)((byte*)c + 4) == *(std.TreeNode._Node**)((byte*)_Right + 4)) ? 1 : 0) != 0;
    }

    internal static bool ConstIteratorNotEquals(std.SortedTree.const_iterator* c, std.SortedTree.const_iterator* _Right) { return (ConstIteratorEquals(c, _Right) ? 0 : 1) != 0; }
    internal static sbyte* ColorFlagOf(std.TreeNode._Node* _Pnode) { return (sbyte*)((byte*)_Pnode + 48); }
    /// <summary>
    /// The byte at offset 49 is the nil marker: nonzero marks a nil node such as the head, and
    /// walks stop when they reach one.
    /// </summary>
    internal static sbyte* IsNilFlagOf(std.TreeNode._Node* _Pnode) { return (sbyte*)((byte*)_Pnode + 49); }
    /// <summary>
    /// Frees the subtree rooted at _Rootnode: the right side is handled by recursion and the left
    /// side by the loop, so recursion depth follows right links only. The current node is freed
    /// only after its left child has been read into _Root, since its links can't be read once it is
    /// released.
    /// </summary>
    internal static void EraseSubtree(std.SortedTree* c, std.TreeNode._Node* _Rootnode)
    {
        for (std.TreeNode._Node* _Root = _Rootnode; *IsNilFlagOf(_Root) == 0; _Rootnode = _Root)
        {
            EraseSubtree(c, *RightLinkOf(_Root));
            _Root = *LeftLinkOf(_Root);

            DestroyNode((std.NodeAllocator*)((byte*)c + 12), _Rootnode);
            FreeNode((std.NodeAllocator*)((byte*)c + 12), _Rootnode, 1);
        }
    }

    /// <summary>
    /// Rotates left around _Wherenode: its right child takes its place under the same parent or as
    /// root, the child's former left subtree becomes _Wherenode's right subtree, and _Wherenode
    /// becomes the child's left child. In-order sequence is unchanged. Example: A with right child
    /// B whose left child is C becomes B with left child A, and C is A's right child.
    /// </summary>
    internal static void UnlinkNode(std.SortedTree* c, std.TreeNode._Node* _Wherenode)
    {
        std.TreeNode._Node* data = *RightLinkOf(_Wherenode);
        *RightLinkOf(_Wherenode) = *LeftLinkOf(data);
        // A nil left child has no parent link to update, so that write is skipped.
        if (*IsNilFlagOf(*LeftLinkOf(data)) == 0)
            *ParentLinkOf(*LeftLinkOf(data)) = _Wherenode;

        *ParentLinkOf(data) = *ParentLinkOf(_Wherenode);
        // Whichever link pointed at _Wherenode, the root slot or the parent's left or right link,
        // is redirected to the new top of the subtree.
        if (_Wherenode == *RootLink(c))
            *RootLink(c) = data;
        else if (_Wherenode == *LeftLinkOf(*ParentLinkOf(_Wherenode)))
            *LeftLinkOf(*ParentLinkOf(_Wherenode)) = data;
        else
            *RightLinkOf(*ParentLinkOf(_Wherenode)) = data;

        *LeftLinkOf(data) = _Wherenode;
        *ParentLinkOf(_Wherenode) = data;
    }

    /// <summary>
    /// Follows right links until the next one is nil, giving the largest node of the subtree; the
    /// caller must pass a non-nil node.
    /// </summary>
    internal static std.TreeNode._Node* FindRightmost(std.TreeNode._Node* _Pnode)
    {
        while (*IsNilFlagOf(*RightLinkOf(_Pnode)) == 0)
            _Pnode = *RightLinkOf(_Pnode);

        return _Pnode;
    }

    /// <summary>
    /// Mirror of FindRightmost: follows left links to return the smallest node of the subtree.
    /// </summary>
    internal static std.TreeNode._Node* FindLeftmost(std.TreeNode._Node* _Pnode)
    {
        while (*IsNilFlagOf(*LeftLinkOf(_Pnode)) == 0)
            _Pnode = *LeftLinkOf(_Pnode);

        return _Pnode;
    }

    /// <summary>
    /// The head's right link holds the rightmost node, and its parent link holds the root.
    /// </summary>
    internal static std.TreeNode._Node** RightmostLink(std.SortedTree* c) { return RightLinkOf(*(std.TreeNode._Node**)((byte*)c + 24)); }
    internal static std.TreeNode._Node** RootLink(std.SortedTree* c) { return ParentLinkOf(*(std.TreeNode._Node**)((byte*)c + 24)); }
    /// <summary>
    /// Rotates right around _Wherenode, the mirror of UnlinkNode: the left child rises into its
    /// place, its former right subtree becomes _Wherenode's left subtree, and _Wherenode becomes
    /// its right child.
    /// </summary>
    internal static void UnlinkNodeMirrored(std.SortedTree* c, std.TreeNode._Node* _Wherenode)
    {
        std.TreeNode._Node* data = *LeftLinkOf(_Wherenode);
        *LeftLinkOf(_Wherenode) = *RightLinkOf(data);
        if (*IsNilFlagOf(*RightLinkOf(data)) == 0)
            *ParentLinkOf(*RightLinkOf(data)) = _Wherenode;

        *ParentLinkOf(data) = *ParentLinkOf(_Wherenode);
        if (_Wherenode == *RootLink(c))
            *RootLink(c) = data;
        else if (_Wherenode == *RightLinkOf(*ParentLinkOf(_Wherenode)))
            *RightLinkOf(*ParentLinkOf(_Wherenode)) = data;
        else
            *LeftLinkOf(*ParentLinkOf(_Wherenode)) = data;

        *RightLinkOf(data) = _Wherenode;
        *ParentLinkOf(_Wherenode) = data;
    }

    /// <summary>
    /// Calls DeallocateNode, which destroys the node's value with flag 0; the memory itself is
    /// freed separately by FreeNode, as EraseSubtree does.
    /// </summary>
    internal static void DestroyNode(std.NodeAllocator* c, std.TreeNode._Node* _Ptr) { DeallocateNode(_Ptr); }
    /// <summary>
    /// Clears any previous attachment first, stores the node at offset 4, then attaches the
    /// iterator to the tree; a null tree goes to _invalid_parameter_noinfo before attaching.
    /// </summary>
    internal static std.SortedTree.const_iterator* InitConstIterator(std.SortedTree.const_iterator* c, std.TreeNode._Node* _Pnode, std.SortedTree* _Plist)
    {
        ResetIteratorAdapter((std.IteratorAdapter*)c);
        *(std.TreeNode._Node**)((byte*)c + 4) = _Pnode;
        if (_Plist == null) _invalid_parameter_noinfo();

        AttachIterator((std._Iterator_base_aux*)c, (std._Container_base_aux*)_Plist);
        return c;
    }

    internal static std.SortedTree.const_iterator* AdvanceConstIterator(std.SortedTree.const_iterator* c)
    {
        MoveToNextNode(c);
        return c;
    }

    /// <summary>
    /// Reads the node pointer with no attachment check.
    /// </summary>
    internal static std.TreeNode._Node* GetIteratorNode(std.SortedTree.const_iterator* c) { return *(std.TreeNode._Node**)((byte*)c + 4); }
    internal static std.IteratorAdapter* ResetIteratorAdapter(std.IteratorAdapter* c)
    {
        ResetIteratorBase((std.IteratorBaseAdapter*)c);
        return c;
    }

    internal static std.IteratorBaseAdapter* ResetIteratorBase(std.IteratorBaseAdapter* c)
    {
        DetachIterator((std._Iterator_base_aux*)c);
        return c;
    }

    /// <summary>
    /// Moves to the in-order successor. Stepping from end goes to _invalid_parameter_noinfo. With a
    /// right subtree, the successor is its leftmost node; otherwise the loop climbs while the
    /// current node is its parent's right child and stops at the first ancestor reached from the
    /// left. Example: from the largest node the climb ends at the head, which is end.
    /// </summary>
    internal static void MoveToNextNode(std.SortedTree.const_iterator* c)
    {
        std.TreeNode._Node** current = (std.TreeNode._Node**)((byte*)c + 4);
        if (!IsIteratorAttached((std._Iterator_base_aux*)c))
            _invalid_parameter_noinfo();

        if (*IsNilFlagOf(*current) != 0)
        {
            _invalid_parameter_noinfo();
        }
        else if (*IsNilFlagOf(*RightLinkOf(*current)) == 0)
        {
            *current = FindLeftmost(*RightLinkOf(*current));
        }
        else
        {
            for (std.TreeNode._Node* _Pnode = *ParentLinkOf(*current);; _Pnode = *ParentLinkOf(*current))
            {
                // A nil parent means the climb went past the root, so the else branch takes the
                // head as the result.
                if (*IsNilFlagOf(_Pnode) == 0 && *current == *RightLinkOf(_Pnode))
                {
                    *current = _Pnode;
                }
                else
                {
                    *current = _Pnode;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Returns a default tag; both pointer arguments are unused.
    /// </summary>
    internal static std._Scalar_ptr_iterator_tag ScalarIteratorTagOf(int** c, int** d) { return default(std._Scalar_ptr_iterator_tag); }
    internal static void NoOpRangeInit(int* _First, int* _Last, std.StdHandleOperators* _Al, std._Scalar_ptr_iterator_tag pointerTag){}
    internal static void ReleaseNodeSlot(std.TreeNode._Node** _Ptr) { }
    /// <summary>
    /// Flag 0 means only the stored value is destroyed; the node's memory stays allocated.
    /// </summary>
    internal static void DeallocateNode(std.TreeNode._Node* _Ptr) { DeleteNodeIfFlagged(_Ptr, 0); }
    /// <summary>
    /// Destroys the node's value and frees the node itself only when bit 0 of d is set; the pointer
    /// is returned either way.
    /// </summary>
    internal static void* DeleteNodeIfFlagged(std.TreeNode._Node* c, uint d)
    {
        DestroyNodeValue(c);
        if ((d & 1) != 0)
            delete(c);

        return c;
    }

    /// <summary>
    /// The value pair starts 12 bytes into the node, and its string sits 4 bytes into the pair,
    /// after the int key that InitKeyValuePair writes.
    /// </summary>
    internal static void DestroyNodeValue(std.TreeNode._Node* c) { DestroyNodeString((std.KeyValuePair*)((byte*)c + 12)); }
    internal static void DestroyNodeString(std.KeyValuePair* c) { DestroyString((ZdString*)((byte*)c + 4)); }
    /// <summary>
    /// Deletes the schema lists held at offset 148 with the free flag set; a null pointer is left
    /// alone.
    /// </summary>
    internal static void ReleaseSchemaLists(csLoadDLL_V1* c)
    {
        csSchemaIdentifierLists* _Ptr = *(csSchemaIdentifierLists**)((byte*)c + 148);
        if (_Ptr != null)
            DeleteSchemaListsIfFlagged(_Ptr, 1);
    }

    internal static int VariableIndexOf(csLoadDLL_V1* c, csLoadDLL.Variable eVarIndex) { return (int)eVarIndex; }
    /// <summary>
    /// Only clears the pointer; the lists are not deleted here, and a later ReleaseSchemaLists
    /// finds nothing to free.
    /// </summary>
    internal static void ClearSchemaLists(csLoadDLL_V1* c) { *(csSchemaIdentifierLists**)((byte*)c + 148) = null; }
    /// <summary>
    /// Copies nine fixed-width fields into buffer positions 658 through 670, which sit back to
    /// back. The source offsets step by three while one or two bytes are copied, so the rest of
    /// each source slot is not exported. Always returns 0; bTest is unused.
    /// </summary>
    internal static int ExportLegacyFields(csLoadDLL_V1* c, sbyte* naaccr_buffer, bool bTest)
    {
        memcpy(naaccr_buffer + 658, (byte*)c + 381, 2);
        memcpy(naaccr_buffer + 660, (byte*)c + 384, 1);
        memcpy(naaccr_buffer + 661, (byte*)c + 387, 2);
        memcpy(naaccr_buffer + 663, (byte*)c + 390, 1);
        memcpy(naaccr_buffer + 664, (byte*)c + 393, 2);
        memcpy(naaccr_buffer + 666, (byte*)c + 396, 1);
        memcpy(naaccr_buffer + 667, (byte*)c + 399, 2);
        memcpy(naaccr_buffer + 669, (byte*)c + 402, 1);
        memcpy(naaccr_buffer + 670, (byte*)c + 405, 1);
        return 0;
    }

    /// <summary>
    /// Copies twenty fixed-width fields from buffer positions into the datacard area that starts at
    /// offset 208. The setters below write some of the same slots; for example, SetSize and buffer
    /// position 628 both fill the three bytes at 222, so a later import overwrites earlier setter
    /// values. Always returns 0; bTest is unused.
    /// </summary>
    internal static int ImportLegacyFields(csLoadDLL_V1* c, sbyte* naaccr_buffer, bool bTest)
    {
        memcpy((byte*)c + 208, naaccr_buffer + 300, 4);
        memcpy((byte*)c + 212, naaccr_buffer + 290, 4);
        memcpy((byte*)c + 217, naaccr_buffer + 304, 1);
        memcpy((byte*)c + 218, naaccr_buffer + 305, 1);
        memcpy((byte*)c + 219, naaccr_buffer + 118, 3);
        memcpy((byte*)c + 222, naaccr_buffer + 628, 3);
        memcpy((byte*)c + 225, naaccr_buffer + 631, 2);
        memcpy((byte*)c + 228, naaccr_buffer + 633, 1);
        memcpy((byte*)c + 229, naaccr_buffer + 634, 2);
        memcpy((byte*)c + 231, naaccr_buffer + 636, 1);
        memcpy((byte*)c + 232, naaccr_buffer + 538, 2);
        memcpy((byte*)c + 234, naaccr_buffer + 540, 2);
        memcpy((byte*)c + 236, naaccr_buffer + 637, 2);
        memcpy((byte*)c + 238, naaccr_buffer + 639, 1);
        memcpy((byte*)c + 239, naaccr_buffer + 640, 3);
        memcpy((byte*)c + 242, naaccr_buffer + 643, 3);
        memcpy((byte*)c + 245, naaccr_buffer + 646, 3);
        memcpy((byte*)c + 248, naaccr_buffer + 649, 3);
        memcpy((byte*)c + 251, naaccr_buffer + 652, 3);
        memcpy((byte*)c + 254, naaccr_buffer + 655, 3);
        return 0;
    }

    /// <summary>
    /// Each setter copies a fixed number of bytes from its argument whatever its length, so the
    /// caller must supply at least that many readable bytes.
    /// </summary>
    internal static void SetExtension(csLoadDLL_V1* c, sbyte* sCS_Extension) { memcpy((byte*)c + 225, sCS_Extension, 2); }
    internal static void SetExtEval(csLoadDLL_V1* c, sbyte* sCS_ExtEval) { *(sbyte*)((byte*)c + 228) = *sCS_ExtEval; }
    internal static void SetELymphNodes(csLoadDLL_V1* c, sbyte* sCS_ELymphNodes) { memcpy((byte*)c + 229, sCS_ELymphNodes, 2); }
    internal static void SetMetsAtDx(csLoadDLL_V1* c, sbyte* sCS_MetsAtDx) { memcpy((byte*)c + 236, sCS_MetsAtDx, 2); }
    internal static void SetMetsEval(csLoadDLL_V1* c, sbyte* sCS_MetsEval) { *(sbyte*)((byte*)c + 238) = *sCS_MetsEval; }
    internal static void SetRegNodesEval(csLoadDLL_V1* c, sbyte* sCS_RegNodesEval) { *(sbyte*)((byte*)c + 231) = *sCS_RegNodesEval; }
    internal static void SetSize(csLoadDLL_V1* c, sbyte* sCS_Size) { memcpy((byte*)c + 222, sCS_Size, 3); }
    internal static void SetDllDirectoryName(csLoadDLL_V1* c, sbyte* sDLLDirectoryName) { AssignText((std.VectorProxy*)((byte*)c + 4), sDLLDirectoryName); }
    /// <summary>
    /// Keeps both copies in step: the text field at offset 88 and the four datacard bytes at 208
    /// both receive the histology.
    /// </summary>
    internal static void SetHistology(csLoadDLL_V1* c, sbyte* sHist) { AssignText((std.VectorProxy*)((byte*)c + 88), sHist); memcpy((byte*)c + 208, sHist, 4); }
    /// <summary>
    /// Writes site and histology to their datacard bytes at 212 and 208 and to their text fields at
    /// 60 and 88.
    /// </summary>
    internal static void SetSiteAndHistology(csLoadDLL_V1* c, sbyte* sSite, sbyte* sHist) { memcpy((byte*)c + 212, sSite, 4); memcpy((byte*)c + 208, sHist, 4); AssignText((std.VectorProxy*)((byte*)c + 60), sSite); AssignText((std.VectorProxy*)((byte*)c + 88), sHist); }
    internal static void SetSite(csLoadDLL_V1* c, sbyte* sSite) { AssignText((std.VectorProxy*)((byte*)c + 60), sSite); memcpy((byte*)c + 212, sSite, 4); }
    /// <summary>
    /// Overwrites the whole 2204-byte datacard at offset 208 in one copy, replacing anything that
    /// setters or ImportLegacyFields put there.
    /// </summary>
    internal static void LoadDatacard(csLoadDLL_V1* c, datacard_v1* dc) { memcpy((byte*)c + 208, dc, 2204); }
    internal static datacard_v1* GetDatacardV1(csLoadDLL_V1* c) { return (datacard_v1*)((byte*)c + 208); }
    /// <summary>
    /// Deletes the schema lists first, then releases the library handle at offset 3588. FreeLibrary
    /// returns zero when the release fails, and that raises an exception after the lists are
    /// already gone.
    /// </summary>
    internal static void UnloadLibrary(csLoadDLL_V2* c)
    {
        csSchemaIdentifierLists* _Ptr = *(csSchemaIdentifierLists**)((byte*)c + 148);
        if (_Ptr != null)
            DeleteSchemaListsIfFlagged(_Ptr, 1);
        if (FreeLibrary(*(void**)((byte*)c + 3588)) == 0) throw new System.Exception("Could not free CStage DLL.");
    }

    /// <summary>
    /// The V2 datacard also starts at offset 208, but LoadDatacardV2 copies 3360 bytes into it.
    /// </summary>
    internal static datacard_v2* GetDatacardV2(csLoadDLL_V2* c) { return (datacard_v2*)((byte*)c + 208); }
    internal static int VariableIndexOfV2(csLoadDLL_V2* c, csLoadDLL.Variable eVarIndex) { return (int)eVarIndex; }
    internal static void ReleaseV2Resources(csLoadDLL_V2* c) {  }
    /// <summary>
    /// V2 setters use shifted offsets and some wider fields; for example, the extension is 3 bytes
    /// at 236 here versus 2 bytes at 225 in V1.
    /// </summary>
    internal static void SetExtensionV2(csLoadDLL_V2* c, sbyte* sCS_Extension) { memcpy((byte*)c + 236, sCS_Extension, 3); }
    internal static void SetExtEvalV2(csLoadDLL_V2* c, sbyte* sCS_ExtEval) { *(sbyte*)((byte*)c + 239) = *sCS_ExtEval; }
    internal static void SetELymphNodesV2(csLoadDLL_V2* c, sbyte* sCS_ELymphNodes) { memcpy((byte*)c + 240, sCS_ELymphNodes, 3); }
    internal static void SetMetsAtDxV2(csLoadDLL_V2* c, sbyte* sCS_MetsAtDx) { memcpy((byte*)c + 248, sCS_MetsAtDx, 2); }
    internal static void SetMetsEvalV2(csLoadDLL_V2* c, sbyte* sCS_MetsEval) { *(sbyte*)((byte*)c + 250) = *sCS_MetsEval; }
    internal static void SetRegNodesEvalV2(csLoadDLL_V2* c, sbyte* sCS_RegNodesEval) { *(sbyte*)((byte*)c + 243) = *sCS_RegNodesEval; }
    internal static void SetSizeV2(csLoadDLL_V2* c, sbyte* sCS_Size) { memcpy((byte*)c + 233, sCS_Size, 3); }
    internal static void SetDllDirectoryNameV2(csLoadDLL_V2* c, sbyte* sDLLDirectoryName) { AssignText((std.VectorProxy*)((byte*)c + 4), sDLLDirectoryName); }
    internal static void SetHistologyV2(csLoadDLL_V2* c, sbyte* sHist) { AssignText((std.VectorProxy*)((byte*)c + 88), sHist); memcpy((byte*)c + 208, sHist, 4); }
    internal static void SetSchemaDescrim(csLoadDLL_V2* c, sbyte* sSchemaDescrim) { memcpy((byte*)c + 323, sSchemaDescrim, 3); }
    internal static void SetSiteAndHistologyV2(csLoadDLL_V2* c, sbyte* sSite, sbyte* sHist) { memcpy((byte*)c + 212, sSite, 4); memcpy((byte*)c + 208, sHist, 4); AssignText((std.VectorProxy*)((byte*)c + 60), sSite); AssignText((std.VectorProxy*)((byte*)c + 88), sHist); }
    internal static void SetSiteV2(csLoadDLL_V2* c, sbyte* sSite) { AssignText((std.VectorProxy*)((byte*)c + 60), sSite); memcpy((byte*)c + 212, sSite, 4); }
    internal static void LoadDatacardV2(csLoadDLL_V2* c, datacard_v2* dc) { memcpy((byte*)c + 208, dc, 3360); }
    /// <summary>
    /// Deletes the four objects at offsets 36 to 48 without checking them, then deletes the CRC32
    /// object at 52 through DeleteCrcIfFlagged with the free flag, only when it is non-null.
    /// </summary>
    internal static void DisposeManagerResources(csNAACCRManager* c)
    {
        delete(*(void**)((byte*)c + 36));
        delete(*(void**)((byte*)c + 40));
        delete(*(void**)((byte*)c + 44));
        delete(*(void**)((byte*)c + 48));
        CRC32* _Ptr = *(CRC32**)((byte*)c + 52);
        if (_Ptr != null)
            DeleteCrcIfFlagged(_Ptr, 1);
    }

    /// <summary>
    /// Same pattern as DeleteNodeIfFlagged: destroy the contents and free the memory only when bit
    /// 0 of d is set.
    /// </summary>
    internal static void* DeleteCrcIfFlagged(CRC32* c, uint d) { DestroyCrc(c); if ((d & 1) != 0) delete(c); return c; }

    /// <summary>
    /// Placement form: nothing is allocated, and the given location is returned as is.
    /// </summary>
    internal static void* PlacementAllocate(uint _Size, void* location) { return location; }
    internal static void delete(void* c, void* d) { }
    /// <summary>
    /// The aux container holds a single container pointer at offset 0, written here and read back
    /// by GetAuxContainer.
    /// </summary>
    internal static std._Aux_cont* SetAuxContainer(std._Aux_cont* c, std._Container_base_aux* _Pcont) { *(std._Container_base_aux**)c = _Pcont; return c; }
    internal static std._Container_base_aux* GetAuxContainer(std._Aux_cont* c) { return *(std._Container_base_aux**)c; }
    internal static std._Container_base_aux* IdentityContainer(std._Container_base_aux* _P) { return _P; }
    /// <summary>
    /// Copies the character buffer at offset 4 and then the int at offset 28.
    /// </summary>
    internal static ZdString* CopyStringValue(ZdString* c, ZdString* d) {
        AssignBuffer((std.CharBuffer*)((byte*)c + 4), (std.CharBuffer*)((byte*)d + 4));
        *(int*)((byte*)c + 28) = *(int*)((byte*)d + 28);
        return c;
    }

    internal static std.SortedMap* CopySortedMap(std.SortedMap* c, std.SortedMap* d) {
        CopyTree((std.SortedTree*)c, (std.SortedTree*)d);
        return c;
    }

    internal static std.SortedMap* AssignSortedMap(std.SortedMap* c, std.SortedMap* d) {
        AssignTree((std.SortedTree*)c, (std.SortedTree*)d);
        return c;
    }

    /// <summary>
    /// Assigns _Right's characters into c in one of four ways, chosen by _Right's length: clear
    /// when it is empty; overwrite and trim when it fits in c's current length; overwrite and
    /// extend when it fits in c's capacity; otherwise free c's storage and reserve exactly the
    /// needed size. Self-assignment changes nothing.
    /// </summary>
    internal static std.CharBuffer* AssignBuffer(std.CharBuffer* c, std.CharBuffer* _Right)
    {
        std.CharBuffer* result;
        if (c != _Right)
        {
            if (GetBufferLength(_Right) == 0)
            {
                ClearBuffer(c);
            }
            else if (GetBufferLength(_Right) <= GetBufferLength(c))
            {
                // Copies over the existing characters, destroys the leftover tail, then moves the
                // end pointer. Example: with target length 6 and source length 4, four characters
                // are overwritten and two destroyed.
                sbyte* start = CopyChars(*(sbyte**)((byte*)_Right + 12), *(sbyte**)((byte*)_Right + 16), *(sbyte**)((byte*)c + 12));
                FillBuffer(c, start, *(sbyte**)((byte*)c + 16));
                *(sbyte**)((byte*)c + 16) = *(sbyte**)((byte*)c + 12) + (int)GetBufferLength(_Right);
            }
            else if (GetBufferLength(_Right) <= GetBufferCapacity(c))
            {
                // middle splits the source at the target's current length. For example, a target of
                // length 3 and capacity 8 with a 5-character source overwrites 3 characters and
                // constructs 2 new ones.
                sbyte* middle = *(sbyte**)((byte*)_Right + 12) + (int)GetBufferLength(c);
                CopyChars(*(sbyte**)((byte*)_Right + 12), middle, *(sbyte**)((byte*)c + 12));
                *(sbyte**)((byte*)c + 16) = CopyBytesIntoVector(c, middle, *(sbyte**)((byte*)_Right + 16), *(sbyte**)((byte*)c + 16));
            }
            else
            {
                // The old storage is destroyed and returned before reserving, and ReserveBuffer
                // nulls the pointers first, so a failed reservation leaves c empty rather than
                // holding its old contents.
                if (*(sbyte**)((byte*)c + 12) != null)
                {
                    FillBuffer(c, *(sbyte**)((byte*)c + 12), *(sbyte**)((byte*)c + 16));
                    DeallocateBlock((std.BlockHandle*)((byte*)c + 8), *(sbyte**)((byte*)c + 12), (uint)(*(sbyte**)((byte*)c + 20) - *(sbyte**)((byte*)c + 12)));
                }
                if (ReserveBuffer(c, GetBufferLength(_Right)))
                {
                    *(sbyte**)((byte*)c + 16) = CopyBytesIntoVector(c, *(sbyte**)((byte*)_Right + 12), *(sbyte**)((byte*)_Right + 16), *(sbyte**)((byte*)c + 12));
                }
            }
        }
        result = c;
        return result;
    }

    /// <summary>
    /// Both sizes are the element count kept at offset 28, beside the head pointer at 24.
    /// </summary>
    internal static uint GetStringMapSize(std.StringMap* c) { return (uint)*(int*)((byte*)c + 28); }
    /// <summary>
    /// The index must be below the size; larger values go to _invalid_parameter_noinfo before the
    /// element address is formed.
    /// </summary>
    internal static int* IntVectorAt(std.IntVector* c, uint _Pos)
    {
        if (_Pos >= GetIntVectorSize(c)) _invalid_parameter_noinfo();
        return *(int**)((byte*)c + 12) + _Pos;
    }

    internal static uint GetTreeSize(std.SortedTree* c) { return (uint)*(int*)((byte*)c + 28); }
    internal static std.StringMap.iterator* InitStringMapIterator(std.StringMap.iterator* d) { ResetStringMapConstIterator((std.StringMap.const_iterator*)d); return d; }
    internal static std.EntryValue* GetStringMapEntry(std.StringMap.iterator* c) { return GetStringMapIteratorValue(c); }
    /// <summary>
    /// Capacity is end-of-storage at offset 20 minus begin at offset 12, or 0 when begin is null.
    /// Example: begin at 1000 and end-of-storage at 1008 give 8.
    /// </summary>
    internal static uint GetBufferCapacity(std.CharBuffer* c) { return (uint)((*(sbyte**)((byte*)c + 12) == null) ? 0 : *(sbyte**)((byte*)c + 20) - *(sbyte**)((byte*)c + 12)); }
    internal static uint GetBufferLength(std.CharBuffer* c) { return (uint)(*(sbyte**)((byte*)c + 16) - *(sbyte**)((byte*)c + 12)); }
    /// <summary>
    /// Nulls all three pointers first, so the buffer is empty even when nothing is allocated. A
    /// zero request returns false with no allocation, and a request above the allocator's maximum
    /// goes to ThrowLengthError. Otherwise begin and end point at the new block, and end-of-storage
    /// lies _Capacity bytes later.
    /// </summary>
    internal static bool ReserveBuffer(std.CharBuffer* c, uint _Capacity)
    {
        *(sbyte**)((byte*)c + 12) = null;
        *(sbyte**)((byte*)c + 16) = null;
        *(sbyte**)((byte*)c + 20) = null;
        bool result;
        if (_Capacity == 0)
        {
            result = false;
        }
        else
        {
            if (_Capacity > GetBufferFreeCapacity(c))
            {
                ThrowLengthError();
            }
            else
            {
                *(sbyte**)((byte*)c + 12) = AllocateBlock((std.BlockHandle*)((byte*)c + 8), _Capacity);
                *(sbyte**)((byte*)c + 16) = *(sbyte**)((byte*)c + 12);
                *(sbyte**)((byte*)c + 20) = *(sbyte**)((byte*)c + 12) + (int)_Capacity;
            }
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Destroys the characters in [_First, _Last) through the buffer's allocator at offset 8; no
    /// buffer pointer is changed here.
    /// </summary>
    internal static void FillBuffer(std.CharBuffer* c, sbyte* _First, sbyte* _Last)
    {
        DestroyCharRange(_First, _Last, (std.BlockHandle*)((byte*)c + 8));
    }

    internal static ZdString* GetNodeKey(std.NodeEntry._Node* _Pnode) { return GetEntryString(GetNodeValueRef(_Pnode)); }
    internal static std.StringMap.iterator* FindStringMapEntry(std.StringMap* c, std.StringMap.iterator* d, ZdString* _Keyval)
    {
        // Returns end, the head node at offset 24, when no key equals _Keyval; equality is derived
        // from two less-than tests, one inside the lower-bound walk and one on the line below.
        std.NodeEntry._Node* _Where = FindLowerBoundNode(c, _Keyval);
        std.NodeEntry._Node* _Head = *(std.NodeEntry._Node**)((byte*)c + 24);
        // The lower bound is a hit only when _Keyval is not less than its key; otherwise end.
        InitStringMapIterator(d, (_Where == _Head || CompareKeys((std.KeyCompare*)((byte*)c + 8), _Keyval, GetNodeKey(_Where))) ? _Head : _Where, c);
        return d;
    }

    internal static bool CompareKeys(std.KeyCompare* c, ZdString* _Left, ZdString* _Right) { return IsLessThan(_Left, _Right); }
    /// <summary>
    /// Byte distance between end and begin, shifted right by 2 to count 4-byte ints. Example: 12
    /// bytes hold 3 ints.
    /// </summary>
    internal static uint GetIntVectorSize(std.IntVector* c) { return (uint)((*(byte**)((byte*)c + 16) - *(byte**)((byte*)c + 12)) >> 2); }
    /// <summary>
    /// The int key is the first field of the pair at offset 12 of the node.
    /// </summary>
    internal static int* GetNodeIntValue(std.TreeNode._Node* _Pnode) { return ToIntPointer(GetNodeKeyRef(_Pnode)); }
    /// <summary>
    /// AssignComparatorHolder copies nothing, so d is returned as passed.
    /// </summary>
    internal static std.StdListOperators* GetTreeComparator(std.SortedTree* c, std.StdListOperators* d)
    {
        AssignComparatorHolder(d, (std.StdListOperators*)((byte*)c + 20));
        return d;
    }

    internal static std.LessComparer* GetTreeLessComparer(std.SortedTree* c, std.LessComparer* d)
    {
        return d;
    }

    /// <summary>
    /// Int-key version of FindStringMapEntry, with LessThanInts as the final test.
    /// </summary>
    internal static std.SortedTree.iterator* FindTreeEntry(std.SortedTree* c, std.SortedTree.iterator* d, int* _Keyval)
    {
        std.TreeNode._Node* _Where = FindLowerBoundNode(c, _Keyval);
        std.TreeNode._Node* _Head = *(std.TreeNode._Node**)((byte*)c + 24);
        // The lower bound is a hit only when _Keyval is not less than its key; otherwise end.
        InitIterator(d, (_Where == _Head || LessThanInts((std.LessComparer*)((byte*)c + 8), _Keyval, GetNodeIntValue(_Where))) ? _Head : _Where, c);
        return d;
    }

    /// <summary>
    /// Copies _Right's nodes under c's head and takes its count. Leftmost and rightmost are then
    /// set from the new root when it is a real node, or to the head when the copy is empty.
    /// </summary>
    internal static void CopyTreeFrom(std.SortedTree* c, std.SortedTree* _Right)
    {
        *RootLink(c) = CopySubtree(c, *RootLink(_Right), *(std.TreeNode._Node**)((byte*)c + 24));
        *(int*)((byte*)c + 28) = (int)GetTreeSize(_Right);
        if (*IsNilFlagOf(*RootLink(c)) == 0)
        {
            *LeftmostLink(c) = FindLeftmost(*RootLink(c));
            *RightmostLink(c) = FindRightmost(*RootLink(c));
        }
        else
        {
            *LeftmostLink(c) = *(std.TreeNode._Node**)((byte*)c + 24);
            *RightmostLink(c) = *(std.TreeNode._Node**)((byte*)c + 24);
        }
    }

    /// <summary>
    /// Sets up the empty-tree state that the other tree helpers expect: a head node marked nil,
    /// whose root, leftmost and rightmost links all point to itself, and a count of 0. It must run
    /// before any lookup or iteration, because all of them start from the head pointer at offset
    /// 24.
    /// </summary>
    internal static void InitializeTreeHead(std.SortedTree* c)
    {
        *(std.TreeNode._Node**)((byte*)c + 24) = AllocateHeadNode(c);
        *IsNilFlagOf(*(std.TreeNode._Node**)((byte*)c + 24)) = 1;
        *RootLink(c) = *(std.TreeNode._Node**)((byte*)c + 24);
        *LeftmostLink(c) = *(std.TreeNode._Node**)((byte*)c + 24);
        *RightmostLink(c) = *(std.TreeNode._Node**)((byte*)c + 24);
        *(int*)((byte*)c + 28) = 0;
    }

    internal static std.StdListOperators* GetComparatorHolder(std.StdListOperators* c)
    {
        return c;
    }

    internal static std.StdListOperators* AssignComparatorHolder(std.StdListOperators* _Pdest, std.StdListOperators* _Src)
    {
        return _Pdest;
    }
    /// <summary>
    /// Strict less-than on the pointed-to ints; for example, 3 and 3 give false, so equal keys are
    /// never less.
    /// </summary>
    internal static bool LessThanInts(std.LessComparer* c, int* _Left, int* _Right)
    {
        return ((*_Left < *_Right) ? 1 : 0) != 0;
    }

    internal static std.EntryValue* GetStringMapIteratorValue(std.StringMap.iterator* c) { return GetElementRef((std.StringMap.const_iterator*)c); }
    /// <summary>
    /// Clears the base and sets the node pointer at offset 4 to null, leaving the iterator
    /// unattached.
    /// </summary>
    internal static std.StringMap.const_iterator* ResetStringMapConstIterator(std.StringMap.const_iterator* c) { ResetConstIteratorBase((std.ConstIteratorBase*)c); *(std.NodeEntry._Node**)((byte*)c + 4) = null; return c; }
    internal static std.KeyValuePair* GetTreeIteratorNode(std.SortedTree.iterator* c) { return GetMapValueRef((std.SortedTree.const_iterator*)c); }
    /// <summary>
    /// Builds the pair in place: the int key at offset 0 and a copied string at offset 4.
    /// </summary>
    internal static std.KeyValuePair* InitKeyValuePair(std.KeyValuePair* _Pdest, int* _Val1, ZdString* _Val2) {
        *(int*)_Pdest = *_Val1;
        CopyConstructString((ZdString*)((byte*)_Pdest + 4), _Val2);
        return _Pdest;
    }

    /// <summary>
    /// The cursor is built at the buffer's begin at offset 12, and in EndBufferCursor at its end at
    /// offset 16.
    /// </summary>
    internal static std.BufferCursor* BeginBufferCursor(std.CharBuffer* c, std.BufferCursor* d) {
        ConstructStringAt(d, *(sbyte**)((byte*)c + 12), (std._Container_base_aux*)c);
        return d;
    }

    internal static std.BufferCursor* EndBufferCursor(std.CharBuffer* c, std.BufferCursor* d) {
        ConstructStringAt(d, *(sbyte**)((byte*)c + 16), (std._Container_base_aux*)c);
        return d;
    }

    /// <summary>
    /// The upper bound that ReserveBuffer checks comes from the allocator at offset 8.
    /// </summary>
    internal static uint GetBufferFreeCapacity(std.CharBuffer* c) { return MaxBlockSize((std.BlockHandle*)((byte*)c + 8)); }
    internal static std.EntryValue* GetNodeValueRef(std.NodeEntry._Node* _Pnode) { return (std.EntryValue*)((byte*)_Pnode + 12); }
    /// <summary>
    /// Lower-bound walk: go right while the node key is less than _Keyval, otherwise remember the
    /// node and go left. _Y starts at the head, so the head is returned when every key is smaller.
    /// Example: with keys ordered 2, 5, 8, searching 6 gives 8, searching 5 gives 5, and searching
    /// 9 gives the head.
    /// </summary>
    internal static std.NodeEntry._Node* FindLowerBoundNode(std.StringMap* c, ZdString* _Keyval)
    {
        std.NodeEntry._Node* _Root = *StringMapRootLink(c);
        std.NodeEntry._Node* _Y = *(std.NodeEntry._Node**)((byte*)c + 24);
        while (*SetNodeIsNilFlagOf(_Root) == 0)
        {
            if (CompareKeys((std.KeyCompare*)((byte*)c + 8), GetNodeKey(_Root), _Keyval))
            {
                _Root = *SetNodeRightLinkOf(_Root);
            }
            else
            {
                _Y = _Root;
                _Root = *SetNodeLeftLinkOf(_Root);
            }
        }
        return _Y;
    }

    /// <summary>
    /// The entry begins with its string key, so the entry pointer is reinterpreted directly.
    /// </summary>
    internal static ZdString* GetEntryString(std.EntryValue* _Val) { return (ZdString*)_Val; }
    internal static std.KeyValuePair* GetNodeKeyRef(std.TreeNode._Node* _Pnode) { return (std.KeyValuePair*)((byte*)_Pnode + 12); }
}
