/*
 * Fills one row of the party member list with a member's name, job name and level; the popup that
 * owns the list assigns the row's button handlers.
 */
using UIBase.NObject.NList;

using UIBase.NComponent;

using Logic.NTable.NFlyweight.NItem;

using ClientLogic.Table.NFlyweight.NItem;

using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class PartyListItemSet : UIListItem
    {
        public UIBase.NComponent.CUIText TextLv;
        public UIBase.NComponent.CUIText TextName;
        public UIBase.NComponent.CUIText TextJobName;
        public UIBase.NComponent.CUIButton BtnUserInfo;
		public UIBase.NComponent.CUIButton BtnWhisper;

        public GameObject DisablUserInfoObject;
        public GameObject WhisperDisableObject;

        public void open(string name, int jobIndex, ushort Level)
        {
            // The job name takes three steps: find the job record by index, take its paired client
            // record, then look up the message for that record's job name key.
            Logic.NTable.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(jobIndex);
            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jblFlyweight = jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            string jobName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(jblFlyweight.JobName.Value);

            TextName.SetText(name);
            TextJobName.SetText(jobName);
            // Example: level 35 gives LV 35.
            string lvTxt = "LV " + Level.ToString();
            //lv Text
            TextLv.SetText(lvTxt);
        }
    }
}
