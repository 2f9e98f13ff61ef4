/*
 * Declares two Word automation interfaces for calling into the Word COM server. Documents exposes
 * Open, which returns a Document; InlineShape exposes its range, size, deletion and alternative
 * text. Both are ComImport with TypeIdentifier, so the runtime matches them to the real Word types
 * by GUID. Each member carries the DispId the server uses to identify it, and every call is
 * forwarded to the COM object rather than run in managed code.
 */
using Microsoft.Office.Interop.Word;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Because it inherits the non-generic IEnumerable, a foreach over Documents yields untyped
    /// objects that must be cast.
    /// </summary>
    [ComImport, Guid("0002096C-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("Item")]
    public interface Documents : IEnumerable
    {
        /// <summary>
        /// Every argument crosses by reference as a VARIANT. FileName is the only required one; C#
        /// lets callers omit the optional ones on a COM interface and passes Type.Missing for them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Document Open([In, MarshalAs(UnmanagedType.Struct)] ref object FileName, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object ConfirmConversions, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object AddToRecentFiles, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object PasswordDocument, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object PasswordTemplate, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Revert, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object WritePasswordDocument, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object WritePasswordTemplate, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Format, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Encoding, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Visible, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object OpenAndRepair, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object DocumentDirection, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object NoEncodingDialog, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object XMLTransform);
    }
    [ComImport, Guid("000209A8-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface InlineShape
    {
        [DispId(2)]
        Range Range
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Height and Width are single-precision, and each setter sends the new value straight to
        /// the server.
        /// </summary>
        [DispId(8)]
        float Height
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            [param: In]
            set;
        }
        [DispId(9)]
        float Width
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            [param: In]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(102)]
        void Delete();
        /// <summary>
        /// The text crosses as a BSTR in both directions.
        /// </summary>
        [DispId(131)]
        string AlternativeText
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(131)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(131)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
