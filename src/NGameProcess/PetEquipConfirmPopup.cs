/*
 * Draws the confirm popup that follows the pet slot select popup. Open starts loading and stores
 * the info. LoadComplete closes the slot select popup, enables this one and builds the confirm
 * handler from that info, while the cancel handler gets none. Close clears the info before
 * unloading and nulling the field.
 */
using NGameProcess.NField.NFunction.NResource;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPetEquipConfirmPopup;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NItemPopup
            {
                namespace NInnerPopupSet
                {
                    namespace NDraw
                    {
                        public class PetEquipConfirmPopup : IDrawInnerPopup
                        {
                            public PetEquipConfirmPopup()
                            {
                            }

                            public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
                            {
                                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                                // A second Open is ignored while a popup object exists, keeping
                                // the first info.
                                if (null != field.ItemPopupPetEquipConfirmPopup)
                                    return;

                                field.ItemPopupPetEquipConfirmPopup = NResource.NUI.Loader<ItemPopupPetEquipConfirmPopup>.Load(LoadComplete);
                                // Stored after Load returns; LoadComplete passes it on, so the
                                // callback must run later, as its assert expects.
                                field.ItemPopupPetEquipConfirmPopup.Info = info;
                            }

                            public void Close()
                            {
                                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                                if (null == field.ItemPopupPetEquipConfirmPopup || null == field.ItemPopupPetEquipConfirmPopup.Control)
                                    return;

                                // The info is dropped only when a loaded Control exists; otherwise
                                // Close changes nothing.
                                field.ItemPopupPetEquipConfirmPopup.Info = null;

                                NResource.NUI.Loader<ItemPopupPetEquipConfirmPopup>.Unload(field.ItemPopupPetEquipConfirmPopup);
                                field.ItemPopupPetEquipConfirmPopup = null;
                            }

                            private void LoadComplete(ItemPopupPetEquipConfirmPopup objectControl)
                            {
                                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                                Swift.Infra.Trace.Assert(objectControl == field.ItemPopupPetEquipConfirmPopup);

                                // The slot select popup is closed only once this popup has loaded,
                                // so until then it stays open.
                                Static.Instance.Close(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetSlotSelectPopup);

                                field.ItemPopupPetEquipConfirmPopup.Control.Enable(true);

                                field.ItemPopupPetEquipConfirmPopup.Control.ConfirmButton.Handler = new Confirm(field.ItemPopupPetEquipConfirmPopup.Info);
 
                                field.ItemPopupPetEquipConfirmPopup.Control.CancelButton.Handler = new Cancel();
                            }
                        }
                    }
                }
            }
        }
    }
}
