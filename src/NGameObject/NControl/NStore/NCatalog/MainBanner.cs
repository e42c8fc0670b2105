using UIBase.NComponent;

namespace NGameObject.NControl.NStore.NCatalog
{
    /// <summary>
    /// Main banner page of the store: the banner strip and the counting dots under it. The
    /// banner handlers move it by setting a BannerMoving state.
    /// </summary>
    public class MainBanner : ICatalog
    {
        public class BannerMoving
        {
            public enum State
            {
                Waiting,
                Hold,
                MoveLeft,
                MoveRight,
            }

            public State state;
            // Banner the strip moves to, and how many banners it passes on the way.
            public int TargetBannerIndex;
            public int MoveCount;
        }

        public CUIListNew BannerList;
        public CUIListNew CountingList;

        public BannerMoving bannerMoving = new BannerMoving();

        /// <summary>
        /// The banner pictures loaded for the strip, in banner order.
        /// </summary>
        public class BannerData
        {
            public class LoadTextureData
            {
                public UnityEngine.Texture2D texture;
            }

            public System.Collections.Generic.List<LoadTextureData> LoadTextureDataTree = new System.Collections.Generic.List<LoadTextureData>();
        }

        public BannerData bannerData = new BannerData();

        public void BannerMovingState(BannerMoving.State state, int targetBannerIndex, int moveCount = 0)
        {
            bannerMoving.state = state;
            bannerMoving.TargetBannerIndex = targetBannerIndex;
            bannerMoving.MoveCount = moveCount;
        }

        /// <summary>
        /// Counting dots shown for the banners now on sale.
        /// </summary>
        public int ActiveCountingListCount()
        {
            int count = 0;
            foreach (var listItem in CountingList.ListItem)
            {
                if (listItem.Item.gameObject.activeSelf)
                    ++count;
            }
            return count;
        }

        public override void Initialize(bool swap)
        {
            this.gameObject.SetActive(false);
            BannerMovingState(BannerMoving.State.Waiting, 0);
        }

        public override void BackButtonEvent()
        {
        }
    }
}
