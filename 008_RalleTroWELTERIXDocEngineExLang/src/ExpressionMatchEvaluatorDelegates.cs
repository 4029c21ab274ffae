/*
 * Builds a regex replacement callback that turns each matched placeholder into a double-quoted
 * data path, prefixed by the group's path when it has one.
 */
using System;
using System.Text.RegularExpressions;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    public class ExpressionMatchEvaluatorDelegates
    {
        public static MatchEvaluator ExpressionMatchEvaluator(DataPath groupDataRef)
        {
            return new MatchEvaluator((Match m) =>
            {
                // Drops one delimiter character from each end before trimming spaces.
                string path = m.Value.Substring(1, m.Value.Length - 2).Trim();
                string dataRef = groupDataRef.ToString();
                if (String.IsNullOrEmpty(dataRef))
                {
                    return String.Format("\"{0}\"", path);
                }

                // Example: with group path Order and match {Name}, the callback returns
                // "Order/Name", quotes included.
                return String.Format("\"{1}/{0}\"", path, dataRef); 
            });
        }
    }
}
