/*
 * Marks an operation item with two XML-bound flags, writeLast and isReadOnly, both false unless
 * set.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class OperationItemDefinition : ElementDefinition
    {
        [ConfigXMLField("writeLast")]
        public Boolean WriteLast { get; set; }

        [ConfigXMLField("isReadOnly")]
        public Boolean IsReadOnly { get; set; }
    }
}
