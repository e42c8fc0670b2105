/*
 * A party-list entry handler built with a character's number and name. Releasing it sends a
 * QA_UserMiniView request carrying only the stored character number.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;

using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap.PartyList
{
	public class UserInfo : IHandler
	{
        /// <summary>
        /// Both fields are set once by the constructor and are not reassigned by this class.
        /// </summary>
        private ulong charNo = 0;
        private string charName = string.Empty;

		public UserInfo(ulong charNo, string charName)
		{
            this.charNo = charNo;
            this.charName = charName;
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
            Logic.NPerform.NGame.NUser.QA_UserMiniView.Send(charNo);
		}
    }
}
