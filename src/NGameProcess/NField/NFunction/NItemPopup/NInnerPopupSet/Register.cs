/*
 * Builds the lookup table that maps each inner item-popup type to the object that draws it. The
 * constructor only creates an empty dictionary. Execute must run before any lookup can find an
 * entry, and it fills the table with one newly created drawer per listed type. The Static
 * singleton in this folder owns one Register, calls Execute when it is built, and then reads
 * DrawInnerPopupTree to route open and close requests.
 */
using UnityEngine;
using System.Collections.Generic;

using static NGameObject.NControl.NItemPopup.Types;
using NGameObject.NControl.NItemPopup.NData;

using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw;

namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet
{
    public class Register
    {
        public Register()
        {
            DrawInnerPopupTree = new Dictionary<NGameObject.NControl.NItemPopup.Types.InnerPopupType, IDrawInnerPopup>();
        }

        /// <summary>
        /// With a private setter, only this class can replace the dictionary object, though code
        /// holding it can still change its entries.
        /// </summary>
        public Dictionary<NGameObject.NControl.NItemPopup.Types.InnerPopupType, IDrawInnerPopup> DrawInnerPopupTree
        {
            get;
            private set;
        }

        public void Execute()
        {
            // Clearing first lets Execute run again. Dictionary.Add throws ArgumentException on a
            // key that is already present, so without this a second call would fail on the first
            // entry. Each call also drops the old drawers and builds new ones.
            DrawInnerPopupTree.Clear();

            // Twenty types are registered below, each with its own drawer. A type not listed here
            // makes lookups in Static fail, and that request is ignored.
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupBoxInfoChoiceConfirmPopup, new BoxInfoChoiceConfirmPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupBoxInfoChoicePopup, new BoxInfoChoicePopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupBoxInfoConfirmPopup, new BoxInfoConfirmPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupBoxInfoFailPopup, new BoxInfoFailPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupBoxInfoSuccessPopup, new BoxInfoSuccessPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupDropPopup, new DropPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupMultiEquipSlotPopup, new MultiEquipSlotPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPetEquipConfirmPopup, new PetEquipConfirmPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPetEquipReplacePopup, new PetEquipReplacePopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPetSlotSelectPopup, new PetSlotSelectPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPotentialReValuationChoosePopup, new PotentialReValuationChoosePopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPotentialReValuationCompletePopup, new PotentialReValuationCompletePopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPotentialReValuationConfirmPopup, new PotentialReValuationConfirmPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPotentialReValuationFailPopup, new PotentialReValuationFailPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPotentialReValuationNotChoosePopup, new PotentialReValuationNotChoosePopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPotentialReValuationPopup, new PotentialReValuationPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupPotentialValuationPopup, new PotentialValuationPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupSetItemPopup, new SetItemPopup());
            DrawInnerPopupTree.Add(InnerPopupType.ItemPopupUpgradePopup, new UpgradePopup());
            DrawInnerPopupTree.Add(InnerPopupType.JewelAttach, new JewelAttach());
        }
    }
}
