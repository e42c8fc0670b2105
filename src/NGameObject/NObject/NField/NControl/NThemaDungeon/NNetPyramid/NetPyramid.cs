/*
 * Wraps the net pyramid control and stores the selected thema dungeon flyweight and a mode index;
 * Control casts the inherited control with as, or null.
 */
using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NNetPyramid;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid
{
	public class NetPyramid : AObjectControl
	{
		public NetPyramid() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NNetPyramid.NetPyramid Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NNetPyramid.NetPyramid;
			}
		}

		public Flyweight Flyweight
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
