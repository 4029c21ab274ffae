/*
 * Defines the template model that Stage1 converters produce from WPF controls, with getters only.
 * Every node is an IExDependencyObject with a name and logical children. Richer interfaces layer
 * control styling, container layout and table structure on top of it, mixing Ex* contracts with
 * TemplateAbstraction ones such as geometry, flexible location and binding info.
 */
using System.Collections.Generic;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    public interface IDocEngineUIElement
    {
        bool Repeat { get; }
    }

    /// <summary>
    /// Root of the model; GetLogicalChildren is how a consumer walks the tree below a node.
    /// </summary>
    public interface IExDependencyObject
    {
        string Name { get; }
        IEnumerable<IExDependencyObject> GetLogicalChildren();
    }

    /// <summary>
    /// Fonts are described by a family name plus WPF FontWeight and FontStyle, and colours are
    /// plain int values rather than brushes.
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
        double PrintableDateComponentHorizontalGap { get; }
    }

    public interface IExDocEngineWpfContainer : IExCanvas, IExPanel, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IPrintableGeometryInfo, IDocEngineUIElement
    {
        WpfControls.Orientation Orientation { get; }
        string Condition { get; }
    }

    /// <summary>
    /// The generic IDynamicTable fixes the model's part types: dynamic columns and dynamic cells,
    /// together with static rows and static cells.
    /// </summary>
    public interface IExDynamicTable : IExDocEnginePrintableWpfControl, IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement,
        IDynamicTable<IExDynamicColumn, IExDynamicTableCell, IExStaticRow, IExStaticTableCell>, IDynamicTable, IPrintableBindingInfo
    {
        double PrintableAdditionalTablesToRightIndent { get; }
        int AdditionalTablesToRightCount { get; }
        IMinRowCountValue[] MinRowCount { get; }
    }

    /// <summary>
    /// Dynamic table cells are containers, so they inherit Orientation and Condition, and they add
    /// an int Column.
    /// </summary>
    public interface IExDynamicTableCell : IDynamicTableCell, IExDocEngineWpfContainer, IExCanvas, IExPanel, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IPrintableGeometryInfo, IDocEngineUIElement
    {
        int Column { get; }
    }

    public interface IExDocEnginePrintableWpfControl : IExControl, IExFrameworkElement, IExUIElement, IExDependencyObject,
        IDocEnginePrintableControl, IFlexibleLocationInfo, IPrintableGeometryInfo, IDocEngineUIElement
    {
    }

    public interface IExCanvas : IExPanel, IExFrameworkElement, IExUIElement, IExDependencyObject
    {
    }

    public interface IExContainer : IExDocEngineWpfContainer, IPrintableBindingInfo, IPrintableCompoundControl, IFlexibleLocationInfo
    {
    }

    /// <summary>
    /// Binary images and barcodes share one shape: a printable control whose content comes from
    /// IStaticValueProvider.
    /// </summary>
    public interface IExBinaryImage : IExDocEnginePrintableWpfControl, IStaticValueProvider
    {
    }

    public interface IExBarCode : IExDocEnginePrintableWpfControl, IStaticValueProvider
    {
    }

    public interface IExDynamicColumn : IDynamicColumn { }
}
