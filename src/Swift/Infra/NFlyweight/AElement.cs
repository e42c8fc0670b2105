/*
 * Loads one entry of an indexed list from a sheet row: each value reads its cell under a prefix
 * such as "Items[2].", and a missing or empty first cell is reported as the end of the list rather
 * than as an error.
 */
using System.Collections.Generic;
using Swift.Infra.NSheet;

namespace Swift.Infra.NFlyweight
{
	public abstract class AElement : AFlyweight
	{
		private IValue elements;

		public AElement()
		{
		}

        public IValue Elements
        {
            set
            {
                elements = value;
            }
        }

		public void Clear()
		{
		}

		public EResult Load(Dictionary<string, string> row, IContainer container, string prefix, string name, int index)
		{
			// With prefix "Root.", name "Items" and index 2, this gives "Root.Items[2].".
			prefix += name + "[" + index + "].";
			bool first = true;
			foreach (var value in ValueList)
			{
				var result = value.Load(row, container, prefix);
				if (EResult.Success != result)
				{
					if (!first) //后续属性加载不应有失败
					{
						return result;
					}
					if (EResult.CellIsNotExist == result)
					{
						return EResult.FirstAttributeIsNull;
					}
					else if (EResult.CellIsNull == result)
					{
						return EResult.FirstAttributeIsNull;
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

		public void Link(IContainer pairContainer)
		{
			foreach (var value in ValueList)
			{
				value.Link(null);
			}
			// Drops the value list, so Load and Link must each run once, in that order.
			ClearTemporaryRes();
		}

        public override string BuildFlyweightFullName(string name)
        {
            string elementsName = elements.BuildFullName(name);
            return elementsName + "." + this.name;
        }
    }
}
