/*
 * Two lookup containers for records: a list drives enumeration and ListCount, while code and index
 * dictionaries, created on first insert, back the searches. Each Insert overload feeds a different
 * set of these, so a record is found by a search or by enumeration only if it went in through the
 * matching overload; searches return null when the key or the whole dictionary is missing.
 */
using System.Collections;
using System.Collections.Generic;

namespace Swift.Infra.NFlyweight
{
    public class BinaryContainer<TFlyweight> : IEnumerable, IEnumerable<TFlyweight> where TFlyweight : class, new()
    {
        private Dictionary<string, TFlyweight> codeTree;
        private Dictionary<int, TFlyweight> indexTree;
        private List<TFlyweight> list = new List<TFlyweight>();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public int ListCount
        {
            get
            {
                return list.Count;
            }
        }

        public IEnumerator<TFlyweight> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        /// <summary>
        /// A copy of the listed records, in insertion order.
        /// </summary>
        public List<TFlyweight> ToList()
        {
            return new List<TFlyweight>(list);
        }

        public void Insert(TFlyweight flyweight)
        {
            list.Add(flyweight);
        }

        /// <summary>
        /// Adds to both the list and the code dictionary; a duplicate code throws ArgumentException
        /// from Dictionary.Add.
        /// </summary>
        public void Insert(string code, TFlyweight flyweight)
        {
            if (null == codeTree)
            {
                codeTree = new Dictionary<string, TFlyweight>();
            }
            list.Add(flyweight);
            codeTree.Add(code, flyweight);
        }

        /// <summary>
        /// Fills only the index dictionary, so the record does not appear in enumeration or
        /// ListCount unless it is also inserted into the list.
        /// </summary>
        public void Insert(int index, TFlyweight flyweight)
        {
            if (null == indexTree)
            {
                indexTree = new Dictionary<int, TFlyweight>();
            }
            indexTree.Add(index, flyweight);
        }

        /// <summary>
        /// Returns null both when no code was ever inserted and when this code is absent.
        /// </summary>
        public TFlyweight SearchCode(string code)
        {
            if (null == codeTree)
            {
                return null;
            }
            TFlyweight flyweight;
            bool valid = codeTree.TryGetValue(code, out flyweight);
            if (!valid)
            {
                return null;
            }
            return flyweight;
        }

        /// <summary>
        /// Widens to int so both overloads share one dictionary; index 7 as ushort finds what
        /// Insert(7, ...) stored.
        /// </summary>
        public TFlyweight SearchIndex(ushort index)
        {
            return SearchIndex((int)index);
        }

        public TFlyweight SearchIndex(int index)
        {
            if (null == indexTree)
            {
                return null;
            }
            TFlyweight flyweight;
            bool valid = indexTree.TryGetValue(index, out flyweight);
            if (!valid)
            {
                return null;
            }
            return flyweight;
        }
    }

    /// <summary>
    /// Same index lookup and list as BinaryContainer, without the code dictionary.
    /// </summary>
    public class BinaryIndexContainer<TFlyweight> : IEnumerable, IEnumerable<TFlyweight> where TFlyweight : class, new()
    {
        private Dictionary<int, TFlyweight> indexTree;
        private List<TFlyweight> list = new List<TFlyweight>();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public int ListCount
        {
            get
            {
                return list.Count;
            }
        }

        public IEnumerator<TFlyweight> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public void Insert(TFlyweight flyweight)
        {
            list.Add(flyweight);
        }

        /// <summary>
        /// Index dictionary only, as in BinaryContainer; a repeated index throws ArgumentException.
        /// </summary>
        public void Insert(int index, TFlyweight flyweight)
        {
            if (null == indexTree)
            {
                indexTree = new Dictionary<int, TFlyweight>();
            }
            indexTree.Add(index, flyweight);
        }

        public TFlyweight SearchIndex(int index)
        {
            if (null == indexTree)
            {
                return null;
            }
            TFlyweight flyweight;
            bool valid = indexTree.TryGetValue(index, out flyweight);
            if (!valid)
            {
                return null;
            }
            return flyweight;
        }
    }
}
