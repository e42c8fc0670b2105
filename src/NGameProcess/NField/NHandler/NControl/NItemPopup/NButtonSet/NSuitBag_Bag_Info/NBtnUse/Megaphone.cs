/*
 * Opens one of four megaphone input windows for the popup's item, chosen by the item's megaphone
 * category: three-line, megaphone, item, or a fallback window for every other category. OnUp asks
 * NUI.Loader to load the window, stores the returned object in the matching field slot and sets
 * its FocusItem. The loader then calls one of the completion callbacks. Each callback asserts that
 * the object it was given is the one in the field slot, wires the control's buttons to new
 * handlers and shows the control.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using BinaryMegaphone = Logic.NTable.NFlyweight.NItem.Item.BinaryMegaphone;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using NUI = NGameProcess.NField.NFunction.NResource.NUI;


    /// <summary>메가폰
    /// </summary>
    public class Megaphone : NBase.NObject.IHandler
    {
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
            var iteminfo = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;

            NGameObject.NObject.Field f = NGameObject.NObject.Static.Instance.Field;
            // Categories are tested in order; anything other than ThreeLine, Megaphone or Item
            // falls through to the MegaphoneNH window, whose callback later tells Normal apart
            // from the rest.
            if (iteminfo.ItemFlyweight.Megaphone.Category == BinaryMegaphone.ECategory.ThreeLine)
            {
                // The loaded object is stored in the field before FocusItem is set, and the
                // completion callbacks read FocusItem back from this same field slot.
                f.MegaphoneThreeLine = NUI.Loader<MegaphoneThreeLine>.Load(LoadCompleteMegaphoneTriple);
                f.MegaphoneThreeLine.FocusItem = iteminfo.ItemFeature;
            }
            else if (iteminfo.ItemFlyweight.Megaphone.Category == BinaryMegaphone.ECategory.Megaphone)
            {
                f.Megaphone = NUI.Loader<NGameObject.NObject.NField.NControl.Megaphone>.Load(LoadCompleteMegaphoneUI);
                f.Megaphone.FocusItem = iteminfo.ItemFeature;
            }
            else if (iteminfo.ItemFlyweight.Megaphone.Category == BinaryMegaphone.ECategory.Item)
            {
                f.MegaphoneItem = NUI.Loader<MegaphoneItem>.Load(LoadMegaphoneItemUI);
                f.MegaphoneItem.FocusItem = iteminfo.ItemFeature;

            }
            else
            {
                f.MegaphoneNH = NUI.Loader<MegaphoneNH>.Load(LoadMegaphoneNormalHightUI);
                f.MegaphoneNH.FocusItem = iteminfo.ItemFeature;

            }
        }

        /// <summary>
        /// 3행 입력창
        /// </summary>
        /// <param name="objectControl"></param>
        private void LoadCompleteMegaphoneTriple(MegaphoneThreeLine objectControl)
        {

            // Completion callback for the three-line window. It returns quietly when the field is
            // null, so the window is then neither wired nor shown.
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field == null)
            {
                return;
            }
            // The assert checks that the object passed to the callback and the one held in the
            // field slot are the same.
            Swift.Infra.Trace.Assert(objectControl == field.MegaphoneThreeLine);
            // The submit handler is built with the FocusItem stored in OnUp, so it carries the
            // item that opened the window.
            field.MegaphoneThreeLine.Control.SubmitButton.Handler = new NHandler.NControl.NMegaphone.NMegaphoneThree.Submit(field.MegaphoneThreeLine.FocusItem);
            field.MegaphoneThreeLine.Control.CloseButton.Handler = new NHandler.NControl.NMegaphone.NMegaphoneThree.Close();
            // Each of the three input buttons gets its own selector handler.
            field.MegaphoneThreeLine.Control.FisrtInputBoutton.Handler = new NHandler.NControl.NMegaphone.NMegaphoneThree.FirstInputBoxSelect();
            field.MegaphoneThreeLine.Control.SecondInputBoutton.Handler = new NHandler.NControl.NMegaphone.NMegaphoneThree.SecondInputBoxSelect();
            field.MegaphoneThreeLine.Control.ThirdInputBoutton.Handler = new NHandler.NControl.NMegaphone.NMegaphoneThree.ThirdInputBoxSelect();
            // The control is fetched again through the same static Field lookup that filled the
            // local field variable.
            NGameObject.NControl.MegaphoneThreeLine control = NGameObject.NObject.Static.Instance.Field.MegaphoneThreeLine.Control;
            // Enable runs before the GameObject is activated, so the control is already enabled
            // when it becomes active.
            control.Enable(true);
            control.gameObject.SetActive(true);




        }
        /// <summary>
        /// 2행 입력창
        /// </summary>
        /// <param name="objectControl"></param>
        private static void LoadCompleteMegaphoneUI(NGameObject.NObject.NField.NControl.Megaphone objectControl)
        {
            // Completion callback for the megaphone window; like the other callbacks, it does
            // nothing when the field is null.
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field == null)
            {
                return;
            }

            Swift.Infra.Trace.Assert(objectControl == field.Megaphone);
            // The focused item is the one OnUp stored in FocusItem; its base flyweight's pair is
            // cast with as, which yields null for a pair of any other type.
            var item = objectControl.FocusItem;

            var binaryFlyweight = item.Base.Flyweight;
            var flyweight = binaryFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;


            // The title shows the text the language table returns for the item flyweight's
            // Language value.
            string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
            field.Megaphone.Control.Title.SetText(language, false);
            // This window has four input buttons, one more than the three-line window, and each
            // gets its own selector handler.
            field.Megaphone.Control.SubmitButton.Handler = new NHandler.NControl.NMegaphone.Submit(field.Megaphone.FocusItem);
            field.Megaphone.Control.CloseButton.Handler = new NHandler.NControl.NMegaphone.Close();
            field.Megaphone.Control.FisrtInputBoutton.Handler = new NHandler.NControl.NMegaphone.FirstInputBoxSelect();
            field.Megaphone.Control.SecondInputBoutton.Handler = new NHandler.NControl.NMegaphone.SecondInputBoxSelect();
            field.Megaphone.Control.ThirdInputBoutton.Handler = new NHandler.NControl.NMegaphone.ThirdInputBoxSelect();
            field.Megaphone.Control.FourthInputBoutton.Handler = new NHandler.NControl.NMegaphone.FourthInputBoxSelect();

            NGameObject.NControl.Megaphone megaphone = NGameObject.NObject.Static.Instance.Field.Megaphone.Control;
            megaphone.Enable(true);
            // As in the three-line callback, the control is enabled before its GameObject is
            // activated.
            megaphone.gameObject.SetActive(true);


        }


        /// <summary>
        /// Completion callback for the item megaphone window. After the field check and the assert,
        /// it wires the cancel, submit, input and regist buttons, then enables the control and
        /// shows it through Open instead of activating the GameObject directly.
        /// </summary>
        private static void LoadMegaphoneItemUI(MegaphoneItem objectControl)
        {
            // The static Field is read twice, first for the null check and again for the local
            // variable.
            if (NGameObject.NObject.Static.Instance.Field == null)
            {
                return;
            }

            var field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.MegaphoneItem);
            field.MegaphoneItem.Control.CancelButton.Handler = new NHandler.NControl.NMegaphoneItem.Close();
            // The submit handler takes the FocusItem set in OnUp before loading finished.
            field.MegaphoneItem.Control.SubmitButton.Handler = new NHandler.NControl.NMegaphoneItem.Submit(field.MegaphoneItem.FocusItem);
            field.MegaphoneItem.Control.InputButton.Handler = new NHandler.NControl.NMegaphoneItem.Button();
            field.MegaphoneItem.Control.RegistButton.Handler = new NHandler.NControl.NMegaphoneItem.Regist();
            NGameObject.NControl.MegaphoneItem MgItemControl = NGameObject.NObject.Static.Instance.Field.MegaphoneItem.Control;

            MgItemControl.Enable(true);
            MgItemControl.Open();
        }



        /// <summary>
        /// Completion callback for the fallback window used by every category not handled earlier
        /// in OnUp. It wires the cancel, submit and input buttons, then opens one of two layouts.
        /// </summary>
        private static void LoadMegaphoneNormalHightUI(MegaphoneNH objectControl)
        {
            if (NGameObject.NObject.Static.Instance.Field == null)
            {
                return;
            }
            var field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.MegaphoneNH);
            field.MegaphoneNH.Control.CancelButton.Handler = new NHandler.NControl.NMegaphoneNH.Close();
            field.MegaphoneNH.Control.SubmitButton.Handler = new NHandler.NControl.NMegaphoneNH.Submit(field.MegaphoneNH.FocusItem);
            field.MegaphoneNH.Control.InputBoutton.Handler = new NHandler.NControl.NMegaphoneNH.Button();
            NGameObject.NControl.MegaphoneNH MgNhControl = NGameObject.NObject.Static.Instance.Field.MegaphoneNH.Control;

            // Only the Normal category opens the normal layout; every other category that reaches
            // this window opens the OpenHight layout.
            if (field.MegaphoneNH.FocusItem.Base.Flyweight.Megaphone.Category == BinaryMegaphone.ECategory.Normal)
            {
                MgNhControl.OpenNomal();
            }
            else
            {
                MgNhControl.OpenHight();
            }


        }

    }
}
