/*
 * Holds chitchat lines tied to dummy objects. Each row names a dummy by code, and after loading
 * the rows are grouped by that code in Static.DummyTree so all lines for one dummy can be fetched
 * together. The dummy's binary record is looked up on first use and kept.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using ClientLogic.Table.NFlyweight.NDummy;

namespace ClientLogic.Table.NFlyweight.NMessage
{

	public class Chitchat
	{
		[Serializable][Swift.Infra.NFlyweight.Flyweight("Client.Chitchat")]
		public class Flyweight : AFlyweight
		{
			public Index Index;
			public CodeRef<Dummy.Flyweight>	ToolkitDummyCode;
			private Dummy.BinaryFlyweight dummy;
			/// <summary>
			/// Looked up in the Dummy binary container on first read. A null result is not stored,
			/// so later reads try again.
			/// </summary>
			public ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight DummyCode
			{
				get
				{
					if (dummy == null)
					{
						dummy = Dummy.Static.Instance.BinaryContainer.SearchCode(ToolkitDummyCode.Value);
					}
					return dummy;
				}
			}
			public Text Message;
			public Integer ShowTime;
			public Integer IntervalTime;
			public Integer Frequency;

			public Flyweight()
			{
				this.Index = new Index("Index", this);
				this.ToolkitDummyCode = new CodeRef<Dummy.Flyweight>("DummyCode", this);
				this.Message = new Text("Message", this);
				this.ShowTime = new Integer("ShowTime", this);
				this.IntervalTime = new Integer("IntervalTime", this);
				this.Frequency = new Integer("Frequency", this);
			}
		}

		#region Extend
		private class Extend : IExtend
		{
			public Extend() {}
			
			/// <summary>
			/// Rows sharing a dummy code are appended in load order to one list, which is created
			/// by the first row with that code.
			/// </summary>
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				Flyweight source = flyweight as Flyweight;
				
				List<Flyweight> list;
				bool result = Static.Instance.DummyTree.TryGetValue(source.ToolkitDummyCode.Value, out list);
				if (result == false) 
				{list = new List<Flyweight>(); Static.Instance.DummyTree.Add(source.ToolkitDummyCode.Value, list);}

				list.Add(source);
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
		}
		#endregion
	
		public class Static : Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
				this.DummyTree = new Dictionary<string, List<Flyweight>>();
			}

			#region Instance
			/// <summary>
			/// Created by the static initializer, so DummyTree exists before any row loads through
			/// this facade.
			/// </summary>
			private static Static instance = new Static();

			public static Static Instance { get { return instance; } }	
			#endregion

			public Dictionary<string, List<Flyweight>>	DummyTree { get; private set; }
		}
	}
}
