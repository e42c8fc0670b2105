/*
 * Shows the members of the selected party in a list. open and close empty the list and reset
 * loadListData. Update then checks every frame; once the party group reports that its party has
 * loaded and the list is still empty, it fills the list once. It also shows the title objects for
 * auto or manual invite and for exp on or off. Each row gets whisper and user-info button handlers
 * built from the member's character number and name.
 */
using NGameObject.NObject;
using UIBase.NComponent;
using UIBase.NObject.NList;

using Logic.NFeature;


using NGameProcess.NField.NHandler.NControl.NMapSetFieldMap.PartyList;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class PartyListPopup : MonoBehaviour
    {
        public UIBase.NComponent.CUIButton BtnClose;
        public UIBase.NComponent.CUIListNew PartyList;

        public UnityEngine.GameObject Titel_Auto;
        public UnityEngine.GameObject Title_Manual;

        public UnityEngine.GameObject Titel_ExpON;
        public UnityEngine.GameObject Titel_ExpOFF;

        public void open()
        {
            StackBackButton.Push(BtnClose);
            Field field = NGameObject.NObject.Static.Instance.Field;
            PartyGroup partyGroup = Logic.Static.Entity.PartyGroup;
            Logic.NFeature.NProperty.Player pro = Logic.Static.Entity.User.Property.Player;

            //리스트 클리어
            PartyList.RemoveAll();
            // Resetting the flag lets Update refill the list the next time a party load is
            // reported.
            loadListData = false;
            Titel_Auto.SetActive(false);
            Title_Manual.SetActive(false);
        }

        /// <summary>
        /// True once setPartyListData has run; Update fills the list only while this is false.
        /// </summary>
        public bool loadListData = false;
        public void setPartyListData()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            PartyGroup partyGroup = Logic.Static.Entity.PartyGroup;

            // Adds one row for each entry in the selected party's user tree; each added item must
            // be a PartyListItemSet, because the cast result is used without a check.
            foreach (var v in partyGroup.SelectParty.UserTree)
            {
                var user = v.Value;
                var arg = new UIBase.NComponent.NList.ListItem { };
                var item = PartyList.Add(arg, false);
                var itemSet = item as PartyListItemSet;
                itemSet.open(user.CharName, user.JopIndex, user.Level);

                itemSet.BtnWhisper.Handler = new Whisper(user.CharNo, user.CharName);
                itemSet.BtnUserInfo.Handler = new UserInfo(user.CharNo, user.CharName);

            }

            // The position is reset and the list sorted only after all rows are added.
            PartyList.ResetPosition();
            PartyList.Sort();

            loadListData = true;
        }

        public void close()
        {
            PartyList.RemoveAll();
            loadListData = false;
            Titel_Auto.SetActive(false);
            Title_Manual.SetActive(false);
        }

        /// <summary>
        /// Empties the list and clears the flag but leaves the titles alone, so the next Update
        /// with a loaded party rebuilds the rows and sets the titles again.
        /// </summary>
        public void PartyListClear()
        {
            PartyList.RemoveAll();
            loadListData = false;
        }

        public void Update()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            PartyGroup partyGroup = Logic.Static.Entity.PartyGroup;


            // Both conditions must hold, so the list is built once per load, and the titles are
            // set only on that frame.
            if (partyGroup.LoadPartySuccess == true && loadListData == false)
            {
                setPartyListData();
                if (partyGroup.PartyAutoInvite)
                {
                    Titel_Auto.SetActive(true);
                    Title_Manual.SetActive(false);
                }
                else
                {
                    Titel_Auto.SetActive(false);
                    Title_Manual.SetActive(true);
                }

                if (partyGroup.PartyExpType)
                {
                    Titel_ExpON.SetActive(true);
                    Titel_ExpOFF.SetActive(false);
                }
                else
                {
                    Titel_ExpON.SetActive(false);
                    Titel_ExpOFF.SetActive(true);
                }
            }
        }
    }
}
