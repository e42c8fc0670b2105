/*
 * Base for records loaded from a sheet: values add themselves to ValueList on construction and are
 * loaded and linked through it, then ClearTemporaryRes drops that list; pair holds the counterpart
 * record set when Code or Index values are linked.
 */
using System.Collections.Generic;

namespace Swift.Infra.NFlyweight
{
    public abstract class AFlyweight
    {
        public AFlyweight pair;
        private List<IValue> valueList = new List<IValue>();
        protected string name = "Unknown";
        private Dictionary<int, AFlyweight> indexChildTree = new Dictionary<int, AFlyweight>();

        public AFlyweight()
        {
        }

        public void Open(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Sets valueList to null, so ValueList returns null afterwards; the child tree is dropped
        /// only when empty, and IndexChildTree recreates it on demand.
        /// </summary>
        public void ClearTemporaryRes()
        {
            if (null != valueList)
            {
                foreach (var item in ValueList)
                {
                    item.ClearTemporaryRes();
                }
                valueList.Clear();
                valueList = null;
            }
            if (null != indexChildTree && 0 == indexChildTree.Count)
            {
                indexChildTree = null;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public List<IValue> ValueList
        {
            get
            {
                return valueList;
            }
        }

        /// <summary>
        /// No separator is added: prefix "A." and name "Hero" give "A.Hero".
        /// </summary>
        public virtual string BuildFlyweightFullName(string name)
        {
            return name + this.name;
        }

        public Dictionary<int, AFlyweight> IndexChildTree
        {
            get
            {
                if (null == indexChildTree)
                {
                    indexChildTree = new System.Collections.Generic.Dictionary<int, AFlyweight>();
                }
                return indexChildTree;
            }
        }
    }
}
