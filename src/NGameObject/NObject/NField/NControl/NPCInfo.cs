/*
 * Implements IObjectControl directly: SetControl casts with a direct cast, throwing
 * InvalidCastException on a non-null control of another type, and GetControl returns the stored
 * control.
 */
using NGameObject.NControl;
using Logic.NFeature.NAgent;

namespace NGameObject.NObject.NField.NControl
{
	public class NPCInfo : IObjectControl
	{
		public NPC npc;
		private NGameObject.NControl.NPCInfo _control;
		public NPCInfo()
		{
		}

		public NGameObject.NControl.NPCInfo Control
		{
			get
			{
				return this._control;
			}
		}

		public void SetControl(IControl control)
		{
			this._control = (NGameObject.NControl.NPCInfo)control;
		}

		public IControl GetControl()
		{
			return this._control;
		}
	}
}
