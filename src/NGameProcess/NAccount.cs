/*
 * Option-menu handlers for choosing the server nation. SelectNation fills the nation popup menu
 * with one item per key of Config.DicServerURL, puts the saved nation first, and shows the menu.
 * Each item button gets its code through SetReturnKey and runs SelectNationPopupItem when pressed.
 * That handler reads the code from the shared Temp.Key slot and hides the menu. It then stops if
 * the code is the current nation or a confirmation popup is already open. Otherwise it loads a
 * ChangeNationPopup and stores the code on its nation field. LoadComplete later copies that code
 * to the popup control's NationCode.
 */
using UnityEngine;
using Common;
using NHandler;
using ClientLogic.NXml;

namespace NGameProcess
{
    namespace NField
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NOption
                {
                    /// <summary>
                    ///  국가 선택
                    /// </summary>
                    public class SelectNation : NBase.NObject.IHandler
                    {

                        #region IHandler Void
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
                            NGameObject.NControl.Option control = NGameObject.NObject.Static.Instance.Field.Option.Control;
                            // Clearing first keeps repeated presses from stacking duplicate items
                            // in the list.
                            control.nationPopupMenu.scroll.RemoveAll();
                            // Reads the nation saved in PlayerPrefs under "Nation". It is listed
                            // first only when it is also a server key.
                            string nation = PlayerPrefs.GetString("Nation");
                            // Only a saved nation that is also a key of DicServerURL gets the top
                            // slot. A saved value that is not a key is never listed.
                            if(ClientLogic.NXml.Config.DicServerURL.ContainsKey(nation))
                            {
                                // Add's result is cast with as. If the list returns a different
                                // item type, item is null and the next line throws.
                                NGameObject.NControl.NOption.PopupItem item = control.nationPopupMenu.scroll.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NOption.PopupItem;
                                item.label.text = nation;
                                item.Code = nation;
                                item.button.Handler = new NGameProcess.NField.NHandler.NControl.NOption.SelectNationPopupItem();
                                item.button.SetReturnKey(nation);
                            }

                            // Lists the remaining keys in the dictionary's enumeration order,
                            // skipping the saved nation so it appears only once. For example, if
                            // the keys enumerate as A, B, C and B is saved, the menu reads B, A,
                            // C.
                            foreach(string n in ClientLogic.NXml.Config.DicServerURL.Keys)
                            {
                                if (n == nation)
                                    continue;
                                NGameObject.NControl.NOption.PopupItem item = control.nationPopupMenu.scroll.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NOption.PopupItem;
                                item.label.text = n;
                                item.Code = n;
                                item.button.Handler = new SelectNationPopupItem();
                                item.button.SetReturnKey(n);
                            }
                            // The menu is shown only after all items are added.
                            control.nationPopupMenu.gameObject.SetActive(true);
                        }
                        #endregion IHandler Void
                    }

                    /// <summary>
                    ///  국가 선택
                    /// </summary>
                    public class SelectNationPopupItem : NBase.NObject.IHandler
                    {
                        public SelectNationPopupItem() { }

                        #region IHandler Void
                        public void OnDown()
                        {
                        }

                        public void OnLongDown()
                        {
                        }

                        public void OnHover()
                        {
                        }

                        /// <summary>
                        /// Handles a press on one nation item. It hides the menu in every case,
                        /// then opens the change confirmation only for a different nation and only
                        /// when none is open yet.
                        /// </summary>
                        public void OnUp()
                        {
                            #region Argument - Error
                            // Temp.Key is cast with as, so a key that is not a string gives a null
                            // code.
                            string code = UIBase.NComponent.Static.Instance.Temp.Key as string;

                            NGameObject.NControl.Option control = NGameObject.NObject.Static.Instance.Field.Option.Control;
                            control.nationPopupMenu.gameObject.SetActive(false);
                            // Choosing the nation already shown in currentNation just closes the
                            // menu.
                            if (control.currentNation.text == code)
                            {
                                return;
                            }

                            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                            // An open ChangeNationPopup blocks a second one. The menu has already
                            // been hidden above.
                            if(field.ChangeNationPopup != null)
                            {
                                return;
                            }
                            #endregion // Argument - Error

                            // Load's return value is stored before nation is set, so LoadComplete
                            // sees the chosen code only if it runs after this method has assigned
                            // it.
                            field.ChangeNationPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChangeNationPopup>.Load(LoadComplete);
                            field.ChangeNationPopup.nation = code;
                        }
                        #endregion // IHandler Void

                        /// <summary>
                        /// Load callback: enables the confirmation popup, wires its Confirm and
                        /// Cancel buttons, and hands the chosen code to the control.
                        /// </summary>
                        private void LoadComplete(
                            NGameObject.NObject.NField.NControl.ChangeNationPopup objectControl)
                        {
                            #region Argument - Error
                            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                            Swift.Infra.Trace.Assert(objectControl == field.ChangeNationPopup);
                            #endregion // Argument - Error
                            field.ChangeNationPopup.Control.Enable(true);
                            field.ChangeNationPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NChangeNationPopup.Confirm();
                            field.ChangeNationPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NChangeNationPopup.Cancel();
                            // Copies the code that OnUp stored on the popup object.
                            field.ChangeNationPopup.Control.NationCode = field.ChangeNationPopup.nation;
                        }
                    }
                }
            }
        }
    }
}
