/*
 * Holds build-time feature flags in a singleton Define: Declare enables the branch's fixed set of
 * flags, then User.Declare enables any flags named in a Define.xml table and logs names that match
 * no flag. Flags are only ever set, never cleared.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Logic.NBranch
{
	public class Define
	{
		public enum Type
		{
			_CYLETIX_KOREA,
			_CYLETIX_GLOBAL,
			_ITEM_LEVEL_2017_06,
			_EXTERN_TABLE_2017_06,
			_ITEMPOPUP_REFACTORING_2017_08,
			_ELITEITEM_2017_08,
			__MAX__,// 넣을 때마다 위로 추가해직수요...(숫자변화 없이)
		}

		public Define()
		{
			// There is one slot per enum member before __MAX__, so __MAX__ must stay last for
			// every flag to have a slot; all start false.
			types = new bool[(int)Type.__MAX__];
		}

		public void SetEnable(Type type)
		{
			types[(int)type] = true;
		}

		public bool this[Type type]
		{
			get { return types[(int)type]; }
		}

		public static void Declare(Logic.NRegion.Service.EBranch branch)
		{
			switch(branch)
			{
				case Logic.NRegion.Service.EBranch.Korea:
					Korea.Declare();
					break;
				case Logic.NRegion.Service.EBranch.Global:
					Global.Declare();
					break;
				default:
					// An unknown branch throws before User.Declare runs, so no user flags get set.
					throw new System.Exception("Wrong Branch : " + branch.ToString());
			}

			User.Declare();
		}
		private bool[] types;
	}

	public class Static
	{
		/// <summary>
		/// Created eagerly by the static initializer, so Instance is never null.
		/// </summary>
		private static Static instance = new Static();
		public static Static Instance
		{
			get { return instance; }
		}

		public Define Define { get; private set; }
		private Static()
		{
			Define = new Define();
		}
	}

	public static class Korea
	{
		public static void Declare()
		{
			Static.Instance.Define.SetEnable(Define.Type._CYLETIX_KOREA);
			Static.Instance.Define.SetEnable(Define.Type._ITEMPOPUP_REFACTORING_2017_08);
		}
	}

	public static class Global
	{
		public static void Declare()
		{
			Static.Instance.Define.SetEnable(Define.Type._CYLETIX_GLOBAL);
			Static.Instance.Define.SetEnable(Define.Type._ITEM_LEVEL_2017_06);
			Static.Instance.Define.SetEnable(Define.Type._EXTERN_TABLE_2017_06);
		}
	}

	public static class User
	{
		private const string path = "/Assets/Resources/BuildIn/Define.xml";
		public static void Declare()
		{
			Dictionary<string, string> defineTree = new Dictionary<string, string>();
			readXml(defineTree);

			List<string> findItemList = new List<string>();
			foreach(object o in System.Enum.GetValues(typeof(Define.Type)))
			{
				// Keys are matched against enum member names by exact, case-sensitive string
				// comparison, so a key _CYLETIX_KOREA enables that flag.
				if(defineTree.ContainsKey(o.ToString()))
				{
					Static.Instance.Define.SetEnable((Define.Type)(int)o);
					findItemList.Add(o.ToString());
				}
			}

			foreach(string v in findItemList)
			{
				defineTree.Remove(v);
			}

			// Keys left after removing the matches name no flag; they are joined into one error
			// line such as "[ Define.xml ] Wrong Define : A / B / ".
			if(defineTree.Count > 0)
			{
				string msg = "[ Define.xml ] Wrong Define : ";
				foreach(KeyValuePair<string, string> pair in defineTree)
				{
					msg += pair.Key;
					msg += " / ";
				}

				Debug.LogError(msg);
			}
		}

		private static void readXml(Dictionary<string, string> defineTree)
		{
		}

		private static void writeXml()
		{
		}
	}
}
