namespace NGameObject.NObject.NField
{
    /// <summary>
    /// While the player's auto control runs, the remaining auto-hunt time on the main interface is
    /// refreshed once a second.
    /// </summary>
    public class AutoHunt
    {
        private float lastRefreshTime = 0.0f;

        public void Update()
        {
            if (false == Logic.Static.Entity.User.Property.Control.Enable)
                return;

            float now = UnityEngine.Time.realtimeSinceStartup;
            if (now - lastRefreshTime < 1.0f)
                return;

            NControl.MainInterface mainInterface = Static.Instance.Field.MainInterface;
            if (null == mainInterface || null == mainInterface.Control)
                return;

            lastRefreshTime = now;
            mainInterface.Control.ControlContainer.SetAutoHuntRemainTime(true);
        }
    }
}
