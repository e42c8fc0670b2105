/*
 * Under key Friend_SelectFriendItem, selects the first entry of the user list stored in the
 * tutorial context.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend
{
    using NGameObject.NControl.NUserList;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using System;
    using UIBase.NComponent.NList;

    public class SelectFriendItem : IStrategy
    {
        public string Type
        {
            get
            {
                return "Friend_SelectFriendItem";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Context context = field.SystemTutorial.ActiveSubject.Context as Context;
            if (((null != context) && (null != context.UserList)))
            {
                NGameObject.NControl.NUserList.UserListItemSet userListItemSet = null;
                // The loop stops after one item, so only the first entry is tried. A
                // non-UserListItemSet first item or an empty list leaves nothing selected.
                foreach (ListItem item in context.UserList.Control.UserListSet.UserListGroup.ListItem)
                {
                    userListItemSet = item.Item as NGameObject.NControl.NUserList.UserListItemSet;
                    break;
                }
                if (null != userListItemSet)
                {
                    // The context's list is put in field.UserList just for SelectItem, then
                    // cleared again, so later steps still find it null.
                    field.UserList = context.UserList;
					NGameProcess.NField.NFunction.NUserList.UserList.SelectItem(userListItemSet);
                    field.UserList = null;
                }
            }
        }
    }
}
