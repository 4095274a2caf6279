/*
 * Holds named input values as strings wrapped in StandardRuntimeValue, keyed case-insensitively so
 * that "Port" and "port" are the same entry. Add stores each pair, and GetValue and the indexer
 * read them back. A missing name yields a value with an empty string rather than null. One
 * comparer instance is shared by all collections through a lazily created static property.
 */
namespace Pellelix.QuickIntegrationKit.Framework.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class StandardInputCollection : IInputCollection, IEnumerable<KeyValuePair<string, IRuntimeValue>>, IEnumerable
    {
        /// <summary>
        /// Equality uses a case-ignoring string comparison and the hash lowercases first, so keys
        /// differing only in case land in the same bucket and compare equal.
        /// </summary>
        private class CaseInsensitiveKeyComparer : IEqualityComparer<string>
        {
            public bool Equals(string x, string y)
            {
                return (string.Compare(x, y, true) == 0);
            }

            public int GetHashCode(string obj)
            {
                return obj.ToLower().GetHashCode();
            }
        }

        #region Fields

        private readonly Dictionary<string, IRuntimeValue> inputData = new Dictionary<string, IRuntimeValue>(CaseInsensitive);

        private static CaseInsensitiveKeyComparer keyComparer;

        #endregion

        #region Methods

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the name is already present in any casing,
        /// for example when adding "Port" after "port".
        /// </summary>
        public void Add(string name, string value)
        {
            inputData.Add(name, new StandardRuntimeValue(name, value));
        }

        IEnumerator<KeyValuePair<string, IRuntimeValue>> IEnumerable<KeyValuePair<string, IRuntimeValue>>.GetEnumerator()
        {
            return inputData.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<KeyValuePair<string, IRuntimeValue>>)this).GetEnumerator();
        }

        /// <summary>
        /// A missing name adds nothing to the collection; the empty-valued StandardRuntimeValue is
        /// built fresh on each call.
        /// </summary>
        public IRuntimeValue GetValue(string name)
        {
            IRuntimeValue data;
            if (!inputData.TryGetValue(name, out data))
            {
                return new StandardRuntimeValue(name, string.Empty);
            }
            return data;
        }

        public bool Contains(string name)
        {
            return inputData.ContainsKey(name);
        }

        #endregion

        #region Properties

        public int Count
        {
            get { return inputData.Count; }
        }

        public IEnumerable<string> Names
        {
            get { return inputData.Keys; }
        }

        public IRuntimeValue this[string name]
        {
            get { return GetValue(name); }
        }

        private static CaseInsensitiveKeyComparer CaseInsensitive
        {
            get
            {
                if (keyComparer == null)
                {
                    keyComparer = new CaseInsensitiveKeyComparer();
                }
                return keyComparer;
            }
        }

        #endregion
    }
}
