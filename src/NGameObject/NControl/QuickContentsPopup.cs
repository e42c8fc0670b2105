/*
 * Shows a popup of quick-entry content slots, each with a button, lock text and a new icon.
 * SetTutorial binds every slot button as a system tutorial waypoint. All waypoints use the same
 * offset and share the CheckPointsS and CheckPointsE objects. SetNewMark maps a content value to
 * its slot and toggles that slot's new icon. The close button is pushed onto the back button
 * stack, so back input acts as that button.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField.NFunction;
using UIBase;
using UIBase.NObject;
using System;

using SystemTutorialFunction = NGameProcess.NField.NFunction.SystemTutorial;
using TutorialFlyweight = ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Flyweight;

namespace NGameObject.NControl
{
    public class QuickContentsPopup : IControl
    {
        /// <summary>
        /// Each value maps to one of the eight slot fields through the switch in SetNewMark. A
        /// value added here without a matching case there is silently ignored.
        /// </summary>
        public enum EContent
        {
            Expedition,
            MiniDungeon,
            EliteDungeon,
            NetPyramid,
            MulungDojo,
            DailyDungeon,
            StarForceField,
            QuestDungeon,
        }

        /// <summary>
        /// Serializable so each slot's button, lock text and icon can be assigned as one grouped
        /// entry. Key is a property, and Unity does not serialize properties, so it exists only at
        /// runtime.
        /// </summary>
        [System.Serializable]
        public class Slot
        {
            public CUIButton Button;
            public CUIText Lock;
            public GameObject NewIcon;
            public string Key { get; set; }
        }

        public CUIButton BtnClose;

        public QuickContentsPopup.Slot ExpeditionSlot;
        public QuickContentsPopup.Slot MiniDungeonSlot;
        public QuickContentsPopup.Slot EliteDungeonSlot;
        public QuickContentsPopup.Slot NetPyramidSlot;
        public QuickContentsPopup.Slot MulungDojoSlot;
        public QuickContentsPopup.Slot DailyDungeonSlot;
        public QuickContentsPopup.Slot StarForceFieldSlot;
        public QuickContentsPopup.Slot QuestDungeonSlot;
        public GameObject CheckPointsS;
        public GameObject CheckPointsE;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnClose);
        }

        public override void SetTutorial()
        {
            // This offset is shared by all eight waypoints below; changing it moves every marker.
            const int xpos = -84;
            const int ypos = 246;

            // The calls differ only in tutorial subject and slot button. Note the subject is
            // spelled StarforceField while the slot is StarForceFieldSlot.
            SystemTutorialFunction.BindWaypoint(TutorialFlyweight.ESubject.Expedition, this.ExpeditionSlot.Button, true, false, null, 1, xpos, ypos, CheckPointsS, CheckPointsE);
            SystemTutorialFunction.BindWaypoint(TutorialFlyweight.ESubject.EliteDungeon, this.EliteDungeonSlot.Button, true, false, null, 1, xpos, ypos, CheckPointsS, CheckPointsE);
            SystemTutorialFunction.BindWaypoint(TutorialFlyweight.ESubject.MiniDungeon, this.MiniDungeonSlot.Button, true, false, null, 1, xpos, ypos, CheckPointsS, CheckPointsE);
            SystemTutorialFunction.BindWaypoint(TutorialFlyweight.ESubject.NetPyramid, this.NetPyramidSlot.Button, true, false, null, 1, xpos, ypos, CheckPointsS, CheckPointsE);
            SystemTutorialFunction.BindWaypoint(TutorialFlyweight.ESubject.MulungDojo, this.MulungDojoSlot.Button, true, false, null, 1, xpos, ypos, CheckPointsS, CheckPointsE);
            SystemTutorialFunction.BindWaypoint(TutorialFlyweight.ESubject.DailyDungeon, this.DailyDungeonSlot.Button, true, false, null, 1, xpos, ypos, CheckPointsS, CheckPointsE);
            SystemTutorialFunction.BindWaypoint(TutorialFlyweight.ESubject.StarforceField, this.StarForceFieldSlot.Button, true, false, null, 1, xpos, ypos, CheckPointsS, CheckPointsE);
            SystemTutorialFunction.BindWaypoint(TutorialFlyweight.ESubject.QuestDungeon, this.QuestDungeonSlot.Button, true, false, null, 1, xpos, ypos, CheckPointsS, CheckPointsE);
        }

        public void SetNewMark(EContent eContent, bool isShow)
        {
            QuickContentsPopup.Slot slot = null;
            switch (eContent)
            {
            case EContent.QuestDungeon:
                slot = this.QuestDungeonSlot;
                break;
            case EContent.Expedition:
                slot = this.ExpeditionSlot;
                break;
            case EContent.MiniDungeon:
                slot = this.MiniDungeonSlot;
                break;
            case EContent.EliteDungeon:
                slot = this.EliteDungeonSlot;
                break;
            case EContent.NetPyramid:
                slot = this.NetPyramidSlot;
                break;
            case EContent.MulungDojo:
                slot = this.MulungDojoSlot;
                break;
            case EContent.DailyDungeon:
                slot = this.DailyDungeonSlot;
                break;
            case EContent.StarForceField:
                slot = this.StarForceFieldSlot;
                break;
            }

            // Reached when eContent matches no case, for example an integer cast to EContent
            // outside the declared values.
            if (null == slot)
            {
                return;
            }

            // A slot with no new icon assigned is skipped instead of throwing.
            if (null == slot.NewIcon)
            {
                return;
            }

            slot.NewIcon.SetActive(isShow);
        }
    }
}
