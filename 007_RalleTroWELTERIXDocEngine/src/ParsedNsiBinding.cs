/*
 * Splits a binding string of the form classifier:columns into a classifier id and the names of its
 * data and text columns.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine
{
    public class ParsedNsiBinding
    {
        private string _classifierSymbolicID;
        private string _dataColumnName;
        private string _textColumnName;


        private ParsedNsiBinding(string classifierSymbolicID, string dataColumnName, string textColumnName)
        {
            _classifierSymbolicID = classifierSymbolicID;
            _dataColumnName = dataColumnName;
            _textColumnName = textColumnName;
        }

        public string ClassifierSymbolicID
        {
            get { return _classifierSymbolicID; }
        }

        public string DataColumnName
        {
            get { return _dataColumnName; }
        }

        public string TextColumnName
        {
            get { return _textColumnName; }
        }


        /// <summary>
        /// The string must hold exactly one colon with text on both sides, or
        /// ArgumentOutOfRangeException is thrown. If the column part has a comma, the first item
        /// becomes the text column and the second the data column, so "C:name,code" gives data code
        /// and text name; anything after a second comma is ignored. Without a comma both columns
        /// get the whole part, so "C:code" gives code for each.
        /// </summary>
        public static ParsedNsiBinding Parse(string nsiBinding)
        {
            if (string.IsNullOrEmpty(nsiBinding))
            {
                throw new ArgumentNullException("nsiBinding");
            }

            string[] bindingArray = nsiBinding.Split(new char[] { ':' });
            if (bindingArray.Length != 2)
            {
                throw new ArgumentOutOfRangeException("nsiBinding");
            }

            if (string.IsNullOrEmpty(bindingArray[0]) || string.IsNullOrEmpty(bindingArray[1]))
            {
                throw new ArgumentOutOfRangeException("nsiBinding");
            }

            string[] columnNames = bindingArray[1].Split(new char[] { ',' });

            if (columnNames.Length > 1)
            {
                return new ParsedNsiBinding(bindingArray[0], columnNames[1], columnNames[0]);
            }
            else
            {
                return new ParsedNsiBinding(bindingArray[0], bindingArray[1], bindingArray[1]);
            }
        }
    }
}
