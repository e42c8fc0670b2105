/*
 * Opens the jewel transform screen with a bag inside it, using two chained loads. On release it
 * shows a notice if the player's battler is disabled, and it returns if the screen is already set
 * on Field. Otherwise it closes any open bag and starts loading the screen. The screen's callback
 * starts loading the bag. The bag's callback parents the bag under the screen, enables both,
 * resets the three material slots and the cost, wires the slot, transform and bag buttons, and
 * opens the bag in transform mode. Both callbacks assert that the loaded object is the one held on
 * Field.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using Logic.NPerform;
    using NGameObject.NObject.NField.NControl;
    using Swift.Infra;
    using UnityEngine;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NJewelTransform;
    using Static = NGameObject.NObject.Static;



    /// <summary>
    /// Opens the jewel transform screen and then loads the bag inside it; same order as combine.
    /// </summary>
    public class JewelTrans : IHandler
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
            // Blocked when the player's battler is not enabled.
            if (false == Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                // The refusal uses the CannotUseAutoMove notice code.
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            Field field = Static.Instance.Field;
            // A screen that is already loading or open blocks a second load.
            if (null != field.JewelTransform)
            {
                return;
            }
            // Any open bag is closed first, since the new bag goes under this screen.
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
            // Set before loading ends so repeat taps are ignored.
            field.JewelTransform = NGameProcess.NField.NFunction.NResource.NUI.Loader<JewelTransform>.Load(LoadCompleteJewelTransform);
        }
        //---------------------------------------------------------------------------------------------
        private static void LoadCompleteJewelTransform(JewelTransform objectControl)
        {
            Field field = Static.Instance.Field;

            Trace.Assert(objectControl == field.JewelTransform);
            // The bag loads second because it is parented to the transform screen.
            field.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<Bag>.Load(LoadCompleteBag);
        }
        //---------------------------------------------------------------------------------------------
        public static void LoadCompleteBag(Bag objectControl)
        {
           
            Field field = Static.Instance.Field;


            Trace.Assert(objectControl == field.Bag);
            // Resource.Value is the bag's Unity GameObject; setting its transform parent places it
            // in the screen's hierarchy.
            UnityEngine.GameObject go = objectControl.Resource.Value;
            // 旮 赴け螃浮 信ж夥傅
            go.transform.parent = field.JewelTransform.Control.transform;


            // The screen is enabled here, after the bag exists, rather than in the screen's own
            // load callback.
            field.JewelTransform.Control.Enable(true);
            NGameProcess.NField.NFunction.JewelTransform.SetJewelTransformButtonBasicEnable();

            // Each material slot gets its own handler type, and the transform button gets a
            // separate one.
            field.JewelTransform.Control.JewelSlotMaterial1Button.Handler = new NGameProcess.NField.NHandler.NControl.NJewelTransform.MaterialSlot1ItemButton();
            field.JewelTransform.Control.JewelSlotMaterial2Button.Handler = new NGameProcess.NField.NHandler.NControl.NJewelTransform.MaterialSlot2ItemButton();
            field.JewelTransform.Control.JewelSlotMaterial3Button.Handler = new NGameProcess.NField.NHandler.NControl.NJewelTransform.MaterialSlot3ItemButton();
            field.JewelTransform.Control.JewelTransformButton.Handler = new NGameProcess.NField.NHandler.NControl.NJewelTransform.JewelTransformButton();


            // The three material slots start empty with cost zero.
            field.JewelTransform.Control.JewelSlotMaterial1XObject.SetActive(false);
            field.JewelTransform.Control.JewelSlotMaterial1NoneItemSpriteObject.SetActive(true);

            field.JewelTransform.Control.JewelSlotMaterial2XObject.SetActive(false);
            field.JewelTransform.Control.JewelSlotMaterial2NoneItemSpriteObject.SetActive(true);

            field.JewelTransform.Control.JewelSlotMaterial3XObject.SetActive(false);
            field.JewelTransform.Control.JewelSlotMaterial3NoneItemSpriteObject.SetActive(true);
            field.JewelTransform.Control.Metho.SetText(0, false);


            // The newly loaded bag gets the bag transaction handlers for close, expand, tab, the
            // gold leaf, metho and cash info buttons, buying metho and the suit button.
            field.Bag.Control.bag.CloseButton.Handler = new NTransactionSetBag.Close();
            field.Bag.Control.bag.ExpandButton.Handler = new NTransactionSetBag.Expand();
            field.Bag.Control.bag.Tab.Link(new NTransactionSetBag.SelectBagTab());

            field.Bag.Control.bag.GoldLeafInfoButton.Handler = new NTransactionSetBag.ShowGoldLeafInfo();
            field.Bag.Control.bag.MethoInfoButton.Handler = new NTransactionSetBag.ShowMethoInfo();
            field.Bag.Control.bag.BuyMethoButton.Handler = new NTransactionSetBag.BuyMetho();

            field.Bag.Control.bag.CashInfoButton.Handler = new NTransactionSetBag.ShowCashInfo();
            field.Bag.Control.bag.SuitButton.Handler = new NTransactionSetBag.ShowSuit();

            // The disassemble button is shown in its basic look, not its active look.
            field.Bag.Control.bag.DisassembleButton.Basic.SetActive(true);
            field.Bag.Control.bag.DisassembleButton.Active.SetActive(false);

            field.Bag.Control.Enable(true);
            // Expand is allowed only when a next bag size exists.
            field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);



            // The suit button is set the other way round from disassemble: its active look shows.
            field.Bag.Control.bag.SuitButton.Basic.SetActive(false);
            field.Bag.Control.bag.SuitButton.Active.SetActive(true);

            // The bag opens in transform mode so item taps fill transform slots.
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelTransform);
        }



        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
