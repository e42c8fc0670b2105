/*
 * Attribute carrying one string, exposed read-only as Sort.
 */
using System;

namespace Swift.Infra.NFlyweight
{
	public class FlyweightAttribute : Attribute
	{
		private string sort;
		
		public FlyweightAttribute(string sort)
		{
			this.sort = sort;
		}

		public string Sort
		{
			get
			{
				return this.sort;
			}
		}
	}
}
