/*
 * Holds the confirm and cancel buttons of the quest wait room's exit prompt and has no behaviour
 * of its own.
 */
using UnityEngine;

namespace NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom
{
    public class Exit : MonoBehaviour
    {		
		/*
		 * Component
		 */
		public UIBase.NComponent.CUIButton ConfirmButton;
		public UIBase.NComponent.CUIButton CancelButton;
    }
}
