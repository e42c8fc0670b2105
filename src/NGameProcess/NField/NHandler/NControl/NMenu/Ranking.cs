/*
 * Handles a release on the menu's ranking button. If the field already holds a ranking popup, it
 * only disables the menu. Otherwise it releases the cached ranking and weekly ranking data and
 * starts an asynchronous popup load, storing the loader's result in Field.RankingPopup.
 * LoadComplete is the loader's success callback: it disables the menu, shows the popup in the
 * LevelTotal view, enables it and initialises the ranking and ranking detail functions with it.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NRanking;
using Menu = NGameProcess.NField.NFunction.NUI.Menu;
using WeeklyRanking = Logic.NFeature.NProperty.WeeklyRanking;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
  public class Ranking : IHandler
  {
    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
      if (NGameObject.NObject.Static.Instance.Field.RankingPopup != null)
      {
        Menu.Disable(true);
      }
      else
      {
        Logic.NFeature.NProperty.Ranking ranking = Logic.NFeature.NProperty.Ranking.GetRanking();
        ranking.Release();
        WeeklyRanking weeklyRanking = WeeklyRanking.GetRanking();
        weeklyRanking.Release();
        Field field = NGameObject.NObject.Static.Instance.Field;
        field.RankingPopup = Loader<NGameObject.NObject.NField.NControl.RankingPopup>.Load(new Loader<NGameObject.NObject.NField.NControl.RankingPopup>.LoadSuccess(Ranking.LoadComplete));
      }
    }

    public static void LoadComplete(NGameObject.NObject.NField.NControl.RankingPopup objectControl)
    {
      Field field = NGameObject.NObject.Static.Instance.Field;
      Menu.Disable(true);
      // The assertion expects the loaded popup to be stored in Field.RankingPopup already, so the
      // callback must run after Load's return value has been assigned.
      Swift.Infra.Trace.Assert((object) objectControl == (object) field.RankingPopup);
      objectControl.SetViewType(NGameObject.NObject.NField.NControl.RankingPopup.RankingViewType.LevelTotal);
      field.RankingPopup.Control.Enable(true);
      // Both function modules receive the same popup instance, and only after the view type is set
      // and the control is enabled.
      global::NGameProcess.NField.NFunction.Ranking.Init(objectControl);
      global::NGameProcess.NField.NFunction.RankingDetail.Init(objectControl);
      QA_Open.Send();
    }
  }
}
