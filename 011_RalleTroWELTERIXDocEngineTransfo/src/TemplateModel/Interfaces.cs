using System.Collections.Generic;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    public interface IDocEngineUIElement
    {
        /// <summary>
        /// Tells whether the element is repeated.
        /// </summary>
        bool Repeat { get; }
    }

    /// <summary>
    /// The root of the template model. GetLogicalChildren lets tree walks reach nested elements.
    /// </summary>
    public interface IExDependencyObject
    {
        string Name { get; }
        IEnumerable<IExDependencyObject> GetLogicalChildren();
    }

    /// <summary>
    /// Fonts, rotation and border are stored as plain values. The colours are ints, not WPF
    /// brushes.
    /// </summary>
    public interface IExControl : IExFrameworkElement, IExUIElement, IExDependencyObject
    {
        string FontFamily { get; }
        double FontSize { get; }
        FontWeight FontWeight { get; }
        FontStyle FontStyle { get; }
        float RotationDegree { get; }
        Thickness BorderThickness { get; }
        int ForegroundColor { get; }
        int BorderBrushColor { get; }
    }

    public interface IExDate : IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement, IFixedWpfControlInfo, IPrintableBindingInfo
    {
        /// <summary>
        /// The horizontal space between the components of a date.
        /// </summary>
        double PrintableDateComponentHorizontalGap { get; }
    }

    /// <summary>
    /// Orientation uses the WpfControls enum, not System.Windows. Condition is kept as a string.
    /// </summary>
    public interface IExDocEngineWpfContainer : IExCanvas, IExPanel, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IPrintableGeometryInfo, IDocEngineUIElement
    {
        WpfControls.Orientation Orientation { get; }
        string Condition { get; }
    }

    /// <summary>
    /// Extra copies of the table can be placed to the right. There are AdditionalTablesToRightCount
    /// of them, spaced by PrintableAdditionalTablesToRightIndent. MinRowCount holds several minimum
    /// row count values.
    /// </summary>
    public interface IExDynamicTable : IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement,
        IDynamicTable<IExDynamicColumn, IExDynamicTableCell, IExStaticRow, IExStaticTableCell>, IDynamicTable, IPrintableBindingInfo
    {
        double PrintableAdditionalTablesToRightIndent { get; }
        int AdditionalTablesToRightCount { get; }
        IMinRowCountValue[] MinRowCount { get; }
    }

    public interface IExDynamicTableCell : IDynamicTableCell, IExDocEngineWpfContainer, IExCanvas, IExPanel, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IPrintableGeometryInfo, IDocEngineUIElement
    {
        /// <summary>
        /// The index of the column this cell belongs to.
        /// </summary>
        int Column { get; }
    }

    public interface IExFixedTextBox : IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement, IPrintableBindingInfo, IFixedWpfControlInfo
    {
        /// <summary>
        /// The box is a grid of RowCount by ColumnCount cells.
        /// </summary>
        int RowCount { get; }
        int ColumnCount { get; }
        char DefaultCellCharacter { get; }
        AlignmentType TextAlignment { get; }
    }

    public interface IExTextBox : IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement, IPrintableBindingInfo, IPrintableNsiBindingInfo
    {
        HorizontalAlignment HorizontalTextAlignment { get; }
        VerticalAlignment VerticalTextAlignment { get; }
        bool ScaleText { get; }
    }

    public interface IExLabeledTextBox : IExTextBox, IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement, IPrintableBindingInfo, IPrintableNsiBindingInfo
    {
        /// <summary>
        /// ScaleTextValue is separate from the ScaleText inherited from IExTextBox.
        /// </summary>
        double PrintableLabelWidth { get; }
        int RowCount { get; }
        string LabelText { get; }
        bool ScaleTextValue { get; }
    }

    public interface IExRectangle : IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement
    {
        /// <summary>
        /// Tells whether the rectangle is filled.
        /// </summary>
        bool Filled { get; }
    }

    /// <summary>
    /// The text comes from IStaticValueProvider rather than from a binding.
    /// </summary>
    public interface IExStaticText : IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement, IStaticValueProvider
    {
        HorizontalAlignment HorizontalTextAlignment { get; }
        VerticalAlignment VerticalTextAlignment { get; }
    }

    /// <summary>
    /// Extends IExTextBox, so the fraction keeps the text box's binding. Left and right are counted
    /// in columns, and the middle text has its own location and width.
    /// </summary>
    public interface IExVulgarFraction : IExTextBox, IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement, IPrintableBindingInfo, IPrintableNsiBindingInfo, IFixedWpfControlInfo
    {
        int LeftColumnCount { get; }
        AlignmentType LeftTextAlignment { get; }
        char EmptyFillerSymbol { get; }
        double PrintableMiddleWidth { get; }
        Point PrintableMiddleLocation { get; }
        string MiddleText { get; }
        int RightColumnCount { get; }
        AlignmentType RightTextAlignment { get; }
        Point PrintableRightLocation { get; }
    }
}
