/*
 * Carries a control's font, rotation, border and color settings in the template model. Properties
 * whose WPF types are not sent directly are marked IgnoreDataMember and are paired with private
 * contract properties that convert them on every read and write.
 */
using System.Runtime.Serialization;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExControl : ExFrameworkElement, IExControl
    {
        [DataMember]
        public string FontFamily { get; internal set; }

        [DataMember]
        public double FontSize { get; internal set; }

        [IgnoreDataMember]
        public FontWeight FontWeight { get; internal set; }

        /// <summary>
        /// FontWeight travels as its OpenType number, e.g. Bold as 700, and is rebuilt from that
        /// number on deserialization.
        /// </summary>
        [DataMember(Name = "FontWeight")]
        int FontWeightContract
        {
            get { return FontWeight.ToOpenTypeWeight(); }
            set { FontWeight = FontWeight.FromOpenTypeWeight(value); }
        }

        [IgnoreDataMember]
        public FontStyle FontStyle { get; internal set; }

        [DataMember(Name = "FontStyle")]
        private string FontStyleContract
        {
            // FontStyle is exchanged as invariant text through the shared conversion helper.
            get { return FontStyle.FontStyleToString(); }
            set { FontStyle = value.FontStyleFromString(); }
        }

        [DataMember]
        public float RotationDegree { get; internal set; }

        [IgnoreDataMember]
        public Thickness BorderThickness { get; internal set; }

        /// <summary>
        /// An empty BorderThickness string deserializes to a zero Thickness rather than causing an
        /// error.
        /// </summary>
        [DataMember(Name = "BorderThickness")]
        private string BorderThicknessContract
        {
            get { return BorderThickness.ThicknessToString(); }
            set { BorderThickness = value.ThicknessFromString(); }
        }

        [DataMember]
        public int ForegroundColor { get; internal set; }

        [DataMember]
        public int BorderBrushColor { get; internal set; }
    }
}
