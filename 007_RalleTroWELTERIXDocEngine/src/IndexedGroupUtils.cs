/*
 * Converts between indexed group names of the form "[n]" and their integer index.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine
{
  internal class IndexedGroupUtils
  {

    public static int GetIndexFromName(string name)
    {
      int index;
      // Strips the first and last characters without checking that they are brackets.
      if (!Int32.TryParse(name.Substring(1, name.Length - 2), out index))
      {
        throw new InvalidOperationException(string.Format("Cannot rebuild non-indexed node: {0}", name));
      }
      return index;
    }

    public static string BuildIndexedName(int index)
    {
      return "[" + index + "]";
    }
  }
}
