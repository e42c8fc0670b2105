/*
 * Opens the jewel combine screen with a bag embedded in it. OnUp refuses while the user's battler
 * is disabled and ignores repeat taps while the combine UI exists; otherwise it closes the bag and
 * starts loading the combine UI. Loading is chained: the combine callback starts the bag load, and
 * the bag callback parents the bag under the combine control, resets the three jewel slots, wires
 * the combine and bag buttons, and opens the bag in its JewelCombine mode. Because the bag load
 * only starts from the first callback, field.JewelCombine is in place when the bag is attached.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using NGameObject.NObject.NField.NControl;
    using UnityEngine;
    using Swift.Infra;
    using NGameProcess.NField.NHandler.NControl.NJewelCombine;
    using Static = NGameObject.NObject.Static;


    public class JewelCombine : NBase.NObject.IHandler
    {
        #region :: NBase.NObject.IHandler ::
        //---------------------------------------------------------------------------------------------
        public void OnDown()
        {
        }
        //---------------------------------------------------------------------------------------------
        public void OnLongDown()
        {
        }
        //---------------------------------------------------------------------------------------------
        public void OnHover()
        {
        }
        //---------------------------------------------------------------------------------------------
        public void OnUp()
        {
            // When the battler is not enabled, the screen is not opened and the CannotUseAutoMove
            // notice is shown.
            if (false == Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            Field field = Static.Instance.Field;
            // A non-null field.JewelCombine means the screen is loaded or loading; returning here
            // keeps a second tap from starting another load chain.
            if (null != field.JewelCombine)
            {
                return;
            }
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
            field.JewelCombine = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelCombine>.Load(LoadCompleteJewelCombine);
        }
        //---------------------------------------------------------------------------------------------
        private static void LoadCompleteJewelCombine(NGameObject.NObject.NField.NControl.JewelCombine objectControl)
        {
            Field field = Static.Instance.Field;

            // The assert expects Load to have returned and stored its result before this callback
            // is invoked.
            Trace.Assert(objectControl == field.JewelCombine);
            field.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<Bag>.Load(LoadCompleteBag);
        }
        //---------------------------------------------------------------------------------------------
        public static void LoadCompleteBag(Bag objectControl)
        {
            Field field = Static.Instance.Field;


            Trace.Assert(objectControl == field.Bag);
            // The bag's root GameObject is reparented to the combine control's transform, so under
            // Unity's parenting rules it moves, deactivates and is destroyed together with that
            // hierarchy.
            UnityEngine.GameObject go = objectControl.Resource.Value;
            // 旮 赴け螃浮 信ж夥傅
            go.transform.parent = field.JewelCombine.Control.transform;


            field.JewelCombine.Control.Enable(true);
            NGameProcess.NField.NFunction.JewelCombine.SetJewelCombineButtonBasicEnable();

            field.JewelCombine.Control.JewelSlotBaseButton.Handler = new NGameProcess.NField.NHandler.NControl.NJewelCombine.BaseSlotButton();
            field.JewelCombine.Control.JewelSlotMaterial1Button.Handler = new NGameProcess.NField.NHandler.NControl.NJewelCombine.MaterialSlot1ItemButton();
            field.JewelCombine.Control.JewelSlotMaterial2Button.Handler = new NGameProcess.NField.NHandler.NControl.NJewelCombine.MaterialSlot2ItemButton();
            field.JewelCombine.Control.JewelCombineButton.Handler = new NGameProcess.NField.NHandler.NControl.NJewelCombine.JewelCombineButton();



            // All three slots start empty: each X marker is hidden, each placeholder sprite is
            // shown, and the Metho display is set to 0.
            field.JewelCombine.Control.JewelSlotBaseXObject.SetActive(false);
            field.JewelCombine.Control.JewelSlotBaseNoneItemSpriteObject.SetActive(true);

            field.JewelCombine.Control.JewelSlotMaterial1XObject.SetActive(false);
            field.JewelCombine.Control.JewelSlotMaterial1NoneItemSpriteObject.SetActive(true);

            field.JewelCombine.Control.JewelSlotMaterial2XObject.SetActive(false);
            field.JewelCombine.Control.JewelSlotMaterial2NoneItemSpriteObject.SetActive(true);
            field.JewelCombine.Control.Metho.SetText(0, false);



            // The embedded bag gets its own close, expand, tab, info, purchase and suit handlers
            // before it is enabled.
            field.Bag.Control.bag.CloseButton.Handler = new NTransactionSetBag.Close();
            field.Bag.Control.bag.ExpandButton.Handler = new NTransactionSetBag.Expand();
            field.Bag.Control.bag.Tab.Link(new NTransactionSetBag.SelectBagTab());

            field.Bag.Control.bag.GoldLeafInfoButton.Handler = new NTransactionSetBag.ShowGoldLeafInfo();
            field.Bag.Control.bag.MethoInfoButton.Handler = new NTransactionSetBag.ShowMethoInfo();
            field.Bag.Control.bag.BuyMethoButton.Handler = new NTransactionSetBag.BuyMetho();

            field.Bag.Control.bag.CashInfoButton.Handler = new NTransactionSetBag.ShowCashInfo();
            field.Bag.Control.bag.SuitButton.Handler = new NTransactionSetBag.ShowSuit();

            field.Bag.Control.bag.DisassembleButton.Basic.SetActive(true);
            field.Bag.Control.bag.DisassembleButton.Active.SetActive(false);

            field.Bag.Control.Enable(true);
            // Expand is shown in its enabled state only when the bag flyweight has a Next entry;
            // for example, a null Next passes false.
            field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);



            // The suit button is switched to its active look, while the disassemble button stays
            // basic.
            field.Bag.Control.bag.SuitButton.Basic.SetActive(false);
            field.Bag.Control.bag.SuitButton.Active.SetActive(true);

            // Bag.Open runs last, after every handler and visual state has been set.
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelCombine);
        }



        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
