/*
 * Shows random damage numbers above the player at a fixed interval. Create replaces any running
 * instance and starts a new one only for intervals of at least 0.001 seconds. Start then schedules
 * Execute repeatedly, and Execute destroys the object once no field is loaded.
 */
using System.Collections.Generic;

using UnityEngine;

using Logic.NFeature;
using Logic.NFeature.NResult;

using ClientLogic.Table.NFlyweight.NItem;

using NGameObject.NObject.NField;
using NDamage.NXml;
using NGameProcess.NField;


namespace ClientLogic.NDebug
{
	public class DamageFontSimulator : MonoBehaviour
	{
		public static DamageFontSimulator This;

		float interval;

		const string Tag_Normal = "Normal";
		const string Tag_Critical = "Critical";
		const string Tag_Block = "Block";
		const string Tag_Dodge = "Dodge";
		const string Tag_miss = "miss";
		const string Tag_guard = "guard";
		const string Tag_Heal = "Heal";

        List<GameObject> agents = new List<GameObject>(32);

        public static void Create(float interval)
        {
            if (This != null)
            {
                Destroy(This.gameObject);
                This = null;
            }
            
            // A zero or negative interval only stops the current simulator.
            if (interval < 0.001f) return;

            GameObject go = new GameObject("DamageFontSimulator");
            DamageFontSimulator comp = go.AddComponent<DamageFontSimulator>();
            comp.interval = interval;
        }

		// Use this for initialization
		void Start()
		{
			This = this;
			// The first call comes after one interval, then one per interval.
			InvokeRepeating("Execute", interval, interval);
		}

		void Execute()
		{
			if (NGameObject.NObject.Static.Instance.Field == null)
			{
				if (null != this.gameObject)
					Destroy(this.gameObject);
				return;
			}

			// Integer Range(0, 100) returns 0 to 99, and values 51 to 99 count as critical.
			bool critical = 50 < UnityEngine.Random.Range(0, 100); //50%
            byte type = critical ? (byte)DFHitType.CriticalAttack : (byte)DFHitType.Attack;
            string animTag = string.Empty;
            // The animation key follows the numeric hit type; any other value leaves it empty.
            if (type == 0) animTag = Tag_Normal;
            else if (type == 3) animTag = Tag_Critical;


            DamagedActor monster = NGameObject.NObject.Static.Instance.Field.DamageFont.AnimationPackage.MonsterDamageInfo;
			NDamage.NXml.Animation damageAnim = monster.DicAnimation[animTag];

			Vector3 debugRelOffset = new Vector3(0, 100f, -20f);
            NGameObject.NObject.NField.Agent selfAgent = NGameObject.NObject.Static.Instance.Field.PC.LogicAgent.Pair as NGameObject.NObject.NField.Agent;
			// Integer Range excludes the upper bound, so damage runs from 11111 to 99998.
			int damage = UnityEngine.Random.Range(11111, 99999);

			ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight DFSkinper = NGameObject.NObject.Static.Instance.Field.PC.LogicAgent.Property.Suit.DamageSkin;

			// Without an equipped damage skin, the sample skin looked up by code is used.
			if (DFSkinper == null)
			{
				DFSkinper = ClientLogic.Table.NFlyweight.NItem.DamageSkin.Static.Instance.Container.SearchCode("Cash_DamageSkin_Sample73");
			}

            Logic.NFeature.IAgent defenderAgent = null;
            Logic.NFeature.IAgent triggerAgent = null;
            // Neither a defender nor a trigger agent is given; the font is placed relative to the
            // player's object with the offset above, 100 up and -20 on z.
            NGameProcess.NField.NFunction.DamageFont2.Display(type, DFSkinper, damageAnim, critical, damage, defenderAgent, triggerAgent, selfAgent.gameObject, debugRelOffset, Logic.Static.Entity.ServerTick, 1f, true);
		}
	}
}
