/*
 * Draws one row of the guild member list in one of two layouts, chosen on each call by whether the
 * GuildReform content version is enabled. Awake builds two colour palettes. SetOnline and
 * SetOffline use one palette each to write the member's texts, either into the reform Alladmin
 * labels or into the older labels. SetGradeIcon adds the leader or subleader decoration for the
 * same layout. The Guilder and Joiner properties hold the data assigned to the row.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NGuildMenu
{
    public class GuilderListItem : UIListItem
    {
        public CUIText LevelText;
        public CUIText NameText;
        public CUIText LeaderNameText;
        public CUIText JobText;
        public CUIText PointText;
        public CUIText LastConnect;
        public CUISprite LeaderIcon;

        // 길드원 - 정보 버튼
        public CUIButton InfoButton;

        public CUIText Reform_Rank_Alladmin;
        public CUIText Reform_Name_Alladmin;
        public CUIText Reform_Level_Alladmin;
        public CUIText Reform_Point_Alladmin;
        public CUIText Reform_LastConnect_Alladmin;

        public CUIText Reform_Name_Join;
        public CUIText Reform_Level_Join;

        public CUISprite Reform_JopSprite_AllAdmin;
        public CUISprite Reform_JopSprite_Join;


        public CUIButton Reform_InfoButton_Join;

        public CUIText Reform_JoinTime_Join;
        public CUIText Reform_LastConnect_Join;

        public GameObject GuilderSet;
        public CUIButton KickButton;
        public CUIButton ChangeLeaderButton;
        public GameObject JoinerSet;
        public CUIButton AcceptButton;
        public CUIButton DeleteButton;

        public GameObject Reform_AllGuilderSet;

        public CUIButton ReformWhisperButton;
        public CUIButton ReformInfoButton;

        public GameObject ReformLineAllAdmin;
        public GameObject ReformLineJoin;
        public GameObject Line;
        public GameObject OnlineObject;
        public GameObject OfflineObject;
        public CUISprite GoldMedal;
        public CUISprite SilverMedal;
        public CUISprite BronzeMedal;
        public CUISprite LeaderMark;
        public CUISprite SubLeeaderMark;

        public Logic.NFeature.Guild.Guilder Guilder { get; set; }
        public Logic.NFeature.Guild.Joiner Joiner { get; set; }

        /// <summary>
        /// Both are built in Awake and read by SetOnline and SetOffline, so calling either of those
        /// before Awake has run would hit a null reference.
        /// </summary>
        private FontColor onlineColor;
        private FontColor offlineColor;

        /// <summary>
        /// Per-column text colours for one row state; each column can be tinted separately.
        /// </summary>
        public class FontColor
        {
            public Color Rank;
            public Color Name;
            public Color Level;
            public Color Point;
            public Color LastConnect;
        }

        /// <summary>
        /// Online colours are darker greys (103 or 136 per channel) with an orange level (243, 114,
        /// 0). Offline colours are lighter greys (167 or 185), so offline rows look faded. Every
        /// colour has alpha 255.
        /// </summary>
        void Awake()
        {
            onlineColor = new FontColor();
            onlineColor.Name = new Color32(103, 103, 103, 255);
            onlineColor.Level = new Color32(243, 114, 0, 255);
            onlineColor.Point = new Color32(136, 136, 136, 255);
            onlineColor.LastConnect = new Color32(136, 136, 136, 255);
            onlineColor.Rank = new Color32(103, 103, 103, 255);

            offlineColor = new FontColor();
            offlineColor.Name = new Color32(167, 167, 167, 255);
            offlineColor.Level = new Color32(185, 185, 185, 255);
            offlineColor.Point = new Color32(185, 185, 185, 255);
            offlineColor.LastConnect = new Color32(185, 185, 185, 255);
            offlineColor.Rank = new Color32(167, 167, 167, 255);
        }

        /// <summary>
        /// In reform mode, ranks 1 to 3 hide the rank number and show a medal instead. Medals and
        /// the rank label are set on every call, so a reused row does not keep the state it had
        /// last time.
        /// </summary>
        public void SetOnline(string name, string level, string point, string lastConnect, int job, int rank)
        {
            // The flag is read on every call rather than cached, so the row always follows the
            // current content setting.
            bool isReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if(isReform)
            {
                // Example: rank 2 hides the number label here, and the medal block below turns on
                // SilverMedal. Rank 4 shows "4" and no medal. Rank 0 or a negative rank also shows
                // its number.
                if(rank>=1 && rank<=3)
                {
                    Reform_Rank_Alladmin.gameObject.SetActive(false);
                }
                else
                {
                    Reform_Rank_Alladmin.gameObject.SetActive(true);
                    Reform_Rank_Alladmin.SetText(rank.ToString());
                    Reform_Rank_Alladmin.SetColor(onlineColor.Rank);
                }
                
                Reform_Name_Alladmin.SetText(name);
                Reform_Name_Alladmin.SetColor(onlineColor.Name);

                Reform_Level_Alladmin.SetText(level);
                Reform_Level_Alladmin.SetColor(onlineColor.Level);

                Reform_Point_Alladmin.SetText(point);
                Reform_Point_Alladmin.SetColor(onlineColor.Point);

                Reform_LastConnect_Alladmin.SetText(lastConnect);
                Reform_LastConnect_Alladmin.SetColor(onlineColor.LastConnect);

                
				// The job is looked up by index in the job table. When nothing is found, the
				// sprite keeps whatever icon it showed before.
				var jobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(job);
                if (jobFlyweight != null)
                {
                    // The table entry's pair holds the client-side job record, whose IconName
                    // supplies the sprite name.
                    var resource = jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                    Reform_JopSprite_AllAdmin.SetSprite(resource.IconName.Value);
                }
            
                // Switching all three off before the match means that only the matching medal ends
                // up active, and ranks outside 1 to 3 end with none.
                GoldMedal.gameObject.SetActive(false);
                SilverMedal.gameObject.SetActive(false);
                BronzeMedal.gameObject.SetActive(false);
                if(rank==1)
                {
                    GoldMedal.gameObject.SetActive(true);
                }
                else if(rank==2)
                {
                    SilverMedal.gameObject.SetActive(true);
                }
                else if(rank==3)
                {
                    BronzeMedal.gameObject.SetActive(true);
                }

                
            }
            else
            {
                // The older layout writes only the four texts. Job and rank are not read on this
                // path, and no rank label or medal is touched.
                NameText.SetText(name);
                NameText.SetColor(onlineColor.Name);

                LevelText.SetText(level);
                LevelText.SetColor(onlineColor.Level);

                PointText.SetText(point);
                PointText.SetColor(onlineColor.Point);

                LastConnect.SetText(lastConnect);
                LastConnect.SetColor(onlineColor.LastConnect);
                
            }
            
                
        }

        /// <summary>
        /// Follows the same steps as SetOnline and differs only in drawing every label with
        /// offlineColor.
        /// </summary>
        public void SetOffline(string name, string level, string point, string lastConnect, int job, int rank)
        {
            bool isReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isReform)
            {
                if(rank>=1 && rank<=3)
                {
                    Reform_Rank_Alladmin.gameObject.SetActive(false);
                }
                else
                {
                    Reform_Rank_Alladmin.gameObject.SetActive(true);
                    Reform_Rank_Alladmin.SetText(rank.ToString());
                    Reform_Rank_Alladmin.SetColor(offlineColor.Rank);
                }

                Reform_Name_Alladmin.SetText(name);
                Reform_Name_Alladmin.SetColor(offlineColor.Name);

                Reform_Level_Alladmin.SetText(level);
                Reform_Level_Alladmin.SetColor(offlineColor.Level);

                Reform_Point_Alladmin.SetText(point);
                Reform_Point_Alladmin.SetColor(offlineColor.Point);

                Reform_LastConnect_Alladmin.SetText(lastConnect);
                Reform_LastConnect_Alladmin.SetColor(offlineColor.LastConnect);


                // Same job lookup as in SetOnline: a missing job leaves the previous icon in
                // place.
                var jobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(job);
                if (jobFlyweight != null)
                {
                    var resource = jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                    Reform_JopSprite_AllAdmin.SetSprite(resource.IconName.Value);
                }

                GoldMedal.gameObject.SetActive(false);
                SilverMedal.gameObject.SetActive(false);
                BronzeMedal.gameObject.SetActive(false);
                if (rank == 1)
                {
                    GoldMedal.gameObject.SetActive(true);
                }
                else if (rank == 2)
                {
                    SilverMedal.gameObject.SetActive(true);
                }
                else if (rank == 3)
                {
                    BronzeMedal.gameObject.SetActive(true);
                }
            }
            else
            {
                NameText.SetText(name);
                NameText.SetColor(offlineColor.Name);

                LevelText.SetText(level);
                LevelText.SetColor(offlineColor.Level);

                PointText.SetText(point);
                PointText.SetColor(offlineColor.Point);

                LastConnect.SetText(lastConnect);
                LastConnect.SetColor(offlineColor.LastConnect);
            }
        }

        /// <summary>
        /// Decorates the row for its grade in whichever layout is enabled. It only switches things
        /// on, and grades with no branch below change nothing.
        /// </summary>
        public void SetGradeIcon(Logic.NFeature.Guild.Guilder.EGrade grade)
        {

            bool isReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isReform)
            {
                // In reform mode, leader and subleader each show their own mark, and no buttons
                // are changed.
                if (grade == Logic.NFeature.Guild.Guilder.EGrade.leader)
                {
                    LeaderMark.gameObject.SetActive(true);
                    
                }
                else if (grade == Logic.NFeature.Guild.Guilder.EGrade.subleader)
                {
                    SubLeeaderMark.gameObject.SetActive(true);
                }
            }
            else
            {
                // In the older layout only the leader grade does anything: it calls SetState(true,
                // true) on the kick and change-leader buttons and shows LeaderIcon.
                if (grade == Logic.NFeature.Guild.Guilder.EGrade.leader)
                {
                    KickButton.SetState(true, true);
                    ChangeLeaderButton.SetState(true, true);
                    LeaderIcon.gameObject.SetActive(true);
                }
            }
        }
    }
}
