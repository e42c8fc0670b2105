/*
 * Wraps the Mulung Dojo control and stores the selected thema dungeon flyweight and a mode index;
 * Control casts the inherited control with as.
 */
using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NMulungDojo;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo
{
	public class MulungDojo : AObjectControl
	{
		public MulungDojo() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NMulungDojo.MulungDojo Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NMulungDojo.MulungDojo;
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
