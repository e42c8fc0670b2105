
/*
 * Asks the server for fresh group and channel lists while the server join screen's group list is
 * shown. Initialize sets both timestamps to the current server tick and clears the lock; Lock
 * stops Update until Initialize runs again. Each Update call sends at most one request.
 */
namespace NGameObject.NObject.NTitle 
{
    public class ServerRefresh
    {
        private bool isLock;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public ServerRefresh()
        {
        }
        public ulong LastChannelRefreshTick
        {
            get;
            set;
        }
        public ulong LastGroupRefreshTick
        {
            get;
            set;
        }

        public void Initialize()
        {
            this.LastChannelRefreshTick = Logic.Static.Entity.ServerTick;
            this.LastGroupRefreshTick = Logic.Static.Entity.ServerTick;
            this.isLock = false;
        }
        public void Lock()
        {
            this.isLock = true;
        }
        public void Update()
        {
            if (this.isLock)
                return;

            // Static here is NGameObject.NObject.Static, reached through its Title scene object.
            NGameObject.NControl.ServerJoin2 serverJoin = Static.Instance.Title.ServerJoin.Control;

            if (!serverJoin.IsEnabled())
                return;

            if (!serverJoin.GroupList.gameObject.activeInHierarchy)
                return;

            // The test is strict: with last 1000 and interval 5000, a request goes out at tick
            // 6001, not 6000. A group refresh also resets the channel tick, so the next channel
            // request waits a full interval.
            if (this.LastGroupRefreshTick + (ulong)Logic.NConfig.Static.NLogic.Title.RefreshGroupListTick < Logic.Static.Entity.ServerTick)
            {
                this.LastGroupRefreshTick = Logic.Static.Entity.ServerTick;
                this.LastChannelRefreshTick = Logic.Static.Entity.ServerTick;

                Logic.NPerform.NLogin.CN_GroupList.Send();
            }
            else if (serverJoin.GroupList.SelectGroup != null && this.LastChannelRefreshTick + (ulong)Logic.NConfig.Static.NLogic.Title.RefreshChannelListTick < Logic.Static.Entity.ServerTick)
            {
                this.LastChannelRefreshTick = Logic.Static.Entity.ServerTick;

                // Reached only when a group is selected; asks for that group's channels by its
                // Index.
                Logic.NPerform.NLogin.CN_ChannelList.Send(serverJoin.GroupList.SelectGroup.Index);
            }
        }
    }
}
