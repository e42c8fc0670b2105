/*
 * Opens a fixed web page through the NToy facade when the button is released. It does not depend
 * on any popup state.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet
{
	using NBase;
	using NBase.NObject;
	using NGameObject.NControl;
	using NGameObject.NObject;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using UIBase;

	public class BtnRateInfo : IHandler
	{
		public BtnRateInfo()
		{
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
            // The address is hard-coded, so changing the page means editing this call.
            NGameObject.NToy.Static.Instance.Facade.ShowWeb("http://m.gamepublisher.example/terms/120");
		}
	}

}
