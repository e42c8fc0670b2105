/*
 * A ushort key column of a record, the numeric counterpart of Code: it adds itself to its owner,
 * loads and parses its cell, and indexes the owner by that number in the container. On Link it
 * pairs the owner with the record of the same number in a paired container.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NSheet;

namespace Swift.Infra.NFlyweight
{
    public class Index : IValue
    {
        private ushort value;
        private string name;

        private AFlyweight flyweight;
        private bool Break = false;

        public Index(string name, AFlyweight flyweight)
        {
            this.flyweight = flyweight;
            this.name = name;
            flyweight.ValueList.Add(this);
        }

        public void ClearTemporaryRes()
        {
            this.name = null;
        }

        /// <summary>
        /// Unlike Code, an empty cell returns CellIsNull, which AElement and SubFlyweight can treat
        /// as an absent entry. Any parse failure maps to Overflow: "65535" loads, while "65536",
        /// "-1" and "abc" do not.
        /// </summary>
        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            Trace.Assert(!Break);
            string key = prefix + name;
            string msg;
            bool valid = row.TryGetValue(key, out msg);
            if (!valid)
            {
                Swift.Infra.NSheet.Static.Error.SetLoadFailValueName(key, msg);
                return EResult.CellIsNotExist;
            }
            else if (string.Empty == msg)
            {
                flyweight = null;
                Swift.Infra.NSheet.Static.Error.SetLoadFailValueName(key, msg);
                return EResult.CellIsNull;
            }
            try
            {
                this.value = System.Convert.ToUInt16(msg);
            }
            catch (System.Exception)
            {
                Swift.Infra.NSheet.Static.Error.SetLoadFailValueName(key, msg);
                return EResult.Overflow;
            }
            // A number already indexed in the container returns ExistCode rather than replacing
            // the earlier record.
            bool result = container.Insert(this.value, flyweight);
            if (!result)
            {
                Swift.Infra.NSheet.Static.Error.SetLoadFailValueName(key, msg);
                return EResult.ExistCode;
            }
            return EResult.Success;
        }

        public void Link(IContainer pairContainer)
        {
            if (null != flyweight.pair)
            {
                return;
            }
            if (null == pairContainer)
            {
                return;
            }
            // Same rules as Code.Link: there is no pairing if the record is already paired or
            // pairContainer is null, and outside export none when either side is marked Export.
            if (!Static.Export)
            {
                if (pairContainer.Pair.Export || pairContainer.Export)
                {
                    return;
                }
            }
            flyweight.pair = pairContainer.Search(value);    //加载配对
            if (null == flyweight.pair)
            {
                string fullName = BuildFullName(string.Empty);
                Swift.Infra.NSheet.Static.Error.LinkFail(fullName, "IndexPair", value.ToString());
                return;
            }
            flyweight.pair.pair = flyweight; //互相配对
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public ushort Value
        {
            get
            {
                return value;
            }
        }

        public string BuildValue()
        {
            // Decimal text of the parsed number, so 42 gives "42".
            return Convert.ToString(value);
        }

        public string BuildFullName(string name)
        {
            string flyweightName = flyweight.BuildFlyweightFullName(name);
            return flyweightName + "." + this.name;
        }

        public void DebugBreak()
        {
            Break = true;
        }
    }
}
