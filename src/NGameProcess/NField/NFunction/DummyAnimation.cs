/*
 * Finds the dummy-animation frame data that matches the sprite animation an agent is playing right
 * now. It returns null when the agent has no dummy, the dummy has no animation data, no active
 * sprite is animating, the animation name is not in the table, or the current frame index has no
 * entry.
 */
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
using NGameObject.NObject.NField;
using System;

namespace NGameProcess.NField.NFunction
{
    public static class DummyAnimation
    {
        public static ClientLogic.NXml.DummyAnimation.Frame GetCurFrame(NGameObject.NObject.NField.Agent agent)
        {
            if(agent.LogicAgent.Property.Dummy == null)
            {
                return null;
            }

            var dDummyAnim = agent.LogicAgent.Property.Dummy.Flyweight.pair as BinaryFlyweight;
            if (dDummyAnim.AnimationData == null)
            {
                return null;
            }

            var dAnim = agent.Creature;

            EzUVAnimation dPlayingAnim = null;
            // Scans sprite objects in list order and stops at the first active, animating one that
            // reports a current animation. Inactive or idle sprites are skipped.
            foreach (NGameObject.NObject.Creature.Animation.Sort.SpritePair lSpritePair in dAnim.SortAction.SpriteObjectList)
            {
                if (lSpritePair.Object.gameObject.activeInHierarchy == false)
                {
                    continue;
                }

                if (lSpritePair.Object.IsAnimating() == false)
                {
                    continue;
                }

                dPlayingAnim = lSpritePair.Object.GetCurAnim();
                if (dPlayingAnim != null)
                {
                    break;
                }
            }

            if (dPlayingAnim == null)
            {
                return null;
            }

            var dAnimName = dPlayingAnim.name;
            ClientLogic.NXml.DummyAnimation.Animation dAnimation;
            if (dDummyAnim.AnimationData.tree.TryGetValue(dAnimName, out dAnimation) == false)
            {
                return null;
            }

            // An animation with no per-frame entries falls back to its DefaultFrame. If
            // DefaultFrame is also null, the lookup below finds nothing and returns null.
            if (dAnimation.Frames.Count == 0 && dAnimation.DefaultFrame != null)
            {
                return dAnimation.DefaultFrame;
            }

            // Frames are keyed by the playing animation's current frame index. A frame with no
            // entry yields null rather than the default frame.
            var dCurFrame = dPlayingAnim.GetCurrentFrameIndex();
            ClientLogic.NXml.DummyAnimation.Frame dFrame;
            if (dAnimation.Frames.TryGetValue(dCurFrame, out dFrame) == false)
            {
                return null;
            }

            return dFrame;
        }
    }
}
