namespace Microsoft.Office.Core
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Collection of the built-in and custom defined document properties of a document.
    /// </summary>
    [ComImport, Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
    public interface DocumentProperties : IEnumerable
    {
        /// <summary>
        /// There is no InterfaceType attribute, so this interface is treated as dual and calls bind
        /// by vtable slot. The order and number of declared members must not change.
        /// </summary>
        DocumentProperty this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            // LCIDConversion(1) passes the locale id as the second unmanaged argument, after
            // Index.
            [LCIDConversion(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        int Count { get; }
    }

    /// <summary>
    /// Describes the properties of built-in and custom defined document properties for a single document's properties.
    /// </summary>
    [ComImport]
    [Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    [DefaultMember("Value")]
    public interface DocumentProperty
    {
        /// <summary>
        /// Gets or sets a value indicating the name of this document property.
        /// </summary>
        string Name
        {
            // LCIDConversion(0) passes the locale id as the first unmanaged argument, ahead of any
            // value.
            [LCIDConversion(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [LCIDConversion(0)]
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating the value of the document property.
        /// </summary>
        object Value
        {
            // Value is the default member, so late-bound code can read the property without naming
            // Value.
            [return: MarshalAs(UnmanagedType.Struct)]
            [LCIDConversion(0)]
            get;

            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [LCIDConversion(0)]
            set;
        }
    }
}
