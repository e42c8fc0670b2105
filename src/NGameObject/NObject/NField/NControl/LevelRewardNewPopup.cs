/*
 * Carries the product, the purchase, the localized product and the reward group for the new level
 * reward popup, and exposes its control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class LevelRewardNewPopup : AObjectControl
	{
		public NGameObject.NControl.LevelRewardNewPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.LevelRewardNewPopup; }
		}

		public Logic.NTable.NDynamic.EventPackage.Product Product { get; set; }

		public Logic.NTable.NDynamic.Purchase Purchase { get; set; }

		public NGameObject.NPurchase.LocalizedProduct LocalProduct { get; set; }

		/// <summary>
		/// Auto-property; it holds the enum's zero value until it is set.
		/// </summary>
		public Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup eGroup { get; set; }

	}
}
