/*
 * On release shifts the dungeon list content by up to one 112-unit slot in the negative x
 * direction. It does this only while the list still extends past the panel's visible width.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using NBase.NObject;
    using NGameObject.NControl;
    using UnityEngine;

    public class BtnRightMove : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            Expedition control = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
            // leftEdge is the list's far left edge; for example, 5 items give -560.
            float leftEdge = control.InfoPopup.DungeonList.ListItem.Count * -112;
            // With 5 items and a panel width of 336, the threshold is -224, so moves are allowed
            // while x is at or above -224.
            if (control.InfoPopup.DungeonList.ScrollView.transform.localPosition.x >= (leftEdge + control.InfoPopup.DungeonList.ScrollView.panel.width))
            {
                float remainder = control.InfoPopup.DungeonList.ScrollView.transform.localPosition.x % 112f;
                // x is the distance to the next slot boundary. From -50 the remainder is -50 and
                // the move is 62, landing at -112; from 0 the move is a full 112.
                float x = 112f + remainder;
                control.InfoPopup.DungeonList.ScrollView.DisableSpring();
                control.InfoPopup.DungeonList.ScrollView.MoveRelative(new Vector2(-x, 0f));
            }
        }
    }
}
