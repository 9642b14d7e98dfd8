/*
 * Declares a small typed view of Excel's object model so code can walk from the application to
 * workbooks, sheets, ranges, comments, shapes, charts and tables; enums carrying Excel constant
 * values close the file. Navigation runs top-down: Application.ActiveWorkbook gives a _Workbook.
 * Its Worksheets collection gives a Worksheet by position or name. The sheet yields UsedRange,
 * get_Range, Comments, Shapes, ChartObjects or ListObjects. A Range leads back up through its
 * Worksheet property and down again through Cells, Rows and EntireColumn. Several members return
 * plain object where Excel hands back a variant or a late-bound object, leaving the cast to the
 * caller.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// These are local equivalents of Excel interop types, public so that other assemblies can
    /// use and implement them; the Guid matches the Excel type of the same name. Being
    /// dispatch-only, calls bind by DispId, so every DispId must match Excel's and only the
    /// declared members can be called.
    /// </summary>
    [ComImport, DefaultMember("_Default"), Guid("000208D0-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ChartObjects : IEnumerable
    {
        /// <summary>
        /// The result is typed as object, so a cast to ChartObject is needed to reach Delete or
        /// Activate.
        /// </summary>
        [DispId(0xaa), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// Count binds to DispId 0x76, the id every Count member in this file uses.
        /// </summary>
        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x76)] get; }
    }

    [ComImport, Guid("000208CF-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ChartObject
    {
        /// <summary>
        /// Delete binds to DispId 0x75, shared by every Delete here, and returns Excel's variant
        /// result as object.
        /// </summary>
        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Delete();

        /// <summary>
        /// DispId 0x130 is also the Activate id on the workbook and worksheet interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x130)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Activate();
    }

    [ComImport, Guid("00024427-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Comment
    {
        object Parent
        {
            // Excel gives the Range the comment is attached to, as a bare IDispatch; cast it to
            // Range to find the cell.
            [DispId(150), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Setting false hides the note but keeps it on the cell, unlike Delete, which removes it.
        /// </summary>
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

    [ComImport, Guid("00024426-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Comments : IEnumerable
    {
        /// <summary>
        /// Binds to the collection's default member, DispId 0. Positions count from 1, as in
        /// Excel's other collections.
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

    [ComImport, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : IEnumerable
    {
        /// <summary>
        /// With RowIndex and ColumnIndex this reaches a cell relative to the range's top-left
        /// corner. On a range starting at B2, (2, 3) moves down one row and right two columns to
        /// D3.
        /// </summary>
        [DispId(0), SpecialName, MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get__Default(
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex);

        /// <summary>
        /// The value to store comes last, after the two indexes, and is written into the cell they
        /// address.
        /// </summary>
        [DispId(0), SpecialName, MethodImpl(MethodImplOptions.PreserveSig)]
        void set__Default(
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object value);

        /// <summary>
        /// Declared as an indexer because Excel's Address takes arguments. With RowAbsolute and
        /// ColumnAbsolute left missing, Excel returns an absolute address such as $A$1:$C$5.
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

        /// <summary>
        /// Cells gives the same cells again as a Range, so they can be indexed or enumerated one at
        /// a time.
        /// </summary>
        Range Cells
        {
            [DispId(0xee), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// Shift says which way the remaining cells move. Left missing, Excel picks the direction
        /// from the shape of the range.
        /// </summary>
        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Delete([In, Optional, MarshalAs(UnmanagedType.Struct)] object Shift);

        /// <summary>
        /// Widens the range to whole columns, so B2:C3 becomes B:C.
        /// </summary>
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

        /// <summary>
        /// Splits merged areas within the range back into single cells.
        /// </summary>
        [DispId(0x568), MethodImpl(MethodImplOptions.PreserveSig)]
        void UnMerge();

        /// <summary>
        /// A variant rather than bool, because Excel returns Null when only part of the range is
        /// merged. That Null reaches .NET as DBNull.Value, so a direct cast to bool fails in that
        /// case.
        /// </summary>
        object MergeCells
        {
            [DispId(0xd0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0xd0), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Counting Rows gives the row count: 5 for A1:C5, while the range's own Count is 15.
        /// </summary>
        Range Rows
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x102)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Excel only selects a range on the active sheet, so the sheet has to be activated first.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0xeb)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Select();

        /// <summary>
        /// Keeps only the cells of one XlCellType; Value narrows constants or formulas by kind.
        /// When nothing matches, Excel raises an error instead of returning an empty range.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x19a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range SpecialCells([In] XlCellType Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Value);

        /// <summary>
        /// For one cell this returns that cell's value. For several cells it returns a
        /// two-dimensional object array whose indexes start at 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), SpecialName, DispId(6)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value([In, Optional, MarshalAs(UnmanagedType.Struct)] object RangeValueDataType);

        /// <summary>
        /// The data type comes first and the new value last. A two-dimensional array fills a block
        /// of cells of the same size.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(6), SpecialName]
        void set_Value([In, Optional, MarshalAs(UnmanagedType.Struct)] object RangeValueDataType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object value);

        /// <summary>
        /// Row and Column give the 1-based position of the top-left cell, so C2:E9 gives 2 and 3.
        /// </summary>
        int Row { [DispId(0x101), MethodImpl(MethodImplOptions.PreserveSig)] get; }

        int Column { [DispId(0xf0), MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// Unlike Value, Value2 gives dates and currency as plain doubles, so date cells come back
        /// as serial numbers.
        /// </summary>
        object Value2
        {
            [DispId(0x56c), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0x56c), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Read-only; gives the value as displayed, with its number format applied. For several
        /// cells Excel returns Null unless every cell shows the same text.
        /// </summary>
        object Text
        {
            [DispId(0x8a), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        Worksheet Worksheet
        {
            [DispId(0x15c), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Font and Interior each declare only Color, at DispId 0x63, held as a variant. It is commonly
    /// a number packed as red + green*256 + blue*65536, so pure blue is 16711680.
    /// </summary>
    [ComImport, Guid("0002084D-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Font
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

    /// <summary>
    /// Setting Color here paints the background fill of the cells, not their text.
    /// </summary>
    [ComImport, Guid("00020870-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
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

    [ComImport, DefaultMember("_Default"), Guid("00024470-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ListObjects : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the COM _NewEnum id. The custom marshaler wraps the IEnumVARIANT that Excel
        /// returns as an IEnumerator, so foreach works over the tables.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [ComImport, Guid("00024471-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Default")]
    public interface ListObject
    {
        /// <summary>
        /// Readable and writable through DispId 110 (0x6e), the same id as Worksheet.Name and
        /// Shape.Name.
        /// </summary>
        string Name
        {
            [DispId(110), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(110), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Spans the whole table, header row included.
        /// </summary>
        Range Range
        {
            [DispId(0xc5), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Removes the table along with the data in its cells.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x75)]
        void Delete();
    }

    /// <summary>
    /// The root of the chain: ActiveWorkbook and WorksheetFunction lead down from here. Union joins
    /// two ranges on one sheet into a single Range that need not be contiguous.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        _Workbook ActiveWorkbook
        {
            // Excel gives null when no workbook is open.
            [DispId(0x134), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        WorksheetFunction WorksheetFunction
        {
            [DispId(0x5a0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Excel takes up to thirty ranges; only the two that callers pass are declared.
        /// </summary>
        [DispId(0x30b), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Union([In, MarshalAs(UnmanagedType.Interface)] Range Arg1, [In, MarshalAs(UnmanagedType.Interface)] Range Arg2);
    }

    /// <summary>
    /// CountA returns a double even for a count, such as 3.0 for three non-empty cells. A formula
    /// that yields empty text still counts as non-empty.
    /// </summary>
    [ComImport, Guid("00020845-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface WorksheetFunction
    {
        /// <summary>
        /// Counts the cells that are not empty; only the first of Excel's thirty arguments is
        /// declared.
        /// </summary>
        [DispId(0x40a9), MethodImpl(MethodImplOptions.PreserveSig)]
        double CountA([In, MarshalAs(UnmanagedType.Struct)] object Arg1);
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Workbook
    {
        /// <summary>
        /// Leads from a workbook back to the running Excel instance, for example to reach Union.
        /// </summary>
        Application Application
        {
            [DispId(0x94), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// This collection holds worksheets only; chart sheets are left out.
        /// </summary>
        Sheets Worksheets
        {
            [DispId(0x1ee), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Comes back late-bound; callers cast it to Microsoft.Office.Core.DocumentProperties.
        /// </summary>
        object BuiltinDocumentProperties
        {
            [DispId(0x498), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x130), MethodImpl(MethodImplOptions.PreserveSig)]
        void Activate();
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Worksheet
    {
        /// <summary>
        /// The tab caption. Excel rejects names longer than 31 characters or holding any of : \ / ?
        /// * [ ].
        /// </summary>
        string Name
        {
            [DispId(0x6e), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0x6e), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The 1-based tab position of the sheet.
        /// </summary>
        int Index { [DispId(0x1e6), MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// Excel refuses to delete a workbook's last visible sheet.
        /// </summary>
        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();

        [DispId(0x130), MethodImpl(MethodImplOptions.PreserveSig)]
        void Activate();

        /// <summary>
        /// The sheet's cell comments, indexed from 1.
        /// </summary>
        Comments Comments
        {
            [DispId(0x23f), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Embedded charts and cell comments also appear here as shapes; Shape.Type tells them
        /// apart.
        /// </summary>
        Shapes Shapes
        {
            [DispId(0x561), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Called with a missing Index it returns the ChartObjects collection, else one ChartObject.
        /// </summary>
        [DispId(0x424), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ChartObjects([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        ListObjects ListObjects
        {
            [DispId(0x8d3), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Runs from the first to the last cell Excel has recorded as used, including formatted but
        /// empty cells. So it may start below A1 or reach past the data.
        /// </summary>
        Range UsedRange
        {
            [DispId(0x19c), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Range is a parameterized property, so it is declared as its get_ method; Cell1 takes an
        /// A1 address such as "A1:B5" or "A1,C5".
        /// </summary>
        [DispId(0xc5), SpecialName, MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range get_Range([In, MarshalAs(UnmanagedType.Struct)] object Cell1, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Cell2);
    }

    /// <summary>
    /// Reuses _Worksheet's Guid and adds no members. The plain name is what the Sheets indexer
    /// returns.
    /// </summary>
    [ComImport, Guid("000208D8-0000-0000-C000-000000000046")]
    public interface Worksheet : _Worksheet
    {
    }

    [ComImport, Guid("000208D7-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Sheets : IEnumerable
    {
        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// Adds a worksheet before or after the given sheet; with both missing it goes before the
        /// active sheet.
        /// </summary>
        [DispId(0xb5), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] object After, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Count, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        /// <summary>
        /// Index is a 1-based position or a sheet name.
        /// </summary>
        [IndexerName("_Default")]
        Worksheet this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    [ComImport, Guid("0002443A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Shapes
    {
        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// Index is a 1-based position or a shape name.
        /// </summary>
        [DispId(0xaa), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Shape Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
    }

    [ComImport, Guid("00024439-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Shape
    {
        string Name
        {
            [DispId(0x6e), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Passing false for Replace adds the shape to the current selection. Left missing, the
        /// selection is replaced.
        /// </summary>
        [DispId(0xeb), MethodImpl(MethodImplOptions.PreserveSig)]
        void Select([In, Optional, MarshalAs(UnmanagedType.Struct)] object Replace);

        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();

        /// <summary>
        /// Matches MsoShapeType values, so 3 means msoChart and 4 means msoComment.
        /// </summary>
        Microsoft.Office.Core.MsoShapeType Type { [DispId(0x6c), MethodImpl(MethodImplOptions.PreserveSig)] get; }
    }

    /// <summary>
    /// Passing xlR1C1 to Address gives text like R1C1:R5C3 instead of $A$1:$C$5.
    /// </summary>
    public enum XlReferenceStyle
    {
        xlA1 = 1,
        xlR1C1 = -4150
    }

    /// <summary>
    /// Kinds accepted by SpecialCells: typed constant values, cells holding formulas, and empty
    /// cells within the range.
    /// </summary>
    public enum XlCellType
    {
        xlCellTypeConstants = 2,
        xlCellTypeFormulas = -4123,
        xlCellTypeBlanks = 4
    }

    /// <summary>
    /// Values for Excel's ColorIndex properties: None removes the colour and Automatic uses Excel's
    /// default.
    /// </summary>
    public enum XlColorIndex
    {
        xlColorIndexNone = -4142,
        xlColorIndexAutomatic = -4105
    }
}
