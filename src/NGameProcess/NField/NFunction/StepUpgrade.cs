/*
 * Runs the step-upgrade popup for a used item. Open loads the popup once and keeps the used item
 * on it; the load callback enables the popup, sets the close button and shows item selection. The
 * chosen item is stored as targetItem, ConfirmHandler sends both item numbers, and the result view
 * shows the previous and final levels. CancelHandler returns to selection, and CloseHandler
 * unloads the popup and clears the field.
 */
using System;

using UnityEngine;

using Swift.Infra;

using NBase.NObject;
using NBase.NProcess;
using NBase.NProcess.NPerform;

using NGameObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameObject.NResource;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NStepUpgradePopup;

using Logic.NFeature;

namespace NGameProcess.NField.NFunction {
	public class StepUpgrade {

		public StepUpgrade() {
		}
		
		public static void Open(Logic.NFeature.Item useItem) {
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			// Does nothing while a popup is already stored, so a second use cannot replace the
			// pending useItem.
			if (null != field.StepUpgradePopup) {
				return;
			}

			field.StepUpgradePopup = Loader<NGameObject.NObject.NField.NControl.StepUpgradePopup>.Load(LoadComplete);
			// Set after Load returns; ConfirmHandler later sends its ItemNo.
			field.StepUpgradePopup.useItem = useItem;
		}

		public static void CloseHandler() {
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			if (null == field.StepUpgradePopup) {
				return;
			}

			// Without a Control, nothing is unloaded and the stored popup stays in place.
			if (null == field.StepUpgradePopup.Control) {
				return;
			}

			NGameObject.NControl.StepUpgradePopup stepUpgradePopupControl = field.StepUpgradePopup.Control;

			Loader<NGameObject.NObject.NField.NControl.StepUpgradePopup>.Unload(field.StepUpgradePopup);
			field.StepUpgradePopup = null;
		}
		
		private static void LoadComplete(NGameObject.NObject.NField.NControl.StepUpgradePopup objectControl) {
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			Trace.Assert(objectControl == field.StepUpgradePopup);
			NGameObject.NControl.StepUpgradePopup stepUpgradePopupControl = field.StepUpgradePopup.Control;

			stepUpgradePopupControl.Enable(true);
			stepUpgradePopupControl.AllCloseButton.Handler = new Close();

			SetSelectItemPopup();
		}

		public static void SetSelectItemPopup() {
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.StepUpgradePopup stepUpgradePopupControl = field.StepUpgradePopup.Control;

			if (null != field.ItemInfoPopup) {
				NItemInfoPopup.ItemInfoPopup.Close();
			}
			stepUpgradePopupControl.PopupEnable(NGameObject.NControl.StepUpgradePopup.Type.SelectItem);
			// targetItem is passed by reference, so the selection view can write the chosen item
			// straight into the popup's field.
			stepUpgradePopupControl.StepUpgradeSelectItemPopup.SetPopup(ref field.StepUpgradePopup.targetItem);
		}

		public static void SetConfirmPopup(Logic.NFeature.Item item) {
			Field field = global::NGameObject.NObject.Static.Instance.Field;

			// Stored here so that ConfirmHandler can send its ItemNo.
			field.StepUpgradePopup.targetItem = item;
			field.StepUpgradePopup.Control.PopupEnable(NGameObject.NControl.StepUpgradePopup.Type.Confirm);
			field.StepUpgradePopup.Control.StepUpgradeConfirmPopup.SetPopup();
		}

		public static void SetResultPopup(int prevLv, int finalLv) {
			Field field = global::NGameObject.NObject.Static.Instance.Field;

			field.StepUpgradePopup.Control.PopupEnable(NGameObject.NControl.StepUpgradePopup.Type.Result);
			field.StepUpgradePopup.Control.StepUpgradeResultPopup.SetPopup(prevLv, finalLv);
		}

		public static void StartConfirmAnimation(int prevLv, int finalLv) {
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			field.StepUpgradePopup.Control.StepUpgradeConfirmPopup.StartAnimation(prevLv, finalLv);
		}

		#region Handler
		public static void ConfirmHandler() {
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			// With no target item chosen, confirming closes the whole popup instead of sending a
			// request.
			if (null == field.StepUpgradePopup.targetItem) {
				CloseHandler();
				return;
			}

			Logic.NPerform.NGame.NItem.QA_UseStepUpgrade.Send(field.StepUpgradePopup.useItem.Base.ItemNo, field.StepUpgradePopup.targetItem.Base.ItemNo);
		}

		/// <summary>
		/// Returns to item selection, handing the current targetItem in again.
		/// </summary>
		public static void CancelHandler() {
			SetSelectItemPopup();
		}
		#endregion
	}
}
