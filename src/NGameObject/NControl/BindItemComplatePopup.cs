/*
 * Shows the completion message of a bind-item action for one of two types, with Confirm registered
 * as the back button.
 */
using UnityEngine;

using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl
{
	/// <summary>
	/// <var>BindItemComplatePopup</var> 
	/// </summary>
	public class BindItemComplatePopup : IControl
	{
		[HideInInspector]
		public enum EType
		{
			KarmaScissors,
			RebirthFlame,
		}


		public UIBase.NComponent.CUIButton Confirm;
		public UIBase.NComponent.CUIText Desc;

		/// <summary>
		/// Sets the back button.
		/// </summary>
		public override void SetBackButton()
		{
			StackBackButton.Push(Confirm);
		}

		public void SetDesc(int remainCount, EType type)
		{
			string desc = string.Empty;
			string srcString = string.Empty;
			if (EType.KarmaScissors == type)
			{
				desc = Language.Static.Instance.GetMessage("BindItemComplatePopup_KarmaScissorsDesc");
				srcString = desc;
			}
			else if (EType.RebirthFlame == type)
			{
				desc = Language.Static.Instance.GetMessage("BindItemComplatePopup_RebirthFlameDesc");
				// Only the RebirthFlame message goes through string.Format, so a remainCount of 3
				// fills its placeholder with 3. The KarmaScissors text is shown unformatted and
				// ignores remainCount, and any other type leaves Desc empty.
				srcString = string.Format(desc, remainCount);
			}
			Desc.SetText(srcString, false);
		}
	}
}
