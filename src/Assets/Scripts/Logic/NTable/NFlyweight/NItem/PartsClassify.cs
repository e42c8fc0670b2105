/*
 * Declares a flyweight tagged "ItemPartsClassify". Each entry has a code and a list of Parts
 * elements, and each element points by code at another entry of this same flyweight type, since
 * the nested Flyweight is the one Parts names. The Static singleton facade is built with an Extend
 * whose three hooks are empty, so nothing is derived after load.
 */
using Swift.Infra.NFlyweight;

namespace Assets.Scripts.Logic.NTable.NFlyweight.NItem
{
	public class PartsClassify
	{
		public class Parts : AElement
		{
			public CodeRef<Flyweight> CodeRef;

			public Parts ()
			{
				CodeRef = new CodeRef<Flyweight> ("Code", this);
			}
		}

		[Flyweight ("ItemPartsClassify")]
		public class Flyweight : AFlyweight
		{
			public Code Code;

			public Elements<Parts> PartsElements;

			public Flyweight ()
			{
				Code = new Code ("Code", this);
				PartsElements = new Elements<Parts> ("Parts", this);
			}

			class Extend : IExtend
			{
				public Extend ()
				{
				}

				public void OnAfterLoad (AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
				{
				}

				public void OnAfterLink ()
				{
				}

				public void OnAfterValidate ()
				{
				}
			}

			public class Static : Facade<Flyweight>
			{
				static Static instance = new Static ();
				public static Static Instance {
					get { return instance; }
				}

				public Static () : base (new Extend ())
				{
				}
			}
		}

	}
}
