/*
 * Exposes the quest dungeon's in-play widgets as public fields for other code to drive: quest
 * info, remaining time, kill count, an exit prompt and a tweened help message. Both overrides are
 * empty.
 */
using UnityEngine;

namespace NGameObject.NControl.NThemaDungeon.NQuestDungeon
{
	public class Panel : IControl
	{
		/*
		 * Component
		 */
		public GameObject QuestInfo;
        public UIBase.NComponent.CUIText RemainTime;
        public UIBase.NComponent.CUIText KillCount;

        public UIBase.NComponent.CUIButton ExitButton;
        public GameObject ExitPopup;
        public UIBase.NComponent.CUIButton ConfirmButton;
        public UIBase.NComponent.CUIButton CancelButton;

        public UIBase.NComponent.CUIText HelpMsg;
        public TweenScale Tweener;
        public TweenColor ColorTweener;
		
		public override void SetBackButton()
		{
		}
		
		public override void SetTutorial()
		{
		}
	}
}
