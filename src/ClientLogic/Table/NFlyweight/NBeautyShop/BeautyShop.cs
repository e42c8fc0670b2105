/*
 * Defines the client beauty shop sheet table: each row has an Expiration sub-record, a background,
 * NPC talk references and a nullable random-talk group. After each row loads, its Expiration is
 * inserted into the facade's BeautyShop expiration container. The Logic property finds the
 * matching logic-side row by walking the client and logic expiration chains for the same code in
 * step. The facade is created eagerly, and its container is paired with the logic beauty shop
 * container.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight.NBeautyShop;
using BeautyShopFlyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;
using Expiration = Logic.NTable.NSubFlyweight.Expiration;
namespace ClientLogic.Table.NFlyweight.NBeautyShop
{	
	public class BeautyShop
	{		
		[Flyweight("Client.BeautyShop")]
		public class Flyweight : AFlyweight
		{			
			public Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight Logic
			{
				get
				{
					Expiration.Flyweight myExpiration = BeautyShop.Static.Instance.ExpirationContainer.Search(Expiration.Code.Value);
					Expiration.Flyweight logicExpiration = global::Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.ExpirationContainer.Search(Expiration.Code.Value);
					// Matches by position: the place of this row's Expiration on the client chain
					// picks the logic entry at the same place. With client chain E1, E2 and this
					// row at E2, the second logic entry's Parent is returned; if either chain ends
					// first, the result is null.
					while (myExpiration != null && logicExpiration != null)
					{	
						if (myExpiration == Expiration)
						{
							return logicExpiration.Parent as BeautyShopFlyweight;
						}
						myExpiration = myExpiration.next;
						logicExpiration = logicExpiration.next;
					}
					return null;
				}
			}
			public Expiration.Flyweight Expiration;
			public Text Background;
			public NpcTalkSub NpcTalk;
			public RandomNpcTalkSub RandomNpcTalk;		    
			public Flyweight()
			{
				Expiration = new Expiration.Flyweight("Expiration", this);
				Background = new Text("Background", this);
				NpcTalk = new NpcTalkSub("NpcTalk", this);
				RandomNpcTalk = new RandomNpcTalkSub("RandomNpcTalk", this);
				RandomNpcTalk.SetNullable();
			}
		}


		public class NpcTalkSub : SubFlyweight
		{
			public CodeRef<NpcTalk.Flyweight> Basic;
			public CodeRef<NpcTalk.Flyweight> Touch;
			public CodeRef<NpcTalk.Flyweight> Talk;	   
		    public NpcTalkSub(string name, AFlyweight flyweight) : base(name, flyweight) {
				Basic = new CodeRef<NpcTalk.Flyweight>("Basic", this);
				Touch = new CodeRef<NpcTalk.Flyweight>("Touch", this);
				Talk = new CodeRef<NpcTalk.Flyweight>("Talk", this);
			}
		}

		public class RandomNpcTalkSub : SubFlyweight
		{
			public CodeRef<NpcTalk.Flyweight> ProgressTalk;
			public CodeRef<NpcTalk.Flyweight> ResultTalk;      
			public RandomNpcTalkSub(string name, AFlyweight flyweight) : base(name, flyweight) {
				ProgressTalk = new CodeRef<NpcTalk.Flyweight>("ProgressTalk", this);
				ResultTalk = new CodeRef<NpcTalk.Flyweight>("ResultTalk", this);
			}
		}

		class Extend : IExtend
		{
			public Extend() { }
			public void OnAfterLoad(AFlyweight aFlyweight, Dictionary<string, string> row)
			{
				BeautyShop.Flyweight flyweight = aFlyweight as BeautyShop.Flyweight;
				// Runs for every loaded row, so the client chains that Logic walks are built here.
				BeautyShop.Static.Instance.ExpirationContainer.Insert(flyweight.Expiration, true);

			}
			public void OnAfterLink() { }
			public void OnAfterValidate() { }
		}




		public class Static : Facade<Flyweight>
		{
			private static Static instance = new Static();
			public static Static Instance
			{
				get
				{
					return instance;
				}
			}

			public Expiration.Container ExpirationContainer { get; private set; }

			public Static() : base(new Extend())
			{
				Container.Pair = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.Container;
				ExpirationContainer = new Expiration.Container("BeautyShop");
			}
		}
	}
}
