namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// These are local equivalents of Excel interop types. TypeIdentifier together with the
    /// matching Guid makes each one interchangeable with the Excel type of the same name. Being
    /// dispatch-only, calls bind by DispId, so every DispId must match Excel's and only the
    /// declared members can be called.
    /// </summary>
    [ComImport, TypeIdentifier, DefaultMember("_Default"), Guid("000208D0-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ChartObjects : IEnumerable
    {
        /// <summary>
        /// Index is marshaled as a VARIANT. The IDispatch result comes back as object and needs a
        /// cast, for example to ChartObject.
        /// </summary>
        [DispId(0xaa), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x76)] get; }
    }

    [ComImport, Guid("000208CF-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ChartObject
    {
        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Delete();

        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x130)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Activate();
    }

    [ComImport, TypeIdentifier, Guid("00024427-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Comment
    {
        object Parent
        {
            [DispId(150), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        bool Visible
        {
            [DispId(0x22e), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(0x22e), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();
    }

    [ComImport, Guid("00024426-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Comments : IEnumerable
    {
        /// <summary>
        /// Excel collections are 1-based, so this[1] is the first comment.
        /// </summary>
        [IndexerName("_Default")]
        Comment this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig)] get; }
    }

    [ComImport, TypeIdentifier, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : IEnumerable
    {
        /// <summary>
        /// The default property takes two arguments, so it is declared as a get/set method pair on
        /// DispId 0 instead of a C# property. Omitted optional arguments are sent as missing.
        /// </summary>
        [DispId(0), SpecialName, MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get__Default(
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex);

        [DispId(0), SpecialName, MethodImpl(MethodImplOptions.PreserveSig)]
        void set__Default(
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object value);

        /// <summary>
        /// IndexerName exposes this parameterized property as Address (DispId 0xec). ReferenceStyle
        /// defaults to xlA1, and the other arguments may be omitted.
        /// </summary>
        [IndexerName("Address")]
        string this[
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object RowAbsolute,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnAbsolute,
            [In, Optional, DefaultParameterValue(XlReferenceStyle.xlA1)] XlReferenceStyle ReferenceStyle,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object External,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object RelativeTo
        ]
        {
            [DispId(0xec), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        Range Cells
        {
            [DispId(0xee), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Count is DispId 0x76 and Delete is 0x75 on every interface here. Color is 0x63 on both
        /// Font and Interior.
        /// </summary>
        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig)] get; }

        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Delete([In, Optional, MarshalAs(UnmanagedType.Struct)] object Shift);

        Range EntireColumn
        {
            [DispId(0xf6), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Font Font
        {
            [DispId(0x92), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Interior Interior
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x81)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x568), MethodImpl(MethodImplOptions.PreserveSig)]
        void UnMerge();

        object MergeCells
        {
            [DispId(0xd0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0xd0), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        Range Rows
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x102)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0xeb)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Select();

        /// <summary>
        /// XlCellType selects which cells to return. Value is an optional VARIANT filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x19a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range SpecialCells([In] XlCellType Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Value);

        /// <summary>
        /// Value has an optional RangeValueDataType argument, so it is declared as get_/set_
        /// methods on DispId 6. The value to store is the last argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), SpecialName, DispId(6)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value([In, Optional, MarshalAs(UnmanagedType.Struct)] object RangeValueDataType);

        [MethodImpl(MethodImplOptions.PreserveSig), DispId(6), SpecialName]
        void set_Value([In, Optional, MarshalAs(UnmanagedType.Struct)] object RangeValueDataType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object value);
    }

    [ComImport, Guid("0002084D-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Font
    {
        /// <summary>
        /// Color is a VARIANT, so set it with a boxed number.
        /// </summary>
        object Color
        {
            [DispId(0x63), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0x63), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    [ComImport, Guid("00020870-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Interior
    {
        object Color
        {
            [DispId(0x63), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0x63), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    [ComImport, TypeIdentifier, DefaultMember("_Default"), Guid("00024470-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ListObjects : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard enumerator id. The custom marshaler turns Excel's enumerator
        /// into an IEnumerator so foreach works. new replaces IEnumerable.GetEnumerator.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [ComImport, Guid("00024471-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Default")]
    public interface ListObject
    {
        string Name
        {
            [DispId(110), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(110), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        Range Range
        {
            [DispId(0xc5), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x75)]
        void Delete();
    }
}
