/*
 * Ring upgrade event panel with widgets in three groups, each rooted at its own object: the
 * current ring, the next ring and an end state. Each group has a level text, an icon and, for all
 * but the next ring, a stat list. A detail view with seven numbered description texts has its own
 * open and close buttons, and a slider gauge shows progress. Flyweight holds the ring table row
 * and is assigned by other code; the class has no logic.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NEvent
{
    public class Ring : MonoBehaviour
    {
        public UIBase.NComponent.CUIButton DescDetailViewButton;
        public UIBase.NComponent.CUIButton UpgradeButton;

        public UIBase.NComponent.CUIText EventPlayCount;
        public UIBase.NComponent.CUIText EventPeriod;

        public UIBase.NComponent.CUIText CurrentRingLevel;
        public UIBase.NComponent.CUIText NextRingLevel;

        public UIBase.NComponent.CUIText ConnectTime;

        public GameObject DescDetailView;
        public UIBase.NComponent.CUIText DescDetailText_0;
        public UIBase.NComponent.CUIText DescDetailText_1;
        public UIBase.NComponent.CUIText DescDetailText_2;
        public UIBase.NComponent.CUIText DescDetailText_3;
        public UIBase.NComponent.CUIText DescDetailText_4;
        public UIBase.NComponent.CUIText DescDetailText_5;
        public UIBase.NComponent.CUIText DescDetailText_6;

        public UIBase.NComponent.CUIText RingEventDesc;

        public UIBase.NComponent.CUISprite CurrentItemIconSprite;
        public UIBase.NComponent.CUISprite NextItemIconSprite;

        public UIBase.NComponent.CUIButton DescDetailviewCloseButton;
        public UIBase.NComponent.CUISprite Postage;
        public UIBase.NComponent.CUISprite Gague;

        public UIBase.NComponent.CUISlider GagueSlider;

        public UIBase.NComponent.CUIListNew CurrentStatList;
        public UIBase.NComponent.CUIListNew NextStatList;

        public UIBase.NComponent.CUIText EndUpgradeRingLevel;
        public UIBase.NComponent.CUISprite EndUpgradeItemIconSprite;
        public UIBase.NComponent.CUIListNew EndUpgradeStatList;

        public GameObject CurrentEventItem;
        public GameObject NextEventItem;
        public GameObject EndEventItem;

        public GameObject LevelUpArrow;
        public UIBase.NComponent.CUIPackedSprite CurrentItemEffect;
        public UIBase.NComponent.CUIPackedSprite NextItemRewardEffect;
        public UIBase.NComponent.CUIPackedSprite ArrowEffect;

        public GameObject CurrentEffectUpSprite;
        public GameObject NextEffectUpSprite;

        /// <summary>
        /// Ring table row that the panel shows; it is not assigned here.
        /// </summary>
        public Logic.NTable.NFlyweight.NDuty.Ring.Flyweight Flyweight { get; set; }
    }
}
