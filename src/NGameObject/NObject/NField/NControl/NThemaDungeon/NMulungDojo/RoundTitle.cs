/*
 * Wraps the Mulung Dojo round title control with a public Floor starting at 0; Control casts the
 * inherited control.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NMulungDojo;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo
{
	public class RoundTitle : AObjectControl
	{
		public RoundTitle()
		{
		}

		public NGameObject.NControl.NThemaDungeon.NMulungDojo.RoundTitle Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NMulungDojo.RoundTitle;
			}
		}

		public int Floor = 0;
	}
}
