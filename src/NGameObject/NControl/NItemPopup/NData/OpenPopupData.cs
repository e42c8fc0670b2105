/*
 * Describes how an item popup is opened: a base open type and a compare open type, plus the item
 * feature and its item flyweight. Each open type pairs a contents type and a button type with
 * optional contents data and a background flag that defaults to on.
 */
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NData {
    public class OpenPopupData {
        public OpenType BaseOpenType;
        public OpenType CompareOpenType;
        public Logic.NFeature.Item ItemFeature;
        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight;

        public class OpenType {
            public Types.ContentsType ContentsType;
            public Types.ButtonType ButtonType;
            public ContentsData Contents;
            public bool BackgroundEnable = true;

            /// <summary>
            /// Rejects default construction by logging an error and failing an assertion; callers
            /// must pass at least the contents type and button type.
            /// </summary>
            public OpenType() {
                Debug.LogError("Can not be created with default constructor.");
                Swift.Infra.Trace.Assert(false);
            }

            public OpenType(Types.ContentsType contentsType, Types.ButtonType buttonType, ContentsData contentsData = null, bool BackgroundEnable = true) {
                this.ContentsType = contentsType;
                this.ButtonType = buttonType;
                this.Contents = contentsData;
                // The parameter shadows the field here, so this. is what makes the assignment
                // reach the field.
                this.BackgroundEnable = BackgroundEnable;
            }
        }
	}
}
