/*
 * Mirror of the left button. It advances SelectMonsterSetListIndex by one while the index is below
 * the last index, which is the current item's Dummys.Count minus one. It then updates both button
 * states and scrolls the list left by one item width.
 */
using UnityEngine;
using NGameObject.NObject;
using NBase.NObject;
using Static = NGameObject.NObject.Static;


namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NMonsterSet
{
    public class NewBtnRight : IHandler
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
            // The widget at the current index supplies both the set count and the step width.
            global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSetItem listItemWidget = (global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSetItem)data.MonsterList.ListItem[data.SelectMonsterSetListIndex].Item;

            int lastSet = listItemWidget.Flyweight.Dummys.Count;

            // 마지막 SET이면 무시한다
            if (data.SelectMonsterSetListIndex >= lastSet - 1)
            {
                return;
            }

            // 몬스터 셋 index++
            data.SelectMonsterSetListIndex++;

            // 마지막 쯤이면 오른쪽 버튼을 막음
            if (data.SelectMonsterSetListIndex == lastSet - 1)
            {
                data.BtnRight.SetState(false, true);
            }

            // 처음 쯤이면 왼쪽 버튼을 보여준다
            if (data.SelectMonsterSetListIndex > 0)
            {
                data.BtnLeft.SetState(true, true);
            }

            // Move 해야할 양 구하기
            float nowX = data.MonsterList.ScrollView.transform.localPosition.x;
            float offsetX = listItemWidget.DefaultSize.x;
            float moveX = nowX - offsetX;

            data.MonsterList.ScrollView.DisableSpring();
            // The negative offset moves the content left by exactly one DefaultSize.x, matching
            // the positive move in the left button.
            data.MonsterList.ScrollView.MoveRelative(new Vector2(-offsetX, 0));

        }
    }
}
