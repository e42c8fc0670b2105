/*
 * Opens the ranking popup. OnUp releases both cached ranking properties and starts loading the
 * popup control unless one is already stored on the field. LoadComplete sets the total level view,
 * enables the control, initialises the ranking and detail views, and tells the server the window
 * opened.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NRanking;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    class RankingPopup : IHandler
    {
        public RankingPopup()
        {
        }


        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        /// <summary>
        /// 랭킹 팝업을 연다.
        /// </summary>
        public void OnUp()
        {
            Field field  = Static.Instance.Field;
            if(field.RankingPopup != null)
                return;

            //랭킹 더럽혀져서 새로 불러와야 해요.
            Ranking rankingProperty = Ranking.GetRanking();
            // Both releases happen before the load is requested, and are skipped entirely when the
            // popup already exists.
            rankingProperty.Release();
            WeeklyRanking weeklyRankingProperty = WeeklyRanking.GetRanking();         
            weeklyRankingProperty.Release();

            field.RankingPopup = Loader<global::NGameObject.NObject.NField.NControl.RankingPopup>.Load(
                new Loader<global::NGameObject.NObject.NField.NControl.RankingPopup>.LoadSuccess(LoadComplete));
        }

        /// <summary>
        /// This is the only overload, so the loader's success delegate is built from it. The
        /// QA_Open sent below is the ranking namespace's request, a different type from the one
        /// MiniDungeon sends.
        /// </summary>
        public static void LoadComplete(global::NGameObject.NObject.NField.NControl.RankingPopup objectControl)
        {
            Field field = Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.RankingPopup);
            // The view type is set before Enable and before both Init calls receive the object.
            objectControl.SetViewType(global::NGameObject.NObject.NField.NControl.RankingPopup.RankingViewType.LevelTotal);
            field.RankingPopup.Control.Enable(true);
            global::NGameProcess.NField.NFunction.Ranking.Init(objectControl);
            global::NGameProcess.NField.NFunction.RankingDetail.Init(objectControl);

            //랭킹 창을 연 것을 보냅니다.
            QA_Open.Send();
        }
    }
}
