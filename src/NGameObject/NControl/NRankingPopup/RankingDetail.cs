/*
 * Holds only references for a ranking detail panel. It has the viewer's own level, nickname, job
 * and guild. It also has three matching blocks (One, Two, Three), each with attach point,
 * background, name, level, job, sub job, search button and paired up and down texts and sprites,
 * and a close button. The info field holds user view data, and Container is an empty serializable
 * class.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NRankingPopup
{
    public class RankingDetail : MonoBehaviour
    {
        public CUIText MyLevel;
        public CUIText MyNickName;
        public CUIText MyJob;
        public CUIText MyGuild;

        public GameObject AttachPointOne;
        public UISprite AttachBackgroundOne;
        public CUIText NameOne;
        public CUIText LevelOne;
        public CUIText JobOne;
        public CUIText SubJobOne;
        public CUIButton SearchOne;

        public CUIText UpTextOne;
        public CUISprite UpImageOne;
        public CUIText DownTextOne;
        public CUISprite DownImageOne;

        public GameObject AttachPointTwo;
        public UISprite AttachBackgroundTwo;
        public CUIText NameTwo;
        public CUIText LevelTwo;
        public CUIText JobTwo;
        public CUIText SubJobTwo;
        public CUIButton SearchTwo;
        
        public CUIText UpTextTwo;
        public CUISprite UpImageTwo;
        public CUIText DownTextTwo;
        public CUISprite DownImageTwo;
      
        
        public GameObject AttachPointThree;
        public UISprite AttachBackgroundThree;
        public CUIText NameThree;
        public CUIText LevelThree;
        public CUIText JobThree;
        public CUIText SubJobThree;
        public CUIButton SearchThree;

        public CUIText UpTextThree;
        public CUISprite UpImageThree;
        public CUIText DownTextThree;
        public CUISprite DownImageThree;

        public CUIButton CloseButton;
        
        

        public Logic.NConfig.UserView.Info info;
        
        [System.Serializable]
        public class Container
        {

        }
    }
}
