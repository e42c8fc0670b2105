/*
 * Defines the BeautyShop table. Each row holds an expiration, a strategy-typed Type, cost and
 * selection flags, a nullable coupon reference and six nullable sub-tables: Body, Ear, Face, Hair,
 * HairColor and LensColor. Each sub-table is a list of elements, and each element carries a code
 * reference and a Cost. Static is the singleton facade: its constructor registers the six
 * sub-table names in TypeRegister, which every row's Type is bound to, and it creates
 * ExpirationContainer. As rows load, Extend.OnAfterLoad inserts each row's Expiration into that
 * container. The pair property later walks that container side by side with the client-side
 * container to find the matching client row.
 */
namespace Logic.NTable.NFlyweight.NBeautyShop
{
	/// <summary>
	/// Holds no state of its own; every table piece is a nested type.
	/// </summary>
	public class BeautyShop
	{
		//<NCustomBegin>================
		//<NCustomEnd>==================

		/*`<NBody>`*/
		public class BodyElement : Swift.Infra.NFlyweight.AElement
		{
			/// <summary>
			/// Code read from the sheet; the Flyweight property resolves it once and then sets this
			/// field to null.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.Body.Flyweight> SheetFlyweight;
			/// <summary>
			/// Cache for the resolved Body entry; null until Flyweight is first read.
			/// </summary>
			private Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight flyweight;

			/// <summary>
			/// Price of this option; the constructor makes 0 its default.
			/// </summary>
			public Swift.Infra.NFlyweight.Integer Cost;

			public BodyElement()
			{
      			// The column name given is "Flyweight", not the field name SheetFlyweight, so the
      			// sheet column and this field are named differently.
      			this.SheetFlyweight = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.Body.Flyweight>("Flyweight", this);
      		
				this.Cost = new Swift.Infra.NFlyweight.Integer("Cost", this);

      			this.Cost.SetDefault(0);
			}

    		public Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight Flyweight 
   			{
   			    get
			    {
				    if (this.flyweight == null)
				    {
					    // Looks the code up in the Body table's binary container; after this the
					    // cached value is returned on every read.
					    this.flyweight = Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchCode(this.SheetFlyweight.Value);

                        // Drops the code reference once resolved, so every read after the first
                        // goes only through the cache.
                        this.SheetFlyweight = null;
				    }

        			return this.flyweight;
			    }
		    }
		}
		/*`<NEar>`*/
		public class EarElement : Swift.Infra.NFlyweight.AElement
		{
			/// <summary>
			/// Same pattern as BodyElement, resolving against the Ear table.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.Ear.Flyweight> SheetFlyweight;
			private Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight flyweight;

			public Swift.Infra.NFlyweight.Integer Cost;

			public EarElement()
			{
      			this.SheetFlyweight = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.Ear.Flyweight>("Flyweight", this);
      		
				this.Cost = new Swift.Infra.NFlyweight.Integer("Cost", this);

      			this.Cost.SetDefault(0);
			}

    		public Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight Flyweight 
   			{
   			    get
			    {
				    if (this.flyweight == null)
				    {
					    this.flyweight = Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.BinaryContainer.SearchCode(this.SheetFlyweight.Value);

                        // As in BodyElement, the reference is dropped after the first lookup.
                        this.SheetFlyweight = null;
				    }

        			return this.flyweight;
			    }
		    }
		}
		/*`<NFace>`*/
		public class FaceElement : Swift.Infra.NFlyweight.AElement
		{
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.Face.Flyweight> SheetFlyweight;
			private Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight flyweight;

			public Swift.Infra.NFlyweight.Integer Cost;

			public FaceElement()
			{
      			this.SheetFlyweight = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.Face.Flyweight>("Flyweight", this);
      		
				this.Cost = new Swift.Infra.NFlyweight.Integer("Cost", this);

      			this.Cost.SetDefault(0);
			}

    		public Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight Flyweight 
   			{
   			    get
			    {
				    if (this.flyweight == null)
				    {
					    // Unlike Body and Ear, the code reference is kept, so a null result is
					    // looked up again on the next read.
					    this.flyweight = Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.BinaryContainer.SearchCode(this.SheetFlyweight.Value);
				    }

        			return this.flyweight;
			    }
		    }
		}
		/*`<NHair>`*/
		public class HairElement : Swift.Infra.NFlyweight.AElement
		{
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.Hair.Flyweight> SheetFlyweight;
			private Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight flyweight;

			public Swift.Infra.NFlyweight.Integer Cost;

			public HairElement()
			{
      			this.SheetFlyweight = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.Hair.Flyweight>("Flyweight", this);
      		
				this.Cost = new Swift.Infra.NFlyweight.Integer("Cost", this);

      			this.Cost.SetDefault(0);
			}

    		public Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight Flyweight 
   			{
   			    get
			    {
				    if (this.flyweight == null)
				    {
					    // Same as FaceElement: the reference is kept and a null result is retried
					    // on the next read.
					    this.flyweight = Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.BinaryContainer.SearchCode(this.SheetFlyweight.Value);
				    }

        			return this.flyweight;
			    }
		    }
		}
		/*`<NHairColor>`*/
		public class HairColorElement : Swift.Infra.NFlyweight.AElement
		{
			/// <summary>
			/// HairColor and LensColor elements expose only the raw code reference; no resolved
			/// lookup or cache exists for them.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight> Flyweight;

			public Swift.Infra.NFlyweight.Integer Cost;

			public HairColorElement()
			{
      			this.Flyweight = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight>("Flyweight", this);
      		
				this.Cost = new Swift.Infra.NFlyweight.Integer("Cost", this);

      			this.Cost.SetDefault(0);
			}
		}
		/*`<NLensColor>`*/
		public class LensColorElement : Swift.Infra.NFlyweight.AElement
		{
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight> Flyweight;

			public Swift.Infra.NFlyweight.Integer Cost;

			public LensColorElement()
			{
      			this.Flyweight = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight>("Flyweight", this);
      		
				this.Cost = new Swift.Infra.NFlyweight.Integer("Cost", this);

      			this.Cost.SetDefault(0);
			}
		}
		/*`<NBody>`*/
   		public class Body : Swift.Infra.NFlyweight.SubFlyweight
		{
			/// <summary>
			/// Elements in sheet order; Tree keys them by position.
			/// </summary>
			public Swift.Infra.NFlyweight.Elements<BodyElement> List;

			public Body(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
				this.List = new Swift.Infra.NFlyweight.Elements<BodyElement>("List", this);
			}

			private System.Collections.Generic.Dictionary<int, BodyElement> tree;
			/// <summary>
			/// Built on first read from List: the element at position i gets key i, so with three
			/// entries the keys are 0, 1 and 2. The dictionary is built once, so elements added to
			/// List afterwards do not appear in it.
			/// </summary>
			public System.Collections.Generic.Dictionary<int, BodyElement> Tree
   			{
   			    get
			    {
                    if (this.tree == null)
                    {
						this.tree = new System.Collections.Generic.Dictionary<int, BodyElement>();

						int nIndex = 0;
						foreach (BodyElement element in this.List)
						{
							this.tree.Add(nIndex, element);
							nIndex++;
						}
                    }
						
        			return this.tree;
			    }
		    }
			
			public void OnAfterLink()
			{
			}
		}

		/*`<NEar>`*/
   		public class Ear : Swift.Infra.NFlyweight.SubFlyweight
		{
			public Swift.Infra.NFlyweight.Elements<EarElement> List;

			public Ear(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
				this.List = new Swift.Infra.NFlyweight.Elements<EarElement>("List", this);
			}

			private System.Collections.Generic.Dictionary<int, EarElement> tree;
			/// <summary>
			/// Same position keying as Body.Tree.
			/// </summary>
			public System.Collections.Generic.Dictionary<int, EarElement> Tree
   			{
   			    get
			    {
                    if (this.tree == null)
                    {
						this.tree = new System.Collections.Generic.Dictionary<int, EarElement>();

						int nIndex = 0;
						foreach (EarElement element in this.List)
						{
							this.tree.Add(nIndex, element);
							nIndex++;
						}
                    }
						
        			return this.tree;
			    }
		    }
			
			public void OnAfterLink()
			{
			    /*`<NCustomBegin>`*/
				/*`<NCustomEnd>`*/
			}
		}

		/*`<NFace>`*/
   		public class Face : Swift.Infra.NFlyweight.SubFlyweight
		{
			/// <summary>
			/// Male and female faces are kept in separate lists, but Tree numbers them in one
			/// shared index space.
			/// </summary>
			public Swift.Infra.NFlyweight.Elements<FaceElement> MaleList;
			public Swift.Infra.NFlyweight.Elements<FaceElement> FemaleList;

			public Face(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
				this.MaleList = new Swift.Infra.NFlyweight.Elements<FaceElement>("MaleList", this);
				this.FemaleList = new Swift.Infra.NFlyweight.Elements<FaceElement>("FemaleList", this);
			}

			private System.Collections.Generic.Dictionary<int, FaceElement> tree;
			/// <summary>
			/// Male entries take keys 0 to m-1 and female entries continue from m. With 3 male and
			/// 2 female faces, the female ones get keys 3 and 4.
			/// </summary>
			public System.Collections.Generic.Dictionary<int, FaceElement> Tree
   			{
   			    get
			    {
                    if (this.tree == null)
                    {
						this.tree = new System.Collections.Generic.Dictionary<int, FaceElement>();

						int nIndex = 0;
						foreach (FaceElement element in this.MaleList)
						{
							this.tree.Add(nIndex, element);
							nIndex++;
						}
						
						// nIndex is not reset between the loops, which is what places the female
						// keys after the male ones.
						foreach (FaceElement element in this.FemaleList)
						{
							this.tree.Add(nIndex, element);
							nIndex++;
						}
                    }
						
        			return this.tree;
			    }
		    }
			
			public void OnAfterLink()
			{
			    /*`<NCustomBegin>`*/
				/*`<NCustomEnd>`*/
			}
		}

		/*`<NHair>`*/
   		public class Hair : Swift.Infra.NFlyweight.SubFlyweight
		{
			public Swift.Infra.NFlyweight.Elements<HairElement> MaleList;
			public Swift.Infra.NFlyweight.Elements<HairElement> FemaleList;

			public Hair(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
				this.MaleList = new Swift.Infra.NFlyweight.Elements<HairElement>("MaleList", this);
				this.FemaleList = new Swift.Infra.NFlyweight.Elements<HairElement>("FemaleList", this);
			}

			private System.Collections.Generic.Dictionary<int, HairElement> tree;
			/// <summary>
			/// Same combined numbering as Face.Tree: male entries first, then female.
			/// </summary>
			public System.Collections.Generic.Dictionary<int, HairElement> Tree
   			{
   			    get
			    {
                    if (this.tree == null)
                    {
						this.tree = new System.Collections.Generic.Dictionary<int, HairElement>();

						int nIndex = 0;
						foreach (HairElement element in this.MaleList)
						{
							this.tree.Add(nIndex, element);
							nIndex++;
						}
						
						foreach (HairElement element in this.FemaleList)
						{
							this.tree.Add(nIndex, element);
							nIndex++;
						}
                    }
						
        			return this.tree;
			    }
		    }
			
			public void OnAfterLink()
			{
			    /*`<NCustomBegin>`*/
				/*`<NCustomEnd>`*/
			}
		}

		/*`<NHairColor>`*/
   		public class HairColor : Swift.Infra.NFlyweight.SubFlyweight
		{
			public Swift.Infra.NFlyweight.Elements<HairColorElement> List;

			public HairColor(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
				this.List = new Swift.Infra.NFlyweight.Elements<HairColorElement>("List", this);
			}

			private System.Collections.Generic.Dictionary<int, HairColorElement> tree;
			/// <summary>
			/// Position keying over the single List, built once on first read.
			/// </summary>
			public System.Collections.Generic.Dictionary<int, HairColorElement> Tree
   			{
   			    get
			    {
                    if (this.tree == null)
                    {
						this.tree = new System.Collections.Generic.Dictionary<int, HairColorElement>();

						int nIndex = 0;
						foreach (HairColorElement element in this.List)
						{
							this.tree.Add(nIndex, element);
							nIndex++;
						}
                    }
						
        			return this.tree;
			    }
		    }
			
			public void OnAfterLink()
			{
			}
		}

		/*`<NLensColor>`*/
   		public class LensColor : Swift.Infra.NFlyweight.SubFlyweight
		{
			public Swift.Infra.NFlyweight.Elements<LensColorElement> List;

			public LensColor(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
				this.List = new Swift.Infra.NFlyweight.Elements<LensColorElement>("List", this);
			}

			private System.Collections.Generic.Dictionary<int, LensColorElement> tree;
			/// <summary>
			/// Position keying over the single List, built once on first read.
			/// </summary>
			public System.Collections.Generic.Dictionary<int, LensColorElement> Tree
   			{
   			    get
			    {
                    if (this.tree == null)
                    {
						this.tree = new System.Collections.Generic.Dictionary<int, LensColorElement>();

						int nIndex = 0;
						foreach (LensColorElement element in this.List)
						{
							this.tree.Add(nIndex, element);
							nIndex++;
						}
                    }
						
        			return this.tree;
			    }
		    }
			
			public void OnAfterLink()
			{
			}
		}

		/// <summary>
		/// One BeautyShop row, bound to the sheet named in the attribute.
		/// </summary>
		[Swift.Infra.NFlyweight.Flyweight("BeautyShop")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
			/// <summary>
			/// OnAfterLoad inserts this into Static.ExpirationContainer, and pair finds it there by
			/// reference.
			/// </summary>
			public Logic.NTable.NSubFlyweight.Expiration.Flyweight Expiration;
			/// <summary>
			/// Strategy reference bound to Static.TypeRegister, which holds the six sub-table
			/// names.
			/// </summary>
			public Swift.Infra.NFlyweight.StrategyRef Type;
			public Swift.Infra.NFlyweight.Bool UseCommonCost;
			public Swift.Infra.NFlyweight.Integer CommonCost;
			public Swift.Infra.NFlyweight.Bool UseRandom;
			public Swift.Infra.NFlyweight.Bool Selectable;
			/// <summary>
			/// The sheet column is "Coupon"; nullable, and read in resolved form through the Coupon
			/// property.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> CouponRef;
			private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight coupon;
			/// <summary>
			/// The constructor marks each of the six sub-tables nullable, so a row may leave any of
			/// them out.
			/// </summary>
			public Body Body;
			public Ear Ear;
			public Face Face;
			public Hair Hair;
			public HairColor HairColor;
			public LensColor LensColor;
			public Swift.Infra.NFlyweight.Text NameLanguage;

      
			public Flyweight()
			{
				this.Expiration = new Logic.NTable.NSubFlyweight.Expiration.Flyweight("Expiration", this);
				// Binds Type to the register shared through Static.Instance, so every row checks
				// against the same six names.
				this.Type = new Swift.Infra.NFlyweight.StrategyRef("Type", this, Static.Instance.TypeRegister);
				this.UseCommonCost = new Swift.Infra.NFlyweight.Bool("UseCommonCost", this);
      			this.CommonCost = new Swift.Infra.NFlyweight.Integer("CommonCost", this);
      			this.UseRandom = new Swift.Infra.NFlyweight.Bool("UseRandom", this);
      
				this.Selectable = new Swift.Infra.NFlyweight.Bool("Selectable", this);
				this.CouponRef = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("Coupon", this);
				this.Body = new Body("Body", this);
      			this.Ear = new Ear("Ear", this);
      			this.Face = new Face("Face", this);
      			this.Hair = new Hair("Hair", this);
      			this.HairColor = new HairColor("HairColor", this);
      			this.LensColor = new LensColor("LensColor", this);
      			NameLanguage = new Swift.Infra.NFlyweight.Text("NameLanguage", this);

      			// Defaults are CommonCost 0 and Selectable true (set below); the coupon and every
      			// sub-table may be left empty.
      			this.CommonCost.SetDefault(0);
      			this.CouponRef.SetNullable();
				this.Body.SetNullable();
      			this.Ear.SetNullable();
      			this.Face.SetNullable();
      			this.Hair.SetNullable();
				this.HairColor.SetNullable();
				this.LensColor.SetNullable();

				this.Selectable.SetDefault(true);
			}

			/// <summary>
			/// Resolves CouponRef against the Item table on first read. The cache stays null while
			/// the lookup returns null, so a missing coupon is looked up again on every read.
			/// </summary>
			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Coupon 
   			{
   			    get
			    {
				    if (this.coupon == null)
				    {
					    this.coupon = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.CouponRef.Value);
				    }

        			return this.coupon;
			    }
		    }

			/// <summary>
			/// Finds the client-side row that matches this row by position. Both expiration
			/// containers are searched with the same code and walked in step along next. When the
			/// sheet node is this row's own Expiration, the client node at the same position gives
			/// the row through Parent. For example, if this row is third in the sheet chain, the
			/// result is the parent of the third client node.
			/// </summary>
			public Swift.Infra.NFlyweight.AFlyweight pair 
   			{
   			    get
			    {
    			    var sheetExpirationNode = Static.Instance.ExpirationContainer.Search(this.Expiration.Code.Value);
				    var clientExpirationNode = ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.ExpirationContainer.Search(this.Expiration.Code.Value);
				    // Returns null when either chain runs out first, for instance when the client
				    // side has fewer entries for this code.
				    while (sheetExpirationNode != null && clientExpirationNode != null)
				    {
					    // Compares references, so only this exact object matches, not another node
					    // with an equal code.
					    if (sheetExpirationNode == this.Expiration)
					    {
    					    return clientExpirationNode.Parent;
					    }

                        sheetExpirationNode = sheetExpirationNode.next;
                        clientExpirationNode = clientExpirationNode.next;
				    }
                
                    return null;
			    }
		    }
		}

		/// <summary>
		/// Load hooks that Static's constructor hands to the Facade base.
		/// </summary>
		private class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend()
			{
			}
			
			/// <summary>
			/// Called once per loaded row, together with that row's raw column values.
			/// </summary>
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight aFlyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
				var flyweight = aFlyweight as BeautyShop.Flyweight;
				
				// Each loaded row's Expiration is added here, building the chains that pair walks.
				// A node's position in its chain follows from insertion, and pair relies on
				// positions matching on both sides.
				Static.Instance.ExpirationContainer.Insert(flyweight.Expiration, true);
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
		}
      
		/// <summary>
		/// Singleton facade for the BeautyShop rows.
		/// </summary>
		public class Static : Swift.Infra.NFlyweight.Facade<BeautyShop.Flyweight>
		{
			/// <summary>
			/// Created by the static initializer the first time Static is used.
			/// </summary>
			private static Static instance = new Static();
			public static Static Instance
			{
				get { return instance; }
			}
         
            /// <summary>
            /// A field initializer, so the register exists before the constructor body registers
            /// the six names.
            /// </summary>
            public Swift.Infra.NFlyweight.Register TypeRegister = new Swift.Infra.NFlyweight.Register();

            /// <summary>
            /// Assigned once in the constructor; the private setter keeps callers from replacing
            /// it.
            /// </summary>
            public Logic.NTable.NSubFlyweight.Expiration.Container ExpirationContainer { get; private set; }

            /*`<NCustomBegin>`*/
			/*`<NCustomEnd>`*/

			public Static() : base(new Extend())
			{
				/*`<NBody>`*/
                this.TypeRegister.Regist("Body");
				/*`<NEar>`*/
                this.TypeRegister.Regist("Ear");
				/*`<NFace>`*/
                this.TypeRegister.Regist("Face");
				/*`<NHair>`*/
                this.TypeRegister.Regist("Hair");
				/*`<NHairColor>`*/
                this.TypeRegister.Regist("HairColor");
				/*`<NLensColor>`*/
                this.TypeRegister.Regist("LensColor");
                
                // Named after this table; Extend.OnAfterLoad fills it as rows load.
                this.ExpirationContainer = new Logic.NTable.NSubFlyweight.Expiration.Container("BeautyShop");

                /*`<NCustomBegin>`*/
				/*`<NCustomEnd>`*/
			}
		}
	}
}
