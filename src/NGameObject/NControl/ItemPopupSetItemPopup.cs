/*
 * Holds a name text, an input box object, an ability list, a close button and two Position
 * records. It also keeps a string-keyed dictionary of SetItemAbilityListItem entries that other
 * code reaches through NameTree.
 */
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NFeature;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ItemPopupSetItemPopup : IControl
    {
        // --------------------------------------------------------------------
        // IComponentData
        // --------------------------------------------------------------------
        public Position Position_Base;
        public Position Position_Compare;

        public GameObject InputBox;
        public CUIText Name;
        public CUIListNew AbilityList;
        public CUIButton BtnClose;

        /// <summary>
        /// Created with the instance and never reassigned here, so NameTree always returns the same
        /// dictionary; callers can add or remove entries but cannot replace it.
        /// </summary>
        private Dictionary<string, NItemPopupSetItemPopup.SetItemAbilityListItem> nameTree = new Dictionary<string, NItemPopupSetItemPopup.SetItemAbilityListItem>();

        public Dictionary<string, NItemPopupSetItemPopup.SetItemAbilityListItem> NameTree
        {   
            get { return nameTree; }
        }

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
        
        public override void SetTutorial()
        {
        }

        /// <summary>
        /// Serializable lets Unity store and edit the two integers inside Position_Base and
        /// Position_Compare.
        /// </summary>
        [System.Serializable]
        public class Position
        {
            public int PosX;
            public int PosX_InputBox;
        }
    }
}
