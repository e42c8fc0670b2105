/*
 * Holds the list of result items for the gacha result popup and exposes its control.
 */
namespace NGameObject.NObject.NField.NControl.NGacha
{
	public class GachaResultPopup : AObjectControl
	{
		/// <summary>
		/// Not initialized here, so it stays null until a list is assigned.
		/// </summary>
		public global::System.Collections.Generic.List<Logic.NFeature.Item> listItem;

		public NGameObject.NControl.NGacha.GachaResultPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.NGacha.GachaResultPopup; }
		}
	}
}
