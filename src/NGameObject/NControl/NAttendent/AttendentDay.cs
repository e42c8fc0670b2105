using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NAttendent
{
    /// <summary>
    /// One day of the attendance board: its title and reward (item, metho, cash or gold leaf) and
    /// the marks for today, a hot day, a passed day and an attended day.
    /// </summary>
    public class AttendentDay : MonoBehaviour
    {
        public CUIText Title;
        public CUIText ItemName;
        public CUIText ItemCount;
        public Transform EffectPivot;
        public CUISprite ItemIcon;
        public CUISprite MethoIcon;
        public CUISprite CashIcon;
        public CUISprite GoldLeafIcon;
        public GameObject HotDayHighlight;
        public GameObject TodayHighlight;
        public GameObject PassMark;
        public GameObject AttendentMark;
        public GameObject GrayCover;
    }
}
