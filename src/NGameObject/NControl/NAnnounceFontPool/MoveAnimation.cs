using UnityEngine;

namespace NGameObject.NControl.NAnnounceFontPool
{
    /// <summary>
    /// Raises an announce font from where it was placed and fades it out over its display time,
    /// on real time as the damage fonts do. It starts again each time it is enabled.
    /// </summary>
    public class MoveAnimation : MonoBehaviour
    {
        public const float DisplayLength = 1.0f;
        private const float LimitY = 30.0f;
        private const float HideStartRatio = 0.7f;

        private bool started;
        private float startTime;
        private Vector3 startPosition;
        private AnnounceFont font;

        private void OnEnable()
        {
            started = false;
        }

        /// <summary>
        /// The start is taken on the first update, after the creator has placed the font.
        /// </summary>
        private void Update()
        {
            if (false == started)
            {
                started = true;
                startTime = Time.realtimeSinceStartup;
                startPosition = transform.localPosition;
                font = GetComponent<AnnounceFont>();
            }

            float ratio = Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / DisplayLength);
            transform.localPosition = startPosition + new Vector3(0.0f, LimitY * ratio, 0.0f);

            if (null != font && ratio > HideStartRatio)
            {
                font.SetAlpha(1.0f - (ratio - HideStartRatio) / (1.0f - HideStartRatio));
            }
        }
    }
}
