using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet
{
    /// <summary>
    /// Gold leaf shop: one tab per tier of the shop list and the items of the chosen tier.
    /// </summary>
    public class GoldLeaf : MonoBehaviour
    {
        public enum ETab
        {
            Tab_0,
            Tab_1,
            Tab_2,
            Tab_3,
            Tab_4,
        }

        public CUITab Tab;
        public CUIListNew ItemList;
        public GameObject HotTimeTag;

        public Logic.NTable.NFlyweight.NShop.ShopList.Flyweight ShopListFlyweight;

        public void SetTab(ETab tab)
        {
            Tab.Change((int)tab);
        }

        public void SetActiveTab(int index, bool active)
        {
            Tab.arrObj[index].SetActive(active);
        }

        public void SetTabName(int index, string name)
        {
            foreach (UILabel label in Tab.arrObj[index].GetComponentsInChildren<UILabel>(true))
                label.text = name;
        }
    }
}
