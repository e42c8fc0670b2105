/*
 * Groups the play-time option buttons; each NewPlayTimeItem in PlayTimeList formats its own
 * duration, cost and icon.
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewPlayTime :MonoBehaviour
    {
        public List<NewPlayTimeItem> PlayTimeList;
    }    
}
