/*
 * A named registry of records of one flyweight type, registered in Static.ContainerTree under its
 * name at construction. Create makes a record opened with the container's name; Insert(record)
 * adds it to the enumerated list, while the code and index overloads add lookup entries and return
 * false on a repeat instead of throwing. Two containers can be paired so that Code and Index
 * values link records across them, and Parent lazily supplies a second container.
 */
using System.Collections;
using System.Collections.Generic;

namespace Swift.Infra.NFlyweight
{
    public class Container<TFlyweight> : IEnumerable, IEnumerable<AFlyweight>, IContainer where TFlyweight : AFlyweight, new()
    {
        private string name;
        private int codeCount;
        private int indexCount;
        private IContainer pair;
        private Container<TFlyweight> parent;
        private List<AFlyweight> list = new List<AFlyweight>();
        private Dictionary<string, AFlyweight> codeTree = new Dictionary<string, AFlyweight>();
        private Dictionary<int, AFlyweight> indexTree = new Dictionary<int, AFlyweight>();

        public Container(string name)
        {
            this.name = name;
            Export = false;
            LinkedPair = false;
            Static.ContainerTree.Add(name, this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public bool LinkedPair
        {
            get;
            set;
        }

        public bool Export
        {
            get;
            set;
        }

        /// <summary>
        /// Created on first access as "&lt;name&gt;.Parent", which also registers that name in
        /// Static.ContainerTree.
        /// </summary>
        public IContainer Parent
        {
            get
            {
                if (null == parent)
                {
                    parent = new Container<TFlyweight>(name + ".Parent");
                }
                return parent;
            }
        }

        public IContainer Pair
        {
            get
            {
                return pair;
            }
            // Setting A.Pair = B also sets B.Pair = A: B has no pair yet, so its setter runs,
            // stores A, sees that A.Pair is already set and stops. If B already had a pair, only
            // A's side changes.
            set
            {
                pair = value;
                if (null != pair.Pair)
                {
                    return;
                }
                pair.Pair = this;
            }
        }

        /// <summary>
        /// Resets the per-record code and index counters before each new record.
        /// </summary>
        public AFlyweight Create()
        {
            codeCount = 0;
            indexCount = 0;
            TFlyweight flyweight = new TFlyweight();
            flyweight.Open(name);
            return flyweight;
        }

        /// <summary>
        /// Only appends to the list; lookups need the separate code or index Insert.
        /// </summary>
        public void Insert(AFlyweight flyweight, bool check = true)
        {
            list.Add(flyweight);
        }

        public bool Insert(int index, AFlyweight flyweight)
        {
            if (indexTree.ContainsKey(index)) //出现编码冲突
            {
                return false;
            }
            codeCount++;
            indexTree.Add(index, flyweight);
            return true;
        }

        public bool Insert(string code, AFlyweight flyweight)
        {
            if (codeTree.ContainsKey(code)) //出现编码冲突
            {
                return false;
            }
            indexCount++;
            codeTree.Add(code, flyweight);
            return true;
        }

        public AFlyweight Search(string code)
        {
            AFlyweight flyweight;
            bool result = codeTree.TryGetValue(code, out flyweight);
            if (!result)
            {
                return null;
            }
            return flyweight;
        }

        public AFlyweight Search(int index)
        {
            AFlyweight flyweight;
            bool result = indexTree.TryGetValue(index, out flyweight);
            if (!result)
            {
                return null;
            }
            return flyweight;
        }

        /// <summary>
        /// Null both for an unknown code and for a stored record that is not TFlyweight, since the
        /// cast uses as.
        /// </summary>
        public TFlyweight SearchCode(string code)
        {
            AFlyweight flyweight = Search(code);
            if (null == flyweight)
            {
                return null;
            }
            return flyweight as TFlyweight;
        }

        public TFlyweight SearchIndex(int index)
        {
            AFlyweight flyweight = Search(index);
            if (null == flyweight)
            {
                return null;
            }
            return flyweight as TFlyweight;
        }

        public int ListCount
        {
            get
            {
                return list.Count;
            }
        }

        public IEnumerator<AFlyweight> GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
