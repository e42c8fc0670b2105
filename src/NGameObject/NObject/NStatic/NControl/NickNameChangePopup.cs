/*
 * Holds the values a nickname change needs: the character number, the old and new names and an
 * item handle, with a typed accessor to its control.
 */
using System;

namespace NGameObject.NObject.NStatic.NControl
{
    public class NickNameChangePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public NickNameChangePopup()
        {

        }
        /// <summary>
        /// NickNameChangePopup.cs
        /// </summary>
        public NGameObject.NControl.NickNameChangePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.NickNameChangePopup;
            }
        }
        public Int64 CharNo
        {
            get;
            set;
        }
        public string OldNickName
        {
            get;
            set;
        }
        public string NewNickName
        {
            get;
            set;
        }
        public ulong ItemHandle
        {
            get;
            set;
        }
    }
}
