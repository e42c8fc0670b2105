/*
 * Checks how the MaeSaeng open replies drive the popup. The reply handler is found by reflection
 * in the control's assembly. OpenPopup installs a popup with a hidden result object and a pending
 * slot as the static EventMaeSaeng, and the finally clears it.
 */
using System;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MaeSaengBoxTests
    {
        private static Logic.NEvent.IGameEvent GameEventSink()
        {
            Type type = typeof(NGameObject.NControl.EventMaeSaeng).Assembly.GetType("NGameProcess.NField.NHandler.NSwift.GameEvent");
            // Passing true lets Activator use a non-public constructor.
            return (Logic.NEvent.IGameEvent)Activator.CreateInstance(type, true);
        }

        private static NGameObject.NObject.NStatic.NControl.EventMaeSaeng OpenPopup(int pendingSlot)
        {
            var control = new GameObject("EventMaeSaeng").AddComponent<NGameObject.NControl.EventMaeSaeng>();
            control.ResultPopup = new GameObject("ResultPopup");
            control.ResultPopup.SetActive(false);
            // OpenSlotIndex holds the box waiting for its reply; a nonzero value marks it pending.
            var popup = new NGameObject.NObject.NStatic.NControl.EventMaeSaeng { OpenSlotIndex = pendingSlot };
            popup.SetControl(control);
            NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng = popup;
            return popup;
        }

        [Fact]
        public void MaeSaengBoxReplyShowsTheResultOnlyOnSuccessAndEndsThePendingBox()
        {
            try
            {
                var popup = OpenPopup(3);
                // A success reply must show the result object and reset the pending slot to 0.
                GameEventSink().OnMaeSaengOpenSuccess(7, false);
                Assert.True(popup.Control.ResultPopup.activeSelf);
                Assert.Equal(0, popup.OpenSlotIndex);

                popup = OpenPopup(2);
                // A failure reply leaves the result hidden but still resets the pending slot to 0,
                // so no box stays waiting.
                GameEventSink().OnMaeSaengOpenFail();
                Assert.False(popup.Control.ResultPopup.activeSelf);
                Assert.Equal(0, popup.OpenSlotIndex);
            }
            finally
            {
                NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng = null;
            }
        }
    }
}
