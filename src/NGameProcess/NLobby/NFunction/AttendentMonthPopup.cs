/*
 * Opens the monthly attendance popup in the lobby, in two layouts. Open and NewOpen skip the popup
 * once IsShownMonth is set, which Close and NewClose do; OpenSub has no such check. Open and
 * OpenSub load the AttendentnMonthPopup prefab and finish in LoadComplete and BuildPopup, which
 * set a month title and the day list. NewOpen loads the NewAttendentDay prefab and finishes in
 * NewAttendentDayLoadComplete and NewAttendentBuildDays. The remaining public methods forward
 * button, selection and name-box events to the NewAttendentDay control, and do nothing until that
 * control is bound.
 */
namespace NGameProcess.NLobby.NFunction
{
    //====================================
    // 출석부 - Month
    //====================================
    public static class AttendentMonthPopup
    {
        //===========================================================
        public static void Open()
        {
            // Open returns early unless subType is positive, the month table has rows, the shown
            // flag is still false, and the table holds a row at the account's month index.
            if (0 >= Logic.Static.Entity.Account.TimeRecord.AttendanceMonth.subType)
                return;
            if (0 >= Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.Count)
                return;

            // 메시지를 1회 확인한 상태이다.(로그인 단위)
            if (Logic.Static.Entity.Account.Attendent.IsShownMonth)
                return;

            // 테이블에 해당 날짜가 포함되어 있지 않다.
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.ContainsKey((uint)
                Logic.Static.Entity.Account.Attendent.AttendanceMonthTableIndex))
                return;

            // Without a lobby nothing is loaded and the shown flag is not touched.
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby) return;

            // The type's simple name is the key into the UI table, so the table code must match
            // the class name.
            var typeName = typeof(NGameObject.NObject.NLobby.NControl.AttendentnMonthPopup).Name;
            var popupObject = new NGameObject.NObject.NLobby.NControl.AttendentnMonthPopup();
            var uiFlyweight = ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance.Container.SearchCode(typeName);
            // A missing entry is only logged; this check does not return.
            if (null == uiFlyweight)
                UnityEngine.Debug.LogError(typeName + " is not exist Table UI flyweight.");

            // An asset flyweight is loaded directly; otherwise the asset is loaded by name from
            // the package found for AssetBundle. Either way popupObject comes back to LoadComplete
            // as resource.Pair.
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

            // Stored before the asynchronous load completes, so BuildPopup and Close can find the
            // popup; its Control is set only in LoadComplete.
            nLobby.AttendentMonthPopup = popupObject;
        }

        /// <summary>
        /// Same steps as Open but without the IsShownMonth check, so it still opens the monthly
        /// popup after Close has set the flag.
        /// </summary>
        public static void OpenSub()
        {
            // The subType, non-empty table and month-index checks match Open.
            if (0 >= Logic.Static.Entity.Account.TimeRecord.AttendanceMonth.subType)
                return;
            if (0 >= Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.Count)
                return;

            // 테이블에 해당 날짜가 포함되어 있지 않다.
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.ContainsKey((uint)
                Logic.Static.Entity.Account.Attendent.AttendanceMonthTableIndex))
                return;

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby) return;

            var typeName = typeof(NGameObject.NObject.NLobby.NControl.AttendentnMonthPopup).Name;
            var popupObject = new NGameObject.NObject.NLobby.NControl.AttendentnMonthPopup();
            var uiFlyweight = ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance.Container.SearchCode(typeName);
            if (null == uiFlyweight)
                UnityEngine.Debug.LogError(typeName + " is not exist Table UI flyweight.");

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

            // This overwrites any monthly popup already stored on the lobby.
            nLobby.AttendentMonthPopup = popupObject;
        }

        //===========================================================
        public static void Close()
        {
            // The flag is set before the null check, so Close also blocks a later Open or NewOpen
            // even when no popup is loaded.
            Logic.Static.Entity.Account.Attendent.IsShownMonth = true;

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            // When no popup is stored, Close returns after setting the flag.
            if (null == nLobby.AttendentMonthPopup)
                return;

            var control = nLobby.AttendentMonthPopup.Control;
            control.Disable();
            // The control is disabled before the popup is unloaded, and the lobby reference is
            // cleared last.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.AttendentnMonthPopup>.Unload(nLobby.AttendentMonthPopup);
            nLobby.AttendentMonthPopup = null;
        }

        //===========================================================
        private static void LoadComplete(NBase.NObject.Resource.GameObject resource)
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            // If the lobby is gone when the load finishes, only the error is logged and the loaded
            // object is not attached.
            if (null == nLobby)
            {
                UnityEngine.Debug.LogError("Lobby AttendnaceMonth Load Fail");
                return;
            }

            // resource.Pair is the popupObject passed to the loader in Open or OpenSub.
            var objectControl = resource.Pair as NGameObject.NObject.NLobby.NControl.AttendentnMonthPopup;
            // Parented under the lobby window's UI root, with localScale reset to one.
            resource.Value.transform.parent = nLobby.Window.Form.UIEntity.GameObject.transform;
            resource.Value.transform.localScale = UnityEngine.Vector3.one;

            // A missing IControl component is logged and asserted.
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

            // BuildPopup reads the control back through the lobby reference set in Open or
            // OpenSub.
            BuildPopup();
        }

        //===========================================================
        private static void BuildPopup()
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            // If the control is not bound yet, the popup is left unbuilt.
            var control = nLobby.AttendentMonthPopup.Control;
            if (null == control)
                return;

            control.Enable(true);

            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AttendanceNormalPopup_MonthTitle");
            // The month comes from the server clock converted to local time. For example, a local
            // time in May passes 5 as the only format argument of the title message.
            string instance = string.Format(message, Swift.Infra.Clock.Static.ServerTime.LocalTime().Month);
            control.Title02.SetText(instance);

            control.CloseButton.Handler = new NGameProcess.NLobby.NHandler.NControl.NAttendanceMonthPopup.Close();
            // The day cells are filled by the field-side AttendentMonth function.
            NGameProcess.NField.NFunction.AttendentMonth.BuildDays(control.Days);
        }

        /// <summary>
        /// Same checks as Open, including IsShownMonth, but this loads the NewAttendentDay layout
        /// into the lobby's NewAttendentDay slot.
        /// </summary>
        public static void NewOpen()
        {
            if (0 >= Logic.Static.Entity.Account.TimeRecord.AttendanceMonth.subType)
                return;
            if (0 >= Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.Count)
                return;

            // 메시지를 1회 확인한 상태이다.(로그인 단위)
            if (Logic.Static.Entity.Account.Attendent.IsShownMonth)
                return;

            // 테이블에 해당 날짜가 포함되어 있지 않다.
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.ContainsKey((uint)
                Logic.Static.Entity.Account.Attendent.AttendanceMonthTableIndex))
                return;


            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby) return;

            // NewAttendentDay's simple name is the UI table key for this layout.
            var typeName = typeof(NGameObject.NObject.NLobby.NControl.NewAttendentDay).Name;
            var popupObject = new NGameObject.NObject.NLobby.NControl.NewAttendentDay();
            var uiFlyweight = ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance.Container.SearchCode(typeName);
            if (null == uiFlyweight)
                UnityEngine.Debug.LogError(typeName + " is not exist Table UI flyweight.");

            popupObject.Flyweight = uiFlyweight;
            if (null != popupObject.Flyweight.AssetFlyweight)
            {
                // Both load paths call back into NewAttendentDayLoadComplete instead of
                // LoadComplete.
                popupObject.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
                    popupObject.Flyweight.AssetFlyweight, popupObject, NewAttendentDayLoadComplete);
            }
            else
            {
                var package = NBase.NProcess.NPerform.Package.Search(popupObject.Flyweight.AssetBundle.Value);
                popupObject.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
                    popupObject.Flyweight.Asset.Value, package, popupObject, NewAttendentDayLoadComplete);
            }

            // Stored before the load completes, so NewAttendentBuildDays and the forwarding
            // methods can reach the popup through the lobby.
            nLobby.NewAttendentDay = popupObject;
        }

        /// <summary>
        /// Attaches the loaded UI the same way as LoadComplete, then builds the new layout.
        /// </summary>
        private static void NewAttendentDayLoadComplete(NBase.NObject.Resource.GameObject resource)
        {
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby)
            {
                UnityEngine.Debug.LogError("Lobby AttendnaceMonth Load Fail");
                return;
            }

            // resource.Pair is the NewAttendentDay object created in NewOpen.
            var objectControl = resource.Pair as NGameObject.NObject.NLobby.NControl.NewAttendentDay;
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

            NewAttendentBuildDays();

        }


        private static void NewAttendentBuildDays()
        {
            // Reads the control through the lobby; if it is not bound yet, nothing is built.
            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            var control = nLobby.NewAttendentDay.Control;
            if (null == control)
                return;


            control.Enable(true);


            var nActionHandle = new NGameProcess.NLobby.NHandler.NControl.NAttendanceMonthPopup.NewAttendentDayBtn();
            // The control is handed its NewAttendentDayBtn handler through init before the
            // field-side function fills its days.
            control.init(nActionHandle);
            // The field-side AttendentMonth function fills the whole control here, not just a Days
            // list.
            NGameProcess.NField.NFunction.AttendentMonth.NewAttendentBuildDays(control);

        }

        public static void NewClose()
        {
            // The flag is set before the null check, so NewClose also blocks a later Open or
            // NewOpen.
            Logic.Static.Entity.Account.Attendent.IsShownMonth = true;

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null == nLobby.NewAttendentDay)
                return;

            var control = nLobby.NewAttendentDay.Control;
            control.Disable();
            // The control is disabled before the popup is unloaded, and the lobby slot is cleared
            // last.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.NewAttendentDay>.Unload(nLobby.NewAttendentDay);


            nLobby.NewAttendentDay = null;
        }

        /// <summary>
        /// itemBtnUp calls BtnDown on the control; both the popup and its control must exist.
        /// </summary>
        public static void itemBtnUp() {

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null != nLobby.NewAttendentDay && null != nLobby.NewAttendentDay.Control)
            {
                NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay controlPopup = nLobby.NewAttendentDay.Control;
                controlPopup.BtnDown();
            }
        }

        /// <summary>
        /// itemBtnDown calls BtnUp on the control, with the same null checks.
        /// </summary>
        public static void itemBtnDown()
        {

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null != nLobby.NewAttendentDay && null != nLobby.NewAttendentDay.Control)
            {
                NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay controlPopup = nLobby.NewAttendentDay.Control;
                controlPopup.BtnUp();
            }
        }
        /// <summary>
        /// The event group and index are passed through unchanged to the control's selectItem.
        /// </summary>
        public static void selectItem(int eventGroup, int eventIndex)
        {

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null != nLobby.NewAttendentDay && null != nLobby.NewAttendentDay.Control)
            {
                NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay controlPopup = nLobby.NewAttendentDay.Control;
                controlPopup.selectItem(eventGroup, eventIndex);
            }
        }
        /// <summary>
        /// Forwards a name-box close to the control when the NewAttendentDay popup is bound.
        /// </summary>
        public static void nameBoxClose()
        {

            var nLobby = NGameObject.NObject.Static.Instance.Lobby;
            if (null != nLobby.NewAttendentDay && null != nLobby.NewAttendentDay.Control)
            {
                NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay controlPopup = nLobby.NewAttendentDay.Control;
                controlPopup.nameBoxClose();
            }
        }


    }
}
