/*
 * Draws the replace popup opened from the pet slot select flow, built the same way as the equip
 * confirm popup. Open starts the load and keeps the info. LoadComplete closes the slot select
 * popup, enables this one, and builds the confirm handler from the info and a cancel handler
 * without it. Close releases the info, unloads the UI and clears the field.
 */
using NGameProcess.NField.NFunction.NResource;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPetEquipReplacePopup;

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
                        public class PetEquipReplacePopup : IDrawInnerPopup
                        {

                            public PetEquipReplacePopup()
                            {
                            }

                            public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
                            {
                                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                                // Only one instance is kept; while it exists Open does nothing,
                                // even with different info.
                                if (null != field.ItemPopupPetEquipReplacePopup)
                                    return;

                                field.ItemPopupPetEquipReplacePopup = NResource.NUI.Loader<ItemPopupPetEquipReplacePopup>.Load(LoadComplete);
                                // LoadComplete reads this, and its assert needs the callback to
                                // arrive after Load has returned and the field is set.
                                field.ItemPopupPetEquipReplacePopup.Info = info;
                            }

                            public void Close()
                            {
                                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                                // A wrapper still lacking its Control is left untouched, so its
                                // info stays set.
                                if (null == field.ItemPopupPetEquipReplacePopup || null == field.ItemPopupPetEquipReplacePopup.Control)
                                    return;

                                field.ItemPopupPetEquipReplacePopup.Info = null;

                                NResource.NUI.Loader<ItemPopupPetEquipReplacePopup>.Unload(field.ItemPopupPetEquipReplacePopup);
                                field.ItemPopupPetEquipReplacePopup = null;
                            }

                            private void LoadComplete(ItemPopupPetEquipReplacePopup objectControl)
                            {
                                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                                Swift.Infra.Trace.Assert(objectControl == field.ItemPopupPetEquipReplacePopup);

                                // Closing the slot select popup waits for this load to finish.
                                Static.Instance.Close(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetSlotSelectPopup);

                                field.ItemPopupPetEquipReplacePopup.Control.Enable(true);

                                // Confirm receives the stored info, read here before any Close can
                                // null it.
                                field.ItemPopupPetEquipReplacePopup.Control.ConfirmButton.Handler = new Confirm(field.ItemPopupPetEquipReplacePopup.Info);
                                field.ItemPopupPetEquipReplacePopup.Control.CancelButton.Handler = new Cancel();
                            }
                        }
                    }
                }
            }
        }
    }
}
