/*
 * Chooses the converter that maps a WPF element to its template-model counterpart. The constructor
 * registers one singleton converter per type, from WPF base types such as DependencyObject,
 * FrameworkElement, Control, Panel and Canvas through the project's own controls. GetConvertor
 * walks the element's type and then its base types until it finds a registered one, so the most
 * specific registration wins. The aliases resolve names shared by several imported namespaces,
 * such as TextBox and Rectangle, in favour of the WpfControls and TemplateModel types.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using BarCode = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.BarCode;
using BinaryImage = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.BinaryImage;
using Date = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Date;
using ExBarCode = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExBarCode;
using ExBinaryImage = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExBinaryImage;
using ExDate = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExDate;
using ExDynamicTable = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExDynamicTable;
using ExDynamicTableCell = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExDynamicTableCell;
using ExFixedTextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExFixedTextBox;
using ExLabeledTextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExLabeledTextBox;
using ExLine = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExLine;
using ExQrCode = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExQrCode;
using ExRectangle = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExRectangle;
using ExStaticTable = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExStaticTable;
using ExStaticTableCell = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExStaticTableCell;
using ExStaticText = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExStaticText;
using ExTextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExTextBox;
using ExVulgarFraction = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel.ExVulgarFraction;
using Rectangle = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Rectangle;
using StaticText = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.StaticText;
using TextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox;
using VulgarFraction = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.VulgarFraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	// Inside the namespace, so it wins over the RalleTro.WELTERIX.DocEngine.QrCode namespace.
	using QrCode = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.QrCode;

	internal class XamlToTemplateElementConverterFactory : IXamlToTemplateElementConverterFactory
	{
		/// <summary>
		/// Keyed by exact type; GetConvertor adds the base-type walk, so a subclass needs no entry
		/// of its own unless it must convert differently from its parent.
		/// </summary>
		private readonly IDictionary<Type, IXamlToTemplateElementConverter> _convertors;

		public XamlToTemplateElementConverterFactory()
		{
			// The collection initializer calls Add, so registering one type twice throws when the
			// factory is constructed.
			_convertors = new Dictionary<Type, IXamlToTemplateElementConverter>
			{
				{ typeof(DependencyObject), ExDependencyObjectConverter.Instance },
				{ typeof(FrameworkElement), ExFrameworkElementConverter.Instance },
				{ typeof(Control), ExControlBasedConverter.Instance },
				{ typeof(DocEnginePrintableWpfControl), ExDocEnginePrintableWpfControlBasedConverter.Instance },
				{ typeof(System.Windows.Controls.Panel), ExPanelConverter.Instance },
				{ typeof(System.Windows.Controls.Canvas), ExCanvasConverter.Instance },
				{ typeof(DocEngineWpfContainer), ExDocEngineWpfContainerConverter.Instance },
				{ typeof(Page), PageToTemplatePageConverter.Instance },
				{ typeof(Container), ContainerConverter.Instance },
				{ typeof(BarCode), Stage1.XamlToTemplateConverters.BarCodeConverter.Instance },
				{ typeof(QrCode), Stage1.XamlToTemplateConverters.QrCodeConverter.Instance },
				{ typeof(BinaryImage), Stage1.XamlToTemplateConverters.BinaryImageConverter.Instance },
				{ typeof(Date), Stage1.XamlToTemplateConverters.DateConverter.Instance },
				{ typeof(FixedTextBox), Stage1.XamlToTemplateConverters.FixedTextBoxConverter.Instance },
				{ typeof(DynamicTable), Stage1.XamlToTemplateConverters.DynamicTableConverter.Instance },
				{ typeof(StaticTable), Stage1.XamlToTemplateConverters.StaticTableConverter.Instance },
				{ typeof(StaticTableCell), Stage1.XamlToTemplateConverters.StaticTableCellConverter.Instance },
				{ typeof(DynamicTableCell), Stage1.XamlToTemplateConverters.DynamicTableCellConverter.Instance },
				{ typeof(Rectangle), Stage1.XamlToTemplateConverters.RectangleConverter.Instance },
				{ typeof(StaticText), Stage1.XamlToTemplateConverters.StaticTextConverter.Instance },
				{ typeof(TextBox), Stage1.XamlToTemplateConverters.TextBoxConverter.Instance },
				{ typeof(LabeledTextBox), Stage1.XamlToTemplateConverters.LabeledTextBoxConverter.Instance },
				{ typeof(VulgarFraction), Stage1.XamlToTemplateConverters.VulgarFractionConverter.Instance },
				{ typeof(Line), Stage1.XamlToTemplateConverters.LineConverter.Instance },
			};
		}

		/// <summary>
		/// Example: Canvas matches its own entry; Grid and StackPanel have none, so the walk
		/// reaches their base type Panel and returns the panel converter; TextBlock falls through
		/// to FrameworkElement.
		/// </summary>
		public IXamlToTemplateElementConverter GetConvertor(Type sourceObjectType)
		{
			while (sourceObjectType != null)
			{
				// DependencyObject itself is registered, so any type derived from it is matched
				// before the walk could leave it; this throws only for an argument that is not a
				// DependencyObject.
				if(!typeof(DependencyObject).IsAssignableFrom(sourceObjectType))
					throw new ArgumentException();

				IXamlToTemplateElementConverter res;
				// The first hit is returned, so the entry for a type overrides the entries for all
				// of its base types.
				if (_convertors.TryGetValue(sourceObjectType, out res))
				{
					return res;
				}

				// ReSharper disable once PossibleNullReferenceException
				sourceObjectType = sourceObjectType.BaseType;
			}


			// Reached only when the argument is null, because every non-null input either matches
			// an entry or throws above.
			return ToExFrameworkElementConverter.Instance;
		}
	}
}
