/*
 * Switches the join mode in the guild management popup to the option that was pressed. The option
 * comes from the shared Temp.Key of the UI component singleton, cast through int to EJoinable. If
 * that option is already selected, the handler returns before ChangeJoinable is called.
 */
using NBase;
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup
{
    public class SelectPossible : NBase.NObject.IHandler
    {
        public SelectPossible()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NControl.NGuildManagePopup.ConditionGroup conditionGroup = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control.ConditionGroup as NGameObject.NControl.NGuildManagePopup.ConditionGroup;

            NGameObject.NControl.NGuildManagePopup.ConditionGroup.EJoinable joinable = (NGameObject.NControl.NGuildManagePopup.ConditionGroup.EJoinable)(int)UIBase.NComponent.Static.Instance.Temp.Key;
            if (conditionGroup.Joinable == joinable)
                return;

            conditionGroup.ChangeJoinable(joinable);
        }
    }
}
