using System.Windows;
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Представляет control для вывода на печать текстовой информации фиксированного содержания.
    /// </summary>
    /// <remarks>Не работает внутри контроля <see cref="MultipleControl" />!
    /// <list type="table">
    ///   <listheader><term>Поддерживаемые свойства документа, шаблона и стилей</term></listheader>
    ///   <item>
    ///     <term><see cref="StaticText.Text"/></term>
    ///     <description>Фиксированное текстовое содержимое control'a.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="StaticText.HorizontalTextAlignment"/></term>
    ///     <description>Горизонтальный тип выравнивания текста в TextBlock'e.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="StaticText.VerticalTextAlignment"/></term>
    ///     <description>Вертикальный тип выравнивания текста в TextBlock'e.</description>
    ///   </item>
    /// </list>
    /// </remarks>
    public class StaticText : DocEnginePrintableWpfControl, IStaticValueProvider
    {
        #region Define Properties

        /// <summary>
        /// Идентификатор свойства зависимости <see cref="Text" />.
        /// </summary>
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StaticText));

        /// <summary>
        /// Идентификатор свойства зависимости <see cref="HorizontalTextAlignment" />.
        /// </summary>
        public static readonly DependencyProperty HorizontalTextAlignmentProperty = DependencyProperty.Register("HorizontalTextAlignment", typeof(HorizontalAlignment), typeof(StaticText), new FrameworkPropertyMetadata(HorizontalAlignment.Left, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HorizontalTextAlignmentChanged)));

        /// <summary>
        /// Must match the default in HorizontalTextAlignmentProperty's metadata. SetDefaultValues
        /// stores this value as a local value.
        /// </summary>
        private const HorizontalAlignment DefaultHorizontalTextAlignment = HorizontalAlignment.Left;

        /// <summary>
        /// Идентификатор свойства зависимости <see cref="VerticalTextAlignment" />.
        /// </summary>
        public static readonly DependencyProperty VerticalTextAlignmentProperty = DependencyProperty.Register("VerticalTextAlignment", typeof(VerticalAlignment), typeof(StaticText), new FrameworkPropertyMetadata(VerticalAlignment.Top, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(VerticalTextAlignmentChanged)));

        private const VerticalAlignment DefaultVerticalTextAlignment = VerticalAlignment.Top;

        #endregion

        /// <summary>
        /// Статический конструктор. Метод статического конструктора выполняется только один раз, перед созданием первого экземпляра объекта.
        /// </summary>
        static StaticText()
        {
            // устанавливаем стиль по умолчанию (StaticText.xaml)
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(StaticText), new FrameworkPropertyMetadata(typeof(StaticText)));
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public StaticText()
        {
            // Runs before XAML attributes are applied, so attributes set on the element override
            // these values. Because they are local values, style setters cannot override them.
            SetDefaultValues();
            // следим за событием инициализации экземпляра
            this.Loaded += new RoutedEventHandler(StaticText_Loaded);
        }

        /// <summary>
        /// Устанавливает значения по умолчанию для свойств зависимости.
        /// </summary>
        private void SetDefaultValues()
        {
            // Both values equal the registered metadata defaults, so setting them here fires no
            // change callback.
            HorizontalTextAlignment = StaticText.DefaultHorizontalTextAlignment;
            VerticalTextAlignment = StaticText.DefaultVerticalTextAlignment;
            // Every instance starts with Repeat set to true unless the form overrides it.
            Repeat = true;
            // Each instance gets its own area object, so changing one control's area never affects
            // another.
            this.WpfControlLocationArea = new WpfControlLocationArea();
        }

        /// <summary>
        /// Вызывается при инициализации экземпляра класса.
        /// </summary>
        /// <param name="sender">источник события</param>
        /// <param name="e">параметры события</param>
        private void StaticText_Loaded(object sender, RoutedEventArgs e)
        {
            // Template parts can be found only after the template has been applied. Alignment
            // values set earlier reach the TextBlock here.
            UpdateControlTemplate();
        }

        /// <summary>
        /// Устанавлиает свойства TextBlock-a, расположенного в шаблоне контроля.
        /// </summary>
        private void UpdateControlTemplate()
        {
            // Before the template is applied, calls from the change callbacks stop here. The
            // Loaded handler applies those values later.
            if (this.Template != null)
            {
                // Depends on the template naming its TextBlock "theTextBlock". If the name or the
                // type differs, alignment changes are silently ignored.
                TextBlock theTextBlock = this.Template.FindName("theTextBlock", this) as TextBlock;
                if (theTextBlock != null)
                {
                    // This positions the whole TextBlock inside the control; it is not alignment
                    // of lines within the block.
                    theTextBlock.VerticalAlignment = VerticalTextAlignment;
                    theTextBlock.TextAlignment = HorizontalAlignmentToTextAlignment(HorizontalTextAlignment);
                }
            }
        }

        /// <summary>
        /// Приводит тип горизонтального выравнивания к типу выравниваня
        /// </summary>
        /// <param name="horAlignment">конвертируемое значение тпа HorizontalAlignment</param>
        /// <returns>конвертированное значение типа TextAlignment</returns>
        private TextAlignment HorizontalAlignmentToTextAlignment(HorizontalAlignment horAlignment)
        {
            // AlignmentType is not used here. Only the four WPF HorizontalAlignment values are
            // mapped.
            switch (horAlignment)
            {
                case HorizontalAlignment.Center:
                    return System.Windows.TextAlignment.Center;
                case HorizontalAlignment.Left:
                    return System.Windows.TextAlignment.Left;
                case HorizontalAlignment.Right:
                    return System.Windows.TextAlignment.Right;
                // Stretch has no TextAlignment equivalent, so it becomes Justify.
                case HorizontalAlignment.Stretch:
                    return System.Windows.TextAlignment.Justify;
                // Any value outside the four named members falls back to Left.
                default:
                    return System.Windows.TextAlignment.Left;
            }
        }
        #region Define Properties

        /// <summary>
        /// Текст, расположенный в control.
        /// </summary>
        public string Text
        {
            get
            {
                return (string)this.GetValue(StaticText.TextProperty);
            }
            set
            {
                this.SetValue(StaticText.TextProperty, value);
            }
        }

        /// <summary>
        /// Гориизонтальный тип выравнивания текста в TextBlock-е
        /// </summary>
        public HorizontalAlignment HorizontalTextAlignment
        {
            get
            {
                return (HorizontalAlignment)this.GetValue(StaticText.HorizontalTextAlignmentProperty);
            }
            set
            {
                // меняем значения в ControlTemplate-е
                this.SetValue(StaticText.HorizontalTextAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Вызывается при изменении свойства <see cref="HorizontalTextAlignment" />
        /// </summary>
        /// <param name="dobject">контрол</param>
        /// <param name="args">аргументы события</param>
        private static void HorizontalTextAlignmentChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            // The callback is static, so the instance comes from the sender. Other object types
            // are ignored.
            StaticText st = dobject as StaticText;
            if (st != null)
            {
                st.UpdateControlTemplate();
            }
        }

        /// <summary>
        /// Вертикальный тип выравнивания текста в TextBlock-е
        /// </summary>
        public VerticalAlignment VerticalTextAlignment
        {
            get
            {
                return (VerticalAlignment)this.GetValue(StaticText.VerticalTextAlignmentProperty);
            }
            set
            {
                // меняем значения в ControlTemplate-е
                this.SetValue(StaticText.VerticalTextAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Вызывается при изменении свойства <see cref="VerticalTextAlignment" />
        /// </summary>
        /// <param name="dobject">контрол</param>
        /// <param name="args">аргументы события</param>
        private static void VerticalTextAlignmentChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            StaticText st = dobject as StaticText;
            if (st != null)
            {
                st.UpdateControlTemplate();
            }
        }
        #endregion

        /// <summary>
        /// Устанавливает значения тестовых данных контрола
        /// </summary>
        private void SetTestData()
        {
            this.Text = "${{ 'О доблестях, о подвигах, о славе Я забывал на горестной земле, Когда твое лицо в простой оправе передо мной сияло на столе.' }}";
        }

        #region IStaticValueProvider Members
        /// <summary>
        /// Возвращает статическое значение
        /// </summary>
        public string Value
        {
            // Returns Text unchanged. It is null when Text was never set, because TextProperty has
            // no default value.
            get { return this.Text; }
        }
        #endregion
    }

}
