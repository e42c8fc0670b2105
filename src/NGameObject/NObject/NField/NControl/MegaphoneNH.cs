/*
 * Keeps a message and the focus item for this megaphone control and exposes it.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class MegaphoneNH : AObjectControl
	{
		public string message = string.Empty;
		public Logic.NFeature.Item FocusItem;

		public NGameObject.NControl.MegaphoneNH Control
		{
			get { return this.GetControl() as NGameObject.NControl.MegaphoneNH; }
		}
	}
}
