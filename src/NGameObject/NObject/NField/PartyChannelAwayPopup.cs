/*
 * Opens and closes the party channel-away popup that is held in the current field's
 * PartyChannelAwayPopup slot. Open asks the Loader to load the popup and copies the requester
 * details into it. LoadComplete, given to the Loader as the callback, disables the control and
 * attaches the cancel and confirm handlers. Close unloads the popup and clears the slot.
 */
using System;
using UnityEngine;
using Swift;
using Swift.Infra;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PartyChannelAwayPopup : AObjectControl
		{
            public NGameObject.NControl.PartyChannelAwayPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PartyChannelAwayPopup;
                }
            }
			
			public bool darkBackground = false;
			public bool firstAccept = false;
			public ulong requesterCharNo = 0;
			public uint requesterPartyFrame = 0;
			public ushort requesterInfraIndex = 0;
			
		public static void Open(bool firstAccept, ulong requesterCharNo, uint requesterPartyFrame, ushort requesterInfraIndex, bool darkBackground = false)
		{
			Field field = Static.Instance.Field;
			// Open does nothing while field.CristalNotEnoughPopup is set.
			if (null != field.CristalNotEnoughPopup)
				return;
			
			// The slot is assigned first, so the requester fields are written onto the same object
			// that LoadComplete compares against the slot.
			field.PartyChannelAwayPopup = Loader<PartyChannelAwayPopup>.Load(LoadComplete);
			field.PartyChannelAwayPopup.firstAccept = firstAccept;
			field.PartyChannelAwayPopup.requesterCharNo = requesterCharNo;
			field.PartyChannelAwayPopup.requesterPartyFrame = requesterPartyFrame;
			field.PartyChannelAwayPopup.requesterInfraIndex = requesterInfraIndex;
		}

        static void LoadComplete(NObject.NField.NControl.PartyChannelAwayPopup objectControl)
        {
            Field field = Static.Instance.Field;

            // A second Open that runs before loading ends would replace the slot and fail this
            // assert.
            Trace.Assert(objectControl == field.PartyChannelAwayPopup);

			field.PartyChannelAwayPopup.Control.Enable(false);
			field.PartyChannelAwayPopup.Control.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NPartyChannelAwayPopup.BtnCancel();
			field.PartyChannelAwayPopup.Control.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NPartyChannelAwayPopup.BtnConfirm();
        }
		
		public static void Close()
		{
			try {
				// When there is no field, the exception is logged and sent to Crittercism instead
				// of being thrown, and Close returns.
				if(null == Static.Instance.Field)
					throw new Exception("scene is null. (LEAK?)");
			} catch(Exception e) {
				Debug.LogError(e.ToString());
				Crittercism.LogHandledException(e);
				return;
			}

			Field field = Static.Instance.Field;
			
			if (null == field.PartyChannelAwayPopup)
				return;

			Loader<PartyChannelAwayPopup>.Unload(field.PartyChannelAwayPopup);
			// Clearing the slot makes the null check above and the next Open treat the popup as
			// closed.
			field.PartyChannelAwayPopup = null;
		}
		}
	}
}
