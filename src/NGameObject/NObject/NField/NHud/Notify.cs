/*
 * Holds a notification HUD instantiated from a prefab under an agent's object, kept hidden until
 * shown. The prefab is loaded from Resources once and cached in a static field shared by every
 * instance. Initialize must run before SetActive, which shows or hides the root. When showing, it
 * places the root above the parent by the creature's root offset.
 */
using NGameObject.NObject.NField.NHud;
using NGameProcess.NField.NHandler.NControl;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NObject.NField.NHud
{
    public class Notify
    {
        private GameObject gameObject;
        private CUIPackedSprite packedSprite;
        private GameObject container;
        private Agent agent;

        public GameObject FrameObject;
        public GameObject IconObject;
        public GameObject EffectObject;

        public NBase.NObject.Resource.GameObject Resource
        {
            get;
            set;
        }

        public NBase.NObject.Resource.Texture FrameResource;
        public NBase.NObject.Resource.Texture IconResource;
        public bool FrameResourceLoadComplete = false;
        public bool IconResourceLoadComplete = false;

        public Mesh Mesh;
        public Material Material;

        public CUIPackedSprite PackedSprite
        {
            get { return packedSprite; }
        }

        public GameObject Container
        {
            get { return container; }
        }

        public Agent Agent
        {
            get { return agent; }
        }


        /// <summary>
        /// Cached prefab shared by all Notify instances; loaded on the first Initialize.
        /// </summary>
        private static Object s_Notify = null;

        public void Initialize(GameObject parent, int layer, Agent agent)
        {
            if (null == s_Notify)
            {
                s_Notify = Resources.Load("UI_Hud/Notify/Notify", typeof(GameObject)) as GameObject;
            }

            GameObject o = Object.Instantiate(s_Notify) as GameObject;

            // The packed sprite and the Container child both start hidden, and the whole root
            // stays inactive until SetActive(true).
            packedSprite = o.GetComponentInChildren<CUIPackedSprite>(true);
            packedSprite.gameObject.SetActive(false);

            container = o.transform.FindChild("Container").gameObject;
            container.SetActive(false);

            gameObject = o;
            gameObject.transform.parent = parent.transform;
            Layer.ChangeLayersRecursively(gameObject.transform, layer);
            this.agent = agent;

            Vector3 pos = parent.transform.position;
            gameObject.transform.position = pos;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Does nothing if Initialize has not run.
        /// </summary>
        public void SetActive(bool active)
        {
            if (null == gameObject)
                return;

            if(active)
            {
                // 강제로 포지션을 셋팅한다. 오브젝트 풀 기능 도입후, 아직 프레임이 한번도 지나가지 않았으므로.
                Vector3 pos = gameObject.transform.parent.transform.position;
                // A parent at world y 100 with a root offset y of 40 places the notification at y
                // 140.
                pos.y += agent.Creature.GetRootOffset().y;
                gameObject.transform.position = pos;
            }

            gameObject.SetActive(active);
        }
    }
}
