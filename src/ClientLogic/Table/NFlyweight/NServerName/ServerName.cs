/*
 * Defines the client-side server name table, whose rows hold a group index, an icon and names in
 * two languages. Its Extend hooks are all empty. The Static singleton is created on first access,
 * unlike the tables here that create theirs in a static initializer.
 */
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NServerName
{
	/// <summary> 서버이름 </summary>
	public class ServerName
	{
		[Flyweight("Client.ServerName")]
		public class Flyweight : AFlyweight
		{
			public Index GroupIndex;
			public Text Icon;
			#region 언어
			public Text ServerName;
			public Text ServerNameEng;
			#endregion 언어

			public Flyweight()
			{
				GroupIndex = new Index("GroupIndex", this);
				Icon = new Text("Icon", this);
				// The field has the same name as the enclosing ServerName class; this. names the
				// field explicitly.
				this.ServerName = new Text("ServerName", this);
				ServerNameEng = new Text("ServerNameEng", this);
			}
		}

		class Extend : IExtend
		{
			#region IExtend
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
			#endregion IExtend
		}

		public class Static : Facade<Flyweight>
		{
			static Static instance = null;
			public static Static Instance
			{
				get
				{
					// The instance is built on the first read of Instance, so loading this table
					// does not depend on static initialization order.
					if (instance == null)
						instance = new Static();
					return instance;
				}
			}
			public Static()
				: base(new Extend())
			{
			}
		}
	}
}
