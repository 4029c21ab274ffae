/*
 * Declares a subset of the Excel COM object model: application, workbook collection, workbook,
 * sheet collection, worksheet and range, plus a few enumerations. Every interface is marked
 * ComImport with a GUID and TypeIdentifier, so the runtime treats it as type-equivalent to any
 * other declaration with the same GUID and name. Calls go through IDispatch using the DispId on
 * each member. Control runs from Application.Workbooks to Open or Add, then through
 * Workbook.Sheets to a worksheet. The worksheet's Cells or Range indexer yields Range objects that
 * are read or written through Value and Value2.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Worksheet shares this GUID and adds no members, so every worksheet call is one declared
    /// here.
    /// </summary>
    [ComImport()]
    [TypeIdentifier()]
    [Guid("000208D8-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Worksheet
    {
        /// <summary>
        /// LCIDConversion(0) means the unmanaged call takes the caller's locale ID as its only
        /// argument, so Activate has no parameters on the managed side.
        /// </summary>
        [DispId(304)]
        [LCIDConversion(0)]
        void Activate();
        /// <summary>
        /// Both arguments are VARIANTs and may be omitted with Type.Missing; the locale ID goes in
        /// as the third unmanaged argument, at index 2.
        /// </summary>
        [DispId(551)]
        [LCIDConversion(2)]
        void Copy([In][Optional][MarshalAs(UnmanagedType.Struct)] object Before, [In][Optional][MarshalAs(UnmanagedType.Struct)] object After);
        /// <summary>
        /// Name is read and written as a BSTR, with one DispId shared by get and set.
        /// </summary>
        string Name { [DispId(110)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(110)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Values come from XlSheetVisibility, where visible is -1, hidden 0 and very hidden 2, so
        /// a plain 1 is not "visible"; the locale ID is the only extra argument on both accessors.
        /// </summary>
        XlSheetVisibility Visible { [LCIDConversion(0)] [DispId(558)] get; [DispId(558)] [LCIDConversion(0)] [param: In] set; }
        /// <summary>
        /// Cells returns a Range covering every cell of the sheet, which callers index to reach
        /// single cells.
        /// </summary>
        Range Cells { [DispId(238)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// IndexerName exposes this indexer as the Range property, so sheet["A1"] or sheet["A1",
        /// "C3"] resolves through DispId 197 to a Range; Cell2 is optional.
        /// </summary>
        [IndexerName("Range")]
        Range this[[In][MarshalAs(UnmanagedType.Struct)] object Cell1, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Cell2] { [DispId(197)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// DefaultMember names _Default as the default member, and IEnumerable lets foreach walk the
    /// open workbooks.
    /// </summary>
    [ComImport()]
    [TypeIdentifier()]
    [DefaultMember("_Default")]
    [Guid("000208DB-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// Add creates a workbook, from Template when given, e.g. an XlWBATemplate value; the
        /// locale ID goes in at index 1, after Template.
        /// </summary>
        [LCIDConversion(1)]
        [DispId(181)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Template);
        /// <summary>
        /// Open takes 15 arguments: only Filename is required, as a BSTR, and the rest are optional
        /// VARIANTs; the locale ID is inserted at index 15, after CorruptLoad.
        /// </summary>
        [LCIDConversion(15)]
        [DispId(1923)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Open([In][MarshalAs(UnmanagedType.BStr)] string Filename, [In][Optional][MarshalAs(UnmanagedType.Struct)] object UpdateLinks, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Format, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Password, [In][Optional][MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In][Optional][MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Origin, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Delimiter, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Editable, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Notify, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Converter, [In][Optional][MarshalAs(UnmanagedType.Struct)] object AddToMru, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Local, [In][Optional][MarshalAs(UnmanagedType.Struct)] object CorruptLoad);
    }

    /// <summary>
    /// Range has no derived alias like Workbook or Worksheet, so it is used directly.
    /// </summary>
    [ComImport()]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier()]
    public interface Range
    {
        /// <summary>
        /// Clear returns its VARIANT result rather than void.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(111)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Clear();
        /// <summary>
        /// Columns and Rows return the same cells grouped by column or by row, so their Count gives
        /// a column or row count, while Count on the range itself counts cells.
        /// </summary>
        Range Columns { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(241)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        int Count { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(118)] get; }
        Range Rows { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(258)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// The indexed Value property takes an optional RangeValueDataType; IndexerName exposes it
        /// as Value, so range[Type.Missing] reads or writes the cell contents.
        /// </summary>
        [IndexerName("Value")]
        object this[[In][Optional][MarshalAs(UnmanagedType.Struct)] object RangeValueDataType] { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(6)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(6)] [param: In] [param: Optional] [param: MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// Value2 reads and writes the raw value without the Currency and Date conversions that
        /// Value applies.
        /// </summary>
        object Value2 { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1388)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1388)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }
    }

    /// <summary>
    /// Sheets can hold several sheet kinds (see XlSheetType), which is why its items come back
    /// untyped.
    /// </summary>
    [ComImport()]
    [Guid("000208D7-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// Same shape as _Worksheet.Copy: two optional VARIANTs, then the locale ID at index 2.
        /// </summary>
        [DispId(551)]
        [LCIDConversion(2)]
        void Copy([In][Optional][MarshalAs(UnmanagedType.Struct)] object Before, [In][Optional][MarshalAs(UnmanagedType.Struct)] object After);
        /// <summary>
        /// Count includes every sheet, whatever its XlSheetType.
        /// </summary>
        int Count { [DispId(118)] get; }
        /// <summary>
        /// Index is a 1-based position or a sheet name; the item is returned as an IDispatch-typed
        /// object, and the caller casts it, e.g. to Worksheet.
        /// </summary>
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(170)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// Workbook shares this GUID and adds no members, so every workbook call is one declared here.
    /// </summary>
    [ComImport()]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Workbook
    {
        /// <summary>
        /// Close takes SaveChanges, Filename and RouteWorkbook as optional VARIANTs, with the
        /// locale ID at index 3.
        /// </summary>
        [DispId(277)]
        [LCIDConversion(3)]
        void Close([In][Optional][MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Filename, [In][Optional][MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);
        /// <summary>
        /// FileFormat gives the format the workbook was opened in, and that value can be passed
        /// back to SaveAs to keep it.
        /// </summary>
        XlFileFormat FileFormat { [DispId(288)] [LCIDConversion(0)] get; }
        /// <summary>
        /// Sheets returns the workbook's sheet collection, indexed from 1.
        /// </summary>
        Sheets Sheets { [DispId(485)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// SaveAs has 12 parameters before the locale ID at index 12; AccessMode is the only one
        /// typed as an enum rather than a VARIANT, and it defaults to xlNoChange when omitted.
        /// </summary>
        [DispId(1925)]
        [LCIDConversion(12)]
        void SaveAs([In][Optional][MarshalAs(UnmanagedType.Struct)] object Filename, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FileFormat, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Password, [In][Optional][MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In][Optional][MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In][Optional][DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ConflictResolution, [In][Optional][MarshalAs(UnmanagedType.Struct)] object AddToMru, [In][Optional][MarshalAs(UnmanagedType.Struct)] object TextCodepage, [In][Optional][MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Local);
    }

    /// <summary>
    /// Declared as IDispatch only, like Range, so its calls go by dispatch ID.
    /// </summary>
    [ComImport()]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier()]
    public interface Application
    {
        /// <summary>
        /// Workbooks is the entry point for opening or creating workbooks.
        /// </summary>
        Workbooks Workbooks { [DispId(572)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Setting DisplayAlerts to false suppresses Excel prompts, such as the overwrite
        /// confirmation on SaveAs, which would otherwise block an unattended process.
        /// </summary>
        bool DisplayAlerts { [DispId(343)] get; [DispId(343)] [param: In] set; }
        /// <summary>
        /// SheetsInNewWorkbook sets how many sheets Workbooks.Add creates when no template is
        /// given.
        /// </summary>
        int SheetsInNewWorkbook { [DispId(993)] get; [DispId(993)] [param: In] set; }
    }

    /// <summary>
    /// Adds nothing to _Workbook; it is the name under which a workbook is handled.
    /// </summary>
    [ComImport()]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    public interface Workbook : _Workbook
    {
    }

    /// <summary>
    /// Adds nothing to _Worksheet; it is the type a Sheets item is cast to.
    /// </summary>
    [ComImport()]
    [Guid("000208D8-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    public interface Worksheet : _Worksheet
    {
    }

    //
    // Summary:
    //     XlSheetType
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSheetType")]
    public enum XlSheetType
    {
        //
        // Summary:
        //     xlChart
        xlChart = -4109,
        //
        // Summary:
        //     xlDialogSheet
        xlDialogSheet = -4116,
        //
        // Summary:
        //     xlExcel4IntlMacroSheet
        xlExcel4IntlMacroSheet = 4,
        //
        // Summary:
        //     xlExcel4MacroSheet
        xlExcel4MacroSheet = 3,
        //
        // Summary:
        //     xlWorksheet
        xlWorksheet = -4167
    }

    //
    // Summary:
    //     XlPlatform
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlPlatform")]
    public enum XlPlatform
    {
        //
        // Summary:
        //     xlMacintosh
        xlMacintosh = 1,
        //
        // Summary:
        //     xlMSDOS
        xlMSDOS = 3,
        //
        // Summary:
        //     xlWindows
        xlWindows = 2
    }

    //
    // Summary:
    //     XlSheetVisibility
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSheetVisibility")]
    public enum XlSheetVisibility
    {
        //
        // Summary:
        //     xlSheetHidden
        xlSheetHidden = 0,
        //
        // Summary:
        //     xlSheetVeryHidden
        xlSheetVeryHidden = 2,
        //
        // Summary:
        //     xlSheetVisible
        xlSheetVisible = -1
    }

    //
    // Summary:
    //     XlFileFormat. The value read from FileFormat is handed back to SaveAs; none is named here.
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlFileFormat")]
    public enum XlFileFormat
    {
    }

    //
    // Summary:
    //     XlSaveAsAccessMode
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode
    {
        //
        // Summary:
        //     xlNoChange
        xlNoChange = 1
    }

    //
    // Summary:
    //     XlWBATemplate
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlWBATemplate")]
    public enum XlWBATemplate
    {
        //
        // Summary:
        //     xlWBATWorksheet
        xlWBATWorksheet = -4167
    }
}
