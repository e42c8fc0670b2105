/*
 * Typed layer over AParent for records of type TFlyweight: the constructor forwards its names and
 * owner record to AParent, and Flyweight casts the owner back to TFlyweight. ChildTree keeps a
 * reference to a dictionary of AFlyweight children keyed by int and presents its entries as
 * TFlyweight.
 */
using System.Collections;
using System.Collections.Generic;

namespace Swift.Infra.NFlyweight
{
    public class Parent<TFlyweight> : AParent where TFlyweight : AFlyweight
    {
        public class ChildTree : IEnumerable, IEnumerable<KeyValuePair<int, TFlyweight>>
        {
            /// <summary>
            /// Wraps the dictionary's enumerator and converts each entry as it is read; a value
            /// that is not a TFlyweight comes out as null.
            /// </summary>
            private class Enumerator : System.IDisposable, System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, TFlyweight>>
            {
                private System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, AFlyweight>> baseEnumerator;

                public Enumerator(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, AFlyweight>> baseEnumerator)
                {
                    this.baseEnumerator = baseEnumerator;
                }
                
                /// <summary>
                /// The non-generic Current returns the underlying KeyValuePair&lt;int,
                /// AFlyweight&gt; unconverted.
                /// </summary>
                object System.Collections.IEnumerator.Current
                {
                    get
                    {
                        return this.baseEnumerator.Current;
                    }
                }
                
                KeyValuePair<int, TFlyweight> System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, TFlyweight>>.Current
                {
                    get
                    {
                        KeyValuePair<int, AFlyweight> current = baseEnumerator.Current;
                        return new System.Collections.Generic.KeyValuePair<int, TFlyweight>(current.Key, current.Value as TFlyweight);
                    }
                }

                public bool MoveNext()
                {
                    return baseEnumerator.MoveNext();
                }

                public void Reset()
                {
                    baseEnumerator.Reset();
                }

                /// <summary>
                /// Only drops the wrapped enumerator reference, so the object cannot be used after
                /// disposal.
                /// </summary>
                public void Dispose()
                {
                    baseEnumerator = null;
                }
            }

            private Dictionary<int, AFlyweight> childTree;

            public ChildTree(Dictionary<int, AFlyweight> childTree)
            {
                this.childTree = childTree;
            }

            /// <summary>
            /// Non-generic enumeration yields the dictionary's own KeyValuePair&lt;int,
            /// AFlyweight&gt; items, not converted ones.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((System.Collections.IEnumerable)this.childTree).GetEnumerator();
            }

            /// <summary>
            /// Returns true whenever the key exists, even if the value is not a TFlyweight, in
            /// which case flyweight is null.
            /// </summary>
            public bool TryGetValue(int key, out TFlyweight flyweight)
            {
                flyweight = null;
                AFlyweight value;
                bool valid = this.childTree.TryGetValue(key, out value);
                if (!valid)
                {
                    return false;
                }
                flyweight = value as TFlyweight;
                return true;
            }

            public int Count
            {
                get
                {
                    return childTree.Count;
                }
            }

            public IEnumerator<KeyValuePair<int, TFlyweight>> GetEnumerator()
            {
                return new ChildTree.Enumerator(childTree.GetEnumerator());
            }
        }

        public Parent(string codeName, string indexName, string subName, AFlyweight flyweight)
            : base(codeName, indexName, subName, flyweight)
        {
        }

        /// <summary>
        /// The AParent flyweight cast with as, so null when it is not a TFlyweight.
        /// </summary>
        public TFlyweight Flyweight
        {
            get
            {
                return flyweight as TFlyweight;
            }
        }
    }
}
