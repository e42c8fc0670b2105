/*
 * Holds only references for a Murung ranking detail panel. It has the best record plus this week's
 * and last week's record, each with rank and percent. It also has three matching blocks (One, Two,
 * Three), each with attach point, background, name, level, job, sub job and search button, and
 * close and reward buttons. The info field is plain storage for user view data.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NRankingPopup
{
    public class MurungRankingDetail : MonoBehaviour
    {
        public CUIText BestReCord;

        //이번주 기록
        public CUIText ReCord;
        public CUIText ReCordRank;
        public CUIText ReCordPercent;

        //지난주 순위
        public CUIText LastReCord;
        public CUIText LastReCordRank;
        public CUIText LastReCordPercent;

        public GameObject AttachPointOne;
        public UISprite AttachBackgroundOne;
        public CUIText NameOne;
        public CUIText LevelOne;
        public CUIText JobOne;
        public CUIText SubJobOne;
        public CUIButton SearchOne;

        public GameObject AttachPointTwo;
        public UISprite AttachBackgroundTwo;
        public CUIText NameTwo;
        public CUIText LevelTwo;
        public CUIText JobTwo;
        public CUIText SubJobTwo;
        public CUIButton SearchTwo;

        public GameObject AttachPointThree;
        public UISprite AttachBackgroundThree;
        public CUIText NameThree;
        public CUIText LevelThree;
        public CUIText JobThree;
        public CUIText SubJobThree;
        public CUIButton SearchThree;

        public CUIButton CloseButton;

        public CUIButton RewardButton;
        
        public Logic.NConfig.UserView.Info info;
    }
}
