/*
 * Exposes the mini dungeon popup control and stores its Open flag, an initial remaining time value
 * and a monster set index.
 */
using UnityEngine;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class NewMiniDungeonPopup : AObjectControl
		{
			public NGameObject.NControl.NewMiniDungeonPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.NewMiniDungeonPopup;
                }
            }
			public bool Open{get;set;}
			public int InitRemainTime{get;set;}
			public int MonsterSetFlyIndex{get;set;}
		}
	}
}
