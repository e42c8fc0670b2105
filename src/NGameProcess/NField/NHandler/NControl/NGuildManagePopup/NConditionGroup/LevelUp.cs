/*
 * Raises the minimum join level shown in the guild management popup by one step of the character
 * level table. It parses the label, looks up the row at index + 1 and writes that row's Index
 * back.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup
{
    public class LevelUp : NBase.NObject.IHandler
    {
        public LevelUp()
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
            if (result == false)
                return;

            Logic.NTable.NFlyweight.NCharacter.Level.Flyweight level = Logic.NTable.NFlyweight.NCharacter.Level.Static.Instance.Container.SearchIndex(index + 1);
            // Past the last row SearchIndex returns null, so the label stays unchanged; the table
            // itself is the only upper bound.
            if (level == null)
                return;

            conditionGroup.Level.SetText(level.Index.Value.ToString(), false);
        }
    }
}
