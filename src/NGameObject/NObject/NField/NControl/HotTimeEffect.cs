/*
 * Exposes the loaded object's control as a HotTimeEffect control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class HotTimeEffect : AObjectControl
	{
		public NGameObject.NControl.HotTimeEffect Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.HotTimeEffect;
			}
		}
	}
}
