/*
 * Exposes the tutorial skill UI control, cast from GetControl() with as, so a mismatch gives null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameObject.NObject.NField.NControl
{
	public class AranTutorialSkill : AObjectControl
	{
		public NGameObject.NControl.AranTutorialSkill Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AranTutorialSkill;
			}
		}
	}
}
