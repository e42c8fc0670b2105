/*
 * Holds the side panel's toggle button, container and new mark, plus five flags for the quest,
 * party, mini dungeon, net pyramid and quest dungeon panels; nothing here reads the flags.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMainInterface
{
    public class SidePanelContainer : MonoBehaviour
    {
        public bool EnableQuestPanel { get; set; }

        public bool EnablePartyPanel { get; set; }

        public bool EnableMiniDungeonPanel { get; set; }

        public bool EnableNetPyramidPanel { get; set; }

        public bool EnableQuestDungeonPanel { get; set; }

        public CUIButton ToggleButton;
        public GameObject Container;
        public GameObject NewMark;
    }
}
