namespace NGameProcess.NField.NFunction.NItemPopup.NUpdate
{
	using UpdateTimeLimit = NGameObject.NControl.NItemPopup.NPopup.UpdateSet.TimeLimit;

	/// <summary>
	/// Watches the sale period of a crystal shop item once a second while its popup is open. When
	/// the period is over, the buy button is disabled with the end message and the watch stops.
	/// </summary>
	public class TimeLimit : NBase.ALogicObjectComponent2<UpdateTimeLimit>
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
			if (Swift.Infra.Clock.Static.ServerTime.LocalTime() < cristalShopFly.TimeLimitEndTime)
			{
				return;
			}

			isEnd = true;
			if (UpdateTimeLimit.Type.ButtonSet_BtnShopBuy == this.LogicObject.UpdateType)
			{
				UIBase.NComponent.CUIButton button = this.LogicObject.Popup.ButtonSet.BtnShopBuy.Button;
				button.SetState(false, true);
				button.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");
			}
		}
	}
}
