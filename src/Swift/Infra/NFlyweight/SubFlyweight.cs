/*
 * A nested record that is also a value of its owner: it adds itself to the owner's ValueList,
 * loads its own values under the prefix "<name>.", and builds full names through the owner. When
 * made nullable, a missing or empty first cell marks it Null instead of failing the owner's load,
 * and Link then skips it.
 */
using System.Collections.Generic;
using Swift.Infra.NSheet;

namespace Swift.Infra.NFlyweight
{
    public abstract class SubFlyweight : AFlyweight, IValue
    {
        private bool nullable;
        private bool isNull;
        private AFlyweight parent;
        private bool Break = false;

        public SubFlyweight(string name, AFlyweight flyweight)
        {
            this.name = name;
            flyweight.ValueList.Add(this);
            nullable = false;
            isNull = false;
            parent = flyweight;
        }

        public AFlyweight Parent
        {
            get
            {
                return parent;
            }
        }

        /// <summary>
        /// Only affects loads that run after it; a second call trips the assertion.
        /// </summary>
        public void SetNullable()
        {
            Trace.Assert(!nullable);
            nullable = true;
        }

        /// <summary>
        /// With prefix "Item." and name "Reward", the cells are "Item.Reward.&lt;value name&gt;".
        /// Any failure of a non-nullable sub-record, or of a later value, is returned as is; only a
        /// missing or empty first cell of a nullable one becomes Null with Success.
        /// </summary>
        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            Trace.Assert(!Break);
            prefix += name + ".";
            bool first = true;
            foreach (var value in ValueList)
            {
                var result = value.Load(row, container, prefix);
                if (EResult.Success != result)
                {
                    if (!nullable) //不允许Nullable的类型加载时有失败
                    {
                        return result;
                    }
                    if (!first) //后续属性加载不应有失败
                    {
                        return result;
                    }
                    if (EResult.CellIsNotExist == result || EResult.CellIsNull == result)
                    {
                        isNull = true;
                        return EResult.Success;
                    }
                    else
                    {
                        return result;
                    }
                }
                first = false;
            }
            return EResult.Success;
        }

        /// <summary>
        /// Children are linked with null, then ClearTemporaryRes drops ValueList, so Link must
        /// follow Load and run once.
        /// </summary>
        public void Link(IContainer pairContainer)
        {
            if (isNull)
            {
                return;
            }
            foreach (var value in ValueList)
            {
                value.Link(null);
            }
            ClearTemporaryRes();
        }

        public bool Null
        {
            get
            {
                return isNull;
            }
        }

        public string BuildValue()
        {
            Trace.Fail("Wrong Visit");
            return string.Empty;
        }

        public override string BuildFlyweightFullName(string name)
        {
            string parentName = parent.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        public string BuildFullName(string name)
        {
            string parentName = parent.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        /// <summary>
        /// Both IValue members forward to the AFlyweight versions, so clearing this as a value
        /// drops its own ValueList.
        /// </summary>
        void IValue.ClearTemporaryRes()
        {
            ClearTemporaryRes();
        }

        string IValue.Name
        {
            get
            {
                return this.Name;
            }
        }

        public void DebugBreak()
        {
            Break = true;
        }
    }
}
