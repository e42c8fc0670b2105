/*
 * A string key column of a record: it adds itself to its owner on construction, on Load stores its
 * cell and indexes the owner by it in the container, and on Link finds the record with the same
 * code in a paired container and points the two records at each other.
 */
using System.Collections.Generic;
using Swift.Infra.NSheet;

namespace Swift.Infra.NFlyweight
{
    public class Code : IValue
    {
        private string value;
        private string name;
        private AFlyweight flyweight;
        private bool Break = false;

        public Code(string name, AFlyweight flyweight)
        {
            this.flyweight = flyweight;
            this.name = name;
            flyweight.ValueList.Add(this);
        }

        /// <summary>
        /// After this, Name is null and BuildFullName ends with a bare ".".
        /// </summary>
        public void ClearTemporaryRes()
        {
            this.name = null;
        }

        /// <summary>
        /// The key is prefix plus name, such as "Items[0]." + "Id". An empty cell is stored and
        /// inserted like any other string; a code already in the container returns ExistCode.
        /// </summary>
        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            string key = prefix + name;
            string msg;
            bool valid = row.TryGetValue(key, out msg);
            if (!valid)
            {
                Swift.Infra.NSheet.Static.Error.SetLoadFailValueName(key, msg);
                return EResult.CellIsNotExist;
            }
            value = msg;
            bool result = container.Insert(value, flyweight);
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
            // A null pairContainer, as AElement and SubFlyweight pass, leaves the record unpaired.
            if (null == pairContainer)
            {
                return;
            }
            // Outside export, pairing is skipped when this container or its pair is marked Export.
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
                Swift.Infra.NSheet.Static.Error.LinkFail(fullName, "CodePair", value);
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

        public string Value
        {
            get
            {
                return value;
            }
        }

        public string BuildValue()
        {
            return value;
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
