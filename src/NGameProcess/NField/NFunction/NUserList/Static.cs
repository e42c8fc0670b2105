/*
 * Holds a single shared registry that maps each user-list tab kind to its tab handler. The
 * constructor registers Info, Friend, Guild and Party, and GetTab looks handlers up by tab kind.
 */
using System.Collections.Generic;
using NGameProcess.NField.NFunction.NUserList.NTab;

namespace NGameProcess.NField.NFunction.NUserList
{
	public class Static
	{
		private static Static instance = new Static();
		public static Static Instance { get { return instance; } }

		/// <summary>
		/// Each tab kind holds exactly one handler instance, and the same instance is reused for
		/// every lookup.
		/// </summary>
		Dictionary<NGameObject.NControl.NUserList.UserListSet.ETab, ITab> TabDictionary = new Dictionary<NGameObject.NControl.NUserList.UserListSet.ETab, ITab>();

		public Static()
		{
			TabDictionary.Add(NGameObject.NControl.NUserList.UserListSet.ETab.Info, new Info());
			TabDictionary.Add(NGameObject.NControl.NUserList.UserListSet.ETab.Friend, new Friend());
			TabDictionary.Add(NGameObject.NControl.NUserList.UserListSet.ETab.Guild, new NTab.Guild());
			TabDictionary.Add(NGameObject.NControl.NUserList.UserListSet.ETab.Party, new NTab.Party());
		}

		/// <summary>
		/// Returns the registered handler, or null for a tab kind that was never added to the
		/// dictionary.
		/// </summary>
		public ITab GetTab(NGameObject.NControl.NUserList.UserListSet.ETab eTab)
		{
			ITab tab = null;
			bool flag = TabDictionary.TryGetValue(eTab, out tab);
			if (!flag)
			{
				return null;
			}
			return tab;
		}
	}
}
