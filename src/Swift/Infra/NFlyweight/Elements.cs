/*
 * A repeated group of elements inside a record: Load builds elements for indexes 0, 1, 2 and
 * onward until one reports that its first attribute is missing or empty, keeping each one that
 * loaded. The group is itself a value of its owner record, so the owner loads and links it through
 * ValueList.
 */
using System.Collections;
using System.Collections.Generic;
using Swift.Infra.NSheet;

namespace Swift.Infra.NFlyweight
{
    public class Elements<TElement> : IEnumerable, IEnumerable<TElement>, IValue where TElement : AElement, new()
    {
        private AFlyweight parent;

        private List<TElement> list = new List<TElement>();
        private string name; //用于加载成功之后重新组织成码表的显示
        private bool Break = false;

        public Elements(string name, AFlyweight flyweight)
        {
            parent = flyweight;
            this.name = name;
            flyweight.ValueList.Add(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public void ClearTemporaryRes()
        {
            this.name = null;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// With cells "Items[0].Id" and "Items[1].Id" but no "Items[2].Id", two elements are kept
        /// and the loop stops at index 2; any other failure returns at once, leaving the elements
        /// loaded so far in the list.
        /// </summary>
        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            Trace.Assert(!Break);
            int i = 0;
            for (; ; )
            {
                TElement element = new TElement();
                element.Elements = this;
                var result = element.Load(row, container, prefix, name, i);
                if (EResult.Success == result)
                {
                    list.Add(element);
                }
                else if (EResult.FirstAttributeIsNull == result)
                {
                    element.Clear(); //释放临时资源
                    break;
                }
                else
                {
                    return result;
                }
                ++i;
            }
            return EResult.Success;
        }

        /// <summary>
        /// Ignores the pair container and links each element with null.
        /// </summary>
        public void Link(IContainer pairContainer)
        {
            foreach (var element in list)
            {
                element.Link(null);
            }
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        /// <summary>
        /// A group has no single cell value, so this path reports Wrong Visit.
        /// </summary>
        public string BuildValue()
        {
            Trace.Fail("Wrong Visit");
            return string.Empty;
        }

        public string BuildFullName(string name)
        {
            string parentName = parent.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        public void DebugBreak()
        {
            Break = true;
        }
    }
}
