/*
 * Fills the ranking popup's detail panels. RankingDetail writes the local player's own level,
 * name, job and guild into the total-ranking panel. RankingPopup loads up to three ranked players'
 * labels and avatars, hides them again, and closes the popup. Its methods reach the popup through
 * the shared Field object and do nothing while its RankingPopup is null, so Close, which clears
 * that field, stops them until a new popup is stored. The popup's view type picks the panel and
 * the ranking entity: LevelTotal uses rankingDetail and Ranking, Murung uses murungRankingDetail
 * and WeeklyRanking. Avatars made for the Murung view are kept in the popup's creatureList so they
 * can be destroyed later.
 */
using UserView = Logic.NConfig.UserView;
using Logic.NFeature.NProperty;
using static Logic.Static;
using NGameObject.NControl.NRankingPopup;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NRankingNoticePopup;
using NGameProcess.NField.NHandler.NControl.NRankingPopup;
using Swift.Infra;
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// 랭킹 정보 상세 팝업 
    /// </summary>
    public static class RankingDetail
    {
        /// <summary>
        /// Picks which bracketed color tag AppendColorCode puts in front of a text; Guild and Job
        /// get the same tag.
        /// </summary>
        private enum COLOR_TYPE
        {
            // 레벨
            Level,
            // 길드명
            Guild,
            // 직업
            Job,
            // 닉네임
            NickName,
        }

        /// <summary>
        /// Writes the local player's row into the total-ranking panel and hides the three up and
        /// three down text/image pairs. The popup is read from the Field object, and nothing
        /// happens when none is stored there.
        /// </summary>
        public static void Init(NGameObject.NObject.NField.NControl.RankingPopup objectControl)
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            if (fieldData.RankingPopup == null)
            {
                return;
            }

            var detail = fieldData.RankingPopup.Control.rankingDetail;

            string name = Entity.User.Property.Player.CharName;
            // The level label uses the level index as text, while the job label looks up the job
            // row by the player's job index and turns its JobName value into display text through
            // the language table.
            string level = Entity.User.Property.Player.Level.Level.Index.Value.ToString();
            ushort jobIndex = Entity.User.Property.Player.Job.Index.Value;
            var jobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.
                SearchIndex(jobIndex).pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            string job = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage
                (jobFlyweight.JobName.Value);
            string guildName = null;
            if (Entity.User.Property.Guilder.Guild != null)
            {
                guildName = Entity.User.Property.Guilder.Guild.GuildName;
            }            

            // Without a character name, the label falls back to the JobName value of the player's
            // own job row plus the user handle in parentheses; this fallback text is not passed
            // through GetMessage.
            if (string.IsNullOrEmpty(name))
            {
                var userJobFlyweight = Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                name = userJobFlyweight.JobName.Value + " (" + Entity.User.Handle + ")";
            }

            // Each label gets its color tag followed by the text, so a player at level index 35
            // shows the Level tag followed by "Lv.35".
            detail.MyLevel.SetText(AppendColorCode(COLOR_TYPE.Level, "Lv." + level), false);
            detail.MyNickName.SetText(AppendColorCode(COLOR_TYPE.NickName, name), false);
            detail.MyJob.SetText(AppendColorCode(COLOR_TYPE.Job, job), false);
            // A player without a guild shows "-" in the guild label.
            if (guildName == null)
            {
                detail.MyGuild.SetText(AppendColorCode(COLOR_TYPE.Guild, "-"), false);
            }
            else
            {
                detail.MyGuild.SetText(AppendColorCode(COLOR_TYPE.Guild, guildName), false);
            }

            // All up and down indicators start hidden, and nothing in this method turns them back
            // on.
            detail.UpTextOne.Disable();
            detail.UpTextTwo.Disable();
            detail.UpTextThree.Disable();

            detail.UpImageOne.Disable();
            detail.UpImageTwo.Disable();
            detail.UpImageThree.Disable();

            detail.DownTextOne.Disable();
            detail.DownTextTwo.Disable();
            detail.DownTextThree.Disable();

            detail.DownImageOne.Disable();
            detail.DownImageTwo.Disable();
            detail.DownImageThree.Disable();

            // A new Close handler is set on every Init call, replacing any earlier one on the
            // button.
            fieldData.RankingPopup.Control.rankingDetail.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NRankingPopup.Close();
        }

        /// <summary>
        /// Puts the tag for the given type before the text, so NickName with "abc" gives
        /// "[4C4C4C]abc". A type without a case would leave the prefix empty and return the text
        /// alone; each of the four current values has a case.
        /// </summary>
        private static string AppendColorCode(COLOR_TYPE type, string appendStr)
        {
            string colorStr = string.Empty;

            switch(type)
            {
                case COLOR_TYPE.Guild:
                    colorStr = "[676767]";
                    break;
                case COLOR_TYPE.Job:
                    colorStr = "[676767]";
                    break;
                case COLOR_TYPE.NickName:
                    colorStr = "[4C4C4C]";
                    break;
                case COLOR_TYPE.Level:
                    colorStr = "[F37200]";
                    break;
            }


            return colorStr += appendStr;
        }
    }

    /// <summary>
    /// Drives the per-rank slots, teardown and notice popup of the ranking view. It keeps its own
    /// private COLOR_TYPE and AppendColorCode, because the ones in RankingDetail are private to
    /// that class.
    /// </summary>
    public static class RankingPopup
    {
        private enum COLOR_TYPE
        {
            // 레벨
            Level,
            // 길드명
            Guild,
            // 직업
            Job,
            // 닉네임
            NickName,
        }
        
        /// <summary>
        /// Releases the ranking data that matches the current view, then unloads the popup. Any
        /// view type other than LevelTotal and Murung releases no ranking data but still unloads.
        /// </summary>
        public static void Close()
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            if (fieldData.RankingPopup == null)
            {
                return;
            }

            if (fieldData.RankingPopup.GetViewType() == NGameObject.NObject.NField.NControl.RankingPopup.RankingViewType.LevelTotal)
            {
                Logic.NFeature.NProperty.Ranking rankingEntity = Logic.NFeature.NProperty.Ranking.GetRanking();
                rankingEntity.Release();
            }
            else if (fieldData.RankingPopup.GetViewType() == NGameObject.NObject.NField.NControl.RankingPopup.RankingViewType.Murung)
            {
                Logic.NFeature.NProperty.WeeklyRanking rankingEntity = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
                rankingEntity.Release();
            }

            Loader<NGameObject.NObject.NField.NControl.RankingPopup>.Unload(NGameObject.NObject.Static.Instance.Field.RankingPopup);
            // Clearing the field makes the null checks in this class return early until a new
            // popup is stored.
            NGameObject.NObject.Static.Instance.Field.RankingPopup = null;
        }

        /// <summary>
        /// Fills slot number rank (0 first, 1 second, 2 third) of the panel for the current view
        /// and stores info on that panel. LevelTotal goes through LoadAvatar to rankingDetail,
        /// Murung through MurungLoadAvatar to murungRankingDetail, and any other view type does
        /// nothing.
        /// </summary>
        public static void RankAvatarLoad(UserView.Info info, long rank)
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            if (fieldData.RankingPopup == null)
            {
                return;
            }

            if (fieldData.RankingPopup.GetViewType() == NGameObject.NObject.NField.NControl.RankingPopup.RankingViewType.LevelTotal)
            {
                LoadAvatar(info, rank);
                // The info is stored after its slot is filled, so the panel's info field holds the
                // player loaded last.
                fieldData.RankingPopup.Control.rankingDetail.info = info;
            }
            else if (fieldData.RankingPopup.GetViewType() == NGameObject.NObject.NField.NControl.RankingPopup.RankingViewType.Murung)
            {
                MurungLoadAvatar(info, rank);
                fieldData.RankingPopup.Control.murungRankingDetail.info = info;
            }
        }

        /// <summary>
        /// Does the same steps as LoadAvatar on the Murung panel, and also keeps the attached
        /// avatar in creatureList for RemoveMurungAvatar. The whole popup control is enabled before
        /// the slot is filled.
        /// </summary>
        private static void MurungLoadAvatar(UserView.Info info, long rank)
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            if (fieldData.RankingPopup == null)
            {
                return;
            }

            var detail = fieldData.RankingPopup.Control.murungRankingDetail;
            fieldData.RankingPopup.Control.Enable(true);

            GameObject point = null;
            UISprite background = null;
            CUIText nameText = null;
            CUIText levelText = null;
            CUIText jobText = null;
            CUIText guildText = null;
            CUIButton button = null;
            
            // rank picks the slot: 0 uses the One widgets, 1 the Two widgets and 2 the Three
            // widgets.
            if (rank == 0)
            {
                point = detail.AttachPointOne;
                background = detail.AttachBackgroundOne;
                nameText = detail.NameOne;
                levelText = detail.LevelOne;
                jobText = detail.JobOne;
                // The SubJob label of each slot is the one that receives the guild name.
                guildText = detail.SubJobOne;
                button = detail.SearchOne;
            }
            else if (rank == 1)
            {
                point = detail.AttachPointTwo;
                background = detail.AttachBackgroundTwo;
                nameText = detail.NameTwo;
                levelText = detail.LevelTwo;
                jobText = detail.JobTwo;
                guildText = detail.SubJobTwo;
                button = detail.SearchTwo;
            }
            else if (rank == 2)
            {
                point = detail.AttachPointThree;
                background = detail.AttachBackgroundThree;
                nameText = detail.NameThree;
                levelText = detail.LevelThree;
                jobText = detail.JobThree;
                guildText = detail.SubJobThree;
                button = detail.SearchThree;
            }


            // The slot widgets are turned on here because RemoveAvatarInfoUI may have hidden them.
            nameText.Enable();
            levelText.Enable();
            jobText.Enable();
            button.Enable();
            guildText.Enable();

            button.Handler = new SearchPCRank();
            // The search button is tied to this ranked character by giving it the charNo as its
            // return key.
            button.SetReturnKey(info.view.charNo);

            // An empty guild name is shown as "-". guildName must not be null, because Equals is
            // called on it.
            if (info.view.guildName.Equals(string.Empty))
            {
                guildText.SetText(AppendColorCode(COLOR_TYPE.Guild, "-"), false);
            }
            else
            {
                guildText.SetText(AppendColorCode(COLOR_TYPE.Guild, info.view.guildName), false);
            }
            nameText.SetText(AppendColorCode(COLOR_TYPE.NickName, info.view.charName), false);
            var jobFlyweight = info.view.jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            jobText.SetText(AppendColorCode(COLOR_TYPE.Job, ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.
                GetMessage(jobFlyweight.JobName.Value)), false);
            levelText.SetText(AppendColorCode(COLOR_TYPE.Level, "Lv." + info.view.levelFlyweight.Level.Index.Value), false);

            bool withReload = true;
            // The avatar is attached at the slot's point and background with scale (1, 1) and
            // reload on, and the returned creature is kept.
            var avatar = NGameProcess.NField.NFunction.Common.AttachUserOnUI(point, background, info, new Vector3(1f, 1f), withReload);
            
            // The list is created on the first avatar, so RemoveMurungAvatar treats a null list as
            // nothing to remove.
            if (fieldData.RankingPopup.creatureList == null)
            {
                fieldData.RankingPopup.creatureList = new List<NGameObject.NObject.Creature>();
            }

            fieldData.RankingPopup.creatureList.Add(avatar);
        }

        /// <summary>
        /// Destroys the GameObject of each creature in creatureList, while leaving the list's
        /// entries in place.
        /// </summary>
        public static void RemoveMurungAvatar()
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            if (fieldData.RankingPopup == null)
            {
                return;
            }

            if (fieldData.RankingPopup.creatureList == null)
            {
                return;
            }

            foreach (var creature in fieldData.RankingPopup.creatureList)
            {
                GameObject.Destroy(creature.GameObject);
            }
        }
        
        /// <summary>
        /// Hides the name, level, job, guild and search widgets of all three Murung slots, fifteen
        /// in all. Avatars are left to RemoveMurungAvatar, and the total-ranking panel is not
        /// touched.
        /// </summary>
        public static void RemoveAvatarInfoUI()
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            if(fieldData.RankingPopup == null)
            {
                return;
            }

            var detail = fieldData.RankingPopup.Control.murungRankingDetail;

            detail.NameOne.Disable();
            detail.LevelOne.Disable();
            detail.JobOne.Disable();
            detail.SubJobOne.Disable();
            detail.SearchOne.Disable();

            detail.NameTwo.Disable();
            detail.LevelTwo.Disable();
            detail.JobTwo.Disable();
            detail.SubJobTwo.Disable();
            detail.SearchTwo.Disable();

            detail.NameThree.Disable();
            detail.LevelThree.Disable();
            detail.JobThree.Disable();
            detail.SubJobThree.Disable();
            detail.SearchThree.Disable();
        }
        
        /// <summary>
        /// Fills one slot of the total-ranking panel from info: it picks the widgets by rank, shows
        /// them, ties the search button to the character, writes the colored texts and attaches the
        /// avatar. Unlike MurungLoadAvatar, it does not keep the creature returned by
        /// AttachUserOnUI.
        /// </summary>
        private static void LoadAvatar(UserView.Info info, long rank)
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            if (fieldData.RankingPopup == null)
            {
                return;
            }

            var detail = fieldData.RankingPopup.Control.rankingDetail;
            fieldData.RankingPopup.Control.Enable(true);

            GameObject point = null;
            UISprite background = null;
            CUIText nameText = null;
            CUIText levelText = null;
            CUIText jobText = null;
            CUIText guildText = null;
            CUIButton button = null;
            
            if (rank == 0)
            {
                point = detail.AttachPointOne;
                background = detail.AttachBackgroundOne;
                nameText = detail.NameOne;
                levelText = detail.LevelOne;
                jobText = detail.JobOne;
                guildText = detail.SubJobOne;
                button = detail.SearchOne;
            }
            else if (rank == 1)
            {
                point = detail.AttachPointTwo;
                background = detail.AttachBackgroundTwo;
                nameText = detail.NameTwo;
                levelText = detail.LevelTwo;
                jobText = detail.JobTwo;
                guildText = detail.SubJobTwo;
                button = detail.SearchTwo;
            }
            else if (rank == 2)
            {
                point = detail.AttachPointThree;
                background = detail.AttachBackgroundThree;
                nameText = detail.NameThree;
                levelText = detail.LevelThree;
                jobText = detail.JobThree;
                guildText = detail.SubJobThree;
                button = detail.SearchThree;
            }

            nameText.Enable();
            levelText.Enable();
            jobText.Enable();
            button.Enable();
            guildText.Enable();

            button.Handler = new SearchPCRank();
            button.SetReturnKey(info.view.charNo);
            
            if (info.view.guildName.Equals(string.Empty))
            {
                guildText.SetText(AppendColorCode(COLOR_TYPE.Guild, "-"), false);
            }
            else
            {
                guildText.SetText(AppendColorCode(COLOR_TYPE.Guild, info.view.guildName), false);
            }
            nameText.SetText(AppendColorCode(COLOR_TYPE.NickName, info.view.charName), false);
            var jobFlyweight = info.view.jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            jobText.SetText(AppendColorCode(COLOR_TYPE.Job, ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(jobFlyweight.JobName.Value)), false);
            levelText.SetText(AppendColorCode(COLOR_TYPE.Level, "Lv." + info.view.levelFlyweight.Level.Index.Value), false);

            bool withReload = true;
            NGameProcess.NField.NFunction.Common.AttachUserOnUI(point, background, info, new Vector3(1f, 1f), withReload);
        }

        /// <summary>
        /// Uses the same tags as RankingDetail.AppendColorCode, so the two panels color their texts
        /// alike only while both mappings match.
        /// </summary>
        private static string AppendColorCode(COLOR_TYPE type, string appendStr)
        {
            string colorStr = string.Empty;

            switch (type)
            {
                case COLOR_TYPE.Guild:
                    colorStr = "[676767]";
                    break;
                case COLOR_TYPE.Job:
                    colorStr = "[676767]";
                    break;
                case COLOR_TYPE.NickName:
                    colorStr = "[4C4C4C]";
                    break;
                case COLOR_TYPE.Level:
                    colorStr = "[F37200]";
                    break;
            }


            return colorStr += appendStr;
        }

        /// <summary>
        /// 랭킹 공지사항 UI 
        /// </summary>
        public static void LoadRankingNotice()
        {
            // Shows the ranking notice popup. Any notice popup already stored is unloaded first,
            // so only one exists at a time; the new one is stored in the Field object, and
            // LoadNoticeCompleteUI finishes its setup once loading is done.
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;

            // 이미 띄워줬던 팝업이 있다면 삭제해준다
            if (fieldData.RankingNoticePopup != null)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.RankingNoticePopup>.Unload(fieldData.RankingNoticePopup);
                fieldData.RankingNoticePopup = null;
            }

            fieldData.RankingNoticePopup = Loader<NGameObject.NObject.NField.NControl.RankingNoticePopup>.Load(LoadNoticeCompleteUI);
        }

        private static void LoadNoticeCompleteUI(NGameObject.NObject.NField.NControl.RankingNoticePopup objectControl)
        {
            NGameObject.NObject.Field fieldData = NGameObject.NObject.Static.Instance.Field;
            // The assert checks that the loaded object is the one stored in the Field before it is
            // shown and its Accept button gets a Close handler.
            Swift.Infra.Trace.Assert(objectControl == fieldData.RankingNoticePopup);

            fieldData.RankingNoticePopup.Control.Enable(true);
            fieldData.RankingNoticePopup.Control.Accept.Handler = new NGameProcess.NField.NHandler.NControl.NRankingNoticePopup.Close();
        }
    }
}
