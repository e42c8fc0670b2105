/*
 * Widget holders for the mini dungeon entry popup. InfoPopup groups the info bar, play time,
 * monster set, buff booster and ticket panels, plus the buy confirm popup and two not-enough
 * popups that share one type. The list item types keep their own index and the flyweight they
 * show, while the panels keep the selected list index. PlayTimeItem turns a minute count into hour
 * and minute text. PlayTimeItem and BuffBoosterItem switch between free and cash cost displays,
 * with zero meaning free. BuyConfirmPopup holds a total cost and an enter data object created with
 * the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeonPopup
{
    public class InfoPopup : MonoBehaviour
    {
        public NInfoPopup.Info Info;
        public NInfoPopup.PlayTime PlayTime;
        public NInfoPopup.MonsterSet MonsterSet;
        public NInfoPopup.BuffBooster BuffBooster;
        public NInfoPopup.Ticket Ticket;
        public NInfoPopup.BuyConfirmPopup BuyConfirmPopup;
        /// <summary>
        /// Cash and ticket shortages use two separate instances of the same NotEnoughPopup type.
        /// </summary>
        public NInfoPopup.NotEnoughPopup CashNotEnoughPopup;
        public NInfoPopup.NotEnoughPopup TicketNotEnoughPopup;
    }

    namespace NInfoPopup
    {
        public class Info : MonoBehaviour
        {
            public CUIText TextMetho;
            public CUIText TextCash;
            public CUIButton BtnClose;
            public CUIButton BtnBuyMetho;
            public CUIButton BtnMethoInfo;
            public CUIButton BtnBuyCash;
        }

        public class MiniDungeonInfo : UIBase.NObject.NList.UIListItem
        {
            public int Index { get; set; }
            public int MiniFlyweightIndex { get; set; } 

            public CUIText TextDefaultSetNumber;
            public GameObject SelectObject;
            public CUIText TextSelectSetNumber;
            public CUIText TextTime;
            /// <summary>
            /// Disabled-icon objects and description texts are kept in parallel lists, one entry
            /// per buff.
            /// </summary>
            public List<GameObject> BuffIconDisableList;
            public List<CUIText>    BuffDescList;
            public CUIButton BtnSelect;

            public GameObject CashIconObject;
            public CUIText TextCashCost;
            public CUIText TextFreeCashCost;
        }

        public class PlayTime : MonoBehaviour
        {
            public CUIListNew PlayTimeList;
            /// <summary>
            /// Index of the selected row in PlayTimeList.
            /// </summary>
            public int SelectPlayTimeListIndex { get; set; }
        }

        public class PlayTimeItem : UIBase.NObject.NList.UIListItem
        {
            public int ListIndex { get; set; }
            public CUISprite IconSprite;
            public CUIText TextPlayTime;
            public GameObject FreeCostObject;
            public GameObject CashCostObject;
            public CUIText TextCost;
            public GameObject SelectedObject;
            public CUIButton BtnSelect;

            /// <summary>
            /// Client play time row this item shows.
            /// </summary>
            public ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Flyweight ClientFlyweight { get; set; }

            /// <summary>
            /// Builds the hour and minute text and prepends Color to it. For 90 minutes: playHour
            /// 1, playMinute 30, giving "1" plus the hour word, then " 30" plus the minute word.
            /// For 45 only the minute part appears, with no leading space; for 120 only the hour
            /// part appears; for 0 the result is Color alone.
            /// </summary>
            public void SetTextPlayTime(string Color, int playMin)
            {
                // The hour and minute words come from the language table, so the number always
                // comes before the localized unit.
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static languageStatic =
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

                int playHour = playMin / 60;
                int playMinute = playMin % 60;
                
                string playText = string.Empty;

                // isExistHour stays true only when no hour part was written; false adds a single
                // space before the minutes.
                bool isExistHour = true;
                if (playHour > 0)
                {
                    isExistHour = false;
                    string HourString = languageStatic.GetMessage("MiniDungeonPopup_Hour");
                    playText = playHour.ToString() + HourString;
                }

                if (playMinute > 0)
                {
                    string SpaceString = string.Empty;
                    if (isExistHour == false)
                        SpaceString = " ";

                    string MinuteString = languageStatic.GetMessage("MiniDungeonPopup_Min");
                    playText += SpaceString + playMinute.ToString() + MinuteString;
                }


                // Color goes in front of the built text unchanged.
                TextPlayTime.SetText(Color+playText, false);

                
            }

            /// <summary>
            /// A cost of 0 shows the free marker and hides the cash marker; any other value,
            /// negative included, shows the cash marker with the number as text.
            /// </summary>
            public void SetTextCost(int cost)
            {
                if (cost == 0)
                {
                    FreeCostObject.SetActive(true);
                    CashCostObject.SetActive(false);
                }
                else
                {
                    FreeCostObject.SetActive(false);
                    CashCostObject.SetActive(true);
                    TextCost.SetText(cost.ToString(), false);
                }
            }
        }

        public class MonsterSet : MonoBehaviour
        {
            public CUIListNew MonsterList;
            /// <summary>
            /// Defaults to a scale of 1.5 on x and y and 1 on z; as a public field Unity serializes
            /// it, so the inspector value can replace this default.
            /// </summary>
            public UnityEngine.Vector3 PreviewScale = new UnityEngine.Vector3(1.5f, 1.5f, 1f);
            /// <summary>
            /// Index of the selected entry in MonsterList, changed through BtnLeft and BtnRight
            /// widgets held alongside it.
            /// </summary>
            public int SelectMonsterSetListIndex { get; set; }
            public CUIButton BtnLeft;
            public CUIButton BtnRight;
        }

        public class MonsterSetItem : UIBase.NObject.NList.UIListItem
        {
            public int ListIndex { get; set; }
            public int DummySetIndex { get; set; }
            
            /// <summary>
            /// Each monster set item shows two slots, A and B, each with a portrait object, a
            /// backing sprite, a level text and a name text.
            /// </summary>
            public GameObject PortraitDummyA;   
            public CUISprite PortraitDummyABackSprite;
            public CUIText TextLevelDummyA;
            public CUIText TextNameDummyA;
            
            public GameObject PortraitDummyB;
            public CUISprite PortraitDummyBBackSprite;
            public CUIText TextLevelDummyB;
            public CUIText TextNameDummyB;

            /// <summary>
            /// Logic monster set row shown by this item.
            /// </summary>
            public Logic.NTable.NFlyweight.NMiniDungeon.MonsterSet.Flyweight Flyweight{get; set;}
        }

        public class BuffBooster : MonoBehaviour
        {
            public CUIListNew BuffList;
            public int SelectBuffBoosterListIndex { get; set; }
        }

        public class BuffBoosterItem : UIBase.NObject.NList.UIListItem
        {
            public int ListIndex { get; set; }
            public CUISprite BuffIconSprite;
            public CUIText TextMainDesc;
            public GameObject FreeCostObject;
            public GameObject CashCostObject;
            public CUIText TextCashCost;
            public GameObject SelectedObject;
            public CUIButton BtnSelect;
            
            /// <summary>
            /// Client buff booster row this item shows.
            /// </summary>
            public ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight ClientBuffBoosterFly { get; set; }

            /// <summary>
            /// Same rule as PlayTimeItem.SetTextCost: 0 shows the free marker, and any other value
            /// shows the cash marker and the number.
            /// </summary>
            public void SetTextCashCost(int cost)
            {
                if (cost == 0)
                {
                    FreeCostObject.SetActive(true);
                    CashCostObject.SetActive(false);
                }
                else
                {
                    FreeCostObject.SetActive(false);
                    CashCostObject.SetActive(true);
                    TextCashCost.SetText(cost.ToString(), false);
                }
            }
        }

        public class BuyConfirmPopup : MonoBehaviour
        {
            public CUIText TextPlayTime;
            /// <summary>
            /// List of buff icons shown in the confirmation.
            /// </summary>
            public List<CUISprite> BuffIconSprite;
            public CUIText TextCashCost;
            public CUIButton BtnCancel;
            public CUIButton BtnConfirm;
            /// <summary>
            /// Held as long, while the item cost setters take int.
            /// </summary>
            public long TotalCost;

            /// <summary>
            /// Created together with the popup, so it is not null unless it is reassigned.
            /// </summary>
            public Logic.NPerform.NGame.NMiniDungeon.QA_Enter.Data EnterData = new Logic.NPerform.NGame.NMiniDungeon.QA_Enter.Data(); 
        }

        public class NotEnoughPopup : MonoBehaviour
        {
            public CUIButton BtnCancel;
            public CUIButton BtnConfirm;
        }

        public class Ticket : MonoBehaviour
        {
            public CUIText TextTicketCount;
            public CUIText TextInitRemainTime;
            public CUIButton BtnEnter;
        }

        /// <summary>
        /// Logic object carrying a minute count, fixed at construction since the setter is private.
        /// </summary>
        public class InitRemainTimer : NBase.ALogicObject
        {
            public InitRemainTimer(int initRemainMin)
            {
                InitRemainMin = initRemainMin;
            }

            public int InitRemainMin { get; private set; }
        }

    }
}
