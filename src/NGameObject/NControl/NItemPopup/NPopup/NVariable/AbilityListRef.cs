/*
 * References the popup's scrolling ability list along with serialized layout presets for it.
 * Initialize empties the list by destroying every row's game object and then clearing the list's
 * entries.
 */
using UIBase.NComponent;
using UnityEngine;
using UIBase.NComponent.NList;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class AbilityListRef : MonoBehaviour {
        public CUIListNew AbilityList;
        public Setting_Popup SettingPopup;
        public Setting_Contents_A SettingContents_A;

        public void Initialize() {
            // Each row's object is destroyed while the rows are still listed; RemoveAll then drops
            // the entries.
            foreach (ListItem deleteItem in this.AbilityList.ListItem) {
                Destroy(deleteItem.Item.gameObject);
            }
            this.AbilityList.RemoveAll();
        }

        [System.Serializable]
        public class Setting_Popup {
            public Setting Setting_Default_Type;
            public Setting Setting_A_Type;
        }

        [System.Serializable]
        public class Setting_Contents_A {
            public Setting Setting_Default_Type;
            public Setting Setting_Default_A_Type;
            public Setting Setting_A_Type;
            public Setting Setting_A_A_Type;
        }

        [System.Serializable]
        public struct Setting {
            public int PosX;
            public int PosY;
            public int ItemStartPosX;
            public int ItemStartPosY;
            public int ScrollView_Width;
            public int ScrollView_Height;
        }
    }
}
