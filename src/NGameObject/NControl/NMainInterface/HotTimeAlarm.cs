/*
 * Holds the scene references for a hot-time alarm widget: an icon, name and count display,
 * previous, next and toggle buttons, a container object, and a list of hot-time UI table rows with
 * a focus index.
 */
using System.Collections.Generic;


using ClientLogic.Table.NFlyweight.NUI;

using UIBase.NComponent;

namespace NGameObject.NControl.NMainInterface
{
    public class HotTimeAlarm : UnityEngine.MonoBehaviour
    {
        public CUISprite Icon;
        public CUIText Name;
        public CUIText Count;

        public CUIButton ButtonPrev;
        public CUIButton ButtonNext;
        public CUIButton ButtonToggle;

        public UnityEngine.GameObject HotTimeObject;

        [UnityEngine.HideInInspector]
        public NBase.NObject.Resource.GameObject LoopEffect;
        [UnityEngine.HideInInspector]
        public EzPackedSprite LoopEffectSprite;

        [UnityEngine.HideInInspector]
        public int FocusIndex;
        public List<HotTimeUI.Flyweight> List = new List<HotTimeUI.Flyweight>();
    }
}
