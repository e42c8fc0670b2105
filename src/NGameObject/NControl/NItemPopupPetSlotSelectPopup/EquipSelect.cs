using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;
using NBase.NObject;
using UIBase.NObject;
using System;

namespace NGameObject.NControl.NItemPopupPetSlotSelectPopup
{
    /// <summary>
    /// Pet slot popup section listing, per slot, a pet button and an equipment button with their
    /// icons and covers.
    /// </summary>
    public class EquipSelect : MonoBehaviour
    {
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        public CUIButton CloseButton;

        /// <summary>
        /// 装備スロットリスト
        /// </summary>
        public List<SlotSet> ListSlotSet;



        /// <summary>
        /// Serializable so each slot's parts can be wired in the inspector; Index is a byte, so
        /// slot numbers stay within 0 to 255.
        /// </summary>
        [Serializable]
        public class SlotSet
        {
            /// <summary>
            /// スロットインデックス
            /// </summary>
            public byte Index;

            /// <summary>
            /// ペット選択ボタン
            /// </summary>
            public CUIButton PetButton;
            /// <summary>
            /// ペットアイコン
            /// </summary>
            public CUISprite PetIcon;
            /// <summary>
            /// ペットカバー
            /// </summary>
            public GameObject PetCover;

            /// <summary>
            /// 装備選択ボタン
            /// </summary>
            public CUIButton EquipButton;
            /// <summary>
            /// 装備アイコン
            /// </summary>
            public CUISprite EquipIcon;
            /// <summary>
            /// 装備カバー
            /// </summary>
            public GameObject EquipCover;

            /// <summary>
            /// 装備成長の＋
            /// </summary>
            public GameObject EquipPlusObj;
        }

    }
}
