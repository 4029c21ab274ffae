/*
 * Derives hash codes for WPF Size and Point values from the hashes of their coordinates.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    public static class HashCodeExtensions
    {
        public static int CalculateHashCode(this Size size)
        {
            // An empty size hashes to 0. Because * binds before ^, the height hash is multiplied
            // by 11 before the XOR.
            return size.IsEmpty ? 0 : (size.Width.GetHashCode() ^ size.Height.GetHashCode() * 11);
        }

        public static int CalculateHashCode(this Point location)
        {
            return location.X.GetHashCode() ^ 7 * location.Y.GetHashCode();
        }
    }
}
