/*
 * Holds what a pet slot selection view needs: a close button and a list of slots, each pairing a
 * byte index with its select button and icon sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;
using NBase.NObject;
using UIBase.NObject;
using System;

namespace NGameObject.NControl.NItemPopupPetSlotSelectPopup
{
    public class PetSelect : MonoBehaviour
    {
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        public CUIButton CloseButton;

        /// <summary>
        /// スロットリスト
        /// </summary>
        public List<Slot> ListSlot;

        /// <summary>
        /// Marked Serializable so Unity can show and store the ListSlot entries as editable fields
        /// on this component.
        /// </summary>
        [Serializable]
        public class Slot
        {
            /// <summary>
            /// スロットインデックス
            /// </summary>
            public byte Index;

            /// <summary>
            /// 選択ボタン
            /// </summary>
            public CUIButton Button;

            /// <summary>
            /// アイテムアイコン
            /// </summary>
            public CUISprite Icon;
        }
    }
}
