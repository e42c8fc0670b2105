/*
 * Moves the monster-set selection one step left. It decrements SelectMonsterSetListIndex unless
 * the index is already 0, updates the left and right button states, and scrolls the list right by
 * one item width.
 */
using UnityEngine;
using NGameObject.NObject;
using NBase.NObject;
using Static = NGameObject.NObject.Static;


namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NMonsterSet
{
    public class NewBtnLeft : IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            Field field = Static.Instance.Field;
            global::NGameObject.NControl.NewMiniDungeonPopup miniDungeonPopup = field.NewMiniDungeonPopup.Control;

            global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSet data = miniDungeonPopup.InfoPopup.MonsterSet;
            // The item widget is read at the old index, before the decrement. Its Dummys count and
            // DefaultSize are used below.
            global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSetItem listItemWidget = (global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSetItem)data.MonsterList.ListItem[data.SelectMonsterSetListIndex].Item;

            if (data.SelectMonsterSetListIndex <= 0)
            {
                return;
            }

            data.SelectMonsterSetListIndex--;

            // 처음 쯤이면 왼쪽 버튼을 막음 (오른쪽버튼은 활성화)
            if (data.SelectMonsterSetListIndex == 0)
            {
                data.BtnLeft.SetState(false, true);
            }

            // The right button is re-enabled when the new index is below Dummys.Count - 1.
            // Example: with 4 dummies, moving from 3 to 2 gives 2 < 3, which enables it.
            int lastSet = listItemWidget.Flyweight.Dummys.Count;
            if (data.SelectMonsterSetListIndex < lastSet - 1)
            {
                data.BtnRight.SetState(true, true);
            }

            float nowX = data.MonsterList.ScrollView.transform.localPosition.x;
            float offsetX = listItemWidget.DefaultSize.x;
            float moveX = nowX + offsetX;

            // Spring is disabled before the move so that a running spring animation in the scroll
            // view does not override the relative shift of +DefaultSize.x.
            data.MonsterList.ScrollView.DisableSpring();
            data.MonsterList.ScrollView.MoveRelative(new Vector2(offsetX, 0));
        }
    }
}
