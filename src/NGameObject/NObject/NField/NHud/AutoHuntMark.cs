using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    /// <summary>
    /// Mark under the player while auto hunt runs. State stays Keep from the moment it is shown
    /// until it is switched off, so a warp can tell that auto hunt was running.
    /// </summary>
    public class AutoHuntMark
    {
        public enum EState
        {
            None,
            Keep,
        }

        /// <summary>
        /// The mark prefab is loaded once and shared.
        /// </summary>
        private static UnityEngine.Object s_autoHuntMark = null;

        public EState State { get; private set; }
        public GameObject Sprite { get; private set; }

        /// <summary>
        /// The mark is built on the first show and hidden, not destroyed, when switched off; it goes
        /// with the agent's resource.
        /// </summary>
        public void SetActive(bool active, Agent agent)
        {
            if (false == active)
            {
                State = EState.None;
                if (null != Sprite)
                    Sprite.SetActive(false);
                return;
            }

            if (null == Sprite)
            {
                if (null == s_autoHuntMark)
                {
                    s_autoHuntMark = Resources.Load("UI_Hud/AutoHuntMark/AutoHuntMark", typeof(GameObject));
                }

                Sprite = UnityEngine.Object.Instantiate(s_autoHuntMark) as GameObject;
                Sprite.transform.parent = agent.Resource.transform;
                Sprite.transform.localPosition = Vector3.zero;
                Sprite.transform.localScale = Vector3.one;
                Layer.ChangeLayersRecursively(Sprite.transform, agent.gameObject.layer);
            }

            Sprite.SetActive(true);
            State = EState.Keep;
        }
    }
}
