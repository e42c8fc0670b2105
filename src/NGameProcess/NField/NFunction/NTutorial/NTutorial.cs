/*
 * Provides two self-running components for timed visual effects. AgentFader changes an agent
 * creature's alpha linearly over FadeTime and removes itself when done. After a fade-out it also
 * hides the agent and drops it from the near-NPC list. AnimPlayer waits Delay seconds, unhides its
 * packed sprite and plays animation 0 once, then hides the sprite after the animation stops. Both
 * read their properties in Update, so the properties must be set right after AddComponent.
 */
using System.Collections.Generic;
using NGameObject.NResource;
using NGameObject.NObject.NField;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial
{
    public class AgentFader : MonoBehaviour
    {
        public NGameObject.NObject.NField.Agent Agent
        { get; set; }

        public bool Fadein
        { get; set; }

        public float FadeTime { get; set; }

        float accum = 0f;
        public void Update()
        {
            // Unity's overloaded null check is also true for a destroyed GameObject, so the fader
            // removes itself once the agent object is gone.
            if (null == this.Agent.gameObject)
            {
                Destroy(this);
                return;
            }

            // Time does not accumulate while the creature has pending work, so the fade pauses
            // instead of skipping ahead.
            if (0 < Agent.Creature.PendingCount)
                return;

            accum += Time.deltaTime;

            // With FadeTime 0 this is true on the first non-pending frame, so the fade ends before
            // the division below can run.
            if (accum >= FadeTime)
            {
                // Only a fade-out hides the agent; a fade-in just removes the component.
                if (false == Fadein )
                {
                    Agent.Resource.SetActive(false);

                    var field = NGameObject.NObject.Static.Instance.Field;
                    if (field.MainInterface.NearNPCList.Contains(Agent))
                    {
                        field.MainInterface.NearNPCList.Remove(Agent);

                        // When the last nearby NPC leaves, the main interface switches back to the
                        // attack button.
                        if (0 == field.MainInterface.NearNPCList.Count)
                        {
                            field.MainInterface.Control.ControlContainer.SetOnAttackButton();
                        }
                    }
                }

                Destroy(this);
                return;
            }

            float alpha;
            if (Fadein)
            {
                // Example: FadeTime 2 and accum 0.5 give alpha 0.25 when fading in, or 1 - 0.25 =
                // 0.75 when fading out.
                alpha = accum / FadeTime;
            }
            else
            {
                alpha = 1 - (accum / FadeTime);
            }

            Agent.Creature.SetAlpha(alpha);
        }
    }

    public class AnimPlayer : MonoBehaviour
    {
        public float Delay
        { get; set; }

        EzPackedSprite sprite;
        bool played = false;
        float accum = 0f;

        public void Awake()
        {
            sprite = gameObject.GetComponent<EzPackedSprite>();
        }

        public void Update()
        {
            // Retries the component lookup each frame, and the delay clock does not start until
            // the sprite is found.
            if (null == sprite)
            {
                sprite = gameObject.GetComponent<EzPackedSprite>();
                return;
            }

            accum += Time.deltaTime;

            if (Delay > accum)
            {
                return;
            }

            // Unhiding and playing happen only once. Every later frame checks whether the
            // animation has finished and then hides the sprite.
            if (false == played)
            {
                played = true;
                if (true == sprite.IsHidden())
                    sprite.Hide(false);

                if (false == sprite.IsAnimating())
                    sprite.PlayAnim(0);
            }
            else
            {
                if (false == sprite.Animating && false == sprite.IsHidden())
                    sprite.Hide(true);
            }
        }
    }
}
