/*
 * References for a quest dungeon panel and its toggle button.
 */
namespace NGameObject.NControl.NMainInterface
{
    using UIBase.NComponent;
    using UnityEngine;

    public class QuestDungeonPanel : MonoBehaviour
    {
        public GameObject Panel;
        public CUIButton ToggleButton;
    }
}
