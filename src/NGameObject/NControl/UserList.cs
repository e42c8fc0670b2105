/*
 * User list screen that wraps a UserListSet. Open sets the menu flag, enables the control without
 * a background and opens the set, and Close undoes these steps in reverse order. Each Update
 * checks the field-user LoadSuccess flag. When it is set, it runs the field-user list update once
 * and clears the flag, so later frames do not repeat the update.
 */
using NBase.NProcess;
using NGameObject.NObject;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    using Field = NObject.Field;
    using NGameObject.NControl.NUserList;

    public class UserList : IControl
    {
        public bool _isEnableMenuGroup;

        public UserListSet UserListSet;

        public UserList()
            : base()
        { }
        public override void SetBackButton()
        {
            // 현 제어권은 뒤로가기 버튼을 가지기 때문에 연결해준다.
            StackBackButton.Push(UserListSet.CloseButton);
        }

        public override void SetTutorial()
        {
        }

        public void Open()
        {
            _isEnableMenuGroup = true;

            Enable(false);

            UserListSet.Open();
        }

        public void Close()
        {
            _isEnableMenuGroup = false;

            UserListSet.Close();

            Disable();
        }

        public void Update()
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;
            
            Logic.NFeature.FieldUser fieldUser = Logic.Static.Entity.FieldUser;
            if(fieldUser.LoadSuccess)            
            {                
                NGameProcess.NField.NFunction.NUserList.UserList.FieldUserUpdate();

                fieldUser.LoadSuccess = false;                
            }
        }
    }
}
