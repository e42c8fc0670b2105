/*
 * Wraps the net pyramid eye item popup, storing a net pyramid flyweight rather than a thema
 * dungeon one, plus a mode index; Control casts the inherited control.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NNetPyramid;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid
{
	public class EyeItemPopup : AObjectControl
	{
		public EyeItemPopup() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NNetPyramid.EyeItemPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NNetPyramid.EyeItemPopup;
			}
		}

		public Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.Flyweight Flyweight
		{
			get;
			set;
		}

		public int ModeIndex
		{
			get;
			set;
		}
	}
}
