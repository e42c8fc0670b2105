/*
 * Under key Friend_ClearFake, puts the user list that StartFake saved in the tutorial context back
 * into field.UserList and switches it to the Info tab.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend
{
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using System;

    public class ClearFake : IStrategy
    {
        public string Type
        {
            get
            {
                return "Friend_ClearFake";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Context context = field.SystemTutorial.ActiveSubject.Context as Context;
            // Nothing happens unless the active subject's context is a friend Context holding a
            // list.
            if (((null != context) && (null != context.UserList)))
            {
                field.UserList = context.UserList;
				NGameProcess.NField.NFunction.NUserList.UserList.ChangeTab(NGameObject.NControl.NUserList.UserListSet.ETab.Info);
            }
        }
    }
}
