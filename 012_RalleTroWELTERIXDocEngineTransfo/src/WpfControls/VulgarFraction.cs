using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Представляет control для печати текстовой информации в обыкновенных дробях.
    /// </summary>
    /// <remarks>
    /// <list type="table">
    ///   <listheader><term>Поддерживаемые свойства документов, шаблонов и стилей</term></listheader>
    ///   <item>
    ///     <term><see cref="VulgarFraction.MiddleText" /></term>
    ///     <description>Указывает знак деления. Фиксированный текст.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.MiddleXLocation" />Устарело</term>
    ///     <description>Указывает локацию знака деления по горизонтали. Не работает, вычисляется исходя из RightColumnCount.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.RightXLocation" />Устарело</term>
    ///     <description>Указывает локацию правой части дроби. Не работает, вычисляется автоматически.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.LeftColumnCount"/></term>
    ///     <description>Ширина в количестве символов левой части дроби.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.RightColumnCount"/></term>
    ///     <description>Ширина в количестве символов правой части дроби.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.LeftTextAlignment"/></term>
    ///     <description>Тип выравнивания текста в левой части дроби.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.RightTextAlignment"/></term>
    ///     <description>Тип выравнивания текста в правой части дроби.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.EmptyFillerSymbol"/></term>
    ///     <description>Символ заполнения дроби. Используется для горизонального выравнивания левой и правой частей.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.CellSize"/></term>
    ///     <description>Устарело. Поддерживается для совместимости. Размер ячеек дроби.</description>
    ///   </item>
    ///   <item>
    ///     <term><see cref="VulgarFraction.BorderWidth"/></term>
    ///     <description>Устарело. Поддерживается для совместимости. Ширина бордюра текстбокса.</description>
    ///   </item>
    /// </list>
    /// </remarks>

    public class VulgarFraction : TextBox, IFixedWpfControlInfo
    {
        /// <summary>
        /// Ширина в количестве символов левой части дроби по умолчанию
        /// </summary>
        public static readonly int DefaultLeftColumnCount = 5;

        /// <summary>
        /// Ширина в количестве символов правой части дроби по умолчанию
        /// </summary>
        public static readonly int DefaultRightColumnCount = 2;

        /// <summary>
        /// Тип выравнивания левой части дроби по умолчанию
        /// </summary>
        public static readonly AlignmentType DefaultLeftAlignment = AlignmentType.Right;

        /// <summary>
        /// Тип выравнивания правой части дроби по умолчанию
        /// </summary>
        public static readonly AlignmentType DefaultRightAlignment = AlignmentType.Left;


        /// <summary>
        /// Идентификатор свойства зависимости <see cref="MiddleText" />.
        /// </summary>
		public static readonly DependencyProperty MiddleTextProperty = DependencyProperty.Register("MiddleText", typeof(string), typeof(VulgarFraction));

        /// <summary>
        /// Идетификатор свойства зависимости <see cref="LeftColumnCount" />
        /// </summary>
        public static readonly DependencyProperty LeftColumnCountProperty = DependencyProperty.Register("LeftColumnCount", typeof(int), typeof(VulgarFraction), new PropertyMetadata(new PropertyChangedCallback(OnLeftColumnCountPropertyChanged)));

        /// <summary>
        /// Идетификатор свойства зависимости <see cref="RightColumnCount" />
        /// </summary>
        public static readonly DependencyProperty RightColumnCountProperty = DependencyProperty.Register("RightColumnCount", typeof(int), typeof(VulgarFraction), new PropertyMetadata(new PropertyChangedCallback(OnRightColumnCountPropertyChanged)));

        /// <summary>
        /// Идетификатор свойства зависимости <see cref="MiddleXLocation" />
        /// </summary>
        public static readonly DependencyProperty MiddleXLocationProperty = DependencyProperty.Register("MiddleXLocation", typeof(Point?), typeof(VulgarFraction));

        /// <summary>
        /// Идетификатор свойства зависимости <see cref="RightXLocation" />
        /// </summary>
        public static readonly DependencyProperty RightXLocationProperty = DependencyProperty.Register("RightXLocation", typeof(Point?), typeof(VulgarFraction));

        /// <summary>
        /// Идетификатор свойства зависимости <see cref="LeftTextAlignment" />
        /// </summary>
        public static readonly DependencyProperty LeftTextAlignmentProperty = DependencyProperty.Register("LeftTextAlignment", typeof(AlignmentType), typeof(VulgarFraction));

        /// <summary>
        /// Идетификатор свойства зависимости <see cref="RightTextAlignment" />
        /// </summary>
        public static readonly DependencyProperty RightTextAlignmentProperty = DependencyProperty.Register("RightTextAlignment", typeof(AlignmentType), typeof(VulgarFraction));
       
        /// <summary>
        /// Идетификатор свойства зависимости <see cref="EmptyFillerSymbol" />
        /// </summary>
        public static readonly DependencyProperty EmptyFillerSymbolProperty = DependencyProperty.Register("EmptyFillerSymbol", typeof(char), typeof(VulgarFraction),
            new PropertyMetadata(new PropertyChangedCallback(OnEmptyFillerSymbolPropertyChanged)));

        /// <summary>
        /// Идетификатор свойства зависимости <see cref="CellSize" />
        /// </summary>
        public static readonly DependencyProperty CellSizeProperty = DependencyProperty.Register("CellSize", typeof(Size?), typeof(VulgarFraction));

        /// <summary>
        /// Идетификатор свойства зависимости <see cref="BorderWidth" />
        /// </summary>
        public static readonly DependencyProperty BorderWidthProperty = DependencyProperty.Register("BorderWidth", typeof(double), typeof(VulgarFraction));

        /// <summary>
        /// Статический конструктор. Метод статического конструктора выполняется только один раз, перед созданием первого экземпляра объекта.
        /// </summary>
        static VulgarFraction()
        {
            // устанавливаем стиль по умолчанию (VulgarFraction.xaml)
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(VulgarFraction), new FrameworkPropertyMetadata(typeof(VulgarFraction)));
        }

        #region Свойства контрола и обвязки для дизайна

        /// <summary>
        /// Текст знака деления дроби
        /// </summary>
        /// <remarks>Значение свойства фиксировано и заменяется на знак деления в docParam.xslt</remarks>
        /// 
        public string MiddleText
        {
            get
            {
                return (string)this.GetValue(MiddleTextProperty);
            }
            set
            {
                this.SetValue(MiddleTextProperty, value);
            }
        }

        /// <summary>
        /// Ширина в количестве символов левой части дроби
        /// </summary>
        public int LeftColumnCount
        {
            get
            {
                return (int)this.GetValue(LeftColumnCountProperty);
            }
            set
            {
                this.SetValue(LeftColumnCountProperty, value);
            }
        }

        /// <summary>
        /// Ширина в количестве символов правой части дроби
        /// </summary>
        public int RightColumnCount
        {
            get
            {
                return (int)this.GetValue(RightColumnCountProperty);
            }
            set
            {
                this.SetValue(RightColumnCountProperty, value);
            }
        }

        /// <summary>
        /// Место и Х-координата расположения знака деления дроби
        /// </summary>
        [TypeConverter(typeof(PrintablePointConverter))]
        public Point? MiddleXLocation
        {
            get
            {
                return (Point?)this.GetValue(MiddleXLocationProperty);
            }
            set
            {
                this.SetValue(MiddleXLocationProperty, value);
            }
        }

        /// <summary>
        /// Координаты расположения знака деления дроби в системе координат PDF-документа
        /// </summary>
        public Point PrintableMiddleLocation
        {
            // An unset MiddleXLocation yields the origin (0, 0) instead of an exception.
            get
            {
                if (this.MiddleXLocation.HasValue)
                {
                    // Converts the stored WPF value to the PDF coordinate system on each read.
                    return LengthUnitHelper.WpfPixelsToPdfPixels(this.MiddleXLocation.Value);
                }
                else
                {
                    return new Point(0, 0);
                }
            }
        }

        /// <summary>
        /// Место и Х-координата правой части дроби
        /// </summary>
        [TypeConverter(typeof(PrintablePointConverter))]
        public Point? RightXLocation
        {
            get
            {
                return (Point?)this.GetValue(RightXLocationProperty);
            }
            set
            {
                this.SetValue(RightXLocationProperty, value);
            }
        }

        /// <summary>
        /// Координаты правой части дроби в системе координат PDF-документа
        /// </summary>
        public Point PrintableRightLocation
        {
            get
            {
                // An unset RightXLocation yields the origin (0, 0), the same as
                // PrintableMiddleLocation.
                if (RightXLocation != null)
                {
                    return LengthUnitHelper.WpfPixelsToPdfPixels(RightXLocation.Value);
                }
                else
                {
                    return new Point(0, 0);
                }
            }
        }

        /// <summary>
        /// Тип выравнивания текста в левой части дроби
        /// </summary>
        public AlignmentType LeftTextAlignment
        {
            get
            {
                return (AlignmentType)this.GetValue(LeftTextAlignmentProperty);
            }
            set
            {
                this.SetValue(LeftTextAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Тип выравнивания текста в правой части дроби
        /// </summary>
        public AlignmentType RightTextAlignment
        {
            get
            {
                return (AlignmentType)this.GetValue(RightTextAlignmentProperty);
            }
            set
            {
                this.SetValue(RightTextAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Символ, используемый для форматирования левой и правой части дроби
        /// </summary>
        public char EmptyFillerSymbol
        {
            get
            {
                return (char)this.GetValue(VulgarFraction.EmptyFillerSymbolProperty);
            }
            set
            {
                this.SetValue(VulgarFraction.EmptyFillerSymbolProperty, value);
            }
        }

        /// <summary>
        /// Размер ячеек в левой и правой частях дроби
        /// </summary>
        [TypeConverter(typeof(PrintableSizeConverter))]
        public Size? CellSize
        {
            get
            {
                return (Size?)this.GetValue(CellSizeProperty);
            }
            set
            {
                this.SetValue(CellSizeProperty, value);
            }
        }

        /// <summary>
        /// Размер ячейки в системе координат PDF-документа
        /// </summary>
        public Size PrintableCellSize
        {
            get
            {
                // An unset CellSize falls back to Date.DefaultCellSize, converted the same way.
                if (CellSize != null)
                {
                    return LengthUnitHelper.WpfPixelsToPdfPixels(CellSize.Value);
                }
                else
                {
                    return LengthUnitHelper.WpfPixelsToPdfPixels(Date.DefaultCellSize);
                }
            }
        }

        /// <summary>
        /// Ширина границы ячейки в левой и правой частях дроби (необязательный параметр)
        /// </summary>
        public double BorderWidth
        {
            get
            {
                return (double)this.GetValue(BorderWidthProperty);
            }
            set
            {
                this.SetValue(BorderWidthProperty, value);
            }
        }

        /// <summary>
        /// Ширина границы ячейки в системе координат PDF-документа
        /// </summary>
        public double PrintableBorderWidth
        {
            get
            {
                return LengthUnitHelper.WpfPixelsToPdfPixels(this.BorderWidth);
            }
        }
        #endregion

        /// <summary>
        /// Ширина знака деления дроби в системе координат PDF-документа
        /// </summary>
        public double PrintableMiddleWidth
        {
            get
            {
                // Both MiddleXLocation and RightXLocation must be set. Nullable.Value throws
                // InvalidOperationException when either is null. Example: middle X = 100 and right
                // X = 130 give the conversion of 30.
                double middleWidth = LengthUnitHelper.WpfPixelsToPdfPixels(this.RightXLocation.Value.X - this.MiddleXLocation.Value.X);
                // If the right part starts at or before the division sign, the width is 0, never
                // negative.
                if (middleWidth > 0)
                {
                    return middleWidth;
                }
                else
                {
                    return 0;
                }
            }
        }
      
        /// <summary>
        /// Передаёт значение <see cref="RightColumnCount" /> правой части дроби в шаблоне
        /// </summary>
        /// <param name="dobject">дробь</param>
        /// <param name="args">аргументы события</param>
        private static void OnRightColumnCountPropertyChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            // Values set before the template is applied are not pushed here. VulgarFraction_Loaded
            // copies them to the parts later.
            VulgarFraction fractionControl = dobject as VulgarFraction;

            // если шаблон control'а уже применён, передаём значение его части
            if (fractionControl.Template != null)
            {
                // Requires a FixedTextBox named "rightPart" in the template. With any other name
                // or type, the column count is never applied.
                FixedTextBox rightPart = fractionControl.Template.FindName("rightPart", fractionControl) as FixedTextBox;
                if (rightPart != null)
                {
                    rightPart.ColumnCount = fractionControl.RightColumnCount;
                }
            }
        }
        /// <summary>
        /// Передаёт значение <see cref="LeftColumnCount" /> левой части дроби в шаблоне
        /// </summary>
        /// <param name="dobject">дробь</param>
        /// <param name="args">аргументы события</param>
        private static void OnLeftColumnCountPropertyChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            VulgarFraction fractionControl = dobject as VulgarFraction;

            // если шаблон control'а уже применён, передаём значение его части
            if (fractionControl.Template != null)
            {
                // Requires a FixedTextBox named "leftPart" in the template.
                FixedTextBox leftPart = fractionControl.Template.FindName("leftPart", fractionControl) as FixedTextBox;
                if (leftPart != null)
                {
                    leftPart.ColumnCount = fractionControl.LeftColumnCount;
                }
            }
        }

        
        /// <summary>
        /// Устанавливает символ заполения дроби
        /// </summary>
        /// <param name="dobject">контрол</param>
        /// <param name="args">аргументы события</param>
        private static void OnEmptyFillerSymbolPropertyChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            // One symbol fills empty cells in both halves, so the two parts always pad with the
            // same character.
            VulgarFraction fractionControl = dobject as VulgarFraction;

            // если шаблон control'а уже применён, передаём значение его частям
            if (fractionControl.Template != null)
            {
                FixedTextBox leftPart = fractionControl.Template.FindName("leftPart", fractionControl) as FixedTextBox;
                if (leftPart != null)
                {
                    leftPart.DefaultCellCharacter = fractionControl.EmptyFillerSymbol;
                }
                FixedTextBox rightPart = fractionControl.Template.FindName("rightPart", fractionControl) as FixedTextBox;
                if (rightPart != null)
                {
                    rightPart.DefaultCellCharacter = fractionControl.EmptyFillerSymbol;
                }
            }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public VulgarFraction()
        {
            // Defaults are set before Loaded is subscribed, and as local values, so XAML
            // attributes override them. Change callbacks fired here find no template part yet.
            SetDefaultValues();
            // следим за событием инициализации экземпляра
            this.Loaded += new RoutedEventHandler(VulgarFraction_Loaded);
        }

        /// <summary>
        /// Вызывается при инициализации экземпляра класса.
        /// </summary>
        /// <param name="sender">источник события</param>
        /// <param name="e">параметры события</param>
        private void VulgarFraction_Loaded(object sender, RoutedEventArgs e)
        {
            // All part settings are copied here because values set before the template was applied
            // never reached the parts.
            if (this.Template != null)
            {
                FixedTextBox rightPart = this.Template.FindName("rightPart", this) as FixedTextBox;
                if (rightPart != null)
                {
                    rightPart.ColumnCount = RightColumnCount;
                    // Alignment reaches the parts only here. LeftTextAlignment and
                    // RightTextAlignment have no change callback, so later changes are not copied.
                    rightPart.TextAlignment = RightTextAlignment;
                    rightPart.DefaultCellCharacter = EmptyFillerSymbol;
                }

                FixedTextBox leftPart = this.Template.FindName("leftPart", this) as FixedTextBox;
                if (leftPart != null)
                {
                    leftPart.ColumnCount = LeftColumnCount;
                    leftPart.TextAlignment = LeftTextAlignment;
                    leftPart.DefaultCellCharacter = EmptyFillerSymbol;
                }
            }
        }

        /// <summary>
        /// Устанавливает значения по умолчанию для свойств зависимости.
        /// </summary>
        private void SetDefaultValues()
        {
            // LeftColumnCountProperty has no default value, so without this line the count would
            // be 0. The default gives 5 cells on the left and 2 on the right.
            LeftColumnCount = DefaultLeftColumnCount;
            RightColumnCount = DefaultRightColumnCount;
            // Both alignments need an explicit value. The registered default is 0, and 0 is
            // neither AlignmentType member.
            LeftTextAlignment = DefaultLeftAlignment;
            RightTextAlignment = DefaultRightAlignment;
            Repeat = true;
            WpfControlLocationArea = new WpfControlLocationArea();
            // One WPF pixel, converted on each read by PrintableBorderWidth.
            BorderWidth = 1;
            
        }

        #region IFixedWpfControlInfo Members
        /// <summary>
        /// Возвращает значение по умолчанию
        /// </summary>
        public double PrintableVerticalCellGap
        {
            // The fraction always reports zero gap in both directions, whatever its other
            // properties hold.
            get { return 0;  }
        }

        /// <summary>
        /// Возвращает значение по умолчанию
        /// </summary>
        public double PrintableHorizontalCellGap
        {
            get { return 0; }
        }
        #endregion
    }
}
