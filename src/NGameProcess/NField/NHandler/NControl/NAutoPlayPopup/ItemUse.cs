namespace NGameProcess.NField.NHandler.NControl.NAutoPlayPopup
{
	using System.Collections.Generic;
	using Logic.NFeature;
	using NGameProcess.NField.NFunction.NUI;

	/// <summary>
	/// Charge button of the auto play popup: uses a bag auto-hunt potion that charges the given
	/// time, with the same level and full-charge checks as using it from the bag.
	/// </summary>
	public class ItemUse : NBase.NObject.IHandler
	{
		private int timeLength;

		public ItemUse(int timeLength)
		{
			this.timeLength = timeLength;
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			foreach (KeyValuePair<ulong, Item> pair in Logic.Static.Entity.User.Bag.ItemTree)
			{
				Logic.NTable.NFlyweight.NItem.Item.BinaryAutoHuntPotion potion = pair.Value.Base.Flyweight.AutoHuntPotion;
				if (potion.Null || timeLength != potion.ChargeTimeLength)
					continue;

				if (Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value < potion.Level)
				{
					SystemMessage.Notify("UsePotion_NotEnoughLevel", potion.Level);
					return;
				}

				int remainSecond = Logic.Static.Entity.Account.ExpandStamina - Logic.Static.Entity.Account.Stamina;
				if (Logic.NConfig.Static.NLogic.Account.AutoPlayLimitChargeTimeLength <= remainSecond)
				{
					SystemMessage.Notify("AutoPlayPopup_FullCharge", Logic.NConfig.Static.NLogic.Account.AutoPlayLimitChargeTimeLength / 60);
					return;
				}

				Logic.NPerform.NGame.NItem.QA_AutoHuntPotion.Send(pair.Value.Base.ItemNo);
				return;
			}
		}
	}
}
