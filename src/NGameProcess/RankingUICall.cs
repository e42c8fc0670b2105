/*
 * Ranking-related handlers for the option menu. Pressing the button does nothing while a ranking
 * popup is loaded. Otherwise it sends QA_ScoreInsertUpdate with fixed arguments and does not load
 * any popup itself. Three static callbacks serve popup loads. LoadComplete enables the ranking
 * popup and initializes the ranking and ranking detail views with it. The two Murung callbacks
 * enable their popups and attach tab, close and accept handlers.
 */
using UnityEngine;

namespace NGameProcess
{
    namespace NField
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NOption
                {
                    /// <summary>
                    /// 랭킹UI호출
                    /// </summary>
                    public class RankingUICall : NBase.NObject.IHandler
                    {
                        public RankingUICall()
                        {
                        }

                        #region IHandler Void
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
                            #region Argument - Error
                            NGameObject.NObject.Field objField = NGameObject.NObject.Static.Instance.Field;
                            // An existing RankingPopup stops the press before any request is sent.
                            if (objField.RankingPopup != null)
                            {
                                return;
                            }
                            #endregion // Argument - Error

                            #region Business
                            // Both arguments are fixed literals, so every press sends the same
                            // values.
                            Logic.NPerform.NGame.NRanking.QA_ScoreInsertUpdate.Send(33L,816);

                            #endregion // Business
                        }
                        #endregion IHandler Void

                        /// <summary>
                        /// This callback does not assert its argument against the field. It enables
                        /// the control through objField.RankingPopup but passes objectControl to
                        /// both Init calls, so the two must be the same object.
                        /// </summary>
                        public static void LoadComplete(
                            NGameObject.NObject.NField.NControl.RankingPopup objectControl)
                        {
                            #region Argument - Error
                            NGameObject.NObject.Field objField = NGameObject.NObject.Static.Instance.Field;
                            #endregion // Argument - Error

                            objField.RankingPopup.Control.Enable(true);
                            // Ranking is initialized before RankingDetail, both with the same
                            // popup object.
                            NField.NFunction.Ranking.Init(objectControl);
                            NField.NFunction.RankingDetail.Init(objectControl);
                        }

                        /// <summary>
                        /// Load callback for the Murung reward info popup: asserts the argument is
                        /// the stored popup, enables it, opens the Beginner tab, and attaches tab
                        /// and close handlers.
                        /// </summary>
                        public static void MurungRewardInfoLoadComplete(
                            NGameObject.NObject.NField.NControl.MurungRewardInfoPopup objectControl)
                        {
                            #region Argument - Error
                            NGameObject.NObject.Field objField = NGameObject.NObject.Static.Instance.Field;
                            Swift.Infra.Trace.Assert(objectControl == objField.MurungRewardInfoPopup);
                            #endregion

                            // 무명 보상정보
                            objField.MurungRewardInfoPopup.Control.Enable(true);
                            // The Beginner tab is selected before the Tab handler is linked.
                            objField.MurungRewardInfoPopup.Control.SetTab(NGameObject.NControl.MurungRewardInfoPopup.ETab.Beginner);
                            objField.MurungRewardInfoPopup.Control.Tab.Link(new NField.NHandler.NControl.NMurungRewardInfoPopup.Tab());
                            objField.MurungRewardInfoPopup.Control.Close.Handler = new NField.NHandler.NControl.NMurungRewardInfoPopup.Close();
                        }

                        /// <summary>
                        /// Load callback for the Murung reward popup: asserts the argument is the
                        /// stored popup, enables it, then attaches close and accept handlers.
                        /// </summary>
                        public static void MurungRewardILoadComplete(
                            NGameObject.NObject.NField.NControl.MurungRewardPopup objectControl)
                        {
                            #region Argument - Error
                            NGameObject.NObject.Field objField = NGameObject.NObject.Static.Instance.Field;
                            Swift.Infra.Trace.Assert(objectControl == objField.MurungRewardPopup);
                            #endregion

                            // 무명 보상
                            objField.MurungRewardPopup.Control.Enable(true);
                            objField.MurungRewardPopup.Control.Close.Handler = new NField.NHandler.NControl.NMurungRewardPopup.Close();
                            objField.MurungRewardPopup.Control.Accept.Handler = new NField.NHandler.NControl.NMurungRewardPopup.Accept();
                        }
                    }
                }
            }
        }
    }
}
