/*
 * Holds one name and value pair of a document's index. Only code in this assembly can create an
 * instance or set its values; other code can only read them.
 */
using System;

namespace calvaRex
{
    [Serializable]
    public class DocumentIndex 
    {
        internal DocumentIndex()
        {
        }

        internal DocumentIndex(string Index, string Value)
        {
            IndexName = Index;
            IndexValue = Value;
        }
        /// <summary>
        /// Gets the name of the index.
        /// </summary>
        public string IndexName { get; internal set; }

        /// <summary>
        /// Gets the value of the index.
        /// </summary>
        public string IndexValue { get; internal set; }
    }
}
