/*
 * Holds only references: a title text and an array of GameObjects used as attach points.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NQuestRewardPopup
{
    public class QuestRewardSet : MonoBehaviour
    {
        public CUIText TitleText;
        public GameObject[] AttachPoint;
    }
}
