/*
 * Carries the state for a teleport popup: the destination world and dummy, the item involved, a
 * star-force flag and a portal name. It also exposes the popup's control.
 */
using ClientLogic.Table.NFlyweight.NWorld;
using ClientLogic.Table.NFlyweight.NDummy;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemTeleportPopup : AObjectControl
	{
		public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight ToWorld { get; set; }
		public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight ToDummy { get; set; }

		public Logic.NFeature.Item logicItem;
		/// <summary>
		/// Starts false, and starForcePortalName stays null until it is assigned.
		/// </summary>
		public bool isStarForce = false;
		public string starForcePortalName;
   
		public NGameObject.NControl.ItemTeleportPopup.EType Type { get; set; }
		public NGameObject.NControl.ItemTeleportPopup Control
		{
			// Returns null when the attached control is not an ItemTeleportPopup, because the cast
			// uses as.
			get { return this.GetControl() as NGameObject.NControl.ItemTeleportPopup; }
		}
	}
}
