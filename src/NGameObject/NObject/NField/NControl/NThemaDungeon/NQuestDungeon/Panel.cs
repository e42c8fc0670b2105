/*
 * Wraps the quest dungeon panel control and keeps its timer state: the dungeon flyweight and mode,
 * last update and end times, a dialog check flag with its own end time, and a time warning flag.
 * UPDATE_INTERVAL is a fixed 0.5 beside LastUpdateTime.
 */
using System;
using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NQuestDungeon;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon
{
	public class Panel : AObjectControl
	{
		public const float UPDATE_INTERVAL = 0.5f;
		public Panel() 
		{
		}	

		public NGameObject.NControl.NThemaDungeon.NQuestDungeon.Panel Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NQuestDungeon.Panel;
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

		public DateTime LastUpdateTime
		{
			get;
			set;
		}

		public DateTime EndTime
		{
			get;
			set;
		}

		public bool CheckDialog
		{
			get;
			set;
		}

		public DateTime ShowDialogEndTime
		{
			get;
			set;
		}

		public bool IsTimeWarning
		{
			get;
			set;
		}
	}
}
