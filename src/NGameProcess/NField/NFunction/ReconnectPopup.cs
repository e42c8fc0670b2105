/*
 * Shows and hides the reconnect popup kept in the shared Field object. Open first removes any
 * potential-revaluation choose popup and returns if a reconnect popup is already stored; otherwise
 * it hides the main UI and starts the load. The load callback shows the popup and gives its exit
 * button an Exit handler. Close unloads the popup, clears the field and, when a main interface
 * exists, refreshes the party panel.
 */
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NReconnectPopup;
using Swift.Infra;
using System;

namespace NGameProcess.NField.NFunction
{
    public static class ReconnectPopup
    {
        public static void Open()
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;

            //잠재능력 재설정 종료 팝업이 열려있다면 없앤다.
            if (fieldData.PotentialRevaluationChoosePopup != null)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup>.Unload(fieldData.PotentialRevaluationChoosePopup);
                fieldData.PotentialRevaluationChoosePopup = null;
            }

            // 팝업이 활성화되있는 경우 아무 일도 하지 않는다
            if (fieldData.ReconnectPopup != null)
            {
                return;
            }

            // The main UI is switched off only when a new popup is loaded, so repeated Open calls
            // do not repeat this step.
            NUI.MainInterface.ChangeMainUI(false);
            fieldData.ReconnectPopup = Loader<NGameObject.NObject.NField.NControl.ReconnectPopup>.Load(LoadComplete);
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.ReconnectPopup objectControl)
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == fieldData.ReconnectPopup);

            fieldData.ReconnectPopup.Control.Enable(true);
            fieldData.ReconnectPopup.Control.ExitButton.Handler = new Exit();
        }

        /// <summary>
        /// UI 데이터가 로드 완료되었을 때 실행된다
        /// UI를 최초로 로딩하는 로직에서 주로 사용한다
        /// </summary>
        /// <param name="obj">로딩된 UI 객체</param>
        /// <param name="context">로딩을 요구한 컨텍스트</param>
        private static void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            // This overload first hands the object and context to Field.LoadCompleteUI, and only
            // then shows the popup, so fieldData.ReconnectPopup must be set by that point.
            fieldData.LoadCompleteUI(obj, context);
            fieldData.ReconnectPopup.Control.Enable(true);
            fieldData.ReconnectPopup.Control.ExitButton.Handler = new Exit();
        }

        // 로딩창 닫기
        public static void Close()
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            if (fieldData.ReconnectPopup == null)
            {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ReconnectPopup>.Unload(fieldData.ReconnectPopup);
            // Clearing the field lets the next Open load a fresh popup instead of returning early.
            fieldData.ReconnectPopup = null;

            // mainInterface 가 없는 경우 나가준다
            if (fieldData.MainInterface == null)
            {
                return;
            }
            NUI.NMainInterface.PartyPanel.UpdatePanel();

        }
    }
}
