/*
 * On release shifts the expedition dungeon list content by a positive x step of up to one 112-unit
 * slot, so items further to the left come into view. A partly scrolled list is snapped onto a slot
 * boundary instead.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using NBase.NObject;
    using NGameObject.NControl;
    using UnityEngine;

    public class BtnLeftMove : IHandler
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
            // At x of exactly zero nothing moves.
            if (control.InfoPopup.DungeonList.ScrollView.transform.localPosition.x != 0f)
            {
                float step = 112f;
                float x = control.InfoPopup.DungeonList.ScrollView.transform.localPosition.x + 112f;
                // When the position is at or above zero, the step becomes position plus 112; for
                // example, 10 gives a step of 122.
                if (step <= x)
                {
                    step = x;
                }
                else
                {
                    // Otherwise any leftover fraction of a slot is folded into the step; for
                    // example, from -250 the remainder is -26, so step becomes 112 - (112 - 26) =
                    // 26.
                    float remainder = control.InfoPopup.DungeonList.ScrollView.transform.localPosition.x % 112f;
                    // A position already on a slot boundary, such as -224, has no remainder and
                    // keeps the full step of 112, landing at -112.
                    if (remainder != 0f)
                    {
                        step -= 112f + remainder;
                    }
                }
                // Any spring motion on the scroll view is switched off before the relative move is
                // applied.
                control.InfoPopup.DungeonList.ScrollView.DisableSpring();
                control.InfoPopup.DungeonList.ScrollView.MoveRelative(new Vector2(step, 0f));
            }
        }
    }
}
