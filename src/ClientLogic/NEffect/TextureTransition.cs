/*
 * Cross-fades a renderer's material through a timed list of textures. Each entry is shown as
 * _MainTex and blended toward the next entry's texture as _SubTex, with _Ratio taken from the
 * entry's curve. Timing restarts whenever the component is enabled, and the transition advances
 * only when AnimUpdate is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ClientLogic.NEffect
{
    public class TextureTransition : MonoBehaviour
    {
        [System.Serializable]
        public struct Entity
        {
            public Texture2D texture;
            public float duration;
            public AnimationCurve curve;
        }
        public List<Entity> list;
        float startedTime;
        bool play;
        Material mtrl;

        public bool Play { get { return play; } }
        bool isPlayed;
        public bool IsPlayed { get { return isPlayed; } }

        //====================================================================================================
        // Ready logic
        //====================================================================================================
        void Start()
        {
            Renderer renderer = gameObject.GetComponent<Renderer>();
            // Reading renderer.material gives this component its own material instance, which
            // OnDestroy destroys.
            mtrl = renderer.material;
        }

        void OnDestroy()
        {
            if (null != mtrl)
            {
                GameObject.Destroy(mtrl);
                mtrl = null;
            }
        }
        
        void OnEnable()
        {
            startedTime = Time.time;
            play = true;
            isPlayed = false;
        }

        public void AnimUpdate()
        {
            if (false == play)
                return;

            float realtime = Time.time - startedTime;
            
            float time = 0.0f;
            int index = -1;
            // Finds the entry whose time window holds realtime: with durations 1, 2 and 1 and
            // realtime 1.5, index 1 with time 1 is selected, so t = 0.5 / 2 = 0.25 before the
            // curve.
            for (int i = 0; i < list.Count; ++i)
            {
                Entity entity = list[i];
                if (time <= realtime && realtime < time + entity.duration)
                {
                    index = i;
                    break;
                }
                time += entity.duration;
            }
            // Reaching the last entry, or running past all of them, ends playback, because the
            // last entry has no successor to blend to.
            if (index < 0 || list.Count - 1 <= index)
            {
                play = false;
                isPlayed = true;
                return;
            }

            Entity curEntity = list[index];
            Entity nextEntity = list[index + 1];
            float t = Mathf.Clamp((realtime - time) / curEntity.duration, 0.0f, 1.0f);
            t = curEntity.curve.Evaluate(t);

            if (null == mtrl)
                return;

            mtrl.SetTexture("_MainTex", curEntity.texture);
            mtrl.SetTexture("_SubTex", nextEntity.texture);
			mtrl.SetFloat("_Ratio", t);
        }
    }
}
