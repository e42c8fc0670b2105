/*
 * Places a bobbing talk icon above an NPC. The prefab is loaded once into a static cache,
 * instantiated under the parent, put on the given layer and positioned 17 units above the given
 * height. A ping-pong TweenPosition then moves it between 2.5 units up and its start point in
 * 0.5-second legs.
 */
using NGameObject.NObject.NField.NHud;
using NGameProcess.NField.NHandler.NControl;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class NpcJobIcon
    {
        private GameObject gameObject;

        private EzPackedSprite sprite;
        public EzPackedSprite Sprite
        {
            get { return sprite; }
        }

        private static Object s_talkObject = null;

        public void Initialize(GameObject parent, int layer, float height)
        {
            if (null == s_talkObject)
            {
                s_talkObject = Resources.Load("UI_Hud/NpcJobIcon/NPC_Talk", typeof(GameObject)) as GameObject;
            }
            gameObject = Object.Instantiate(s_talkObject) as GameObject;
            gameObject.transform.parent = parent.transform;
            Layer.ChangeLayersRecursively(gameObject.transform, layer);

            Vector3 pos = parent.transform.position;
            // World placement: a parent at y 0 with height 60 gives y 77, with z fixed at -2.
            pos.y += height + 17.0f;
            pos.z = -2.0f;
            gameObject.transform.position = pos;
            gameObject.SetActive(true);

            TweenPosition tween = gameObject.AddComponent<TweenPosition>();
            tween.style = UITweener.Style.PingPong;
            // The tween works in local coordinates and sets local z to 11 at both ends.
            tween.from = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 2.5f, 11.0f);
            tween.to = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 11.0f);
            tween.duration = 0.5f;

            sprite = gameObject.GetComponent<EzPackedSprite>();
        }
    }
}
