/*
 * Shows the comeback-user attendance popup in the lobby. Open checks the account's time record,
 * the dynamic table and the shown flag, then sets the flag. It then starts an asynchronous load of
 * the popup prefab and stores the popup object on the lobby at once. When the load finishes,
 * LoadComplete parents the GameObject under the lobby window, sets fonts, binds the control and
 * calls BuildPopup, which writes the receive-period text, wires the close handler and builds the
 * day list. Close disables and unloads whatever popup the lobby holds and clears the reference.
 */
using System;

namespace NGameProcess.NLobby.NFunction
{
    //====================================
    // 출석부 - 복귀자 이벤트
    //====================================
    public static class AttendanceComebackUserPopup
    {
        //===========================================================
        public static void Open()
        {
            // Open returns early unless subType is positive, the comeback table has at least one
            // row, and the table holds a row at the account's comeback index.
            if (0 >= Logic.Static.Entity.Account.TimeRecord.AttendanceComebackUser.subType)
                return;
            if (0 >= Logic.NTable.NDynamic.Static.Instance.AttendanceComebackUserContainer.Tree.Count)
                return;

            // 테이블에 해당 날짜가 포함되어 있지 않다.
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceComebackUserContainer.Tree.ContainsKey((uint)
                Logic.Static.Entity.Account.Attendent.AttendanceComebackUserTableIndex))
                return;

            // 보상을 이미 흭득한상태이다.
            if (Logic.Static.Entity.Account.Attendent.IsShowComebackUser)
                return;

            // With no lobby, Open returns before the shown flag is set, so a later call can still
            // open the popup.
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby) return;

            // The class's simple name is the key for the UI table lookup, so the table code must
            // match the type name exactly.
            var typeName = typeof(NGameObject.NObject.NLobby.NControl.AttendanceComebackUserPopup).Name;
            var popupObject = new NGameObject.NObject.NLobby.NControl.AttendanceComebackUserPopup();
            var uiFlyweight = ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance.Container.SearchCode(typeName);
            // A missing entry is only logged here; this check does not return.
            if (null == uiFlyweight)
                UnityEngine.Debug.LogError(typeName + " is not exist Table UI flyweight.");
            
            // The flag is set before the load starts, so a second Open in the same session stops
            // at the IsShowComebackUser check even while the first load is still running.
            Logic.Static.Entity.Account.Attendent.IsShowComebackUser = true;

            popupObject.Flyweight = uiFlyweight;
            // An asset flyweight is handed to the loader directly; otherwise the bundle named by
            // AssetBundle is looked up as a package and the asset is loaded by name from it. Both
            // paths pass popupObject, which LoadComplete reads back from resource.Pair.
            if (null != popupObject.Flyweight.AssetFlyweight)
            {
                popupObject.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
                    popupObject.Flyweight.AssetFlyweight, popupObject, LoadComplete);
            }
            else
            {
                var package = NBase.NProcess.NPerform.Package.Search(popupObject.Flyweight.AssetBundle.Value);
                popupObject.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
                    popupObject.Flyweight.Asset.Value, package, popupObject, LoadComplete);
            }

            // Stored before the asynchronous load completes, so BuildPopup and Close find the
            // popup through the lobby; its Control exists only after LoadComplete calls
            // SetControl.
            nLobby.AttendanceComebackUserPopup = popupObject;
        }

        //===========================================================
        public static void Close()
        {
            // The flag is set even when no popup is present, so calling Close also blocks a later
            // Open.
            Logic.Static.Entity.Account.Attendent.IsShowComebackUser = true;

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby.AttendanceComebackUserPopup)
                return;

            var control = nLobby.AttendanceComebackUserPopup.Control;
            control.Disable();
            // Disable runs before Unload, and the lobby reference is cleared last so later calls
            // no longer reach the unloaded object.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.AttendanceComebackUserPopup>.Unload(nLobby.AttendanceComebackUserPopup);
            nLobby.AttendanceComebackUserPopup = null;
        }

        //===========================================================
        private static void LoadComplete(NBase.NObject.Resource.GameObject resource)
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            // The lobby can be gone by the time the load finishes; then only the error is logged
            // and the loaded object is not attached.
            if (null == nLobby)
            {
                UnityEngine.Debug.LogError("Lobby AttendanceComebackUserPopup Load Fail");
                return;
            }

            var objectControl = resource.Pair as NGameObject.NObject.NLobby.NControl.AttendanceComebackUserPopup;
            // After parenting under the lobby window's UI root, localScale is reset to one so the
            // prefab keeps its authored size.
            resource.Value.transform.parent = nLobby.Window.Form.UIEntity.GameObject.transform;
            resource.Value.transform.localScale = UnityEngine.Vector3.one;

            var control = resource.Value.GetComponent(typeof(NGameObject.NControl.IControl)) as NGameObject.NControl.IControl;
            if (null == control)
            {
                UnityEngine.Debug.LogError(resource.Name + " was not attached on the GameObject.");
                Swift.Infra.Trace.Assert(false);
            }

            var uiLabels = control.GetComponentsInChildren<UILabel>(true);
            // GetComponentsInChildren with true includes inactive children, so every label in the
            // popup gets the shared lobby font.
            foreach (var uiLabel in uiLabels)
            {
                uiLabel.trueTypeFont = NGameObject.NObject.Static.Instance.Font.Resource.Value;
            }

            // SetControl links the popup object to the component, and the control gets the same
            // flyweight, so both sides share one UI table entry.
            objectControl.SetControl(control);
            control.Flyweight = objectControl.Flyweight;

            // Only controls that are also an AnnounceFontPool are initialized; others skip this
            // step.
            var fontPool = control as NGameObject.NControl.AnnounceFontPool;
            if (null != fontPool)
            {
                fontPool.Initialize(30);
            }

            BuildPopup();
        }

        //===========================================================
        private static void BuildPopup()
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            var control = nLobby.AttendanceComebackUserPopup.Control;
            if (null == control)
                return;

            control.Enable(true);
            // The end date is the start plus the configured number of days. For example, a start
            // of March 28 with 7 days gives April 4, so the message is formatted with 3, 28, 4, 4.
            int durationTime = Logic.NConfig.Static.NLogic.Attendance.ComebackUserDurationTime;
            DateTime startTime = Logic.Static.Entity.Account.Attendent.StartComebackUserTime;
            DateTime endTime = startTime.AddDays(durationTime);

            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AttendanceComebackUserPopup_ReceivePeriod");
            string instanceFormat = string.Format(message, startTime.Month, startTime.Day, endTime.Month, endTime.Day);
            control.ReceivePeriod.SetText(instanceFormat);
            
            control.CloseButton.Handler = new NHandler.NControl.NAttendanceComebackUserPopup.Close();
            // The day cells in control.Days are filled by the field-side AttendanceComebackUser
            // function.
            NGameProcess.NField.NFunction.AttendanceComebackUser.BuildDays(control.Days);
        }
    }
}
