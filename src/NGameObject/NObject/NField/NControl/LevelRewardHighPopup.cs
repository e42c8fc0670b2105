/*
 * Carries the product, the purchase, the localized product and the reward group for a level reward
 * popup.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class LevelRewardHighPopup : AObjectControl
	{
		/// <summary>
		/// Typed as the LevelRewardNewPopup control, the same type that LevelRewardNewPopup's own
		/// Control returns, so either holder can front that control.
		/// </summary>
		public NGameObject.NControl.LevelRewardNewPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.LevelRewardNewPopup; }
		}
		public Logic.NTable.NDynamic.EventPackage.Product Product { get; set; }

		public Logic.NTable.NDynamic.Purchase Purchase { get; set; }

		public NGameObject.NPurchase.LocalizedProduct LocalProduct { get; set; }

		public Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup eGroup { get; set; }
	}
}
