namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject;
    using NResource.NUI;
    using JewelSlot = NGameObject.NControl.NSelectUser.JewelSlot;
    using Handler = NHandler.NControl.NItemPopup.NInnerPopupSet.NJewelAttach;

    /// <summary>
    /// The jewel of the item popup waits for a slot of the suit's jewel deck: the open slots
    /// take it (as Jewel.OpenJewelAttach does for the item info popup).
    /// </summary>
    public class JewelAttach : IDrawInnerPopup
    {
        /// <summary>
        /// Does nothing if the attach view already exists or the suit shows no jewel deck. Info is
        /// assigned after Load is called and is read in LoadComplete.
        /// </summary>
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.JewelAttach || null == field.Suit || null == field.Suit.Control)
            {
                return;
            }

            field.JewelAttach = Loader<NGameObject.NObject.NField.NControl.JewelAttach>.Load(LoadComplete);
            field.JewelAttach.Info = info;
        }

        /// <summary>
        /// Only the view this popup opened (the one with Info) is closed; Jewel puts the slots
        /// back to taking jewels off.
        /// </summary>
        public void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if ((null == field.JewelAttach) || (null == field.JewelAttach.Control) || (null == field.JewelAttach.Info))
            {
                return;
            }

            field.JewelAttach.Info = null;
            NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
        }

        private void LoadComplete(NGameObject.NObject.NField.NControl.JewelAttach objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.JewelAttach);

            if (null == field.Suit || null == field.Suit.Control)
            {
                return;
            }

            // Every unlocked slot takes the jewel; the return key tells the handler which one.
            NGameObject.NControl.NTransactionSet.Jewel jewelGroup = field.Suit.Control.suit.JewelGroup;
            Handler.JewelAttach handler = new Handler.JewelAttach(objectControl.Info);
            for (int i = 0; i < jewelGroup.JewelInfo.Slot.Length; ++i)
            {
                JewelSlot slot = jewelGroup.JewelInfo.Slot[i];
                slot.EffectStroke.gameObject.SetActive(false == slot.Lock.activeSelf);
                foreach (UIBase.NComponent.CUIButton button in new[] { slot.btn_On, slot.btn_Off })
                {
                    button.Handler = handler;
                    button.SetReturnKey(i);
                }
            }
            objectControl.Control.Enable(false);
        }
    }
}
