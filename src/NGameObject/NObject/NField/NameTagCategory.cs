/*
 * Index constants for the parts of a name tag; Count is one past the last index, five, for sizing
 * per-part arrays.
 */
using UnityEngine;

namespace NGameObject.NObject.NField
{
    public class NameTagCategory
    {		
		public static int NamePlate = 0;
		public static int SubNamePlate = 1;
		public static int Medal = 2;
		public static int Title = 3;
		public static int Guild = 4;
		public static int Count = Guild + 1;
    }
}
