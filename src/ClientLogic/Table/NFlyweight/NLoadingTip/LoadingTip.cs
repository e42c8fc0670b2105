/*
 * Declares the loading tip table, where each row holds an index, an account flag, a level range
 * and a message code. Static is the lazily created facade for the loaded rows, and no post-load
 * processing is done.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NLoadingTip
{
	public class LoadingTip
	{
		[Serializable][Swift.Infra.NFlyweight.Flyweight("Client.LoadingTip")]
		public class Flyweight : AFlyweight
		{
			public Index Index;
			public Bool Account;
			public Integer MinLevel;
			public Integer MaxLevel;
			public Text MessageCode;
			public Flyweight()
			{
				this.Index		= new Index("Index", this);
				this.Account	= new Bool("Account", this);
				this.MinLevel = new Integer("MinLevel", this);
				this.MaxLevel = new Integer("MaxLevel", this);
				this.MessageCode = new Text("MessageCode", this);
				// When cells are absent, Account reads as false and both level bounds as 0.
				this.Account.SetDefault(false);
				this.MinLevel.SetDefault(0);
				this.MaxLevel.SetDefault(0);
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
