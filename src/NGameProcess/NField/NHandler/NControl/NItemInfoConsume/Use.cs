/*
 * On release, the use button takes the first of potion, elixir or buff potion data present on the
 * focused item. It reads that data's level and builds the matching use command. With no such data
 * nothing happens. Below that level a formatted notice shows instead; otherwise the command runs.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoConsume
{
	/// <summary>
	/// Use button of the consumable panel: a potion, elixir or buff potion is used once the player
	/// reaches its level; the text of a refusal carries the required level.
	/// </summary>
	public class Use : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
			if (item == null)
				return;

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight;
			int level = 0;
			Logic.NPerform.ICommand command = null;
			// The order sets priority, so an item carrying both potion and elixir data is used as
			// a potion.
			if (flyweight.Potion.Null == false)
			{
				level = flyweight.Potion.Level;
				command = new Logic.NPerform.NGame.NItem.CQ_UsePotion(item.Base.ItemNo);
			}
			else if (flyweight.Elixir.Null == false)
			{
				level = flyweight.Elixir.Level;
				command = new Logic.NPerform.NGame.NItem.QA_UseElixir(item.Base.ItemNo);
			}
			else if (flyweight.BuffPotion.Null == false)
			{
				level = flyweight.BuffPotion.Level;
				command = new Logic.NPerform.NGame.NItem.CQ_UseBuffPotion(item.Base.ItemNo);
			}

			if (command == null)
				return;

			// The test is strict: a level 10 player may use a level 10 item, while level 9 gets
			// the notice with 10 filled in.
			if (Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value < level)
			{
				string code = "UsePotion_NotEnoughLevel";
				var messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(code);
				var languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(code);
				// The language text is a format string, and its placeholder receives the required
				// level.
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(string.Format(languageFlyweight.Msg.Value, level), messageFlyweight.MessageType.Flyweight);
				return;
			}

			command.Execute();
		}
	}
}
