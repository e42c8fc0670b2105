/*
 * Draws sprite particles for the character effects of equipped items. InitEquipItem clears an
 * agent's RingEffect and then calls AddEquipItem for each suit slot. AddEquipItem builds an
 * Emission or Trace record holding one ProceduralHudEzui per effect element. Each frame, the
 * static Update calls the instance Update, which records whether the creature moved, lets
 * SetCreate spawn ProceduralInfo entries on each effect's timer, and then moves, fades, animates
 * and expires every live entry. Init has to run before AddEquipItem, which returns early while the
 * lists are null, and SetCreature has to run before Update does anything.
 */
using System.Collections.Generic;
using UnityEngine;

using ClientLogic.Table.NFlyweight.NItem;
using Logic.NFeature.NProperty;
using Swift.Infra;
using NGameObject.NObject.NField.NHud;
using TableCharacterEffect = ClientLogic.Table.NFlyweight.NItem.CharacterEffect;
using TableEffect = ClientLogic.Table.NFlyweight.NEffect.Effect;

namespace NGameObject.NObject.NField.NAgent
{
	public class CharacterEffect
	{
		/// <summary>
		/// Shared spawn state for one equipped effect. proceduralList holds one HUD Info per effect
		/// element, in EffectElements order, and ProceduralInfoList holds the sprites currently
		/// alive. CreateProceduralInfo relies on both collections having the same count and order.
		/// </summary>
		private abstract class CharacterEffectBase
		{
			public class Info
			{
				public ProceduralHudEzui proceduralHud = null;
				public string animName = default(string);

				public Info() {}
			}

			public bool isStartDelayTime = false;
			public float startDelayTime = 1.0f;
			public float startDelayCurTime = 0;

			public int createCount = 1;
			public float createTime = 1.0f;
			public float createCurTime = 0;

			public TableCharacterEffect.BinaryFlyweight Flyweight = null;

			public List<Info> proceduralList = null;
			public List<ProceduralInfo> ProceduralInfoList = null;

			public CharacterEffectBase(TableCharacterEffect.BinaryFlyweight flyweight)
			{
				isStartDelayTime = false;
				startDelayTime = 1.0f;
				startDelayCurTime = 0;

				createCount = flyweight.CreateCount;
				// The table stores CreateTime in milliseconds, so 500 becomes a 0.5 s gap between
				// spawns.
				createTime = (float)flyweight.CreateTime / 1000.0f;
				createCurTime = 0;

				Flyweight = flyweight;

				proceduralList = new List<Info>();
				ProceduralInfoList = new List<ProceduralInfo>();
			}

			/// <summary>
			/// Live sprites give their rects back before their HUDs are destroyed. The lists are
			/// then nulled, so a released base cannot be reused.
			/// </summary>
			public void Release()
			{
				if(null != ProceduralInfoList)
				{
					for(int i=0; i<ProceduralInfoList.Count; i++)
					{
						ProceduralInfo proInfo = ProceduralInfoList[i];
						proInfo.Release();
						ProceduralInfoList[i] = null;
					}
					ProceduralInfoList.Clear();
					ProceduralInfoList = null;
				}

				if(null != proceduralList)
				{
					for(int i=0; i<proceduralList.Count; i++)
					{
						Info info = proceduralList[i];
						ProceduralHudEzui.Destroy(info.proceduralHud);
						proceduralList[i] = null;
					}
					proceduralList.Clear();
					proceduralList = null;
				}

				Flyweight = null;
			}
		}

		private class Emission : CharacterEffectBase
		{
			public float createAngle = 0;
			public float createCurAngle = 0;

			public Emission(TableCharacterEffect.BinaryFlyweight flyweight) : base(flyweight)
			{
				// Spreads spawns evenly around a circle. A createCount of 4 gives 90 degrees
				// between consecutive spawns.
				createAngle = 360.0f / createCount;
				createCurAngle = 0;
			}
		}

		private class Trace : CharacterEffectBase
		{
			public Trace(TableCharacterEffect.BinaryFlyweight flyweight) : base(flyweight)
			{
			}
		}

		List<Emission> EmissionEffectList;
		List<Trace> TraceEffectList;
		/// <summary>
		/// One spawned sprite: a rect in a shared HUD plus its lifetime, motion and frame-animation
		/// state. CreateProceduralInfo overwrites the defaults below.
		/// </summary>
		private class ProceduralInfo
		{
			public CharacterEffectBase effectBase = null;
			public int effectElementsIndex = 0;
			public int rectIndex = 0;
			public ProceduralHudEzui procedural = null;
			public string animName = default(string);
			public EzPackedSprite ezSprite = null;

			public float lifeTime = 3.0f;
			public float lifeCurTime = 0;

			public Vector3 randomPos = Vector3.one;
			public Vector3 offSetPos = Vector3.one;
			public Vector3 dir = Vector3.one;
			public Vector3 worldPos = Vector3.zero;

			public float moveSum = 0;
			public float moveSpeed = 5.0f;

			public float scale = 1.0f;

			public int frameIndex = 0;
			public int frameEzSpriteCount = 0;

			public float nextUpdateIfEzSpriteTime = 0.3f;
			public float nextUpdateIfEzSpriteCurTime = 0;

			/// <summary>
			/// Hands the rect back to its HUD so the slot stops drawing.
			/// </summary>
			public void Release()
			{
				if(null != procedural)
				{
					procedural.RemoveRect(rectIndex);
				}

				effectBase = null;
				procedural = null;
			}
		}

		public CharacterEffect()
		{
		}

		/// <summary>
		/// Must run before AddEquipItem, because until then the lists are null and AddEquipItem
		/// ignores every item.
		/// </summary>
		public void Init()
		{
			EmissionEffectList = new List<Emission>();
			TraceEffectList = new List<Trace>();

			Preview = false;
			UpdateCreate = true;

			// These properties are static, so calling Init on any instance resets the debug
			// settings for every instance.
			DEBUG_EMISSION_ENABLE = false;
			DEBUG_EMISSION_MULTIPLE = 1;
		}

		/// <summary>
		/// After Release, AddEquipItem ignores items until Init runs again.
		/// </summary>
		public void Release()
		{
			Clear();

			EmissionEffectList = null;
			TraceEffectList = null;

			Creature = null;
		}

		/// <summary>
		/// Frees every effect's sprites and HUDs but keeps the lists, so equipment can be added
		/// again straight away.
		/// </summary>
		public void Clear()
		{
			if(null != EmissionEffectList)
			{
				for(int i=0; i<EmissionEffectList.Count; i++)
				{
					CharacterEffect.Emission effect = EmissionEffectList[i];
					effect.Release();
				}
				EmissionEffectList.Clear();
			}

			if(null != TraceEffectList)
			{
				for(int i = 0; i<TraceEffectList.Count; i++)
				{
					CharacterEffect.Trace effect = TraceEffectList[i];
					effect.Release();
				}
			
				TraceEffectList.Clear();
			}
		}

		Creature creature = null;
		/// <summary>
		/// Set through SetCreature. The instance Update does nothing while the creature or its
		/// GameObject is null.
		/// </summary>
		Creature Creature { get { return creature; } set { creature = value; } }
		/// <summary>
		/// True when the creature's position differs from its position at the end of the previous
		/// Update. Trace spawning depends on this flag.
		/// </summary>
		public bool IsAgentMove { get; private set; }
		private Vector3 agentPosPrev = Vector3.zero;
		public bool Preview { get; set; }
		public bool UpdateCreate { get; set; }
		public static bool DEBUG_EMISSION_ENABLE { get; set; }
		public static int DEBUG_EMISSION_MULTIPLE { get; set; }

		public void SetCreature(Creature creature)
		{
			this.Creature = creature;
		}

		/// <summary>
		/// Returns without change when the item has no character effect, when the effect has no
		/// elements, or when its type is neither Emission nor Trace.
		/// </summary>
		public void AddEquipItem(Item.BinaryFlyweight itemFlyweight, bool isSeatedUser)
		{
			if(null == EmissionEffectList)
			{
				return;
			}

			if(null == itemFlyweight)
			{
				return;
			}

			if(true == itemFlyweight.CharacterEffect.Null)
			{
				return;
			}

			TableCharacterEffect.BinaryFlyweight itemCharacterEffect = itemFlyweight.CharacterEffect.Code;

			if(null == itemCharacterEffect)
			{
				return;
			}

			if(0 >= itemCharacterEffect.EffectElements.Count)
			{
				return;
			}

			CharacterEffect.CharacterEffectBase characterEffectBase = null;

			if(TableCharacterEffect.Flyweight.EVisualType.Emission == itemCharacterEffect.eType)
			{
				characterEffectBase = new CharacterEffect.Emission(itemCharacterEffect);
				EmissionEffectList.Add(characterEffectBase as CharacterEffect.Emission);
			}
			else if(TableCharacterEffect.Flyweight.EVisualType.Trace == itemCharacterEffect.eType)
			{
				characterEffectBase = new CharacterEffect.Trace(itemCharacterEffect);
				TraceEffectList.Add(characterEffectBase as CharacterEffect.Trace);
			}
			else
			{
			}

			if(null == characterEffectBase)
			{
				return;
			}

			Field rootField = Static.Instance.Field;
			// The Default layer with no widget is used outside Preview; in Preview, the preview
			// background widget supplies both the widget and the layer.
			int layer = LayerMask.NameToLayer("Default");
			UIWidget widget = null;
			int depth = 1;

			if(true == Preview)
			{
				if(null != rootField.CristalShop &&
				   null != rootField.CristalShop.Control.Cart &&
				   null != rootField.CristalShop.Control.Cart.Preview &&
				   null != rootField.CristalShop.Control.Cart.Preview.backgroundSprite)
				{
					widget = rootField.CristalShop.Control.Cart.Preview.backgroundSprite;
					layer = widget.gameObject.layer;
				}

				// When both the crystal shop preview and the store exist, the store's background
				// wins because it is assigned second.
				if(null != rootField.Store)
				{
					NGameObject.NControl.Store store = Static.Instance.Field.Store.Control;
					NGameObject.NControl.NStore.NCatalog.ICatalog icatalog = store.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
					NGameObject.NControl.NStore.NCatalog.Preview cataPreview = icatalog as NGameObject.NControl.NStore.NCatalog.Preview;
					NGameObject.NControl.NStore.NCatalog.NPreview.ViewBox viewBox = cataPreview.ViewBox;
					widget = viewBox.backgroundSprite;
					layer = widget.gameObject.layer;
				}
			}

			for(int i=0; i<characterEffectBase.Flyweight.EffectElements.Count; i++)
			{
				TableCharacterEffect.BinaryEffect effectElement = characterEffectBase.Flyweight.EffectElements[i];
				// Only the first visual of each effect element is used, both here and in
				// CreateProceduralInfo.
				TableEffect.BinaryFlyweight.VisualElement efVisual = effectElement.Effect.Visual[0];

				CharacterEffect.CharacterEffectBase.Info procedural = new CharacterEffect.CharacterEffectBase.Info();
				procedural.animName = efVisual.Animation;
				// Each element gets its own HUD at the same index as in EffectElements, and
				// CreateProceduralInfo later picks one of them by a random index.
				procedural.proceduralHud = ProceduralHudEzui.Create(efVisual.AssetFlyweight.Path, isSeatedUser, layer, widget, depth, characterEffectBase.createCount, 100);
				characterEffectBase.proceduralList.Add(procedural);
			}
		}

		/// <summary>
		/// Matches effects by flyweight Index and removes only the first match, so an effect added
		/// twice needs two removals.
		/// </summary>
		public void RemoveEquipItem(Item.BinaryFlyweight itemFlyweight)
		{
			if(null == itemFlyweight)
			{
				return;
			}

			if(true == itemFlyweight.CharacterEffect.Null)
			{
				return;
			}

			TableCharacterEffect.BinaryFlyweight itemCharacterEffect = itemFlyweight.CharacterEffect.Code;

			if(null == itemCharacterEffect)
			{
				return;
			}

			if(TableCharacterEffect.Flyweight.EVisualType.Emission == itemCharacterEffect.eType)
			{
				for(int i=0; i<EmissionEffectList.Count; i++)
				{
					CharacterEffect.Emission effect = EmissionEffectList[i];

					if(effect.Flyweight.Index == itemCharacterEffect.Index)
					{
						effect.Release();
						EmissionEffectList.Remove(effect);
						break;
					}
				}
			}
			else if(TableCharacterEffect.Flyweight.EVisualType.Trace == itemCharacterEffect.eType)
			{
				for(int i=0; i<TraceEffectList.Count; i++)
				{
					CharacterEffect.Trace effect = TraceEffectList[i];

					if(effect.Flyweight.Index == itemCharacterEffect.Index)
					{
						effect.Release();
						TraceEffectList.Remove(effect);
						break;
					}
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Inits the equip item. 강제 생성 이므로 적절한 타이밍에 사용 안해주면 이펙트가 없어질 수 있다.
		/// </summary>
		/// <param name="agent">Agent.</param>
		/// <param name="create">If set to <c>true</c> 강제 생성 있으면 그냥 처음에 사용 true, UpdateItem 에서는 Clear 하고있으니, 강제 생성 에서 false</param>
		public static void InitEquipItem(Agent agent, bool create)
		{
			// Clear runs before the create check, so passing false only wipes the agent's current
			// effects.
			if(null == agent || null == agent.RingEffect)
			{
				return;
			}

			agent.RingEffect.Clear();

			if(false == create)
			{
				return;
			}

			bool isSeatedUser = false;

			// Only a User logic agent counts as seated, and the flag is passed on to
			// ProceduralHudEzui.Create.
			if(agent.LogicAgent is Logic.NFeature.User)
			{
				isSeatedUser = true;
			}

			Suit Informat = agent.LogicAgent.Property.Suit;

			foreach(KeyValuePair<ulong, Suit.Slot> pair in Informat.SlotTree)
			{
				// The cast can yield null, and AddEquipItem's null check then skips that slot.
				Item.BinaryFlyweight itemFlyweight = pair.Value.Item.Base.Flyweight.pair as Item.BinaryFlyweight;
				agent.RingEffect.AddEquipItem(itemFlyweight, isSeatedUser);
			}
		}

		public static void Update(Agent agent)
		{
			if(null == agent)
			{
				return;
			}

			if(null != agent.RingEffect)
			{
				agent.RingEffect.Update();
			}
		}

		public void Update()
		{
			if(null == this.Creature || null == this.Creature.GameObject)
			{
				return;
			}

			// The first call compares against the zero vector, so a creature that starts away from
			// the origin counts as moving on its first frame.
			if(agentPosPrev == this.Creature.GameObject.transform.position)
			{
				IsAgentMove = false;
			}
			else
			{
				IsAgentMove = true;
			}

			if(true == UpdateCreate)
			{
				if(true == DEBUG_EMISSION_ENABLE)
				{
					// Each extra SetCreate call adds Time.deltaTime to the timers again. With a
					// multiple of 3, delays and spawn intervals pass about three times faster.
					for(int i=0; i<DEBUG_EMISSION_MULTIPLE; i++)
					{
						SetCreate(TableCharacterEffect.Flyweight.EVisualType.Emission);
						SetCreate(TableCharacterEffect.Flyweight.EVisualType.Trace);
					}
				}
				else
				{
					SetCreate(TableCharacterEffect.Flyweight.EVisualType.Emission);
					SetCreate(TableCharacterEffect.Flyweight.EVisualType.Trace);
				}
			}

			UpdateProceduraInfoAll();

			// Saved after spawning and updating, so the next frame's move check compares against
			// this frame's position.
			agentPosPrev = this.Creature.GameObject.transform.position;
		}

		private void SetCreate(TableCharacterEffect.Flyweight.EVisualType eVisualType)
		{
			if(TableCharacterEffect.Flyweight.EVisualType.Emission == eVisualType)
			{
				if(null != EmissionEffectList)
				{
					for(int i=0; i<EmissionEffectList.Count; i++)
					{
						CharacterEffect.Emission emission = EmissionEffectList[i];
						AddEmission(emission, i);
					}
				}
			}
			else if(TableCharacterEffect.Flyweight.EVisualType.Trace == eVisualType)
			{
				// Traces spawn only while the creature moves, and their timers do not advance
				// while it stands still.
				if(false == IsAgentMove)
				{
					return;
				}

				if(null != TraceEffectList)
				{
					for(int i=0; i<TraceEffectList.Count; i++)
					{
						CharacterEffect.Trace trace = TraceEffectList[i];
						AddTrace(trace, i);
					}
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Start times are staggered by list position: the effect at listIndex waits startDelayTime
		/// times (listIndex + 1). With the default of 1 s, the effect at index 2 starts after 3 s,
		/// and from then on it spawns once every createTime.
		/// </summary>
		private void AddEmission(Emission emission, int listIndex)
		{
			if(null == emission)
			{
				return;
			}

			if(false == emission.isStartDelayTime)
			{
				float nextDelayTime = emission.startDelayTime * (listIndex + 1);

				emission.startDelayCurTime += Time.deltaTime;

				if(emission.startDelayCurTime <= nextDelayTime)
				{
					return;
				}

				emission.isStartDelayTime = true;
			}

			emission.createCurTime += Time.deltaTime;

			if(emission.createCurTime < emission.createTime)
			{
				return;
			}

			emission.createCurTime = 0;
			// The angle advances before the spawn, so with createAngle 90 the first sprite goes
			// out at 90 degrees, not 0.
			emission.createCurAngle += emission.createAngle;

			ProceduralInfo procePos = CreateProceduralInfo(emission);

			if(null != procePos)
			{
				// Replaces the creature-forward direction set by CreateProceduralInfo with a
				// direction in the XY plane, turned clockwise by the current angle. At an angle of
				// 90, AngleAxis(270) applied to right gives (0, -1, 0).
				procePos.dir = Quaternion.AngleAxis(360 - emission.createCurAngle, Vector3.forward) * Vector3.right;
				emission.ProceduralInfoList.Add(procePos);
			}

			// Wraps the angle so the pattern repeats. With createCount 4 the angles run 90, 180,
			// 270, 360, then reset to 0.
			if(360 <= emission.createCurAngle)
			{
				emission.createCurAngle = 0;
			}
		}

		/// <summary>
		/// Has no start delay; a trace spawns every createTime while the creature moves, and its
		/// entries keep the creature's forward direction from creation.
		/// </summary>
		private void AddTrace(Trace trace, int listIndex)
		{
			if(null == trace)
			{
				return;
			}

			trace.createCurTime += Time.deltaTime;

			if(trace.createCurTime < trace.createTime)
			{
				return;
			}

			trace.createCurTime = 0;

			ProceduralInfo procePos = CreateProceduralInfo(trace);

			if(null != procePos)
			{
				trace.ProceduralInfoList.Add(procePos);
			}
		}

		private void UpdateProceduraInfoAll()
		{
			if(null != EmissionEffectList)
			{
				for(int i=0; i<EmissionEffectList.Count; i++)
				{
					CharacterEffect.Emission emission = EmissionEffectList[i];
					// Emission sprites are drawn relative to the creature's current root position;
					// trace sprites stay at the world position where they spawned.
					UpdateProceduralInfo(emission.ProceduralInfoList, true);
				}
			}

			if(null != TraceEffectList)
			{
				for(int i=0; i<TraceEffectList.Count; i++)
				{
					CharacterEffect.Trace trace = TraceEffectList[i];
					UpdateProceduralInfo(trace.ProceduralInfoList, false);
				}
			}
		}

		/// <summary>
		/// For each entry, the age advances and expired entries are removed; the others step their
		/// sprite frame on its own duration, fade with age and move outward along their direction.
		/// </summary>
		private void UpdateProceduralInfo(List<ProceduralInfo> lstProceduralInfo, bool isAttachAgent)
		{
			if(null == lstProceduralInfo)
			{
				return;
			}

			for(int i=lstProceduralInfo.Count-1; i>=0; i--)			//Remove 하면 에러 날 수 있으니, 뒤에서 부터 해줘야 한다.
			{
				ProceduralInfo proInfo = lstProceduralInfo[i];
				proInfo.lifeCurTime +=	Time.deltaTime;

				if(proInfo.lifeCurTime >= proInfo.lifeTime)
				{
					proInfo.lifeCurTime = 0;
					// The rect goes back to the shared HUD before the entry is dropped; skipping
					// this would leave a frozen sprite on screen.
					proInfo.procedural.RemoveRect(proInfo.rectIndex);
					lstProceduralInfo.Remove(proInfo);
					continue;
				}

				proInfo.nextUpdateIfEzSpriteCurTime += Time.deltaTime;

				if(proInfo.nextUpdateIfEzSpriteCurTime >= proInfo.nextUpdateIfEzSpriteTime)
				{
					proInfo.nextUpdateIfEzSpriteCurTime = 0;
					// The frame index wraps to 0 at frameEzSpriteCount, and the new frame's
					// duration becomes the next wait.
					proInfo.frameIndex ++;

					if(proInfo.frameEzSpriteCount <= proInfo.frameIndex)
					{
						proInfo.frameIndex = 0;
					}
					proInfo.nextUpdateIfEzSpriteTime = GetEzPackSpriteFrameTime(proInfo.ezSprite, proInfo.frameIndex);
				}

				#region 알파 처리


				Color color = Color.white;
				// Linear fade over the entry's life. With lifeTime 2 s and lifeCurTime 0.5 s,
				// alpha is 0.75.
				color.a = Mathf.Clamp01(1.0f - (proInfo.lifeCurTime / proInfo.lifeTime));

				#endregion

				#region 이동방향 만들기

				TableCharacterEffect.BinaryFlyweight effectFlyweight = proInfo.effectBase.Flyweight;

				// moveSum grows by moveSpeed times elapsed time, pushing the sprite further out
				// from CreateRadius each frame.
				proInfo.moveSum += (proInfo.moveSpeed * Time.deltaTime);
				Vector3 pos = proInfo.worldPos;

				if(true == isAttachAgent)
				{
					pos = this.Creature.RootGroup.Object.transform.position;
				}

				// The offset is dir * (CreateRadius + moveSum) plus the random jitter and the
				// visual's attach offset. With radius 1, moveSum 0.5 and dir right, this is 1.5
				// along x before the offsets are added.
				Vector3 plusStartPos = (proInfo.dir * (effectFlyweight.CreateRadius + proInfo.moveSum)) + proInfo.randomPos + proInfo.offSetPos;

				if(true == Preview)
				{
					// In Preview, both the offset and the sprite size follow the creature's
					// lossyScale.x, and the entry's random scale is not applied.
					float scale = this.Creature.GameObject.transform.lossyScale.x;
					Vector3 newPosEzGui = pos + (scale * plusStartPos);

					newPosEzGui.z = -5.0f;		//  이펙트 상점출력 ( 10.63 )  수정

					proInfo.procedural.ChangeRect(
						proInfo.rectIndex,
						proInfo.frameIndex,
						proInfo.animName,
						newPosEzGui,
						scale,
						color
					);
				}
				else
				{
					Vector3 newPosEzGui = pos + plusStartPos;
					proInfo.procedural.ChangeRect(
						proInfo.rectIndex,
						proInfo.frameIndex,
						proInfo.animName,
						newPosEzGui,
						proInfo.scale,
						color
					);
				}

				#endregion
			}
		}

		/// <summary>
		/// Picks a random element and returns null if any piece is missing or the two counts
		/// differ. Callers have already reset their spawn timer, so a null result just skips that
		/// spawn.
		/// </summary>
		private ProceduralInfo CreateProceduralInfo(CharacterEffect.CharacterEffectBase characterEffectBase)
		{
			if(null == characterEffectBase)
			{
				return null;
			}

			if(characterEffectBase.Flyweight.EffectElements.Count != characterEffectBase.proceduralList.Count)
			{
				return null;
			}

			// The integer overload excludes the upper bound, so three elements give an index from
			// 0 to 2.
			int randomIndex = UnityEngine.Random.Range(0, characterEffectBase.Flyweight.EffectElements.Count);

			if(null == characterEffectBase.Flyweight.EffectElements[randomIndex])
			{
				return null;
			}

			TableEffect.BinaryFlyweight effectFlyweight = characterEffectBase.Flyweight.EffectElements[randomIndex].Effect;

			if(null == effectFlyweight)
			{
				return null;
			}

			TableEffect.BinaryFlyweight.VisualElement efVisual = effectFlyweight.Visual[0];

			if(null == efVisual)
			{
				return null;
			}
			
			CharacterEffectBase.Info procedural = characterEffectBase.proceduralList[randomIndex];

			if(null == procedural)
			{
				return null;
			}

			GameObject assetPrefab = procedural.proceduralHud.GetRawPrefab();

			if(null == assetPrefab)
			{
				return null;
			}

			EzPackedSprite ezSprite = assetPrefab.GetComponent<EzPackedSprite>();

			if(null == ezSprite)
			{
				return null;
			}

			Vector3 worldDir = this.Creature.GameObject.transform.forward;
			// The integer Range excludes the maximum: an offset of 5 yields -5 to 4, and an offset
			// of 0 yields 0.
			int randomPos_X = UnityEngine.Random.Range(-characterEffectBase.Flyweight.RandomPosOffSetX, characterEffectBase.Flyweight.RandomPosOffSetX);
			int randomPos_Y = UnityEngine.Random.Range(-characterEffectBase.Flyweight.RandomPosOffSetY, characterEffectBase.Flyweight.RandomPosOffSetY);
			// The table stores scale as a percentage, so a minimum of 50 and a maximum of 150 give
			// a random scale between 0.5 and 1.5.
			float randomScaleMin = characterEffectBase.Flyweight.RandomScaleMin/100.0f;
			float randomScaleMax = characterEffectBase.Flyweight.RandomScaleMax/100.0f;
			float effectScale = UnityEngine.Random.Range(randomScaleMin, randomScaleMax);


			ProceduralInfo createPro = new ProceduralInfo();
			createPro.effectBase = characterEffectBase;
			createPro.effectElementsIndex = randomIndex;
			createPro.procedural = procedural.proceduralHud;
			createPro.animName = procedural.animName;
			// Each entry claims its own rect in the element's HUD, which has to be released
			// through RemoveRect on expiry or Release.
			createPro.rectIndex = procedural.proceduralHud.AddRect();
			createPro.ezSprite = ezSprite;

			// The table stores LifeTime in milliseconds, converted here to seconds.
			createPro.lifeTime = characterEffectBase.Flyweight.LifeTime / 1000.0f;
			createPro.lifeCurTime = 0;

			createPro.offSetPos = new Vector3(efVisual.AttachPositionOffsetX, efVisual.AttachPositionOffsetY, 0);
			createPro.randomPos = new Vector3(randomPos_X, randomPos_Y, 0);
			createPro.dir = worldDir.normalized;
			createPro.worldPos = this.Creature.RootGroup.Object.transform.position;

			createPro.moveSum = 0;
			createPro.moveSpeed = characterEffectBase.Flyweight.MoveSpeed;
			createPro.scale = 1.0f * effectScale;

			createPro.frameIndex = 0;
			createPro.frameEzSpriteCount = GetEzPackSpriteFrameCount(createPro.ezSprite);
			createPro.nextUpdateIfEzSpriteTime = GetEzPackSpriteFrameTime(createPro.ezSprite, createPro.frameIndex);
			createPro.nextUpdateIfEzSpriteCurTime = 0;

			return createPro;
		}

		/// <summary>
		/// Falls back to 0.3 s when the sprite or its first animation is missing or the index is
		/// past the last frame.
		/// </summary>
		private float GetEzPackSpriteFrameTime(EzPackedSprite ezPackSprite, int frameIndex)
		{
			float result = 0.3f;

			if(null == ezPackSprite)
			{
				return result;
			}

			// 항상 animations[0] 에 이펙트 정보만 있다.
			EzTextureAnim animation = ezPackSprite.textureAnimations[0];

			if(null == animation)
			{
				return result;
			}

			if(animation.spriteFrames.Length <= frameIndex)
			{
				return result;
			}

			EzCSpriteFrame frame = animation.spriteFrames[frameIndex];
			return frame.timeDuration;
		}

		/// <summary>
		/// Returns 0 when the sprite or animation is missing. With a count of 0, the frame index is
		/// reset to 0 on every step.
		/// </summary>
		private int GetEzPackSpriteFrameCount(EzPackedSprite ezPackSprite)
		{
			if(null == ezPackSprite)
			{
				return 0;
			}
			
			// 항상 animations[0] 에 이펙트 정보만 있다.
			EzTextureAnim animation = ezPackSprite.textureAnimations[0];

			if(null == animation)
			{
				return 0;
			}
			
			return animation.spriteFrames.Length;
		}
	}
}
