/*
 * Builds and attaches visual effects for skills, flashes, buffs, hits, positions, set items,
 * bullets, stuff, attach points, weather and character emission or trace effects. Each public
 * loader first runs the device's IsMyEffectView check where it has one, then captures a root
 * object specific to its effect kind. It then asks BuildContext or BuildContextUI to capture a
 * Context from the effect flyweight. That step lets every visual element's draw strategy add its
 * visuals, builds sound and registers heavy effects with the field's EffectManager. Finally it
 * walks the visuals the context yields, pairing each with a logic object and a MonoBehaviour
 * handler through ALogicObjectComponent2.Combine and usually recording it in the root's Tree.
 */
using System.Collections.Generic;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight;
using static Logic.NFeature.NResult.Target;
using NBase;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NEffect;
using NGameObject.NObject.NField.NEffect.NCommon;
using NGameObject.NObject.NField.NEffect.NDummySetItemData;
using NGameProcess.NField.NFunction.NStrategy.NEffectDrawType;
using UnityEngine;

namespace NGameProcess.NField.NFunction
{
    public static class EffectNew
    {
        /// <summary>
        /// Shared context builder for world-space effects. It captures the context and stamps the
        /// source handle, then applies the heavy-effect limit. Only if that limit passes does it
        /// let each visual element's draw strategy add visuals to the context, build sound, and
        /// register heavy contexts. Callers enumerate the returned context afterwards, so anything
        /// they set on it after this call was not visible to the strategies.
        /// </summary>
        private static Context BuildContext(BinaryFlyweight flyweight, ulong tick, Vector3 position, bool direction, int layer, NGameObject.NObject.NField.Agent agent, uint sourceHandle)
        {
            var context = Context.Capture(flyweight, tick, position, direction, layer, agent);
            context.SourceHandle = sourceHandle;

            var field = NGameObject.NObject.Static.Instance.Field;

            // The limit applies only to heavy effects whose source is not the local user, so the
            // user's own heavy effects are never skipped here. With a limit of 10, a tree count of
            // 10 skips the build, while a count of 9 passes. A skipped context is returned as
            // captured: no strategy adds visuals, no sound is built and it is not registered.
            if (flyweight.HeavyEffect && sourceHandle != Logic.Static.Entity.User.Handle && Logic.NConfig.Static.NLogic.Battle.HeavyEffectCountLimit <= field.EffectManager.HeavyContextTree.Count)
            {
                return context;
            }

            foreach (var elem in flyweight.Visual)
            {
                // Every visual element's DrawType must implement IStrategy; otherwise the as-cast
                // yields null and the call below throws.
                var drawType = elem.DrawType as IStrategy;
                drawType.AddVisual(elem, context);
            }

            context.BuildSound();

            // Registration happens after visuals and sound are built, so HeavyContextTree.Count,
            // which the limit above reads, grows only for contexts that got past the check.
            if (flyweight.HeavyEffect == true)
            {
                field.EffectManager.CaptureHeavyEffect(context);
            }

            return context;
        }

        /// <summary>
        /// Same sequence as BuildContext, but strategies add visuals under the given root
        /// GameObject through AddVisualUI. The source handle is passed only for the heavy-effect
        /// check and is not written onto the context.
        /// </summary>
        private static Context BuildContextUI(GameObject rootObject, BinaryFlyweight flyweight, ulong tick, Vector3 position, bool direction, int layer, NGameObject.NObject.NField.Agent agent, uint sourceHandle)
        {
            var context = Context.Capture(flyweight, tick, position, direction, layer, agent);

            var field = NGameObject.NObject.Static.Instance.Field;

            if (flyweight.HeavyEffect && sourceHandle != Logic.Static.Entity.User.Handle && Logic.NConfig.Static.NLogic.Battle.HeavyEffectCountLimit <= field.EffectManager.HeavyContextTree.Count)
            {
                return context;
            }

            foreach (var elem in flyweight.Visual)
            {
                var drawType = elem.DrawType as IStrategy;
                drawType.AddVisualUI(rootObject, elem, context);
            }

            context.BuildSound();

            if (flyweight.HeavyEffect == true)
            {
                field.EffectManager.CaptureHeavyEffect(context);
            }

            return context;
        }

        public static void SkillLoad(BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent agent, ulong tick, ushort skillIndex, byte skillOrder, int skillActionFrame)
        {
			// When the device check reports true for this agent, the loader returns before
			// capturing a root or building anything.
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(agent.LogicAgent, null) == true)
			{
				return;
			}

            // The root carries the skill index, order and action frame; every visual's Skill
            // object is captured against it and added to its Tree.
            var root = SkillRoot.Capture(agent, skillIndex, skillOrder, skillActionFrame);
            var context = BuildContext(flyweight, tick, agent.transform.position, agent.ActionNew.LookDirection, agent.gameObject.layer, agent, agent.LogicAgent.Handle);

            foreach (var visual in context)
            {
                var skill = NGameObject.NObject.NField.NEffect.Skill.Capture(root, visual);
                ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.Skill>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Skill>(visual.ParentObject, skill, null);

                root.Tree.Add(skill);
            }
        }

        public static void FlashLoad(BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent agent, ulong tick, int fromX, int fromY, int toX, int toY, int factorPercent)
        {
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(agent.LogicAgent, null) == true)
			{
				return;
			}

            // Facing is derived from the flash path: moving left, for example fromX 50 to toX 20,
            // gives false, and any other case, including toX equal to fromX, keeps true.
            var root = new FlashRoot(agent, fromX, fromY, toX, toY, factorPercent);

            var direction = true;

            if (toX < fromX)
            {
                direction = false;
            }

            var context = BuildContext(flyweight, tick, agent.transform.position, direction, agent.gameObject.layer, agent, agent.LogicAgent.Handle);

            foreach (var visual in context)
            {
                var flash = new Flash(root, visual);
                ALogicObjectComponent2<Flash>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Flash>(visual.ParentObject, flash, null);
            }
        }

        public static void BuffLoad(BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent agent, Logic.NFeature.NResult.Buff logicBuff, uint delayTimeLength)
        {
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(agent.LogicAgent, null) == true)
			{
				return;
			}

            // The root is keyed to the logic buff's handle and flyweight. The effect tick is the
            // buff's start tick pushed back by the delay, so a start of 1000 and delay of 200 give
            // tick 1200.
            var root = BuffRoot.Capture(agent, logicBuff.Handle, logicBuff.Flyweight);
            var tick = logicBuff.StartTick + delayTimeLength;
            var context = BuildContext(flyweight, tick, agent.transform.position, agent.ActionNew.LookDirection, agent.gameObject.layer, agent, agent.LogicAgent.Handle);

            foreach (var visual in context)
            {
                var buff = Buff.Capture(root, visual);

                // Shadow visuals get the Shadow handler, and all other visual types get the Buff
                // handler. Both share the same Buff logic object type and are added to the root's
                // Tree.
                if (visual.Flyweight.eType == BinaryFlyweight.EVisualType.Shadow)
                {
                    ALogicObjectComponent2<Buff>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Shadow>(visual.ParentObject, buff, null);
                }
                else
                {
                    ALogicObjectComponent2<Buff>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Buff>(visual.ParentObject, buff, null);
                }

                root.Tree.Add(buff);
            }
        }

        /// <summary>
        /// Returns null when the device check reports true; callers must handle that. The infinite
        /// flag is stored on the root, and hitEffect is applied to the context after it is built.
        /// </summary>
        public static NormalRoot NormalAgentLoad(ulong tick, BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent agent, bool direction, bool infinite = false, bool hitEffect = false)
        {
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(agent.LogicAgent, null) == true)
			{
				return null;
			}

            var root = NormalRoot.Capture();
            root.Infinite = infinite;

            var context = BuildContext(flyweight, tick, agent.transform.position, direction, agent.gameObject.layer, agent, agent.LogicAgent.Handle);
            context.HitEffect = hitEffect;

            foreach (var visual in context)
            {
                var normal = Normal.Capture(root, visual);
                ALogicObjectComponent2<Normal>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Normal>(visual.ParentObject, normal, null);

                root.Tree.Add(normal);
            }

            return root;
        }

        public static void HitAgentLoad(ulong tick, BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent defender, NGameObject.NObject.NField.Agent attacker, bool direction)
        {
			// The check receives both attacker and defender logic agents, and attacker.LogicAgent
			// is read here before the null test further down.
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(attacker.LogicAgent, defender.LogicAgent) == true)
			{
				return;
			}

            var root = NormalRoot.Capture();

            // The context is built at the defender's position and layer, with the defender's
            // handle as source, so the heavy-effect limit in BuildContext is judged against the
            // defender.
            var context = BuildContext(flyweight, tick, defender.transform.position, direction, defender.gameObject.layer, defender, defender.LogicAgent.Handle);

            if (attacker != null)
            {
                // When an attacker is given, its handle replaces the defender's as the context's
                // source, but only after BuildContext has already used the defender's handle.
                context.SourceHandle = attacker.LogicAgent.Handle;
            }
            context.LockDirection = true;
            context.HitEffect = true;

            foreach (var visual in context)
            {
                var normal = Normal.Capture(root, visual);
                ALogicObjectComponent2<Normal>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Normal>(visual.ParentObject, normal, null);

                root.Tree.Add(normal);
            }
        }

        public static void SplitHitAgentLoad(ulong tick, BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent defender, NGameObject.NObject.NField.Agent attacker, bool direction, int splitCount)
        {
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(attacker.LogicAgent, defender.LogicAgent) == true)
			{
				return;
			}

			// A split count below 1, including zero or negative, is raised to 1, so at least one
			// hit effect is always built.
			if(1 > splitCount)
			{
				splitCount = 1;
			}

			int count = splitCount;
			while(0 < count)
			{
				// The index runs 0, 1, …, splitCount − 1. With splitCount 3 and a split time
				// length of 40, the effects start at tick, tick + 40 and tick + 80.
				int index = splitCount - count;

				ulong adjustTick = tick + (ulong)(index * Logic.NConfig.Static.NLogic.Battle.AttackSplitTimeLength);
				--count;

				// Each split gets its own root and context, so the copies are independent trees
				// rather than one root holding all of them.
				var root = NormalRoot.Capture();

				var context = BuildContext(flyweight, adjustTick, defender.transform.position, direction, defender.gameObject.layer, defender, defender.LogicAgent.Handle);

				if (attacker != null)
				{
					context.SourceHandle = attacker.LogicAgent.Handle;
				}
				context.LockDirection = true;
				context.HitEffect = true;

				foreach(var visual in context)
				{
					var normal = Normal.Capture(root, visual);
					ALogicObjectComponent2<Normal>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Normal>(visual.ParentObject, normal, null);

					root.Tree.Add(normal);
				}
			}
        }

        public static NormalRoot NormalPositionLoad(ulong tick, BinaryFlyweight flyweight, Vector3 position, bool direction, int height, uint sourceHandle, bool hitEffect = false)
        {
			// Position-based effects have no agent, so the check gets the raw source handle and 0
			// as the second handle.
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(sourceHandle, 0u) == true)
			{
				return null;
			}

            var root = NormalRoot.Capture();

            // No agent is attached and the effect layer is used instead of an agent's layer.
            // Height is set after the build, so the draw strategies did not see it.
            var context = BuildContext(flyweight, tick, position, direction, Layer.Effect, null, sourceHandle);

            context.Height = height;
            context.HitEffect = hitEffect;

            foreach (var visual in context)
            {
                var normal = Normal.Capture(root, visual);
                ALogicObjectComponent2<Normal>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Normal>(visual.ParentObject, normal, null);

                root.Tree.Add(normal);
            }

            return root;
        }

        public static void SplitNormalPositionLoad(ulong tick, BinaryFlyweight flyweight, Vector3 position, bool direction, int height, uint sourceHandle, bool hitEffect, int splitCount)
        {
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(sourceHandle, 0u) == true)
			{
				return;
			}

			// Same clamping and tick spacing as SplitHitAgentLoad: with splitCount 2 the ticks are
			// tick and tick plus one AttackSplitTimeLength. Each copy gets its own root and
			// context.
			if(1 > splitCount)
			{
				splitCount = 1;
			}

			int count = splitCount;
			while(0 < count)
			{
				int index = splitCount - count;

				ulong adjustTick = tick + (ulong)(index * Logic.NConfig.Static.NLogic.Battle.AttackSplitTimeLength);
				--count;

				var root = NormalRoot.Capture();

				var context = BuildContext(flyweight, adjustTick, position, direction, Layer.Effect, null, sourceHandle);

				context.Height = height;
				context.HitEffect = hitEffect;

				foreach(var visual in context)
				{
					var normal = Normal.Capture(root, visual);
					ALogicObjectComponent2<Normal>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Normal>(visual.ParentObject, normal, null);

					root.Tree.Add(normal);
				}
			}
        }

        public static void SetItemLoad(ulong tick, NGameObject.NObject.NField.Agent agent, bool isAnimationType, bool isRandomType, BinaryFlyweight effectFlyweight, ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight setEffectFlyweight)
        {
            // Unlike the skill, buff and hit loaders, this has no device check. The root captures
            // the agent's current animation name for the set effect.
            var root = SetItemRoot.Capture(agent, isAnimationType, agent.Creature.Memento.AnimationName, setEffectFlyweight);

            var context = BuildContext(effectFlyweight, tick, agent.transform.position, agent.ActionNew.LookDirection, agent.gameObject.layer, agent, agent.LogicAgent.Handle);

            foreach (var visual in context)
            {
                // In random mode only visuals whose flyweight animation matches the agent's
                // current animation name are kept. The others are skipped before any logic object
                // is created, so they are not added to the root's Tree.
                if (isRandomType && agent.Creature.Memento.AnimationName != visual.Flyweight.Animation)
                {
                    continue;
                }

                var setItem = SetItem.Capture(root, visual);
                ALogicObjectComponent2<SetItem>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.SetItem>(visual.ParentObject, setItem, null);

                root.Tree.Add(setItem);
            }
        }

        public static void DummySetItemLoad(ulong tick, ControlType controlType, DrawData drawData, bool isRandomType, BinaryFlyweight effectFlyweight, ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight setEffectFlyweight)
        {
            // UI preview variant: visuals are built under the dummy creature's GameObject on the
            // UIMain layer at the local origin, facing the memento's direction, with no agent and
            // source handle 0.
            var root = new DummySetItemRoot(controlType, drawData.Index, setEffectFlyweight, drawData.BackgroundSprite, drawData.CharacterRanderQueOrder);

            var context = BuildContextUI(drawData.Creature.GameObject.gameObject, effectFlyweight, tick, Vector3.zero, drawData.Creature.Memento.Direction, Layer.UIMain, null, 0);

            foreach (var visual in context)
            {
                // Same animation filter as SetItemLoad, compared against the dummy creature's
                // memento. The DummySetItem objects are combined onto their parents but not added
                // to any tree here.
                if (isRandomType && drawData.Creature.Memento.AnimationName != visual.Flyweight.Animation)
                {
                    continue;
                }

                var dummySetItem = new DummySetItem(root, visual);
                ALogicObjectComponent2<DummySetItem>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.DummySetItem>(visual.ParentObject, dummySetItem, null);
            }
        }

        public static void BulletLoad(ulong fromTick, BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent agent, bool direction, AgentInfo? fromAgentInfo, AgentInfo toAgentInfo, int toTargetFrontMaxWidth, uint moveTimeLength, Vector2 effectPosition, uint markerHandle, bool vertical, bool verticalUp)
        {
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(agent.LogicAgent, null) == true)
			{
				return;
			}

            // The start point is copied from the agent's position. The optional hit offset shifts
            // only the x and y of this copy, so the agent itself does not move.
            var fromPosition = agent.transform.position;

            if (fromAgentInfo.HasValue && fromAgentInfo.Value.hitOffset != null)
            {
                fromPosition.x += fromAgentInfo.Value.hitOffset.RelativeX;
                fromPosition.y += fromAgentInfo.Value.hitOffset.RelativeY;
            }

            // The root holds the target info, travel time, marker handle and the flyweight index.
            // Every visual, whatever handler it gets, is tied to this one root.
            var root = BulletRoot.Capture(agent, toAgentInfo, toTargetFrontMaxWidth, moveTimeLength, effectPosition, markerHandle, flyweight.Index, vertical, verticalUp);


            var context = BuildContext(flyweight, fromTick, fromPosition, direction, agent.gameObject.layer, agent, agent.LogicAgent.Handle);

            // Vertical is set on the context after BuildContext returns, so the draw strategies
            // that added the visuals did not see it.
            context.Vertical = vertical;

            foreach (var visual in context)
            {
                var bullet = Bullet.Capture(root, visual);

                switch (visual.Flyweight.eType)
                {
                    case BinaryFlyweight.EVisualType.Shot:
                        ALogicObjectComponent2<Bullet>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Bullet>(visual.ParentObject, bullet, null);
                        break;

                    case BinaryFlyweight.EVisualType.CurvedShot:
                        ALogicObjectComponent2<Bullet>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.TweenBullet>(visual.ParentObject, bullet, null);
                        break;

                    case BinaryFlyweight.EVisualType.Lazer:
                        // For laser visuals the context direction is reset to the agent's current
                        // look direction. That change stays on the shared context for every visual
                        // enumerated after this one.
                        context.Direction = agent.ActionNew.LookDirection;
                        ALogicObjectComponent2<Bullet>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Lazer>(visual.ParentObject, bullet, null);
                        break;

                    case BinaryFlyweight.EVisualType.Anchor:
                    case BinaryFlyweight.EVisualType.AnchorRoot:
                    case BinaryFlyweight.EVisualType.Stretch:
                        // Anchor, AnchorRoot and Stretch visuals all use the Chain handler.
                        ALogicObjectComponent2<Bullet>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Chain>(visual.ParentObject, bullet, null);
                        break;

                    default:
                        // An unhandled visual type gets only a log line and no handler. Its Bullet
                        // object is still added to the root's Tree below.
                        UnityEngine.Debug.Log("Wrong Bullet Visual Type : " + visual.Flyweight.eType);
                        break;
                }

                root.Tree.Add(bullet);
            }
        }

        public static void CurvedBulletLoad(ulong fromTick, BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent fromAgent, Vector3 fromPosition, Vector3 toPosition, uint moveTimeLength, uint markerHandle, bool direction, bool vertical, bool Return)
        {
			if(NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(fromAgent.LogicAgent, null) == true)
			{
				return;
			}

            // The root stores both endpoints, the travel time, the marker handle and the Return
            // flag. The context starts at the given fromPosition rather than the agent's
            // transform.
            var root = CurvedBulletRoot.Capture(fromAgent, moveTimeLength, markerHandle, flyweight.Index, fromPosition, toPosition, direction, vertical, Return);
            var context = BuildContext(flyweight, fromTick, fromPosition, direction, fromAgent.gameObject.layer, fromAgent, fromAgent.LogicAgent.Handle);

            foreach (var visual in context)
            {
                var bullet = CurvedBullet.Capture(root, visual);
                ALogicObjectComponent2<CurvedBullet>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.CurvedBullet>(visual.ParentObject, bullet, null);

                root.Tree.Add(bullet);
            }
        }

        public static void StuffLoad(ulong tick, BinaryFlyweight flyweight, NGameObject.NObject.NField.Agent agent)
        {
            // No device check here. The context uses the agent's current position, facing and
            // layer, and each Stuff object joins the root's Tree.
            var root = StuffRoot.Capture(agent);
            var context = BuildContext(flyweight, tick, agent.transform.position, agent.ActionNew.LookDirection, agent.gameObject.layer, agent, agent.LogicAgent.Handle);

            foreach (var visual in context)
            {
                var stuff = Stuff.Capture(root, visual);
                ALogicObjectComponent2<Stuff>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Stuff>(visual.ParentObject, stuff, null);

                root.Tree.Add(stuff);
            }
        }

        public static List<AttachPoint> AttachPointLoad(ulong tick, ulong endTick, GameObject parent, UIWidget attachPoint, float scaleMultiple, int layer, BinaryFlyweight flyweight, Vector3 position, bool direction, bool loop)
        {
            // The root stores the UI widget, scale, layer, end tick and loop flag. The context is
            // built with no agent and source handle 0, so any heavy effect here counts toward the
            // limit like another player's.
            var root = AttachPointRoot.Capture(attachPoint, scaleMultiple, layer, endTick, loop);
            var context = BuildContext(flyweight, tick, position, direction, layer, null, 0);
            var visualList = new List<AttachPoint>();

            foreach (var visual in context)
            {
                var bullet = AttachPoint.Capture(root, visual);
                // Every handler is combined onto the given parent rather than each visual's own
                // ParentObject. The objects are returned in a list instead of being added to the
                // root's Tree.
                ALogicObjectComponent2<AttachPoint>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.AttachPoint>(parent, bullet, null);

                visualList.Add(bullet);
            }

            return visualList;
        }

        public static void WeatherEffectLoad(ulong tick, NGameObject.NObject.NField.NControl.WeatherEffect control, ulong endTime, BinaryFlyweight flyweight, Vector3 position, bool direction)
        {
            // Weather visuals are tracked in the control's VisualList instead of a root Tree. The
            // root carries the control and its end time.
            var root = new WeatherEffectRoot(control, endTime);
            var context = BuildContext(flyweight, tick, position, direction, Layer.Effect, null, 0);

            foreach (var visual in context)
            {
                var weatherEffect = new NGameObject.NObject.NField.NEffect.WeatherEffect(root, visual);
                ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.WeatherEffect>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.WeatherEffect>(visual.ParentObject, weatherEffect, null);

                control.Control.VisualList.Add(weatherEffect);
            }
        }

        public static void CristalShopPreviewWeatherEffectLoad(ulong tick, GameObject rootObject, NGameObject.NObject.NField.NControl.WeatherEffect control, ulong endTime, BinaryFlyweight flyweight, Vector3 position, bool direction)
        {
            var root = new WeatherEffectRoot(control, endTime);
            // Preview variant: the same weather wiring, but visuals are built under the given UI
            // root object on the UIMain layer through BuildContextUI.
            var context = BuildContextUI(rootObject, flyweight, tick, position, direction, Layer.UIMain, null, 0);

            foreach (var visual in context)
            {
                var weatherEffect = new NGameObject.NObject.NField.NEffect.WeatherEffect(root, visual);
                ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.WeatherEffect>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.WeatherEffect>(visual.ParentObject, weatherEffect, null);

                control.Control.VisualList.Add(weatherEffect);
            }
        }

        public static void CharacterEmissionEffectLoad(ulong tick, NGameObject.NObject.NField.Agent agent, ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight charEffectFlyweight, float angle)
        {
            // The root is captured before the random pick, so it exists even when the method
            // returns early below.
            var root = EmissionEffectRoot.Capture(agent, charEffectFlyweight, angle);

            // UnityEngine's integer Random.Range excludes the upper bound, so the index falls in 0
            // to Count − 1. With 4 elements, the index is one of 0, 1, 2 or 3. The collection
            // needs at least one element for the indexing to succeed.
            int randomIndex = Random.Range(0, charEffectFlyweight.EffectElements.Count);
            if (charEffectFlyweight.EffectElements[randomIndex] == null)
            {
                return;
            }

            // Both a null element and an element with no effect flyweight end the method before
            // any context is built.
            BinaryFlyweight effectFlyweight = charEffectFlyweight.EffectElements[randomIndex].Effect;
            if (effectFlyweight == null)
            {
                return;
            }

            var context = BuildContext(effectFlyweight, tick, agent.transform.position, agent.ActionNew.LookDirection, agent.gameObject.layer, agent, agent.LogicAgent.Handle);

            foreach (var visual in context)
            {
                var emissionEffect = EmissionEffect.Capture(root, visual);
                ALogicObjectComponent2<EmissionEffect>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.EmissionEffect>(visual.ParentObject, emissionEffect, null);

                root.Tree.Add(emissionEffect);
            }
        }

        public static void CharacterTraceEffectLoad(ulong tick, NGameObject.NObject.NField.Agent agent, ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight charEffectFlyweight)
        {
            // Same random single-effect selection as the emission loader, without an angle. Each
            // TraceEffect object is added to the root's Tree.
            var root = TraceEffectRoot.Capture(agent, charEffectFlyweight);

            int randomIndex = Random.Range(0, charEffectFlyweight.EffectElements.Count);
            if (charEffectFlyweight.EffectElements[randomIndex] == null)
            {
                return;
            }

            BinaryFlyweight effectFlyweight = charEffectFlyweight.EffectElements[randomIndex].Effect;
            if (effectFlyweight == null)
            {
                return;
            }

            // The context follows the agent's position, facing and layer, and the agent's own
            // handle is the source for the heavy-effect limit.
            var context = BuildContext(effectFlyweight, tick, agent.transform.position, agent.ActionNew.LookDirection, agent.gameObject.layer, agent, agent.LogicAgent.Handle);

            foreach (var visual in context)
            {
                var traceEffect = TraceEffect.Capture(root, visual);
                ALogicObjectComponent2<TraceEffect>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.TraceEffect>(visual.ParentObject, traceEffect, null);

                root.Tree.Add(traceEffect);
            }
        }

    }
}
