/*
 * Exposes the boost UI control, cast from GetControl() with as, so a mismatch gives null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;


namespace NGameObject.NObject.NField.NControl
{
	public class AranBoost : AObjectControl
	{
		public NGameObject.NControl.AranBoost Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AranBoost;
			}
		}
	}
}
