/*
 * Shows or hides the alarm container and keeps that choice across sessions under one PlayerPrefs
 * key, which Initialize reads and SetActive writes.
 */
namespace NGameObject.NControl.NMainInterface
{
    public class DutyAlarm : UnityEngine.MonoBehaviour
    {
        const string PLAYER_PREF_KEY = "DutyAlarmLastActive";

        public UnityEngine.GameObject ParentContainer;
        public UnityEngine.GameObject Container;
        public UIBase.NComponent.CUIText TextTitle;
        public UIBase.NComponent.CUIText TextStatus;
        public UIBase.NComponent.CUIButton BtnActive;
        public UIBase.NComponent.CUIButton BtnReward;

        public UIBase.NComponent.CUIButton BtnLeft;
        public UIBase.NComponent.CUIButton BtnRight;

        [UnityEngine.HideInInspector]
        public int FocusIndex;

        [UnityEngine.HideInInspector]
        public bool Active;

        public void Initialize()
        {
            this.FocusIndex = 0;

            // Stored text that does not parse as a boolean counts as active, and "True"
            // (bool.ToString) is written back so later reads parse.
            string activeData = NBase.PlayerPrefs.GetString(PLAYER_PREF_KEY);
            bool tempActive;
            bool checkTryParse = System.Boolean.TryParse(activeData, out tempActive);
            if (!checkTryParse)
            {
                tempActive = true;
                NBase.PlayerPrefs.SetString(PLAYER_PREF_KEY, tempActive.ToString());
            }

            this.Active = tempActive;
            this.Container.SetActive(tempActive);
        }

        /// <summary>
        /// Returns early when nothing changes, so the stored value is written only on a real
        /// switch.
        /// </summary>
        public void SetActive(bool active)
        {
            if (this.Active == active)
            {
                return;
            }
            NBase.PlayerPrefs.SetString(PLAYER_PREF_KEY, active.ToString());
            this.Active = active;
            this.Container.SetActive(active);
        }
    }
}
