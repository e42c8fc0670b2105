/*
 * Wraps the party popup control, which Control casts from the inherited control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class PartyPopup : AObjectControl
	{
		public PartyPopup() 
		{
		}

		public NGameObject.NControl.PartyPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.PartyPopup;
			}
		}
	}
}
