/*
 * Declares the mail table, where each row holds an index, a language text and a reference to a
 * Color row by code, served by a lazily created singleton facade with no post-load hooks.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using ClientLogic.Table.NFlyweight.NColor;

namespace ClientLogic.Table.NFlyweight.NMail
{
	public class Mail
	{
		[Serializable][Swift.Infra.NFlyweight.Flyweight("Client.Mail")]
		public class Flyweight : AFlyweight
		{
			public Index Index;
			public Text	Language;
			public CodeRef<Color.Flyweight> Color;
			public Flyweight()
			{
				this.Index	= new Index("Index",	this);
				this.Language		= new Text("Language",		this);
				// The Color cell holds the code of a row in the Color table.
				this.Color	= new CodeRef<Color.Flyweight>("Color", this);
			}
		}

		#region Extend
		private class Extend : IExtend
		{
			public Extend() {}
			
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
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
			}

			#region Instance
			private static Static instance = null;

			public static Static Instance
			{
				get
				{
					if (instance == null) { instance = new Static(); }
					return instance;
				}
			}	
			#endregion
		}
	}
}
