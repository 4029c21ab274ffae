/*
 * Pairs a page name with the hash code of the page content and keeps only the hash, not the
 * content itself.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal class PageKey
    {
        public PageKey(string name, string content)
        {
            Name = name;
            HashCode = content.GetHashCode();
        }

        public string Name { get; private set; }

        public int HashCode { get; private set; }
    }
}
