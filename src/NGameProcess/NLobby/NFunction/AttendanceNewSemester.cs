/*
 * Shows the new-semester attendance popup in the lobby. Open checks the time record's subType, a
 * non-empty table, the shown flag and the table's RemainFlyweight, then starts an asynchronous
 * prefab load and stores the popup object on the lobby. LoadComplete attaches the loaded
 * GameObject under the lobby window, applies the lobby font, binds the control and calls
 * BuildPopup, which wires the close handler and the day list. Close marks the popup as shown and
 * unloads it.
 */
using Logic.NTable.NDynamic;

namespace NGameProcess.NLobby.NFunction
{
    //====================================
    // 출석부 - 신학기
    //====================================
    public static class AttendanceNewSemester
    {
        //===========================================================
        public static void Open()
        {
            // A subType of zero or less, or an empty new-semester table, leaves the popup closed.
            if (0 >= Logic.Static.Entity.Account.TimeRecord.AttendanceNewSemester.subType)
                return;
            if (0 >= Logic.NTable.NDynamic.Static.Instance.AttendanceNewSemesterContainer.Tree.Count)
                return;

            // 보상을 이미 흭득한상태이다.
            if (Logic.Static.Entity.Account.Attendent.IsShowNewSemester)
                return;
                
            // Without a RemainFlyweight on the new-semester table the popup is not shown.
            if(Static.Instance.AttendanceNewSemesterContainer.RemainFlyweight == null){
                return;
            }

            // Here Open does not set the shown flag; only Close sets it.
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby) return;

            // The type's simple name is the UI table key, so the table code must equal the class
            // name.
            var typeName = typeof(NGameObject.NObject.NLobby.NControl.AttendanceNewSemesterPopup).Name;
            var popupObject = new NGameObject.NObject.NLobby.NControl.AttendanceNewSemesterPopup();
            var uiFlyweight = ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance.Container.SearchCode(typeName);
            if (null == uiFlyweight)
                UnityEngine.Debug.LogError(typeName + " is not exist Table UI flyweight.");

            // An asset flyweight is loaded directly; otherwise the asset is loaded by name from
            // the package found for AssetBundle. LoadComplete gets popupObject back through
            // resource.Pair.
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

            // Assigned before the load completes, so BuildPopup and Close reach the popup through
            // the lobby.
            nLobby.AttendanceNewSemesterPopup = popupObject;
        }

        //===========================================================
        public static void Close()
        {
            // 기존 로직과 맞추기 위해 여기서 이런 작업을 한다. 그만한 가치가 있는지는 잘 모르겠다.
            Logic.Static.Entity.Account.Attendent.IsShowNewSemester = true;

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby.AttendanceNewSemesterPopup)
                return;

            var control = nLobby.AttendanceNewSemesterPopup.Control;
            // The control is disabled before the popup is unloaded, and the lobby reference is
            // cleared last.
            control.Disable();
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.AttendanceNewSemesterPopup>.Unload(nLobby.AttendanceNewSemesterPopup);
            nLobby.AttendanceNewSemesterPopup = null;
        }

        //===========================================================
        private static void LoadComplete(NBase.NObject.Resource.GameObject resource)
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            // If the lobby is gone when the load finishes, the error is logged and the loaded
            // object is left unattached.
            if (null == nLobby)
            {
                UnityEngine.Debug.LogError("Lobby AttendnaceNewSemester Load Fail");
                return;
            }

            var objectControl = resource.Pair as NGameObject.NObject.NLobby.NControl.AttendanceNewSemesterPopup;
            // Parented under the lobby window's UI root, with localScale reset to one.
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

            BuildPopup();
        }

        //===========================================================
        private static void BuildPopup()
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            var control = nLobby.AttendanceNewSemesterPopup.Control;
            if (null == control)
                return;

            // Unlike the comeback popup, no period text is set; only the close handler and the
            // days are built.
            control.Enable(true);

            control.CloseButton.Handler = new NGameProcess.NLobby.NHandler.NControl.NAttendanceNewSemester.Close();
            NGameProcess.NField.NFunction.AttendanceNewSemester.BuildDays(control.Days);
        }
    }
}
