/*
 * Holds the code, the icon and block sprites, and the item data bound to one upgrade slot.
 */
using UnityEngine;
using ClientLogic.Table.NFlyweight.NItem;

namespace NGameObject.NControl.NUpgrade
{
    public class Slot : MonoBehaviour
    {
        public string Code;

        public UISprite Icon;

        public UISprite Block;

        public Item.BinaryFlyweight flyweight;

        public Logic.NFeature.Item item;
    }
}
