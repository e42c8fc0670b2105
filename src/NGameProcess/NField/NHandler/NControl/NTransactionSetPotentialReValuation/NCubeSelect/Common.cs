/*
 * Applies the player's choice in the cube selection popup to the potential revaluation screen.
 * SelectSlot rejects a slot whose shadow is showing. Otherwise it shows the cube's localized name,
 * icon and needed count on the revaluation popup. It also records the chosen cube, its name, index
 * and shortfall on the field's PotentialRevaluation, then hides the selection popup.
 */
using System;
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NControl.NPotentialValudationRetry;
using NGameObject.NObject.NField.NControl.NCommon;
using ClientLogic.Table;
using NGameObject.NControl.NTransactionSet;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect
{
    public class Common
    {
        public Common()
        {
        }
        
        /// <summary>
        /// slotNum indexes listSlot directly, so it must lie within that list's range.
        /// </summary>
        public static void SelectSlot(Int32 slotNum)
        {
            Field field = Static.Instance.Field;
            PotentialRevaluation popup = field.PotentialRevaluation.Control.Valuation;
            CubeSelectPopup select_popup = field.PotentialRevaluation.Control.Valuation.CubeSelectPopup;
            // 선택한 슬롯
            CubeSelectPopup.Slot cmn_slot = select_popup.listSlot[slotNum];
            // 없는 아이템인지
            if (cmn_slot.Shadow.activeSelf)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Select_Unusable_Cube");
                return;
            }
            // 텍스트 정보
            // 큐브 이름
            popup.CubeName.Enable();
            Int32 needCount = cmn_slot.NeedCount;
            Int32 existCount = cmn_slot.StackCount;
            var language_pair = cmn_slot.cubeItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            string CubeName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(language_pair.Language);
            popup.CubeName.SetText(TextColor.Gray + CubeName);
            // 큐브 아이콘
            Logic.NTable.NFlyweight.NPotential.Cube.BinaryFlyweight cubeFlyweight = cmn_slot.cubeItem.Base.Flyweight.Cube.Code;
            string spriteName = cubeFlyweight.IconName;
            popup.CubeIcon.SetSprite(spriteName, false);
            // 필요 큐브 수
            popup.NeedCubeCount = needCount;
            popup.NeedCube.Enable();
			// 보유 큐브가 필요 큐브 수 보다 적을경우 붉게
			String cubeCountColor = needCount.ToString();
			// Holds owned minus needed cubes and is stored as lackCube, where a negative value
			// means a shortfall: owning 3 of 5 needed gives -2 and the needed count shows red,
			// while owning 5 gives 0 and it shows gray.
			int haveCube = existCount - needCount;
			field.PotentialRevaluation.lackCube = haveCube;
			if (haveCube < 0)
			{
				cubeCountColor = TextColor.Red + needCount;
			}
			else
			{
				cubeCountColor = TextColor.Gray + needCount;
			}

            popup.NeedCube.SetText(cubeCountColor);
            popup.CubeSelectDesc.Disable();
            field.PotentialRevaluation.CubeName = CubeName;
            // 사용 큐브 설정
            field.PotentialRevaluation.CubeItem = cmn_slot.cubeItem;
            // Kept alongside the cube item itself, so both the object and its table index are
            // available on PotentialRevaluation.
            field.PotentialRevaluation.CubeItemIndex = cmn_slot.cubeItem.Base.Flyweight.Index;


            // UI 닫기 
            select_popup.gameObject.SetActive(false);
        }
    }
}
