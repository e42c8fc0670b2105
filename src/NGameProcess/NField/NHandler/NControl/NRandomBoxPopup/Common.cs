/*
 * Static helpers that search the user's bag for a random box item, either by box type or by exact
 * item definition. Both return the first match in the order the item tree is iterated, or null
 * when nothing matches.
 */
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NRandomBoxPopup
{
	public class Common
	{
		public Common()
		{
		}

		public static Logic.NFeature.Item FindRandomBoxInBag(Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight
				.EType boxType)
		{
			foreach(KeyValuePair<ulong, Logic.NFeature.Item>
				keyValuePair in Logic.Static.Entity.User.Bag.ItemTree)
			{
				Logic.NFeature.Item value = keyValuePair.Value;
				// Items whose definition has no random box data are skipped before the type is
				// read.
				if (!value.Base.Flyweight.RandomBox.Null)
				{
					Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType eType =
						value.Base.Flyweight.RandomBox.Code.eType;
					if (boxType == eType)
					{
						return value;
					}
				}
			}
			return null;
		}

		public static Logic.NFeature.Item FindRandomBoxInBag(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight
				itemFlyweight)
		{
			foreach(KeyValuePair<ulong, Logic.NFeature.Item>
				keyValuePair in Logic.Static.Entity.User.Bag.ItemTree)
			{
				Logic.NFeature.Item value = keyValuePair.Value;
				if (!value.Base.Flyweight.RandomBox.Null)
				{
					// This is a reference comparison on the definition object. Items without
					// random box data never match, even when they share the same definition.
					if ((object)itemFlyweight == (object)value.Base.Flyweight)
					{
						return value;
					}
				}
			}
			return null;
		}
	}
}
