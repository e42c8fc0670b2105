/*
 * Wraps the daily dungeon panel control and stores an IsEnableTimer flag beside it; Control casts
 * the inherited control.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NDailyDungeon;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NDailyDungeon
{
	public class Panel : AObjectControl
	{
		public Panel() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NDailyDungeon.Panel Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NDailyDungeon.Panel;
			}
		}
		
		public bool IsEnableTimer
		{
			get;
			set;
		}
	}
}
