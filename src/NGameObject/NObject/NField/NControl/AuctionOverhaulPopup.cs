/*
 * Manages a single popup instance stored on the field. Open starts a load only when none exists
 * and stores the loader's result at once. LoadComplete then enables the control and attaches the
 * Confirm handler. Close unloads the popup and clears the reference.
 */
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class AuctionOverhaulPopup : AObjectControl
	{
		public NGameObject.NControl.AuctionOverhaulPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionOverhaulPopup;
			}
		}

		public static void Open()
		{
			Field field = Static.Instance.Field;
			// A second Open while a popup exists, or is still loading, does nothing.
			if (field.AuctionOverhaulPopup != null)
			{
				return;
			}

			field.AuctionOverhaulPopup = Loader<AuctionOverhaulPopup>.Load(LoadComplete);
		}

		private static void LoadComplete(AuctionOverhaulPopup objectControl)
		{
			Field field = Static.Instance.Field;
			// The callback expects the loaded object to be the instance Open stored on the field.
			Trace.Assert(objectControl == field.AuctionOverhaulPopup);
			NGameObject.NControl.AuctionOverhaulPopup control = field.AuctionOverhaulPopup.Control;
			control.Enable(true);
			control.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NAuctionOverhaulPopup.Confirm();
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionOverhaulPopup == null)
			{
				return;
			}
			Loader<AuctionOverhaulPopup>.Unload(field.AuctionOverhaulPopup);
			field.AuctionOverhaulPopup = null;
		}
	}
}
