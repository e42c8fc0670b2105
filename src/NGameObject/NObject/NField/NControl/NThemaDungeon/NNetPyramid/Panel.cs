/*
 * Wraps the net pyramid panel control and keeps its state: the thema dungeon flyweight and mode,
 * eye item slots keyed by eye item flyweight, and timestamps for wave and eye item updates.
 * WaveLastUpdateTime and EyeItemsLastUpdateTime sit beside the two 0.5 interval constants declared
 * here.
 */
using System;
using System.Collections.Generic;
using NGameObject.NControl.NThemaDungeon.NNetPyramid;
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid
{
	public class Panel : AObjectControl
	{

		public const float WAVE_UPDATE_INTERVAL = 0.5f;
		public const float EYE_ITEMS_UPDATE_INTERVAL = 0.5f;
		/// <summary>
		/// Created once and handed out directly, so callers add and remove entries; there is at
		/// most one slot per eye item flyweight.
		/// </summary>
		private Dictionary<Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight, NGameObject.NControl.NThemaDungeon.NNetPyramid.Panel.EyeItem> eyeSlotTree = new Dictionary<Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight, NGameObject.NControl.NThemaDungeon.NNetPyramid.Panel.EyeItem>();

		public Panel() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NNetPyramid.Panel Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NNetPyramid.Panel;
			}
		}

		public Dictionary<Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight, NGameObject.NControl.NThemaDungeon.NNetPyramid.Panel.EyeItem> EyeSlotTree
		{
			get
			{
				return this.eyeSlotTree;
			}
		}

		public Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight Flyweight
		{
			get;
			set;
		}

		public int ModeIndex
		{
			get;
			set;
		}

		public global::System.DateTime WaveLastUpdateTime
		{
			get;
			set;
		}

		public global::System.DateTime WaveEndTime
		{
			get;
			set;
		}

		public global::System.DateTime EyeItemsLastUpdateTime
		{
			get;
			set;
		}
	}
}
