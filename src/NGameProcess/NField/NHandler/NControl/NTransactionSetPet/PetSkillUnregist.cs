/*
 * Clears a registered pet buff skill for the selected deck tab and closes the shortcut
 * registration popup. The setBuff flag, fixed at construction, picks which of the slot's two skill
 * indexes is checked and which clear request is sent. Every path after the tab is read unloads a
 * loaded popup and resets the field reference to null. This includes a missing slot and an empty
 * index.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
    public class PetSkillUnregist : IHandler
    {
        /// <summary>
        /// True targets buffSetSkillIndex and QA_PetBuffSetSkillRegistClear. False, the default,
        /// targets buffSkillIndex and QA_PetBuffSkillRegistClear.
        /// </summary>
        public bool setBuff;

        public PetSkillUnregist(bool setBuffType = false)
        {
            setBuff = setBuffType;
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            byte selectedSlotIndex = (byte)(int)field.Suit.Control.suit.PetGroup.SelectedTab;
            Logic.NFeature.NProperty.PetDeck.Slot testSlot = null;

            if (!Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(selectedSlotIndex, out testSlot))
            {
                // The popup and its Control must both exist before unloading. Nulling the field
                // afterwards lets the popup be opened again later.
                if (field.ShortcutsRegistPopup != null && null != field.ShortcutsRegistPopup.Control)
                {
                    NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Unload(field.ShortcutsRegistPopup);
                    field.ShortcutsRegistPopup = null;
                }
                return;
            }

            if (setBuff)
            {
                // Zero means no skill is registered in this slot. There is nothing to clear, so no
                // request is sent.
                if (testSlot.buffSetSkillIndex == 0)
                {
                    var SystemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("PetBuffSkillRegist_NotBuffSkill");
                    string resultMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PetBuffSkillRegist_NotBuffSkill");

                    NField.NFunction.NUI.SystemMessage.Notify(resultMessage, SystemMessageFlyweight.MessageType.Flyweight);
                    if (field.ShortcutsRegistPopup != null && null != field.ShortcutsRegistPopup.Control)
                    {
                        NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Unload(field.ShortcutsRegistPopup);
                        field.ShortcutsRegistPopup = null;
                    }
                    return;
                }

                // Once Send returns, the popup is closed below. This method does not wait for any
                // reply.
                Logic.NPerform.NGame.NUser.QA_PetBuffSetSkillRegistClear.Send(selectedSlotIndex);
            }
            else
            {
                // Same zero check as above, applied to the other skill index.
                if (testSlot.buffSkillIndex == 0)
                {
                    var SystemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("PetBuffSkillRegist_NotBuffSkill");
                    string resultMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PetBuffSkillRegist_NotBuffSkill");

                    NField.NFunction.NUI.SystemMessage.Notify(resultMessage, SystemMessageFlyweight.MessageType.Flyweight);
                    if (field.ShortcutsRegistPopup != null && null != field.ShortcutsRegistPopup.Control)
                    {
                        NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Unload(field.ShortcutsRegistPopup);
                        field.ShortcutsRegistPopup = null;
                    }
                    return;
                }

                Logic.NPerform.NGame.NUser.QA_PetBuffSkillRegistClear.Send(selectedSlotIndex);
            }

            if (field.ShortcutsRegistPopup != null && null != field.ShortcutsRegistPopup.Control)
            {
                NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Unload(field.ShortcutsRegistPopup);
                field.ShortcutsRegistPopup = null;
            }
        }
    }
}
