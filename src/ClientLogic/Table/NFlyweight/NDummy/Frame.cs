/*
 * Defines the client frame table: each record, keyed by code, lists animations by name, and each
 * animation lists frames that hold a Damage and a Buff X/Y position. Tree turns that list into a
 * lookup from animation name to its frames the first time it is read. The Extend hooks do nothing,
 * and Static sets neither a serializer nor a Logic pairing.
 */
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NDummy
{
	public class Frame
	{
		public class Position : Swift.Infra.NFlyweight.SubFlyweight
		{
			public Swift.Infra.NFlyweight.Integer X;
			public Swift.Infra.NFlyweight.Integer Y;
			public Position(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
				this.X = new Swift.Infra.NFlyweight.Integer("X", this);
				this.Y = new Swift.Infra.NFlyweight.Integer("Y", this);
			}
		}
		
		public class FrameElements : Swift.Infra.NFlyweight.AElement
		{
			public Frame.Position Damage;
			public Frame.Position Buff;
		
			public FrameElements() : base()
			{
				this.Damage = new Frame.Position("Damage", this);
				this.Buff = new Frame.Position("Buff", this);
			}
		}
		public class AnimElements : Swift.Infra.NFlyweight.AElement
		{
			public Swift.Infra.NFlyweight.Text Animation;
			public Swift.Infra.NFlyweight.Elements<Frame.FrameElements> Frame;
		
			public AnimElements() : base()
			{
				this.Animation = new Swift.Infra.NFlyweight.Text("Animation", this);
				this.Frame = new Swift.Infra.NFlyweight.Elements<Frame.FrameElements>("Frame", this);
			}
		}
		
		[Swift.Infra.NFlyweight.Flyweight("Client.Dummy.Frame")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Elements<Frame.AnimElements> Data;
			private Dictionary<string, List<Frame.FrameElements>> tree;
			
			/// <summary>
			/// Built once and then cached, so later changes to Data are not reflected. When two
			/// animations share a name the first one wins: rows Idle (2 frames), Attack (3), Idle
			/// (1) give Idle with 2 frames and Attack with 3.
			/// </summary>
			public Dictionary<string, List<Frame.FrameElements>> Tree
			{
				get
				{
					if (this.tree == null)
					{
						this.tree = new Dictionary<string, List<Frame.FrameElements>>();
						foreach (Frame.AnimElements column in this.Data)
						{
							if (this.tree.ContainsKey(column.Animation.Value))
							continue;
							List<Frame.FrameElements> list = new List<Frame.FrameElements>();
							foreach (Frame.FrameElements frame in column.Frame)
							{
								list.Add(frame);
							}
							this.tree.Add(column.Animation.Value, list);
						}
					}
					return this.tree;
				}
			}
		
			public Flyweight() : base()
			{
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Data = new Swift.Infra.NFlyweight.Elements<Frame.AnimElements>("Data", this);
			}
		}
		
		private class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend() : base()
			{
			}
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<System.String, System.String> row)
			{
			}
			public void OnAfterValidate()
			{
			}
			public void OnAfterLink()
			{
			}
		}
		
		public class Static : Swift.Infra.NFlyweight.Facade<Frame.Flyweight>
		{
			private static Frame.Static instance = null;
			/// <summary>
			/// Created on first access and reused afterwards.
			/// </summary>
			public static Frame.Static Instance
			{
				get
				{
					if (instance == null)
					{
						instance = new Frame.Static();
					}
					return instance;
				}
			}
		
			public Static() : base(new Extend())
			{
			}
		}
	}
}
