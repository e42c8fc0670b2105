namespace NGameProcess.NField.NFunction.NItemPopup.NUpdate
{
	using UpdateCountLimit = NGameObject.NControl.NItemPopup.NPopup.UpdateSet.CountLimit;

	/// <summary>
	/// Watches the purchase limit and the sale period of a crystal shop item once a second while
	/// its popup is open, so a purchase made elsewhere also ends the sale here. A reached limit
	/// ends it even while time is left; the buy button is then disabled with the limit message,
	/// and with the period's end message when only the time is over.
	/// </summary>
	public class CountLimit : NBase.ALogicObjectComponent2<UpdateCountLimit>
	{
		private float lastUpdateSec = 0f;
		private bool isEnd = false;

		public override void Update()
		{
			if (null == this.LogicObject || isEnd || UnityEngine.Time.realtimeSinceStartup < lastUpdateSec + 1f)
			{
				return;
			}
			lastUpdateSec = UnityEngine.Time.realtimeSinceStartup;

			var cristalShopFly = this.LogicObject.Info.ContentsData.Store.CristalShopFly;
			int currentValue = 0;
			NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out currentValue);
			bool isCountEnd = cristalShopFly.CountLimit.Count <= currentValue;
			if (false == isCountEnd && Swift.Infra.Clock.Static.ServerTime.LocalTime() < cristalShopFly.TimeLimitEndTime)
			{
				return;
			}

			isEnd = true;
			if (UpdateCountLimit.Type.ButtonSet_BtnShopBuy == this.LogicObject.UpdateType)
			{
				UIBase.NComponent.CUIButton button = this.LogicObject.Popup.ButtonSet.BtnShopBuy.Button;
				button.SetState(false, true);
				button.SetReturnKey(isCountEnd ? "ItemINfoPopup_CristalShop_CountLimit_End" : "ItemINfoPopup_CristalShop_TimeLimit_End");
			}
		}
	}
}
