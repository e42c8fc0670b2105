/*
 * Exposes the mini dungeon control and keeps three flags (ResultOpen, PlayTime, OpenRevivePopup),
 * which the constructor sets to false for each new instance.
 */
using UnityEngine;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class NewMiniDungeon : AObjectControl
		{
			public NewMiniDungeon(){
				this.ResultOpen = false;
				this.PlayTime = false;
				this.OpenRevivePopup = false;
			}
			public NGameObject.NControl.NewMiniDungeon Control {
                get {
                    return this.GetControl() as NGameObject.NControl.NewMiniDungeon;
                }
            }
			public bool ResultOpen{get;set;}
			public bool PlayTime{get;set;}
			public bool OpenRevivePopup{get;set;}
		}
	}
}
