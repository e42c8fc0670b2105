using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    /// <summary>
    /// Threat mark over a monster that has turned on the player; an agent has at most one.
    /// </summary>
    public class AggroMark
    {
        /// <summary>
        /// The mark prefab is loaded once and shared by every mark.
        /// </summary>
        private static UnityEngine.Object s_aggroMark = null;

        public GameObject gameObject;

        /// <summary>
        /// Returns null when the agent already has a mark.
        /// </summary>
        public static AggroMark Create(Agent agent)
        {
            if (null != agent.AggroMark)
                return null;

            if (null == s_aggroMark)
            {
                s_aggroMark = Resources.Load("UI_Hud/AggroMark/AggroMark", typeof(GameObject));
            }

            AggroMark mark = new AggroMark();
            mark.gameObject = UnityEngine.Object.Instantiate(s_aggroMark) as GameObject;
            mark.gameObject.transform.parent = agent.Resource.transform;
            mark.gameObject.transform.localPosition = new Vector3(0, 100, -10);
            mark.gameObject.transform.localScale = Vector3.one;
            Layer.ChangeLayersRecursively(mark.gameObject.transform, agent.gameObject.layer);

            EzPackedSprite sprite = mark.gameObject.GetComponent<EzPackedSprite>();
            if (null != sprite)
                sprite.PlayAnim(0);

            agent.AggroMark = mark;
            return mark;
        }

        public static void Destroy(Agent agent)
        {
            if (null == agent.AggroMark)
                return;

            UnityEngine.Object.Destroy(agent.AggroMark.gameObject);
            agent.AggroMark = null;
        }
    }
}
