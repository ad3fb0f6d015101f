// Layout types of Module1's container code (32-bit build): pointer, tag and iterator types.
// Sizes follow the offsets Module1 uses; on a 64-bit runtime no job runs through the code that
// stores pointers in their 4-byte slots.
namespace std
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// These empty types carry only a size; Size fixes sizeof and so the stride of any pointer
    /// arithmetic over them, matching the offsets Module1 uses.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct _Aux_cont { }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct _Container_base_aux { }

    /// <summary>
    /// Without a Size attribute an empty struct has sizeof 1 in C#, so these types describe no
    /// layout and act only as distinct types.
    /// </summary>
    internal struct _Different_checked_iterator_base_type_tag { }

    internal struct _Iterator_base_aux { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct _Iterator_base_secure { }

    internal struct _Nonscalar_ptr_iterator_tag { }

    internal struct _Range_checked_iterator_tag { }

    internal struct _Scalar_ptr_iterator_tag { }

    internal struct _Unchanged_checked_iterator_base_type_tag { }

    internal struct _Undefined_move_tag { }

    internal struct AllocatorHolder { }

    internal struct BlockHandle { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct BufferCursor { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ByteContainer { }

    /// <summary>
    /// Two 4-byte integers, 8 bytes in all like the 8-byte iterator types here, hold the container
    /// and element addresses; an address wider than 32 bits would not fit, which is why the file
    /// header rules out 64-bit runs through this code.
    /// </summary>
    internal struct ByteIterator
    {
        internal int _Mycont;
        internal int _Myptr;
    }

    internal struct ByteIteratorBase { }

    internal struct ByteIteratorSecureBase { }

    /// <summary>
    /// Several containers here share the 24-byte size, so their blocks are interchangeable in size
    /// only, not in meaning.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct CharBuffer { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CheckedIterator { }

    internal struct ConstIteratorBase { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ContainerStorage { }

    /// <summary>
    /// A 32-byte block, the same size as SortedTree and StringMap.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct EntryValue { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct SecureCharIterator { }

    internal struct forward_iterator_tag { }

    internal struct IntIterator { }

    internal struct IntIteratorBase { }

    internal struct IntIteratorSecureBase { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct IntVector { }

    internal struct IntVectorAux { }

    /// <summary>
    /// Same two-slot layout as ByteIterator, so the same 32-bit address limit applies.
    /// </summary>
    internal struct IntVectorConstIterator
    {
        internal int _Mycont;
        internal int _Myptr;
    }

    internal struct IntVectorImpl { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IntVectorIterator { }

    internal struct IteratorAdapter { }

    internal struct IteratorBase { }

    internal struct IteratorBase2 { }

    internal struct IteratorBaseAdapter { }

    internal struct IteratorCore { }

    internal struct IteratorCoreBase { }

    internal struct IteratorHandle { }

    internal struct IteratorWrapper { }

    internal struct KeyCompare { }

    /// <summary>
    /// The 36-byte size is fixed here; no field offsets are declared, so offsets inside it come
    /// only from Module1's own arithmetic.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 36)]
    internal struct KeyValuePair { }

    internal struct LessComparer { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct LineContainer { }

    internal struct LineIterator
    {
        internal int _Mycont;
        internal int _Myptr;
    }

    internal struct ListNodeBase { }

    internal struct ListNodeHandle { }

    internal struct LocaleCursor { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct MutableLineIterator { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct MutableRangeIterator { }

    internal struct NativeLocale { }

    internal struct NodeAllocator { }

    internal struct NodeEntry
    {
        /// <summary>
        /// The nested _Node is 52 bytes, the same as TreeNode._Node; nesting keeps the two node
        /// types apart although they share a name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 52)]
        internal struct _Node { }
    }

    internal struct NodeHandleAllocator { }

    internal struct ByteAuxBlockOwner { }

    internal struct AuxBlockOwner { }

    internal struct PointerIterator
    {
        internal int _Mycont;
        internal int _Myptr;
    }

    internal struct random_access_iterator_tag { }

    internal struct RangeAdapter { }

    internal struct RangeAdapterBase { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct RangeContainer { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct RangeIterator { }

    internal struct RangeOwner { }

    internal struct RangeOwnerBase { }

    internal struct SetNodeAllocator { }

    internal struct SetNodeHandleAllocator { }

    internal struct SortedMap { }

    /// <summary>
    /// Both nested iterators are 8 bytes, that is two 4-byte slots like the iterator pairs above.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct SortedTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct iterator { }
    }

    internal struct StdFacetOperators { }

    internal struct StdFormatOperators { }

    internal struct StdHandleOperators { }

    internal struct StdListOperators { }

    internal struct StdNumericOperators { }

    internal struct StdObjectOperators { }

    internal struct StdOwnerOperators { }

    internal struct StdStreamOperators { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct StringContainer { }

    internal struct StringCursor { }

    internal struct StringIterator { }

    /// <summary>
    /// The same 32-byte layout with 8-byte iterators as SortedTree.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct StringMap
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct iterator { }
    }

    internal struct StringVectorAux { }

    internal struct StringVectorImpl { }

    internal struct TreeAllocBase { }

    internal struct TreeHeadBase { }

    internal struct TreeLinkBase { }

    internal struct TreeNode
    {
        [StructLayout(LayoutKind.Sequential, Size = 52)]
        internal struct _Node { }
    }

    internal struct TreeRootBase { }

    /// <summary>
    /// 28 bytes, the same size as _Container_base_aux.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct VectorProxy { }

}
