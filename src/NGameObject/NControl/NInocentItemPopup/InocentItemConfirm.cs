/*
 * Fills the InocentItem confirm popup from the InocentItemPopup state on the global Field.
 * SetPopup closes the direct upgrade flow when the used or target item is missing; otherwise it
 * shows the target's icon, picks the normal or perfect message from the used item, sums attack,
 * magic attack, defense and magic defense from PrevDynamicOptionTree, and writes two option lines.
 * It then assigns cancel handlers to close and cancel, a confirm handler bound to the target item,
 * and pushes the close button on the back-button stack.
 */
using Swift.Infra.Basis;
using UIBase.NComponent;
using UnityEngine;

using System;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NObject;
using NGameObject.NObject;
using Logic.NFeature;
using NGameProcess.NField.NHandler.NControl;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using UIBase;
using NGameProcess.NField.NFunction.NDirectUpgrade;

namespace NGameObject.NControl.NInocentItemPopup {
    public class InocentItemConfirm : MonoBehaviour {
        //=================================================================================
        // 레퍼런스 변수
        //=================================================================================
        public InocentItemIcon icon;
        public CUIText Message;
        public CUIText MessagePerfect;
        public CUIText Option1;
        public CUIText Option2;
        public CUIButton BtnClose;
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        //=================================================================================
        // 유틸리티 함수
        //=================================================================================
        public void SetPopup() {
            // Field comes from a static singleton, so SetPopup must run only after that instance
            // and its InocentItemPopup exist.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Both items are required: later lines read targetItem and pass useItem by ref, so a
            // missing one closes the flow and stops here.
            if(field.InocentItemPopup.useItem == null
            || field.InocentItemPopup.targetItem == null) {
                NGameProcess.NField.NFunction.NDirectUpgrade.Common.Close();
                return;
            }

            //큰틀
            Logic.NFeature.Item item = field.InocentItemPopup.targetItem;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            // SetIcon takes the local variable by ref, so any reassignment inside it changes only
            // this local, not the popup state.
            icon.SetIcon(ref item);
            // The message choice depends on the used item, not the target; afterwards exactly one
            // of the two message objects is active.
            if(NGameProcess.NField.NFunction.NInocentItem.Common.isPerfect(
            ref field.InocentItemPopup.useItem) == true) {
                 Message.gameObject.SetActive(false);
                 MessagePerfect.gameObject.SetActive(true);
            }
            else {
                 Message.gameObject.SetActive(true);
                 MessagePerfect.gameObject.SetActive(false);
            }

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = field.InocentItemPopup.targetItem.Base.Flyweight;

            // Running totals per stat; a stat with no matching option stays 0 and is still printed
            // as 0.
            int Attack = 0;
            int MAttack = 0;
            int Defense = 0;
            int MDefense = 0;
            var optionTree = 
                field.InocentItemPopup.PrevDynamicOptionTree;
            // Each entry maps an option id to a value; the id is resolved in the option table and
            // its Code string is parsed as an EInteger name, so Enum.Parse throws if the code
            // names no member, and stat kinds other than the four below add nothing.
            foreach(var option in optionTree) {

                var optionId = option.Key;
                var value = option.Value;

                Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight =
                Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(
                    optionId
                );

                EInteger eItem = 
                (EInteger)System.Enum.Parse(typeof(EInteger), optionFlyweight.Code.Value);
                

                // Values add up per stat; for example, entries Attack 5, Attack 3 and MagicAttack
                // 2 give Attack 8 and MAttack 2.
                if(eItem == EInteger.Attack) {
                    Attack += value;
                }

                if(eItem == EInteger.MagicAttack) {
                    MAttack += value;
                }

                if(eItem == EInteger.Defense) {
                    Defense += value;
                }

                if(eItem == EInteger.MagicDefense) {
                    MDefense += value;
                }
            }            


            // Attack takes precedence: if either attack total is nonzero the attack lines are
            // shown even when defense totals are nonzero; otherwise the defense pair is shown,
            // including when all four are 0.
            if(Attack != 0 || MAttack != 0) {
                // The label comes from the OptionLabel table keyed by the enum name;
                // UIInocent_Confirm_Option1 is the format, with the label as first argument and
                // the total as second.
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight stringFlyweight = 
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(
                    EInteger.Attack.ToString()
                );

                var attackStr = 
                string.Format(
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIInocent_Confirm_Option1"),
                    stringFlyweight.Label.Value,
                    Attack
                );

                Option1.SetText(attackStr);


                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight stringFlyweight2 = 
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(
                    EInteger.MagicAttack.ToString()
                );

                var magicAttackStr = 
                string.Format(
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIInocent_Confirm_Option1"),
                    stringFlyweight2.Label.Value,
                    MAttack
                );

                
                // In both branches Option1 gets the physical stat and Option2 the magic one.
                Option2.SetText(magicAttackStr);
            }
            else {
                // Mirrors the attack branch using the Defense and MagicDefense labels and totals.
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight stringFlyweight = 
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(
                    EInteger.Defense.ToString()
                );

                var defStr = 
                string.Format(
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIInocent_Confirm_Option1"),
                    stringFlyweight.Label.Value,
                    Defense
                );

                Option1.SetText(defStr);




                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight stringFlyweight2 = 
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(
                    EInteger.MagicDefense.ToString()
                );
                
                 var magicDefStr = 
                string.Format(
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIInocent_Confirm_Option1"),
                    stringFlyweight2.Label.Value,
                    MDefense
                );

                 
                Option2.SetText(magicDefStr);
            }


            // Close and cancel each get their own CancleConfirm instance; confirm receives the
            // targetItem reference as it is at this moment.
            BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NInocentItemPopup.CancleConfirm();
            BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NInocentItemPopup.CancleConfirm();
            BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NInocentItemPopup.Confirm(field.InocentItemPopup.targetItem);
            // Pushing BtnClose makes the back key trigger the close handler.
            StackBackButton.Push(BtnClose);
        }
    }
}
