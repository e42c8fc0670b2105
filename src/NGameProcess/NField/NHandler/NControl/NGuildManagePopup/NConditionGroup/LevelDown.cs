/*
 * Lowers the minimum join level shown in the guild management popup by one step of the character
 * level table. It never goes below the guild's minimum guilder level. The level is kept only as
 * label text, so each press parses the label, looks up the row at index - 1 and writes that row's
 * Index back.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup
{
    public class LevelDown : NBase.NObject.IHandler
    {
        public LevelDown()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NControl.NGuildManagePopup.ConditionGroup conditionGroup = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control.ConditionGroup as NGameObject.NControl.NGuildManagePopup.ConditionGroup;

            int index;
            bool result = int.TryParse(conditionGroup.Level.Label.text, out index);
            // If the label text is not a number, the press does nothing.
            if (result == false)
                return;

            Logic.NTable.NFlyweight.NCharacter.Level.Flyweight level = Logic.NTable.NFlyweight.NCharacter.Level.Static.Instance.Container.SearchIndex(index - 1);
            // If there is no row at index - 1, for example at the start of the table, the label
            // stays as it is.
            if (level == null)
                return;

            ushort min = Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuilderLevel.Flyweight.Index.Value;
            // For example, with a minimum of 20 and a candidate Index of 19, the label keeps its
            // value. A system message is shown with 20 filled into its format string.
            if (min > level.Index.Value)
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_ChangeCondition_WrongLevel");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_ChangeCondition_WrongLevel") as ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight;
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(string.Format(language.Msg.Value, min), systemMessage.MessageType.Flyweight);
                return;
            }

            conditionGroup.Level.SetText(level.Index.Value.ToString(), false);
        }
    }
}
