/*
 * Closes item popups on release, choosing by the info type given to the constructor. A Base popup
 * closes every item popup. Any other type closes all inner popups and then the comparison popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet
{
	using NBase;
	using NBase.NObject;
	using NGameObject.NControl.NItemPopup.NData;
	using NGameObject.NControl.NItemPopup.NPopup;
	using NGameProcess.NField.NFunction.NItemPopup;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using UIBase;
	using UnityEngine;
	using ClientLogic.Table.NFlyweight.NLanguage;

	public class BtnClose : IHandler
	{
		/// <summary>
		/// Info captured at construction; its InfoType decides which close path runs.
		/// </summary>
		private Info info;

		public BtnClose(Info info)
		{
			this.info = info;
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
			if (info.InfoType == NGameObject.NControl.NItemPopup.Types.InfoType.Base)
			{
				ItemPopup.CloseAll();
			}
			else
			{
				// Inner popups are closed before the comparison popup.
				NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.CloseAll();
				ItemPopup.CompareClose();
			}
		}
	}
}
