/*
 * Wraps the quest dungeon control and stores the selected thema dungeon flyweight and a mode
 * index; Control casts the inherited control with as, giving null on mismatch.
 */
using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NQuestDungeon;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon
{
	public class QuestDungeon : AObjectControl
	{
		public QuestDungeon() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon;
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
