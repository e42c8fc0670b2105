/*
 * Groups worlds: each WorldGroup row lists member worlds and gate worlds by code. After
 * validation, the Extend hook maps each member world's code to its group in WorldGroupTree and
 * builds each group's AutoMoveList. World records read that tree for their WorldGroup property, so
 * it is empty until validation has run.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NWorld
{
	public class WorldGroup
	{
		public class WorldElement:AElement
		{
			public CodeRef<World.Flyweight> SheetFlyweight;

			World.BinaryFlyweight flyweight;

			public World.BinaryFlyweight Flyweight {
				get {

					// Resolves the world code to its binary record on first read. A null result is
					// not kept.
					if (flyweight == null) {

						flyweight = World.Static.Instance.BinaryContainer.SearchCode (SheetFlyweight.Value);
					}

					return flyweight;	
				}
			}

			public WorldElement ()
			{

				SheetFlyweight = new CodeRef<World.Flyweight> ("World", this);
			}
		}

		[Flyweight ("WorldGroup")]
		public class Flyweight : AFlyweight
		{


			public Code Code;
			public Index Index;

			public Elements<WorldElement> WorldElements;
			public Elements<WorldElement> GateElements;
			/// <summary>
			/// Not a column; OnAfterValidate fills it with the member worlds first, then the gates.
			/// </summary>
			public List<WorldElement> AutoMoveList;
			public Bool IsStarForce;

			WorldGroupSet.Flyweight worldGroupSet;

			public WorldGroupSet.Flyweight WorldGroupSet {

				get {
					// A miss leaves the field null, so each read retries the lookup.
					if (worldGroupSet == null) {
						Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Static.Instance.WorldGroupSetTree.TryGetValue (Code.Value, out worldGroupSet);
					}
					return worldGroupSet;	
				}
			}

			public Flyweight ()
			{

				Code = new Code ("Code", this);
				Index = new Index ("Index", this);

				WorldElements = new Elements<WorldElement> ("World", this);

				GateElements = new Elements<WorldElement> ("Gate", this);

				AutoMoveList = new List<WorldElement> ();

				IsStarForce = new Bool ("IsStarForce", this);

				IsStarForce.SetDefault (false);

			}
		}

		class Extend : IExtend
		{
			#region IExtend implementation

			public Extend ()
			{

			}

			public void OnAfterLoad (AFlyweight flyweight, Dictionary<string, string> row)
			{
			}

			public void OnAfterLink ()
			{
			}

			public void OnAfterValidate ()
			{

				foreach ( var element in  Static.Instance.Container) {
				
					var worldGroup = element as WorldGroup.Flyweight;

					foreach (var world in worldGroup.WorldElements) {

						// Dictionary.Add throws if a world code appears in two groups, or twice in
						// one group. Gate worlds are not added to the tree.
						WorldGroup.Static.Instance.WorldGroupTree.Add (world.SheetFlyweight.Value, worldGroup);
						worldGroup.AutoMoveList.Add (world);
						
					}

					foreach (var world in worldGroup.GateElements) {

						worldGroup.AutoMoveList.Add (world);

					}
				}
			}

			#endregion
		}

		/// static
		public class Static : Facade<Flyweight>
		{
			private static readonly Static instance = new Static ();

			public static Static Instance {
				get{ return instance; }
			}

			public Dictionary<string,WorldGroup.Flyweight> WorldGroupTree { get; private set; }

			public Static () :base(new Extend())
			{
				WorldGroupTree = new Dictionary<string, WorldGroup.Flyweight> ();
			}
		}
	}
}
