/*
 * Shows the new-user attendance popup in the lobby. Open needs a non-empty
 * receiveNewUserAttendanceList, a row in the day-after-day table at the account's new-user index,
 * and IsShownWeek still false. It then starts an asynchronous prefab load and stores the popup
 * object on the lobby. LoadComplete attaches the loaded UI, applies the lobby font, binds the
 * control and calls BuildPopup, which sets the close handler and fills the days. Close sets
 * IsShownWeek and unloads the popup.
 */
namespace NGameProcess.NLobby.NFunction
{
    //====================================
    // 출석부 - 신규 사용자
    //====================================
    public static class AttendentNewPopup
    {
        //===========================================================
        public static void Open()
        {
            // The gate is the account's list of received new-user attendance entries, not a time
            // record subType; an empty list shows nothing.
            if (0 >= Logic.Static.Entity.Account.Attendent.receiveNewUserAttendanceList.Count)
                return;
            // The index is cast to uint to match the table's key type.
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceDayAfterDayContainer.Tree.ContainsKey((uint)Logic.Static.Entity.Account.Attendent.AttendanceNewUserTableIndex))
                return;

            // 메시지를 1회 확인한 상태이다.(로그인 단위)
            if (Logic.Static.Entity.Account.Attendent.IsShownWeek)
                return;

            // With no lobby, Open returns and IsShownWeek stays false.
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby) return;

            // The type's simple name is the UI table key, so the table code must equal the class
            // name.
            var typeName = typeof(NGameObject.NObject.NLobby.NControl.AttendentNewPopup).Name;
            var popupObject = new NGameObject.NObject.NLobby.NControl.AttendentNewPopup();
            var uiFlyweight = ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance.Container.SearchCode(typeName);
            if (null == uiFlyweight)
                UnityEngine.Debug.LogError(typeName + " is not exist Table UI flyweight.");

            // An asset flyweight is loaded directly; otherwise the asset is loaded by name from
            // the package found for AssetBundle.
            popupObject.Flyweight = uiFlyweight;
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

            // Stored before the load completes, so BuildPopup and Close can reach the popup
            // through the lobby.
            nLobby.AttendentNewPopup = popupObject;
        }

        //===========================================================
        public static void Close()
        {
            // The flag is set before the null check, so Close also blocks a later Open.
            Logic.Static.Entity.Account.Attendent.IsShownWeek = true;

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby.AttendentNewPopup)
                return;

            var control = nLobby.AttendentNewPopup.Control;
            control.Disable();
            // The control is disabled before the popup is unloaded, and the lobby reference is
            // cleared last.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.AttendentNewPopup>.Unload(nLobby.AttendentNewPopup);
            nLobby.AttendentNewPopup = null;
        }

        //===========================================================
        private static void LoadComplete(NBase.NObject.Resource.GameObject resource)
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            // If the lobby is gone when the load finishes, only the error is logged.
            if (null == nLobby)
            {
                UnityEngine.Debug.LogError("Lobby AttendnaceMonth Load Fail");
                return;
            }

            // resource.Pair is the AttendentNewPopup object created in Open.
            var objectControl = resource.Pair as NGameObject.NObject.NLobby.NControl.AttendentNewPopup;
            resource.Value.transform.parent = nLobby.Window.Form.UIEntity.GameObject.transform;
            resource.Value.transform.localScale = UnityEngine.Vector3.one;

            var control = resource.Value.GetComponent(typeof(NGameObject.NControl.IControl)) as NGameObject.NControl.IControl;
            if (null == control)
            {
                UnityEngine.Debug.LogError(resource.Name + " was not attached on the GameObject.");
                Swift.Infra.Trace.Assert(false);
            }

            // The true argument includes inactive children, so every label gets the lobby font.
            var uiLabels = control.GetComponentsInChildren<UILabel>(true);
            foreach (var uiLabel in uiLabels)
            {
                uiLabel.trueTypeFont = NGameObject.NObject.Static.Instance.Font.Resource.Value;
            }

            // The popup object and the control are linked both ways and share one UI flyweight.
            objectControl.SetControl(control);
            control.Flyweight = objectControl.Flyweight;

            // Only controls that are also an AnnounceFontPool are initialized.
            var fontPool = control as NGameObject.NControl.AnnounceFontPool;
            if (null != fontPool)
            {
                fontPool.Initialize(30);
            }

            // BuildPopup reads the control through the lobby reference set in Open.
            BuildPopup();
        }

        //===========================================================
        private static void BuildPopup()
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            // This method does not check whether the control is bound before enabling it.
            var control = nLobby.AttendentNewPopup.Control;
            control.Enable(true);

            control.CloseButton.Handler = new NHandler.NControl.NAttendentNewPopup.Close();
            // The day cells are filled by the field-side AttendentNew function.
            NGameProcess.NField.NFunction.AttendentNew.BuildDays(control.Days);
        }
    }
}
