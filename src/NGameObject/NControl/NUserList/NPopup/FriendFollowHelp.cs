/*
 * Fills a help list from language table messages when opened, and stacks the entries vertically by
 * their text height. Open reads an entry count from one message and adds one HelpItem for each
 * numbered description key. It sets each item's box collider height to its label height, then
 * SortList places the items. Close destroys the items, clears the list and hides the popup.
 */
using System;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NUserList.NPopup
{
    public class FriendFollowHelp : MonoBehaviour
    {
        public CUIListNew HelpInfoList;

        public CUIButton BtnClose;

        public void Open()
        {
            this.gameObject.SetActive(true);

            StackBackButton.Push(this.BtnClose);

            var rLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            const string HELP_COUNT = "UserList_FriendFollow__HelpCount";
            string Count = rLanguage.GetMessage(HELP_COUNT);

            // If the count message fails int.Parse, the exception goes to
            // Crittercism.LogHandledException and num stays 0, so no entries are added.
            int num = 0;
            try
            {
                num = int.Parse(Count);
            }
            catch (Exception exception)
            {
                Crittercism.LogHandledException(exception);
            }

            const string HELP_DESC_Index = "UserList_FriendFollow__Help_Desc_";
            for ( int i = 0; i < num; ++i )
            {
                // Keys are the prefix followed by a zero-based index: prefix0, prefix1, and so on
                // up to num minus one.
                string index = string.Format("{0}{1}", HELP_DESC_Index, i.ToString());
                string test = rLanguage.GetMessage(index);

                var rData = HelpInfoList.Add(new UIBase.NComponent.NList.ListItem(), false);
                var rHelpItem = rData as NControl.NUserList.NPopup.NHelp.HelpItem;

                rHelpItem.TextDesc.SetText(test);

                // The collider's height is set to the label's height so it matches the text block,
                // while width and depth keep their prefab values. The item must carry a
                // BoxCollider for this to work.
                BoxCollider BC = rHelpItem.GetComponent<Collider>() as BoxCollider;
                Vector3 size = BC.size;
                size.y = rHelpItem.TextDesc.Label.height;
                BC.size = size;
            }

            SortList();
        }

        /// <summary>
        /// Places items top-down from StartLocalPosition, putting each item's center half its label
        /// height below the running height. With heights 40 and 60 and an Interval of 10, the
        /// centers land at start y minus 20 and start y minus 80, since 50 + 30 = 80.
        /// </summary>
        private void SortList()
        {
            float height = 0.0f;

            for (int i = 0; i < this.HelpInfoList.Count; ++i)
            {
                var rInfo = this.HelpInfoList.ListItem[i];
                var rItem = rInfo.Item as global::NGameObject.NControl.NUserList.NPopup.NHelp.HelpItem;

                Vector2 position = new Vector2(
                    this.HelpInfoList.StartLocalPosition.x,
                    this.HelpInfoList.StartLocalPosition.y);
                
                position.y -= height + rItem.TextDesc.Label.height * 0.5f;

                rInfo.Item.transform.localPosition = position;

                height += rItem.TextDesc.Label.height + this.HelpInfoList.Interval;
            }
        }

        /// <summary>
        /// Destroys the item GameObjects before clearing ListItem, so the next Open adds its
        /// entries to an empty list.
        /// </summary>
        public void Close()
        {
            for ( int i = 0; i < HelpInfoList.ListItem.Count; ++i )
            {
                UIBase.NComponent.NList.ListItem rItem = this.HelpInfoList.ListItem[i];
                Destroy(rItem.Item.gameObject);
            }

            HelpInfoList.ListItem.Clear();

            this.gameObject.SetActive(false);
        }
    }
}
