internal partial class Module1
{
   /// <summary>
   /// Finds the first node whose int value is not less than the key, a lower bound. It starts at
   /// the root, with the head node at tree+24 as the fallback result. When the node's value is less
   /// than the key it goes right. Otherwise it records the node as the best candidate so far and
   /// goes left. Example with values 3, 5 and 8: key 5 returns node 5, key 6 returns node 8, and
   /// key 9 returns the head node, which callers can treat as the end position.
   /// </summary>
   internal static unsafe std.TreeNode._Node* FindLowerBoundNode(std.SortedTree* tree, int* _Keyval)
   {
      std.TreeNode._Node* node = (std.TreeNode._Node*)*(int*)RootLink(tree);
      std.TreeNode._Node* bound = (std.TreeNode._Node*)*(int*)((nint)tree + 24);
      // A freshly initialized tree has the nil head node as its root, so the loop runs zero times
      // and the head node is returned.
      while (*IsNilFlagOf(node) == 0)
      {
         // The comparer lives at tree+8, so ordering follows that comparer and not raw int order.
         if (LessThanInts((std.LessComparer*)((nint)tree + 8), GetNodeIntValue(node), _Keyval))
         {
            node = (std.TreeNode._Node*)*(int*)RightLinkOf(node);
         }
         else
         {
            // This node is not less than the key, so it is a candidate; a smaller candidate may
            // still exist in its left subtree.
            bound = node;
            node = (std.TreeNode._Node*)*(int*)LeftLinkOf(node);
         }
      }

      std.TreeNode._Node* result = bound;
      return result;
   }


   /// <summary>
   /// The pair's int key sits at offset 0, so the pair's address doubles as a pointer to its key.
   /// </summary>
   internal static unsafe int* ToIntPointer(std.KeyValuePair* _Val) => (int*)_Val;


   /// <summary>
   /// Returns a reference to the value stored in the node the iterator points at, after two checks
   /// that route bad uses to the invalid-parameter handler.
   /// </summary>
   internal static unsafe std.EntryValue* GetElementRef(std.StringMap.const_iterator* iter)
   {
      // An iterator that is not attached to a container has no valid position to read.
      if (!IsIteratorAttached((std._Iterator_base_aux*)iter))
      {
         _invalid_parameter_noinfo();
      }

      // The iterator's node pointer is at +4, and the container's head node is at +24. Equality
      // means the iterator is at the end position, which holds no element.
      if (*(int*)((nint)iter + 4) == *(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)iter) + 24))
      {
         _invalid_parameter_noinfo();
      }

      std.EntryValue* value = GetNodeValueRef((std.NodeEntry._Node*)*(int*)((nint)iter + 4));
      return value;
   }

   /// <summary>
   /// Steps the iterator in place through IncrementSetIterator and returns the same pointer, so
   /// calls can be chained.
   /// </summary>
   internal static unsafe std.StringMap.const_iterator* AdvanceSetIterator(std.StringMap.const_iterator* iter)
   {
      IncrementSetIterator(iter);
      std.StringMap.const_iterator* result = iter;
      return result;
   }

   /// <summary>
   /// Resets the adapter part, then clears the node pointer at +4, leaving the iterator with no
   /// position.
   /// </summary>
   internal static unsafe std.SortedTree.const_iterator* ResetMapIterator(std.SortedTree.const_iterator* iter)
   {
      ResetIteratorAdapter((std.IteratorAdapter*)iter);
      *(int*)((nint)iter + 4) = 0;
      return iter;
   }

   /// <summary>
   /// Same two checks as GetElementRef, but for the int-keyed tree: it must be attached and must
   /// not be at the head node. It then returns the key/value pair stored in the node.
   /// </summary>
   internal static unsafe std.KeyValuePair* GetMapValueRef(std.SortedTree.const_iterator* iter)
   {
      if (!IsIteratorAttached((std._Iterator_base_aux*)iter))
      {
         _invalid_parameter_noinfo();
      }

      if (*(int*)((nint)iter + 4) == *(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)iter) + 24))
      {
         _invalid_parameter_noinfo();
      }

      std.KeyValuePair* value = GetNodeKeyRef((std.TreeNode._Node*)*(int*)((nint)iter + 4));
      return value;
   }

   /// <summary>
   /// Steps the iterator in place through IncrementMapIterator and returns the same pointer.
   /// </summary>
   internal static unsafe std.SortedTree.const_iterator* AdvanceMapIterator(std.SortedTree.const_iterator* iter)
   {
      IncrementMapIterator(iter);
      std.SortedTree.const_iterator* result = iter;
      return result;
   }

   /// <summary>
   /// Hands the node to ReleaseListNode through its list-node base view.
   /// </summary>
   internal static unsafe void DetachListNode(std.ListNodeHandle* node)
   {
      ReleaseListNode((std.ListNodeBase*)node);
   }

   /// <summary>
   /// Positions the iterator at the buffer's first element, the pointer at +12, and registers the
   /// buffer as its container.
   /// </summary>
   internal static unsafe std.ByteIterator* MakeBeginIterator(std.CharBuffer* buffer, std.ByteIterator* iter)
   {
      SetIteratorPosition(iter, (sbyte*)*(int*)((nint)buffer + 12), (std._Container_base_aux*)buffer);
      std.ByteIterator* result = iter;
      return result;
   }

   /// <summary>
   /// Positions the iterator at the buffer's last position, the pointer at +16. SetIteratorPosition
   /// accepts this one-past-the-end value because its upper bound check is inclusive.
   /// </summary>
   internal static unsafe std.ByteIterator* MakeEndIterator(std.CharBuffer* buffer, std.ByteIterator* iter)
   {
      SetIteratorPosition(iter, (sbyte*)*(int*)((nint)buffer + 16), (std._Container_base_aux*)buffer);
      std.ByteIterator* result = iter;
      return result;
   }

   /// <summary>
   /// Empties the buffer and returns its storage. Offset +12 is the first element, +16 the last
   /// position, +20 the end of storage, and +8 the allocator.
   /// </summary>
   internal static unsafe void ClearVector(std.CharBuffer* buffer)
   {
      // A zero first pointer means nothing was ever allocated, so there is nothing to process or
      // free; only the reset below runs.
      if (*(int*)((nint)buffer + 12) != 0)
      {
         // FillBuffer is handed the occupied range before the block is released.
         FillBuffer(buffer, (sbyte*)*(int*)((nint)buffer + 12), (sbyte*)*(int*)((nint)buffer + 16));
         // The byte count passed is the whole reserved size, from +12 to +20, not just the
         // occupied part. For example, first at 0x1000 and end of storage at 0x1040 gives 64.
         DeallocateBlock((std.BlockHandle*)((nint)buffer + 8), (sbyte*)*(int*)((nint)buffer + 12), 
            (uint)(*(int*)((nint)buffer + 20) - *(int*)((nint)buffer + 12)));
      }

      *(int*)((nint)buffer + 12) = 0;
      *(int*)((nint)buffer + 16) = 0;
      *(int*)((nint)buffer + 20) = 0;
   }

   /// <summary>
   /// The allocator argument is not consulted. The count and a null hint go straight to
   /// AllocateAuxContainers.
   /// </summary>
   internal static unsafe std._Aux_cont* AllocateBlock(std.AllocatorHolder* allocator, uint _Count)
   {
      std._Aux_cont* block = AllocateAuxContainers(_Count, null);
      return block;
   }

   /// <summary>
   /// The limit comes from the traits object at map+20, which is GetMaxStreamElementCount.
   /// </summary>
   internal static unsafe uint GetSetMaxSize(std.StringMap* map) => 
      GetMaxStreamElementCount((std.StdStreamOperators*)((nint)map + 20));


   /// <summary>
   /// The limit comes from the traits object at tree+20, which is GetMaxListElementCount.
   /// </summary>
   internal static unsafe uint GetMapMaxSize(std.SortedTree* tree) => 
      GetMaxListElementCount((std.StdListOperators*)((nint)tree + 20));


   /// <summary>
   /// Allocates a block of _Count tree nodes with a null hint; the allocator argument is unused.
   /// </summary>
   internal static unsafe std.TreeNode._Node* AllocateTreeNodes(std.NodeAllocator* allocator, uint _Count)
   {
      std.TreeNode._Node* nodes = AllocateTreeNodeBlock(_Count, null);
      return nodes;
   }

   /// <summary>
   /// Stores the node pointer held in _Val into the slot at _Ptr through ConstructNodePointer; the
   /// allocator argument is ignored.
   /// </summary>
   internal static unsafe void ConstructTreeNode(std.NodeHandleAllocator* allocator, std.TreeNode._Node** _Ptr, std.TreeNode._Node** _Val)
   {
      ConstructNodePointer(_Ptr, _Val);
   }

   /// <summary>
   /// Reuses the const iterator's stepping by casting; the mutable and const iterators share one
   /// layout.
   /// </summary>
   internal static unsafe std.StringMap.iterator* AdvanceSetIteratorMutable(std.StringMap.iterator* iter)
   {
      AdvanceSetIterator((std.StringMap.const_iterator*)iter);
      std.StringMap.iterator* result = iter;
      return result;
   }

   /// <summary>
   /// Moves the iterator to the in-order predecessor in the string-keyed tree. Smaller keys sit in
   /// left subtrees, as FindLowerBoundNode shows. Starting from the nil head node, it moves to the
   /// node in the head's right link. Otherwise it moves to the rightmost node of the left subtree,
   /// or, with no left subtree, up to the first ancestor reached from a right child. Each failure
   /// path goes to the invalid-parameter handler.
   /// </summary>
   internal static unsafe void IncrementSetIterator(std.StringMap.const_iterator* iter)
   {
      if (!IsIteratorAttached((std._Iterator_base_aux*)iter))
      {
         _invalid_parameter_noinfo();
      }

      // The iterator is at the nil head node, the end position.
      if (*SetNodeIsNilFlagOf((std.NodeEntry._Node*)*(int*)((nint)iter + 4)) != 0)
      {
         *(int*)((nint)iter + 4) = *(int*)SetNodeRightLinkOf((std.NodeEntry._Node*)*(int*)((nint)iter + 4));
         // The head's right link is also nil only when the tree has no elements, so there is no
         // earlier node to step to.
         if (*SetNodeIsNilFlagOf((std.NodeEntry._Node*)*(int*)((nint)iter + 4)) != 0)
         {
            _invalid_parameter_noinfo();
         }
      }
      else if (*SetNodeIsNilFlagOf((std.NodeEntry._Node*)*(int*)SetNodeLeftLinkOf((std.NodeEntry._Node*)*(int*)((nint)iter + 4))) == 0)
      {
         *(int*)((nint)iter + 4) = (int)FindSetRightmost((std.NodeEntry._Node*)*(int*)SetNodeLeftLinkOf((std.NodeEntry._Node*)*(int*)((nint)iter + 4)));
      }
      else
      {
         // Walks upward while the current node is its parent's left child, since those ancestors
         // all hold larger keys.
         std.NodeEntry._Node* parent;
         while (true)
         {
            parent = (std.NodeEntry._Node*)*(int*)SetNodeParentLinkOf((std.NodeEntry._Node*)*(int*)((nint)iter + 4));
            // Stops at the nil head or at the first parent where the current node is not the left
            // child; that parent is the predecessor.
            if (*SetNodeIsNilFlagOf(parent) != 0 || *(int*)((nint)iter + 4) != *(int*)SetNodeLeftLinkOf(parent))
            {
               break;
            }

            *(int*)((nint)iter + 4) = (int)parent;
         }

         // Moving only happens when the current node is a real node; a nil node here is reported
         // as invalid.
         if (*SetNodeIsNilFlagOf((std.NodeEntry._Node*)*(int*)((nint)iter + 4)) != 0)
         {
            _invalid_parameter_noinfo();
         }
         else
         {
            *(int*)((nint)iter + 4) = (int)parent;
         }
      }
   }

   /// <summary>
   /// Reuses the const iterator's stepping by casting, and returns the same mutable iterator.
   /// </summary>
   internal static unsafe std.SortedTree.iterator* AdvanceMapIteratorMutable(std.SortedTree.iterator* iter)
   {
      AdvanceMapIterator((std.SortedTree.const_iterator*)iter);
      std.SortedTree.iterator* result = iter;
      return result;
   }

   /// <summary>
   /// Same predecessor walk as IncrementSetIterator, applied to the int-keyed tree's node type and
   /// accessors. From the head it goes to the head's right link. With a left subtree it goes to
   /// that subtree's rightmost node. Otherwise it climbs past ancestors reached from a left child.
   /// </summary>
   internal static unsafe void IncrementMapIterator(std.SortedTree.const_iterator* iter)
   {
      if (!IsIteratorAttached((std._Iterator_base_aux*)iter))
      {
         _invalid_parameter_noinfo();
      }

      // The iterator is at the nil head node, so it moves to the node in the head's right link.
      if (*IsNilFlagOf((std.TreeNode._Node*)*(int*)((nint)iter + 4)) != 0)
      {
         *(int*)((nint)iter + 4) = *(int*)RightLinkOf((std.TreeNode._Node*)*(int*)((nint)iter + 4));
         // A nil result means the tree is empty and there is nothing before the end.
         if (*IsNilFlagOf((std.TreeNode._Node*)*(int*)((nint)iter + 4)) != 0)
         {
            _invalid_parameter_noinfo();
         }
      }
      else if (*IsNilFlagOf((std.TreeNode._Node*)*(int*)LeftLinkOf((std.TreeNode._Node*)*(int*)((nint)iter + 4))) == 0)
      {
         *(int*)((nint)iter + 4) = (int)FindRightmost((std.TreeNode._Node*)*(int*)LeftLinkOf((std.TreeNode._Node*)*(int*)((nint)iter + 4)));
      }
      else
      {
         // Climbing stops at the nil head or at the first parent whose left child is not the
         // current node.
         std.TreeNode._Node* parent;
         while (true)
         {
            parent = (std.TreeNode._Node*)*(int*)ParentLinkOf((std.TreeNode._Node*)*(int*)((nint)iter + 4));
            if (*IsNilFlagOf(parent) != 0 || *(int*)((nint)iter + 4) != *(int*)LeftLinkOf(parent))
            {
               break;
            }

            *(int*)((nint)iter + 4) = (int)parent;
         }

         // Only a real current node may move to the parent found by the climb.
         if (*IsNilFlagOf((std.TreeNode._Node*)*(int*)((nint)iter + 4)) != 0)
         {
            _invalid_parameter_noinfo();
         }
         else
         {
            *(int*)((nint)iter + 4) = (int)parent;
         }
      }
   }

   /// <summary>
   /// Places the cursor at _Ptr inside the container, using the byte iterator's position and range
   /// checks.
   /// </summary>
   internal static unsafe std.BufferCursor* ConstructStringAt(std.BufferCursor* cursor, sbyte* _Ptr, std._Container_base_aux* _Pvector)
   {
      SetIteratorPosition((std.ByteIterator*)cursor, _Ptr, _Pvector);
      return cursor;
   }

   /// <summary>
   /// Returns the negation of IsIteratorEqual, so it keeps the same attachment and same-container
   /// checks.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool IsIteratorNotEqual(std.ByteIterator* iter, std.ByteIterator* _Right)
   {
      int different;
      if (!IsIteratorEqual(iter, _Right))
      {
         different = 1;
      }
      else
      {
         different = 0;
      }

      bool result = different != 0;
      return result;
   }

   /// <summary>
   /// limit is a positive constant, so the comparison always picks limit and the fallback of 1 is
   /// never taken.
   /// </summary>
   internal static unsafe uint GetMaxStreamElementCount(std.StdStreamOperators* traits)
   {
      uint limit = 67108863u;
      uint chosen;
      if (0u < limit)
      {
         chosen = limit;
      }
      else
      {
         chosen = 1u;
      }

      uint result = chosen;
      return result;
   }

   /// <summary>
   /// Allocates a block of _Count set nodes with a null hint; the allocator argument is unused.
   /// </summary>
   internal static unsafe std.NodeEntry._Node* AllocateSetNodes(std.SetNodeAllocator* allocator, uint _Count)
   {
      std.NodeEntry._Node* nodes = AllocateSetNodeBlock(_Count, null);
      return nodes;
   }

   internal static unsafe uint GetMaxListElementCount(std.StdListOperators* traits)
   {
      // Integer division gives 4294967294 / 12 = 357913941, then / 3 = 119304647. That positive
      // result is always chosen.
      uint limit = 4294967294u / 12u / 3u;
      uint chosen;
      if (0u < limit)
      {
         chosen = limit;
      }
      else
      {
         chosen = 1u;
      }

      uint result = chosen;
      return result;
   }

   /// <summary>
   /// Binds the iterator to a container at a given position. It first detaches the iterator from
   /// any previous container. The pointer must lie within the container's range, from first at +12
   /// to last at +16, with both ends allowed. A null container or an out-of-range pointer goes to
   /// the invalid-parameter handler. The iterator is then attached and the raw position stored at
   /// +4.
   /// </summary>
   internal static unsafe std.ByteIterator* SetIteratorPosition(std.ByteIterator* iter, sbyte* _Ptr, std._Container_base_aux* _Pvector)
   {
      ResetIteratorBase((std.ByteIteratorBase*)iter);
      // Pointers are compared as 32-bit unsigned values, matching the int-sized pointer fields
      // used throughout these layouts.
      if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || 
         !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
      {
         _invalid_parameter_noinfo();
      }

      AttachIterator((std._Iterator_base_aux*)iter, _Pvector);
      *(int*)((nint)iter + 4) = (int)_Ptr;
      return iter;
   }

   /// <summary>
   /// Two iterators are equal when their positions at +4 match. The first must be attached, and
   /// both must belong to the same container; otherwise the invalid-parameter handler is called
   /// before the comparison.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool IsIteratorEqual(std.ByteIterator* iter, std.ByteIterator* _Right)
   {
      if (!IsIteratorAttached((std._Iterator_base_aux*)iter) || !IsSameContainer((std._Iterator_base_aux*)iter, (std._Iterator_base_aux*)_Right))
      {
         _invalid_parameter_noinfo();
      }

      int equal;
      if (*(int*)((nint)iter + 4) == *(int*)((nint)_Right + 4))
      {
         equal = 1;
      }
      else
      {
         equal = 0;
      }

      bool result = equal != 0;
      return result;
   }

   /// <summary>
   /// Resets through the secure base, which ends up detaching the iterator from its container.
   /// </summary>
   internal static unsafe std.ByteIteratorBase* ResetIteratorBase(std.ByteIteratorBase* iter)
   {
      ResetIteratorBaseSecure((std.ByteIteratorSecureBase*)iter);
      return iter;
   }

   /// <summary>
   /// Copy-assigns a pair: the int key at offset 0 is copied directly, then the string at +4
   /// through CopyStringValue. It returns the target for chaining.
   /// </summary>
   [System.Runtime.CompilerServices.SpecialName]
   internal static unsafe std.KeyValuePair* AssignFrom(std.KeyValuePair* target, std.KeyValuePair* source)
   {
      *(int*)target = *(int*)source;
      CopyStringValue((ZdString*)((nint)target + 4), (ZdString*)((nint)source + 4));
      return target;
   }

   /// <summary>
   /// Detaching clears the link to the container, so later IsIteratorAttached checks fail until the
   /// iterator is attached again.
   /// </summary>
   internal static unsafe std.ByteIteratorSecureBase* ResetIteratorBaseSecure(std.ByteIteratorSecureBase* iter)
   {
      DetachIterator((std._Iterator_base_aux*)iter);
      return iter;
   }

   /// <summary>
   /// Copies the bytes from _First to _Last to _Ptr, using the buffer's allocator at +8, and
   /// returns the position after the last copied byte.
   /// </summary>
   internal static unsafe sbyte* CopyBytesIntoVector(std.CharBuffer* buffer, sbyte* _First, sbyte* _Last, sbyte* _Ptr)
   {
      sbyte* end = CopyBytesUnchecked(_First, _Last, _Ptr, (std.BlockHandle*)((nint)buffer + 8));
      return end;
   }

   /// <summary>
   /// Same as CopyBytesIntoVector but takes iterator bounds by value and copies through
   /// CopyIteratorBytesUnchecked.
   /// </summary>
   internal static unsafe sbyte* CopyIteratorRangeIntoVector(std.CharBuffer* buffer, std.ByteIterator _First, std.ByteIterator _Last, sbyte* _Ptr)
   {
      sbyte* end = CopyIteratorBytesUnchecked(_First, _Last, _Ptr, (std.BlockHandle*)((nint)buffer + 8));
      return end;
   }

   /// <summary>
   /// Returns the first allocator unchanged; the source argument is not read.
   /// </summary>
   internal static unsafe std.NodeHandleAllocator* PassThroughAllocator(std.NodeHandleAllocator* allocator, std.StdListOperators* source)
   {
      return allocator;
   }

   internal static unsafe std.NodeAllocator* PassThroughTreeAllocator(std.NodeAllocator* allocator, std.StdListOperators* source)
   {
      return allocator;
   }

   /// <summary>
   /// Writes one 4-byte node pointer into the slot at _Ptr. PlacementAllocate is given the slot
   /// address, and the value is stored only when a non-null slot comes back.
   /// </summary>
   internal static unsafe void ConstructNodePointer(std.TreeNode._Node** _Ptr, std.TreeNode._Node** _Val)
   {
      std.TreeNode._Node** slot;
      void* place = (void*)_Ptr;
      slot = (std.TreeNode._Node**)PlacementAllocate(4u, place);
      if (slot != null)
      {
         *(int*)slot = *(int*)_Val;
      }
   }

   internal static unsafe std.AllocatorHolder* PassThroughBlockAllocator(std.AllocatorHolder* allocator, std.BlockHandle* source)
   {
      return allocator;
   }

   internal static unsafe std.AllocatorHolder* PassThroughListAllocator(std.AllocatorHolder* allocator, std.StdListOperators* source)
   {
      return allocator;
   }

   /// <summary>
   /// Unwraps a raw byte pointer from the variable that holds it, through the tagged overload.
   /// </summary>
   internal static unsafe sbyte* UncheckedBytePointer(sbyte** _It)
   {
      sbyte* pointer = UncheckedBytePointerTagged(_It, default(std._Unchanged_checked_iterator_base_type_tag));
      return pointer;
   }

   /// <summary>
   /// Returns the tag pointer it was given; neither pointer argument is read.
   /// </summary>
   internal static unsafe std.random_access_iterator_tag* SelectRandomAccessTag(std.random_access_iterator_tag* tag, sbyte** first, sbyte** second)
   {
      std.random_access_iterator_tag* result = tag;
      return result;
   }

   /// <summary>
   /// Always returns a default scalar-pointer tag.
   /// </summary>
   internal static unsafe std._Scalar_ptr_iterator_tag SelectScalarPointerTag(sbyte** first, sbyte** second)
   {
      return default(std._Scalar_ptr_iterator_tag);
   }

   /// <summary>
   /// Copies bytes from _First to _Last forward into _Dest and returns _Dest + count. With _First
   /// 0x10, _Last 0x18 and _Dest 0x40, it moves 8 bytes and returns 0x48. memmove_s copies
   /// correctly even if source and destination overlap. A count of zero or less skips the copy.
   /// </summary>
   internal static unsafe sbyte* CopyBytesForward(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.random_access_iterator_tag category, 
      std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
   {
      int count = (int)((nint)_Last - (nint)_First);
      sbyte* result;
      sbyte* end = (sbyte*)((nint)_Dest + count);
      if (count > 0)
      {
         memmove_s((void*)_Dest, (uint)count, (void*)_First, (uint)count);
      }

      result = end;
      return result;
   }

   /// <summary>
   /// Has no effect on the range or the allocator.
   /// </summary>
   internal static unsafe void DestroyByteRange(sbyte* _First, sbyte* _Last, std.BlockHandle* _Al, std._Scalar_ptr_iterator_tag pointerTag)
   {
   }

   /// <summary>
   /// Dereferences the holder to give back the stored pointer; the tag only selects this overload.
   /// </summary>
   internal static unsafe sbyte* UncheckedBytePointerTagged(sbyte** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
   {
      sbyte* pointer = *(sbyte**)_It;
      return pointer;
   }

   /// <summary>
   /// Same forward byte copy as CopyBytesForward, with the allocator argument unused. The count is
   /// the byte distance converted to uint, and the returned end is _Dest plus that count.
   /// </summary>
   internal static unsafe sbyte* CopyBytesForwardWithAllocator(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.BlockHandle* allocator, 
      std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
   {
      uint count = (uint)(int)((nint)_Last - (nint)_First);
      sbyte* result;
      sbyte* end = (sbyte*)((nint)_Dest + (int)count);
      if (count > 0u)
      {
         memmove_s((void*)_Dest, count, (void*)_First, count);
      }

      result = end;
      return result;
   }

   /// <summary>
   /// Reads the raw byte position of a checked iterator, through the tagged overload and then
   /// ReadIteratorBytePointer.
   /// </summary>
   internal static unsafe sbyte* GetIteratorBytePointer(std.ByteIterator* _It)
   {
      sbyte* pointer = GetIteratorBytePointerTagged(_It, default(std._Different_checked_iterator_base_type_tag));
      return pointer;
   }

   /// <summary>
   /// Always returns a default scalar-pointer tag; neither argument is read.
   /// </summary>
   internal static unsafe std._Scalar_ptr_iterator_tag SelectDifferentPointerTag(std.ByteIterator* iter, sbyte** pointer)
   {
      return default(std._Scalar_ptr_iterator_tag);
   }

   /// <summary>
   /// Byte-for-byte the same copy as CopyBytesForwardWithAllocator: memmove_s of _Last minus _First
   /// bytes, and the end pointer after them is returned.
   /// </summary>
   internal static unsafe sbyte* CopyBytesForwardChecked(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.BlockHandle* allocator, 
      std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
   {
      uint count = (uint)(int)((nint)_Last - (nint)_First);
      sbyte* result;
      sbyte* end = (sbyte*)((nint)_Dest + (int)count);
      if (count > 0u)
      {
         memmove_s((void*)_Dest, count, (void*)_First, count);
      }

      result = end;
      return result;
   }

   internal static unsafe sbyte* GetIteratorBytePointerTagged(std.ByteIterator* _It, std._Different_checked_iterator_base_type_tag baseTag)
   {
      sbyte* pointer = ReadIteratorBytePointer(_It);
      return pointer;
   }

   /// <summary>
   /// The raw position lives at +4, right after the container link that the secure base keeps at
   /// offset 0.
   /// </summary>
   internal static unsafe sbyte* ReadIteratorBytePointer(std.ByteIterator* iter)
   {
      sbyte* pointer = *(sbyte**)((nint)iter + 4);
      return pointer;
   }

   /// <summary>
   /// Delegates the fill-assign of _Count copies of *_Val to AssignIntRangeCore.
   /// </summary>
   internal static unsafe void AssignIntRange(std.IntVector* vector, uint _Count, int* _Val)
   {
      AssignIntRangeCore(vector, _Count, _Val);
   }

   internal static unsafe std.StdStreamOperators* PassThroughSizeTraits(std.StdStreamOperators* traits) => 
      traits;


   /// <summary>
   /// Prepares an int vector with room for _Capacity elements. The first, last and end-of-storage
   /// pointers at +12, +16 and +20 are zeroed first, so a zero capacity leaves an empty vector and
   /// returns false. A capacity above GetVectorMaxSize goes to ThrowLengthError.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool ReserveIntVector(std.IntVector* vector, uint _Capacity)
   {
      *(int*)((nint)vector + 12) = 0;
      *(int*)((nint)vector + 16) = 0;
      *(int*)((nint)vector + 20) = 0;
      bool result;
      if (_Capacity == 0u)
      {
         result = false;
      }
      else
      {
         // The maximum element count comes from GetVectorMaxSize.
         if (GetVectorMaxSize(vector) < _Capacity)
         {
            ThrowLengthError();
         }
         else
         {
            *(int**)((nint)vector + 12) = AllocateIntBlock((std.StdHandleOperators*)((nint)vector + 8), _Capacity);
            *(int**)((nint)vector + 16) = *(int**)((nint)vector + 12);
            *(int*)((nint)vector + 20) = *(int*)((nint)vector + 12) + (int)_Capacity * 4;
         }

         // After a successful allocation the vector holds no elements yet: last equals first, and
         // end of storage is first plus capacity times 4 bytes. For example, capacity 5 at 0x2000
         // gives end 0x2014.
         result = true;
      }

      return result;
   }

   internal static unsafe std.StdHandleOperators* PassThroughIntAllocator(std.StdHandleOperators* allocator) => 
      allocator;

   /// <summary>
   /// Sets the string map to its empty state. A new head node at +24 is flagged nil, and the root,
   /// leftmost and rightmost links all point to it. The element count at +28 is set to zero.
   /// Lookups then start at a nil root and end on the head node at once.
   /// </summary>
   internal static unsafe void InitializeTreeHeader(std.StringMap* map)
   {
      *(int*)((nint)map + 24) = (int)CreateHeadNode(map);
      *SetNodeIsNilFlagOf((std.NodeEntry._Node*)*(int*)((nint)map + 24)) = 1;
      *(int*)StringMapRootLink(map) = *(int*)((nint)map + 24);
      *(int*)SetLeftmostLink(map) = *(int*)((nint)map + 24);
      *(int*)SetRightmostLink(map) = *(int*)((nint)map + 24);
      *(int*)((nint)map + 28) = 0;
   }

   /// <summary>
   /// Positions the iterator at the vector's first element, the pointer at +12, with range checks
   /// from SetVectorIteratorPosition.
   /// </summary>
   internal static unsafe std.IntVectorIterator* MakeVectorBeginIterator(std.IntVector* vector, std.IntVectorIterator* iter)
   {
      SetVectorIterator(iter, (int*)*(int*)((nint)vector + 12), (std._Container_base_aux*)vector);
      std.IntVectorIterator* result = iter;
      return result;
   }

   /// <summary>
   /// Positions the iterator at the vector's last position, the pointer at +16, which the inclusive
   /// upper bound check accepts.
   /// </summary>
   internal static unsafe std.IntVectorIterator* MakeVectorEndIterator(std.IntVector* vector, std.IntVectorIterator* iter)
   {
      SetVectorIterator(iter, (int*)*(int*)((nint)vector + 16), (std._Container_base_aux*)vector);
      std.IntVectorIterator* result = iter;
      return result;
   }

   /// <summary>
   /// Reads the limit from the allocator object at +8, through GetIntAllocatorMaxSize.
   /// </summary>
   internal static unsafe uint GetVectorMaxSize(std.IntVector* vector)
   {
      uint limit = GetIntAllocatorMaxSize((std.StdHandleOperators*)((nint)vector + 8));
      return limit;
   }

   /// <summary>
   /// Delegates inserting _Count copies of *_Val before _Where to InsertIntRangeCore.
   /// </summary>
   internal static unsafe void InsertIntRange(std.IntVector* vector, std.IntVectorConstIterator _Where, uint _Count, int* _Val)
   {
      InsertIntRangeCore(vector, _Where, _Count, _Val);
   }

   /// <summary>
   /// Allocates _Count ints with a null hint; the allocator argument is unused.
   /// </summary>
   internal static unsafe int* AllocateIntBlock(std.StdHandleOperators* allocator, uint _Count)
   {
      int* block = AllocateIntArray(_Count, null);
      return block;
   }

   internal static unsafe uint GetIntAllocatorMaxSize(std.StdHandleOperators* allocator)
   {
      // limit is positive, so it is always returned. ReserveIntVector compares requested
      // capacities against it.
      uint limit = 1073741823u;
      uint chosen;
      if (0u < limit)
      {
         chosen = limit;
      }
      else
      {
         chosen = 1u;
      }

      uint result = chosen;
      return result;
   }

   internal static unsafe std.IntVectorIterator* SetVectorIterator(std.IntVectorIterator* iter, int* _Ptr, std._Container_base_aux* _Pvector)
   {
      SetVectorIteratorPosition((std.IntVectorConstIterator*)iter, _Ptr, _Pvector);
      return iter;
   }

   /// <summary>
   /// Returns the negation of IsVectorIteratorEqual, so the same attachment checks apply.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool IsVectorIteratorNotEqual(std.IntVectorConstIterator* iter, std.IntVectorConstIterator* _Right)
   {
      int different;
      if (!IsVectorIteratorEqual(iter, _Right))
      {
         different = 1;
      }
      else
      {
         different = 0;
      }

      bool result = different != 0;
      return result;
   }

   /// <summary>
   /// Writes the set-node pointer held in _Val into the slot at _Ptr through ConstructSetNodeValue;
   /// the allocator argument is ignored.
   /// </summary>
   internal static unsafe void ConstructSetNodePointer(std.SetNodeHandleAllocator* allocator, std.NodeEntry._Node** _Ptr, std.NodeEntry._Node** _Val)
   {
      ConstructSetNodeValue(_Ptr, _Val);
   }

   /// <summary>
   /// Measures the reserved storage in ints, from first at +12 to end of storage at +20, not the
   /// occupied part. A null first pointer yields 0. For example, 0x1000 to 0x1028 is 40 bytes, and
   /// shifting right by 2 gives 10.
   /// </summary>
   internal static unsafe uint GetVectorCount(std.IntVector* vector)
   {
      int count;
      if (*(int*)((nint)vector + 12) == 0)
      {
         count = 0;
      }
      else
      {
         count = *(int*)((nint)vector + 20) - *(int*)((nint)vector + 12) >> 2;
      }

      uint result = (uint)count;
      return result;
   }

   /// <summary>
   /// Fills _Count ints starting at _Ptr with *_Val and returns the position after them. For
   /// example, 3 ints from 0x100 returns 0x10C.
   /// </summary>
   internal static unsafe int* FillIntRange(std.IntVector* vector, int* _Ptr, uint _Count, int* _Val)
   {
      FillIntsUninitialized(_Ptr, _Count, _Val, (std.StdHandleOperators*)((nint)vector + 8));
      int* end = (int*)((nint)_Ptr + (int)(_Count * 4u));
      return end;
   }

   /// <summary>
   /// Int-vector version of SetIteratorPosition. It detaches, then requires a non-null container
   /// with _Ptr between +12 and +16 inclusive. It then attaches the iterator and stores the
   /// position at +4.
   /// </summary>
   internal static unsafe std.IntVectorConstIterator* SetVectorIteratorPosition(std.IntVectorConstIterator* iter, int* _Ptr, std._Container_base_aux* _Pvector)
   {
      ResetVectorIteratorBase((std.IntIteratorBase*)iter);
      if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || 
         !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
      {
         _invalid_parameter_noinfo();
      }

      AttachIterator((std._Iterator_base_aux*)iter, _Pvector);
      *(int*)((nint)iter + 4) = (int)_Ptr;
      return iter;
   }

   /// <summary>
   /// Equal when the positions at +4 match. Comparing an unattached iterator, or iterators from
   /// different containers, calls the invalid-parameter handler first.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool IsVectorIteratorEqual(std.IntVectorConstIterator* iter, std.IntVectorConstIterator* _Right)
   {
      if (!IsIteratorAttached((std._Iterator_base_aux*)iter) || !IsSameContainer((std._Iterator_base_aux*)iter, (std._Iterator_base_aux*)_Right))
      {
         _invalid_parameter_noinfo();
      }

      int equal;
      if (*(int*)((nint)iter + 4) == *(int*)((nint)_Right + 4))
      {
         equal = 1;
      }
      else
      {
         equal = 0;
      }

      bool result = equal != 0;
      return result;
   }

   /// <summary>
   /// Resets through the secure base, which detaches the iterator.
   /// </summary>
   internal static unsafe std.IntIteratorBase* ResetVectorIteratorBase(std.IntIteratorBase* iter)
   {
      ResetVectorIteratorBaseSecure((std.IntIteratorSecureBase*)iter);
      return iter;
   }

   internal static unsafe std.IntIteratorSecureBase* ResetVectorIteratorBaseSecure(std.IntIteratorSecureBase* iter)
   {
      DetachIterator((std._Iterator_base_aux*)iter);
      return iter;
   }

   /// <summary>
   /// Returns the first allocator unchanged; the source argument is not read.
   /// </summary>
   internal static unsafe std.AllocatorHolder* PassThroughBlockIntAllocator(std.AllocatorHolder* allocator, std.StdHandleOperators* source)
   {
      return allocator;
   }

   internal static unsafe std.SetNodeHandleAllocator* PassThroughSetAllocator(std.SetNodeHandleAllocator* allocator, std.StdStreamOperators* source)
   {
      return allocator;
   }

   /// <summary>
   /// Copies the ints from _First to _Last to _Ptr, using the vector's allocator at +8, and returns
   /// the end of the copied range.
   /// </summary>
   internal static unsafe int* CopyIntsIntoVector(std.IntVector* vector, int* _First, int* _Last, int* _Ptr)
   {
      int* end = CopyIntsUninitialized(_First, _Last, _Ptr, (std.StdHandleOperators*)((nint)vector + 8));
      return end;
   }

   internal static unsafe std.SetNodeAllocator* PassThroughSetTreeAllocator(std.SetNodeAllocator* allocator, std.StdStreamOperators* source)
   {
      return allocator;
   }

   /// <summary>
   /// Set-node version of ConstructNodePointer: it places a 4-byte slot at _Ptr and stores the
   /// pointer from _Val when the slot is non-null.
   /// </summary>
   internal static unsafe void ConstructSetNodeValue(std.NodeEntry._Node** _Ptr, std.NodeEntry._Node** _Val)
   {
      std.NodeEntry._Node** slot;
      void* place = (void*)_Ptr;
      slot = (std.NodeEntry._Node**)PlacementAllocate(4u, place);
      if (slot != null)
      {
         *(int*)slot = *(int*)_Val;
      }
   }

   internal static unsafe std.AllocatorHolder* PassThroughBlockSizeAllocator(std.AllocatorHolder* allocator, std.StdStreamOperators* source)
   {
      return allocator;
   }

   /// <summary>
   /// Unwraps the raw int pointer stored in *_It, through the tagged overload.
   /// </summary>
   internal static unsafe int* UncheckedIntPointer(int** _It)
   {
      int* pointer = UncheckedIntPointerTagged(_It, default(std._Unchanged_checked_iterator_base_type_tag));
      return pointer;
   }

   internal static unsafe std.random_access_iterator_tag* SelectIntRandomAccessTag(std.random_access_iterator_tag* tag, int** first, int** second)
   {
      std.random_access_iterator_tag* result = tag;
      return result;
   }

   /// <summary>
   /// Forward copy of the ints from _First to _Last. The count is the byte distance shifted right
   /// by 2, so 12 bytes gives 3 ints. memmove_s moves count*4 bytes and tolerates overlap. The
   /// result is _Dest + count*4.
   /// </summary>
   internal static unsafe int* CopyIntsForward(int* _First, int* _Last, int* _Dest, std.random_access_iterator_tag category, 
      std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
   {
      int count = (int)((nint)_Last - (nint)_First >> 2);
      int* result;
      int* end = (int*)((nint)_Dest + count * 4);
      if (count > 0)
      {
         memmove_s((void*)_Dest, (uint)(count * 4), (void*)_First, (uint)(count * 4));
      }

      result = end;
      return result;
   }

   /// <summary>
   /// Assigns *_Val to every int from _First up to, but not including, _Last. Equal pointers mean
   /// no writes.
   /// </summary>
   internal static unsafe void FillIntsWithValue(int* _First, int* _Last, int* _Val)
   {
      while (_First != _Last)
      {
         *_First = *_Val;
         _First = (int*)((nint)_First + 4);
      }
   }

   internal static unsafe std._Undefined_move_tag SelectUndefinedMoveTag(int** pointer)
   {
      return default(std._Undefined_move_tag);
   }

   /// <summary>
   /// Forwards to FillIntsCountUnchecked; the allocator and tags are not used here.
   /// </summary>
   internal static unsafe void FillIntsCount(int* _First, uint _Count, int* _Val, std.StdHandleOperators* allocator, 
      std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
   {
      FillIntsCountUnchecked(_First, _Count, _Val);
   }

   internal static unsafe int* UncheckedIntPointerTagged(int** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
   {
      int* pointer = *(int**)_It;
      return pointer;
   }

   /// <summary>
   /// Ints are moved by copying: this forwards to CopyIntsUninitialized and returns its end
   /// pointer.
   /// </summary>
   internal static unsafe int* MoveIntsForward(int* _First, int* _Last, int* _Dest, std.StdHandleOperators* _Al, 
      std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
   {
      int* end = CopyIntsUninitialized(_First, _Last, _Dest, _Al);
      return end;
   }

   /// <summary>
   /// Copies the ints from _First to _Last so that the copy ends at _Dest, and returns where it
   /// begins. With 3 ints and _Dest 0x100, start is 0xF4 and 12 bytes are moved there. memmove_s
   /// handles overlap, which matters when shifting elements toward higher addresses within one
   /// vector.
   /// </summary>
   internal static unsafe int* CopyIntsBackward(int* _First, int* _Last, int* _Dest, std.random_access_iterator_tag category, 
      std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
   {
      int count = (int)((nint)_Last - (nint)_First >> 2);
      int* start = (int*)((nint)_Dest - count * 4);
      if (count > 0)
      {
         memmove_s((void*)start, (uint)(count * 4), (void*)_First, (uint)(count * 4));
      }

      int* result = start;
      return result;
   }

   internal static unsafe std.random_access_iterator_tag* SelectIntRandomTag(std.random_access_iterator_tag* tag, int** pointer)
   {
      std.random_access_iterator_tag* result = tag;
      return result;
   }

   /// <summary>
   /// Same forward int copy as CopyIntsForward, but the count is computed as an unsigned value and
   /// the allocator is not read.
   /// </summary>
   internal static unsafe int* CopyIntsForwardChecked(int* _First, int* _Last, int* _Dest, std.StdHandleOperators* allocator, 
      std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
   {
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      int* result;
      int* end = (int*)((nint)_Dest + (int)(count * 4u));
      if (count > 0u)
      {
         memmove_s((void*)_Dest, count * 4u, (void*)_First, count * 4u);
      }

      result = end;
      return result;
   }

   /// <summary>
   /// Writes *_Val into _Count consecutive ints from _First. A count of zero writes nothing.
   /// </summary>
   internal static unsafe void FillIntsCountChecked(int* _First, uint _Count, int* _Val, std._Range_checked_iterator_tag checkedTag)
   {
      while (0u < _Count)
      {
         _Count = _Count - 1u;
         *_First = *_Val;
         _First = (int*)((nint)_First + 4);
      }
   }

   /// <summary>
   /// Converts the stored millisecond value to days by dividing by 86,400,000 ms per day. For
   /// example, 43,200,000 ms gives 0.5.
   /// </summary>
   internal static unsafe double GetTimestampDays(ZdTimestamp* timestamp)
   {
      double days = GetTimestampMilliseconds(timestamp) / 8.64e+07;
      return days;
   }

   /// <summary>
   /// Only the fractional part of days is kept, and the whole-day part is dropped. For example,
   /// 2.25 gives fmod 0.25, and 0.25 × 86,400,000 gives 21,600,000 ms.
   /// </summary>
   internal static unsafe void SetTimestampDays(ZdTimestamp* timestamp, double days)
   {
      SetTimestampMilliseconds(timestamp, (uint)(fmod(days, 1d) * 8.64e+07));
   }

   /// <summary>
   /// Month is two ASCII digits at +8 and +9. Subtracting 528, which is 48×10 + 48 for two '0'
   /// characters, turns them into a number. For example, "11" gives 49×10 + 49 − 528 = 11.
   /// </summary>
   internal static unsafe ushort GetTimestampMonth(ZdTimestamp* timestamp)
   {
      ushort month = (ushort)(*(sbyte*)((nint)timestamp + 8) * 10 + *(sbyte*)((nint)timestamp + 9) - 528);
      return month;
   }

   /// <summary>
   /// The signed amount is converted to uint before adding. Under unchecked arithmetic a negative
   /// amount wraps, so the 32-bit sum ends up lower by that many seconds.
   /// </summary>
   internal static unsafe void AddTimestampSeconds(ZdTimestamp* timestamp, int uwAmt)
   {
      SetTimestampTotalSeconds(timestamp, GetTimestampTotalSeconds(timestamp) + (uint)uwAmt);
   }

   /// <summary>
   /// Day is two ASCII digits at +10 and +11, decoded the same way as the month.
   /// </summary>
   internal static unsafe ushort GetTimestampDay(ZdTimestamp* timestamp)
   {
      ushort day = (ushort)(*(sbyte*)((nint)timestamp + 10) * 10 + *(sbyte*)((nint)timestamp + 11) - 528);
      return day;
   }

   /// <summary>
   /// Hour is two ASCII digits at +12 and +13, decoded the same way as the month.
   /// </summary>
   internal static unsafe ushort GetTimestampHour(ZdTimestamp* timestamp)
   {
      ushort hour = (ushort)(*(sbyte*)((nint)timestamp + 12) * 10 + *(sbyte*)((nint)timestamp + 13) - 528);
      return hour;
   }

   /// <summary>
   /// Minute is two ASCII digits at +14 and +15, decoded the same way as the month.
   /// </summary>
   internal static unsafe ushort GetTimestampMinute(ZdTimestamp* timestamp)
   {
      ushort minute = (ushort)(*(sbyte*)((nint)timestamp + 14) * 10 + *(sbyte*)((nint)timestamp + 15) - 528);
      return minute;
   }

   /// <summary>
   /// Returns exactly what GetTimestampMonth returns.
   /// </summary>
   internal static unsafe ushort GetTimestampMonthAlt(ZdTimestamp* timestamp)
   {
      ushort month = GetTimestampMonth(timestamp);
      return month;
   }

   /// <summary>
   /// Second is two ASCII digits at +16 and +17, decoded the same way as the month.
   /// </summary>
   internal static unsafe ushort GetTimestampSecond(ZdTimestamp* timestamp)
   {
      ushort second = (ushort)(*(sbyte*)((nint)timestamp + 16) * 10 + *(sbyte*)((nint)timestamp + 17) - 528);
      return second;
   }

   /// <summary>
   /// Copies 8 bytes to +4, which covers the year digits at +4 to +7, the month at +8 and +9, and
   /// the day at +10 and +11, as the accessors read them.
   /// </summary>
   internal static unsafe void CopyTimestampDate(ZdTimestamp* timestamp, void* pDate)
   {
      memcpy((void*)((nint)timestamp + 4), pDate, 8u);
   }

   /// <summary>
   /// A year is a leap year when it is divisible by 4, unless it is divisible by 100 but not by
   /// 400. For example, 8 is a leap year, 100 is not, and 400 is.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool IsLeapYear(ushort uwYear)
   {
      int leap;
      if (uwYear % 4 == 0 && (uwYear % 100 != 0 || uwYear % 400 == 0))
      {
         leap = 1;
      }
      else
      {
         leap = 0;
      }

      bool result = leap != 0;
      return result;
   }

   /// <summary>
   /// Reads three ASCII digits at +18 to +20. 5328 is 48 × 111, the value of three '0' characters
   /// at their weights. For example, "123" gives 4900 + 500 + 51 − 5328 = 123.
   /// </summary>
   internal static unsafe ushort GetTimestampYear(ZdTimestamp* timestamp)
   {
      ushort year = (ushort)(*(sbyte*)((nint)timestamp + 18) * 100 + *(sbyte*)((nint)timestamp + 19) * 10 + *(sbyte*)((nint)timestamp + 20) - 5328);
      return year;
   }

   /// <summary>
   /// Reads four ASCII digits at +4 to +7. 53328 is 48 × 1111. For example, "0123" gives 48000 +
   /// 4900 + 500 + 51 − 53328 = 123.
   /// </summary>
   internal static unsafe ushort GetTimestampYearFull(ZdTimestamp* timestamp)
   {
      ushort year = (ushort)(*(sbyte*)((nint)timestamp + 4) * 1000 + *(sbyte*)((nint)timestamp + 5) * 100 + *(sbyte*)((nint)timestamp + 6) * 10 + *(sbyte*)((nint)timestamp + 7) - 53328);
      return year;
   }

   /// <summary>
   /// Splits a 64-bit time value into UTC calendar fields with the C runtime's _gmtime64.
   /// </summary>
   internal static unsafe CalendarTime* ToUtcTime(long* _Time)
      => _gmtime64(_Time);


   /// <summary>
   /// Splits a 64-bit time value into local calendar fields with _localtime64.
   /// </summary>
   internal static unsafe CalendarTime* ToLocalTime(long* _Time)
      => _localtime64(_Time);


   /// <summary>
   /// Returns the current time from _time64, which also stores it through _Time when that pointer
   /// is non-null.
   /// </summary>
   internal static unsafe long GetCurrentTime(long* _Time) => _time64(_Time);

   /// <summary>
   /// Clears the derived part first, then the base exception part, both addressed at +4 from the
   /// error object.
   /// </summary>
   internal static unsafe void ResetNotImplementedError(ZdNotImplementedError* error)
   {
      ClearNotImplementedErrorFields((ZdNotImplementedError*)((nint)error + 4));
      ClearExceptionFields((ZdException*)((nint)error + 4));
   }

   /// <summary>
   /// Self-assignment is skipped. SetExceptionMessage frees the old message before reading the new
   /// one, so copying an object onto itself would read freed text.
   /// </summary>
   internal static unsafe ZdException* AssignException(ZdException* exception, ZdException* rhs)
   {
      if ((nint)exception != (nint)rhs)
      {
         CopyExceptionFields(exception, rhs);
      }

      ZdException* result = exception;
      return result;
   }

   /// <summary>
   /// Copies each field through its setter: message at +4, module at +8, source at +12, and level
   /// at +16. The message setter makes its own copy of the text.
   /// </summary>
   internal static unsafe void CopyExceptionFields(ZdException* exception, ZdException* rhs)
   {
      SetExceptionMessage(exception, *(sbyte**)((nint)rhs + 4));
      SetExceptionModule(exception, *(sbyte**)((nint)rhs + 8));
      SetExceptionSource(exception, *(sbyte**)((nint)rhs + 12));
      SetExceptionLevel(exception, (ZdException.Level)(*(int*)((nint)rhs + 16)));
   }

   internal static unsafe sbyte* GetExceptionSource(ZdException* exception)
   {
      sbyte* source = *(sbyte**)((nint)exception + 12);
      return source;
   }

   internal static unsafe sbyte* GetExceptionMessage(ZdException* exception)
   {
      sbyte* message = *(sbyte**)((nint)exception + 4);
      return message;
   }

   internal static unsafe ZdException.Level GetExceptionLevel(ZdException* exception) 
      => (ZdException.Level)(*(int*)((nint)exception + 16));


   internal static unsafe sbyte* GetExceptionModule(ZdException* exception)
   {
      sbyte* module = *(sbyte**)((nint)exception + 8);
      return module;
   }

   /// <summary>
   /// Message and module are applied only when they are non-null, so a null keeps whatever is
   /// already stored. The level is always set.
   /// </summary>
   internal static unsafe void InitializeException(ZdException* exception, sbyte* varArgs, sbyte* sMessage, 
      sbyte* sSourceModule, ZdException.Level iLevel)
   {
      if (sMessage != null)
      {
         FormatExceptionMessage(exception, varArgs, sMessage);
      }

      if (sSourceModule != null)
      {
         SetExceptionModule(exception, sSourceModule);
      }

      SetExceptionLevel(exception, iLevel);
   }

   /// <summary>
   /// Frees the current message at +4, allocates strlen + 1 bytes for the terminator, and copies
   /// the new text in. sMessage must be non-null because strlen reads it, and it must not be the
   /// buffer just freed.
   /// </summary>
   internal static unsafe void SetExceptionMessage(ZdException* exception, sbyte* sMessage)
   {
      delete((void*)*(int*)((nint)exception + 4));
      sbyte* copy = (sbyte*)@new(strlen(sMessage) + 1u);
      *(sbyte**)((nint)exception + 4) = copy;
      strcpy((sbyte*)*(int*)((nint)exception + 4), sMessage);
   }

   internal static unsafe void SetExceptionLevel(ZdException* exception, ZdException.Level iLevel) => 
      *(int*)((nint)exception + 16) = (int)iLevel;


   /// <summary>
   /// Returns the same message pointer at +4 as GetExceptionMessage.
   /// </summary>
   internal static unsafe sbyte* GetExceptionText(ZdException* exception)
   {
      sbyte* text = *(sbyte**)((nint)exception + 4);
      return text;
   }

   /// <summary>
   /// Clears the file-exception part, then the base exception part, both addressed at +8.
   /// </summary>
   internal static unsafe void ResetFileException(ZdFileException* exception)
   {
      ClearFileExceptionFields((ZdFileException*)((nint)exception + 8));
      ClearExceptionFields((ZdException*)((nint)exception + 8));
   }

   /// <summary>
   /// Like AssignException, it copies only when the two objects are distinct.
   /// </summary>
   internal static unsafe ZdFileException* AssignFileException(ZdFileException* exception, ZdFileException* rhs)
   {
      if ((nint)exception != (nint)rhs)
      {
         CopyFileExceptionFields(exception, rhs);
      }

      ZdFileException* result = exception;
      return result;
   }

   /// <summary>
   /// The name is stored at +4 of the file exception.
   /// </summary>
   internal static unsafe sbyte* GetFileExceptionName(ZdFileException* exception)
   {
      sbyte* name = *(sbyte**)((nint)exception + 4);
      return name;
   }

   /// <summary>
   /// Teardown order: the empty own-part reset at +8, then the file part at +36, then the base
   /// exception at +8.
   /// </summary>
   internal static unsafe void ResetLreclException(ZdLRECLException* exception)
   {
      ResetLrecLBase((ZdLRECLException*)((nint)exception + 8));
      ClearFileExceptionFields((ZdFileException*)((nint)exception + 36));
      ClearExceptionFields((ZdException*)((nint)exception + 8));
   }

   /// <summary>
   /// Has no effect.
   /// </summary>
   internal static unsafe void ResetLrecLBase(ZdLRECLException* exception)
   {
   }

   /// <summary>
   /// Copies only when source and target differ, like the other assignment helpers.
   /// </summary>
   internal static unsafe ZdLRECLException* AssignLrecLException(ZdLRECLException* exception, ZdLRECLException* rhs)
   {
      if ((nint)exception != (nint)rhs)
      {
         CopyLrecLExceptionFields(exception, rhs);
      }

      ZdLRECLException* result = exception;
      return result;
   }

   /// <summary>
   /// The record length value is stored at +4.
   /// </summary>
   internal static unsafe int GetLrecl(ZdLRECLException* exception)
   {
      int lrecl = *(int*)((nint)exception + 4);
      return lrecl;
   }

   internal static unsafe void ClearLrecl(ZdLRECLException* exception) => *(int*)((nint)exception + 4) = 0;


   internal static unsafe void SetLrecl(ZdLRECLException* exception, int lLRECL) => *(int*)((nint)exception + 4) = lLRECL;

   /// <summary>
   /// Returns the result of NativeFindChar for _Str and _Ch.
   /// </summary>
   internal static unsafe sbyte* FindCharInString(sbyte* _Str, int _Ch)
   {
      sbyte* found = NativeFindChar(_Str, _Ch);
      return found;
   }

   /// <summary>
   /// Returns the result of NativeFindSubstring for _Str and _SubStr.
   /// </summary>
   internal static unsafe sbyte* FindSubstring(sbyte* _Str, sbyte* _SubStr)
   {
      sbyte* found = NativeFindSubstring(_Str, _SubStr);
      return found;
   }

   /// <summary>
   /// Compares only the first word of each iterator, the container link. True means both belong to
   /// the same container, whatever their positions.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool IsSecureIteratorEqual(std._Iterator_base_secure* iter, std._Iterator_base_secure* _Other)
   {
      int sameContainer;
      if (*(int*)iter == *(int*)_Other)
      {
         sameContainer = 1;
      }
      else
      {
         sameContainer = 0;
      }

      bool result = sameContainer != 0;
      return result;
   }

   /// <summary>
   /// True when the container link at offset 0 is non-zero.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool IsSecureIteratorValid(std._Iterator_base_secure* iter) => 
      *(int*)iter != 0;


   /// <summary>
   /// Forwards to the three-argument overload, passing the byte stored at +84 of the line as the
   /// extra argument.
   /// </summary>
   internal static unsafe void SetFormatLineValue(ZdFormatLine* line, sbyte* sValue) => 
      SetFormatLineValue(line, sValue, *(sbyte*)((nint)line + 84));


   /// <summary>
   /// Resizes the line container at +36 of the format to zero entries.
   /// </summary>
   internal static unsafe void ResetFormatLines(ZdFormat* format)
      => ResizeLineContainer((std.LineContainer*)((nint)format + 36), 0u);

   /// <summary>
   /// The signed index is converted to uint before GetLineAt looks it up in the container at +36.
   /// The result is then passed to GetLineSecondaryRange.
   /// </summary>
   internal static unsafe std.VectorProxy* GetFormatLine(ZdFormat* format, int lLineIndex) => 
      GetLineSecondaryRange(GetLineAt((std.LineContainer*)((nint)format + 36), (uint)lLineIndex));
}
