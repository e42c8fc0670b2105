/*
 * Orders auction sort entries by their integer key, ascending, and ignores the attached Data. For
 * example, keys 3 and 5 compare as -1, and equal keys compare as 0.
 */
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NAuction.NSort
{
    internal class CategorySort : IComparer<KeyValuePair<int, Data>>
	{
		public int Compare( KeyValuePair<int, Data> order1, KeyValuePair<int, Data> order2 )
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			if( order1.Key > order2.Key )
			{
				return 1;
			}

			if( order1.Key == order2.Key )
			{
				return 0;
			}

			return -1;
		}
	}
}
