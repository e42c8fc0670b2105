using UnityEngine;

namespace NGameObject.NControl.NGuildMenu
{
    /// <summary>
    /// One guild buff icon of the info group: the buff row it shows and its place in the icon list.
    /// </summary>
    public class BuffIcon : MonoBehaviour
    {
        public Logic.NTable.NFlyweight.NGuild.Buff.Flyweight flyweight;
        public int index;
        public UIBase.NComponent.CUIButton Button;
        public UIBase.NComponent.CUISprite Icon;
        public GameObject Focus;
    }
}
