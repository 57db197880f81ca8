/*
 * Configures a row with an XML-bound enableIf string, and exposes its child elements as a list of
 * columns.
 */
using System;
using System.Collections.Generic;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class RowDefinition : ElementDefinition
    {
        /// <summary>
        /// Starts empty rather than null, so a row whose enableIf is never set reads back an empty
        /// string.
        /// </summary>
        private String _enableIf = String.Empty;

        public RowDefinition()
        {
            // _Height is inherited, and rows start at 500.
            _Height = 500;
        }

        public List<ColumnDefinition> Columns
        {
            get
            {
                // Builds a new list on every read by copying each child, so adding to or removing
                // from the returned list leaves Children unchanged.
                List<ColumnDefinition> scr = new List<ColumnDefinition>();
                foreach (ColumnDefinition col in this.Children)
                {
                    scr.Add(col);
                }
                return scr;
            }
        }

        [ConfigXMLField("enableIf")]
        public string EnableIf
        {
            get
            {
                return _enableIf;
            }
            set
            {
                _enableIf = value;
            }
        }
    }
}
