/*
 * Wraps the daily dungeon control and holds its state: the selected thema dungeon flyweight, list
 * items keyed by flyweight, and when the init ticket was last updated. The list dictionary is
 * created once and handed out directly, and InitTicketUpdateIntervalSecond always returns 1.
 */
using System;
using System.Collections.Generic;
using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NDailyDungeon;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NDailyDungeon
{
	public class DailyDungeon : AObjectControl
	{
		public global::System.DateTime InitTicketLastUpdateTime;
		private Dictionary<Flyweight, ListItem> listItemTree = new Dictionary<Flyweight, ListItem>();

		public DailyDungeon() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NDailyDungeon.DailyDungeon Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NDailyDungeon.DailyDungeon;
			}
		}

		public Dictionary<Flyweight, ListItem> ListItemTree
		{
			get
			{
				return this.listItemTree;
			}
		}

		public Flyweight Flyweight
		{
			get;
			set;
		}

		public int InitTicketUpdateIntervalSecond
		{
			get
			{
				return 1;
			}
		}
	}
}
