/*
 * Holds one agent's buff state: three buff lists, a uint-keyed dictionary of buffs, and scale-up
 * and alpha overrides. Each nested Buff wraps a logic buff. Assigning LogicBuff also resolves the
 * client table flyweight from the logic flyweight's index and asserts that it exists.
 * StackFlyweight then reads the stack-specific table entry for the buff's current stack count, so
 * LogicBuff has to be set before StackFlyweight is read.
 */
using System.Collections.Generic;
using UnityEngine;
using NBase;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;
using Logic.NFeature.NProperty;
using NGameObject.NResource;

namespace NGameObject.NObject.NField.NAgent
{
	public class BuffManager
	{
		public class Buff
		{
			public int Index { get; set; }
			public bool Referenced { get; set; }

			Logic.NFeature.NResult.Buff logicBuff;
			public Logic.NFeature.NResult.Buff LogicBuff
			{
				get { return logicBuff; }
				set
				{
					logicBuff = value;
					// The lookup runs on every assignment, so Flyweight always matches the latest
					// logic buff; the Flyweight getter stays null until the first assignment.
					Flyweight = ClientLogic.Table.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(value.Flyweight.Index);
					Swift.Infra.Trace.Assert(null != Flyweight);
				}
			}

			public BinaryFlyweight Flyweight { get; private set; }

			/// <summary>
			/// Each buff owns its own dictionary, and ObjectTree exposes it by reference so callers
			/// can fill and clear it in place.
			/// </summary>
			Dictionary<uint, SmartGameObject> objectTree = new Dictionary<uint, SmartGameObject>();

			public BinaryFlyweight StackFlyweight
			{
				get
				{
					BinaryFlyweight attachFlyweight = null;
					// TryGetValue leaves null when the table has no entry for the current
					// StackCount. For example, a StackCount of 3 with entries only for 1 and 2
					// returns null.
					Flyweight.StackTree.TryGetValue(logicBuff.StackCount, out attachFlyweight);

					return attachFlyweight;
				}
			}

			public Dictionary<uint, SmartGameObject> ObjectTree
			{
				get { return objectTree; }
			}
		}

		public List<Buff> SkillBuffList { get; private set; }
		public List<Buff> BuffList { get; private set; }
		public List<Buff> DebuffList { get; private set; }

		public int BuffLastIndex { get; set; }
		public int DebuffLastIndex { get; set; }
		
		public Dictionary<uint, Buff> Tree { get; private set; }
		
		TScaleUp scaleUp = new TScaleUp();
		TAlpha alpha = new TAlpha();
		
		public TScaleUp ScaleUp { get { return scaleUp; } }
		public TAlpha Alpha { get { return alpha; } }
		
		public BuffManager()
		{
			SkillBuffList = new List<Buff>();
			BuffList = new List<Buff>();
			DebuffList = new List<Buff>();
			Tree = new Dictionary<uint, Buff>();
		}
		
		public class TScaleUp
		{
			public bool active = false;
			public Vector3 scale = Vector3.zero;
			public Vector3 origin = Vector3.zero;
			
			public void Open(Vector3 origin, Vector3 scale)
			{
				this.active = true;
				this.origin = origin;
				this.scale = scale;
			}
			
			/// <summary>
			/// Close resets origin and scale to Vector3.one, while a new instance starts with both
			/// at Vector3.zero.
			/// </summary>
			public void Close()
			{
				this.active = false;
				this.origin = Vector3.one;
				this.scale = Vector3.one;
			}
		}
		
		public class TAlpha
		{
			public bool active = false;
			public float alpha = 0;
			
			public void Open(float alpha)
			{
				this.active = true;
				this.alpha = alpha;
			}
			
			public void Close()
			{
				this.active = false;
				this.alpha = 0;
			}
		}
	}
}
