/*
 * Closes a single item popup on release. A Base info type closes the main popup, and any other
 * type closes the comparison popup, leaving inner popups untouched.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet
{
	using NBase;
	using NBase.NObject;
	using NGameObject.NControl.NItemPopup.NData;
	using NGameProcess.NField.NFunction.NItemPopup;

	public class BtnClose_ItemPopup : IHandler
	{
		/// <summary>
		/// Info captured at construction; only its InfoType is read.
		/// </summary>
		private Info info;

		public BtnClose_ItemPopup(Info info)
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
				ItemPopup.Close();
			}
			else
			{
				ItemPopup.CompareClose();
			}
		}
	}
}
