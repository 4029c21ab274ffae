/*
 * A culture that keeps Russian formatting rules but uses a dot for decimals, a comma for lists and
 * a fixed LCID.
 */
using System.Globalization;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    public class DefaultDocEngineCultureInfo : CultureInfo
    {
        public DefaultDocEngineCultureInfo()
            : base("ru-RU")
        {
            this.NumberFormat.NumberDecimalSeparator = ".";
            this.TextInfo.ListSeparator = ",";
        }

        public override int LCID
        {
            get { return 1166; }
        }
    }

}
