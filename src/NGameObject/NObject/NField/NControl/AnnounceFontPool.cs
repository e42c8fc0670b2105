/*
 * Exposes the announce font pool UI control by casting GetControl(), giving null when it is
 * another type.
 */
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameObject.NObject.NField.NControl
{
	public class AnnounceFontPool : AObjectControl
	{
		public NGameObject.NControl.AnnounceFontPool Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AnnounceFontPool;
			}
		}
	}
}
