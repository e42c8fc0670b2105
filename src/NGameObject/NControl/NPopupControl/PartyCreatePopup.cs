/*
 * Party creation popup with two on/off choices: whether a rest position is set, and whether
 * invites are accepted. Each Open runs Init, which reuses one background copy and wires every
 * button to a fresh PartyCreatePopupBtn handler. Init then resets both choices to their defaults,
 * paints the checkbox sprites, label colors and notices to match, and loads all labels from the
 * language table. Text_List and Sprite_List are indexed by position, so their inspector order must
 * follow TextList and the sprite pairs.
 */
using UIBase.NComponent;
using System.Collections.Generic;
using NBase.NObject;
using NGameProcess.NField.NFunction;

using UnityEngine;
using NGameProcess.NField.NHandler.NControl.NPopupControl;


using UIBase.NObject.NList;

using ClientLogic.Table.NFlyweight.NItem;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NPopupControl
{
    public class PartyCreatePopup : IControl
    {
        public GameObject thisObject;
        public List<CUIText> Text_List;
        public List<CUIButton> Button_List;
        public List<UISprite> Sprite_List;
        public DefaultPopup PopupBg;
        /// <summary>
        /// Background copy made on the first Init and kept for later opens.
        /// </summary>
        private DefaultPopup bgInstance;

        public enum BtnEventList
        {
            Event_Create,
            Event_Rest_On,
            Event_Rest_Off,

            Event_Invite_On,
            Event_Invite_Off,
        }

        /// <summary>
        /// Positions in Text_List; the inspector list must hold the labels in this order, and Info
        /// at index 13 means at least 14 entries.
        /// </summary>
        public enum TextList
        {
            TitleBase,
            TitleShadow,

            ASet_Title,
            BSet_Title,

            ASet_Notice,
            BSet_Notice,

            ASet_Btn_On,
            ASet_Btn_Off,

            BSet_Btn_On,
            BSet_Btn_Off,

            Btn_Create,

            ASet_Notice_Off,
            BSet_Notice_Off,

            Info
        }
        /// <summary>
        /// Current choices; Init overwrites them on every open, so values set from outside do not
        /// carry over to the next Open.
        /// </summary>
        public bool InviteCheck = false;
        public bool RestCheck = true;

        /// <summary>
        /// On marks the selected option's label, off the other one.
        /// </summary>
        public static readonly Color32 COLOR_ON = new Color32(238, 153, 44, 255);
        public static readonly Color32 COLOR_OFF = new Color32(151, 134, 126, 255);

       
        public override void SetBackButton()
        {            
            CUIButton btn = GetCloseBtn();
            if (null != btn)
            {
                StackBackButton.Push(btn);
            }
        }

        /// <summary>
        /// Returns the first button that closes the popup, or null when the list is null or none
        /// match. Matching custom-event buttons have the event string "Event_Close"; for other
        /// buttons the event type must be Event_Close.
        /// </summary>
        public CUIButton GetCloseBtn()
        {
            if (null == Button_List)
                return null;

            foreach (var button in Button_List)
            {
                // 혹시 process가 동작하고 있을수도 있으니까 둘다체크.
                if (button.EventType == CUIButton.ETouchEvent.Event_Custom)
                {
                    if (button.EventString().Equals("Event_Close"))
                        return button;
                }
                else
                {
                    if (button.EventType == CUIButton.ETouchEvent.Event_Close)
                        return button;
                }
            }
            return null;
        }

        /// <summary>
        /// The background copy is instantiated on the first call and reused when Open is called
        /// again.
        /// </summary>
        public void Init()
        {            
            // Bg.
            if (null == bgInstance)
                bgInstance = Instantiate(PopupBg) as DefaultPopup;
            DefaultPopup bg = bgInstance;
            // The background is reparented under this popup at unit scale and given this panel's
            // depth, so the two draw at the same layer.
            bg.transform.parent = this.transform;
            bg.transform.localScale = Vector3.one;
            var bgUIPanel = bg.GetComponent<UIPanel>();
            var myUIPanel = thisObject.GetComponent<UIPanel>();
            bgUIPanel.depth = myUIPanel.depth;

            
            // One handler instance serves every button, all in event group 0.
            var handler = new PartyCreatePopupBtn();
            for (int i = 0; i < Button_List.Count; ++i)
            {
                Button_List[i].EventGroup = 0;
                Button_List[i].EHandler = handler;
            }
            // Each open starts with rest set on and invite off.
            RestCheck = true;
            InviteCheck = false;

            // Sprite_List holds two pairs, at 0–1 for rest and at 2–3 for invite, so it needs at
            // least four entries. With the values just reset, the rest block takes its on branch
            // and the invite block its off branch.
            if (RestCheck)
            {
                Sprite_List[0].spriteName = "img-check";        // 휴식위치 설정함 체크상태
                Sprite_List[1].spriteName = "img-check02";      // 휴식위치 설정안함 후보상태
                Text_List[(int)TextList.ASet_Btn_On].SetColor(COLOR_ON);
                Text_List[(int)TextList.ASet_Btn_Off].SetColor(COLOR_OFF);
                Text_List[(int)TextList.ASet_Notice].SetActive(true);
                Text_List[(int)TextList.ASet_Notice_Off].SetActive(false);
            }
            else
            {
                Sprite_List[0].spriteName = "img-check02";        // 휴식위치 설정함 후보상태
                Sprite_List[1].spriteName = "img-check";      // 휴식위치 설정안함 체크상태
                Text_List[(int)TextList.ASet_Btn_On].SetColor(COLOR_OFF);
                Text_List[(int)TextList.ASet_Btn_Off].SetColor(COLOR_ON);
                Text_List[(int)TextList.ASet_Notice].SetActive(false);
                Text_List[(int)TextList.ASet_Notice_Off].SetActive(true);
            }
            if (InviteCheck)
            {
                Sprite_List[2].spriteName = "img-check";        // 초대받기 수락함 체크상태
                Sprite_List[3].spriteName = "img-check02";      // 초대받기 수락안함 후보상태
                Text_List[(int)TextList.BSet_Btn_On].SetColor(COLOR_ON);
                Text_List[(int)TextList.BSet_Btn_Off].SetColor(COLOR_OFF);
                Text_List[(int)TextList.BSet_Notice].SetActive(true);
                Text_List[(int)TextList.BSet_Notice_Off].SetActive(false);
            }
            else
            {
                Sprite_List[2].spriteName = "img-check02";        // 초대받기 수락함 후보상태
                Sprite_List[3].spriteName = "img-check";      // 초대받기 수락안함 체크상태
                Text_List[(int)TextList.BSet_Btn_On].SetColor(COLOR_OFF);
                Text_List[(int)TextList.BSet_Btn_Off].SetColor(COLOR_ON);
                Text_List[(int)TextList.BSet_Notice].SetActive(false);
                Text_List[(int)TextList.BSet_Notice_Off].SetActive(true);
            }

            // Labels are filled last; the color and visibility set above apply to the same
            // Text_List entries.
            initText();
        }

        private void initText()
        {    
            // An empty Text_List skips all label loading.
            if ( 0 < Text_List.Count )
            {   
                setTextCode(TextList.TitleBase, "Ui_Party_PartyPopup_Text_2");
                setTextCode(TextList.TitleShadow, "Ui_Party_PartyPopup_Text_2");

                setTextCode(TextList.ASet_Title, "Ui_Party_PartyPopup_Text_3");
                setTextCode(TextList.BSet_Title, "Ui_Party_PartyPopup_Text_4");

                setTextCode(TextList.ASet_Notice, "Ui_Party_PartyPopup_Text_9");
                setTextCode(TextList.BSet_Notice, "Ui_Party_PartyPopup_Text_11");

                setTextCode(TextList.ASet_Btn_On, "Ui_Party_PartyPopup_Text_5");
                setTextCode(TextList.ASet_Btn_Off, "Ui_Party_PartyPopup_Text_6");

                setTextCode(TextList.BSet_Btn_On, "Ui_Party_PartyPopup_Text_7");
                setTextCode(TextList.BSet_Btn_Off, "Ui_Party_PartyPopup_Text_8");

                setTextCode(TextList.Btn_Create, "Ui_Party_PartyPopup_Text_13");

                setTextCode(TextList.ASet_Notice_Off, "Ui_Party_PartyPopup_Text_10");
                setTextCode(TextList.BSet_Notice_Off, "Ui_Party_PartyPopup_Text_12");

                setTextCode(TextList.Info, "Ui_Party_PartyPopup_Text_14");
        
            }
        }

        /// <summary>
        /// Opening is the same as running Init again.
        /// </summary>
        public void Open()
        {
            Init();
        }

        /// <summary>
        /// Looks up the localized message for the code and writes it to the label at the enum's
        /// position.
        /// </summary>
        public void setTextCode(TextList textIndex, string textCode)
        {
            // 카피해온 텍스트.
            var text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(textCode);
            Text_List[(int)textIndex].SetText(text, false);
        }
    }
}
