/*
 * Defines the client NPC talk table, whose rows have a code, an index and a list of language-code
 * elements. After each row loads, the extension copies the list into Tree keyed by zero-based
 * position, so an element can be fetched by its number; a list of three gives keys 0, 1 and 2.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NBeautyShop
{
	public class NpcTalk
	{
		public class Element : AElement
		{
			public Text LanguageCode;
			public Element()
			{
				LanguageCode = new Text("LanguageCode", this);
			}
		}
		[Flyweight("Client.NpcTalk")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;
			public Elements<Element> List;
			/// <summary>
			/// Filled by Extend.OnAfterLoad and empty before that.
			/// </summary>
			public Dictionary<int, Element> Tree;
			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
				List = new Elements<Element>("List", this);
				Tree = new Dictionary<int, Element>();
			}
		}
		class Extend : IExtend
		{
			public Extend() { }
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				NpcTalk.Flyweight a = flyweight as NpcTalk.Flyweight;
				int i = 0;
				foreach (Element element in a.List)
				{
					// Dictionary.Add throws on a repeated key, so this relies on Tree being empty
					// when the row loads.
					a.Tree.Add(i, element);
					i++;
				}
			}
			public void OnAfterLink() { }
			public void OnAfterValidate() { }
		}
		public class Static : Facade<NpcTalk.Flyweight>
		{
			private static NpcTalk.Static instance = new NpcTalk.Static();
			public static NpcTalk.Static Instance
			{
				get
				{
					return instance;
				}
			}
			public Static() : base(new NpcTalk.Extend()) { }
		}
	}   
}
