/*
 * Keeps up to _maxCount recommended user agents keyed by CharNo. Update drops every entry whose
 * PassedTime has reached _maintanceTime.
 */
namespace NGameObject.NObject.NField {
	using global::System.Collections.Generic;

	public class RecommendFriend {
		int _maxCount;

		int _maintanceTime;

		/// <summary>
		/// This list is static, so it is shared by all instances. Keys are collected here and
		/// removed after the loop, because a Dictionary cannot be modified while it is being
		/// enumerated. The list is cleared at the end of each Update.
		/// </summary>
		private static List<ulong> removeList = new List<ulong>();

		Dictionary<ulong, NRecommendFriend.FriendInfo> _tree = new Dictionary<ulong, NRecommendFriend.FriendInfo>();
		public Dictionary<ulong, NRecommendFriend.FriendInfo> Tree { get { return this._tree; } }

		public RecommendFriend(int maxCount, int maintanceTime) {
			this._maxCount = maxCount;
			this._maintanceTime = maintanceTime;
		}

		public void Update() {
			var e = this._tree.GetEnumerator();
			while (e.MoveNext()) {
				var pair = e.Current;

				// An entry is kept only while PassedTime is below the limit. With a limit of 300,
				// a PassedTime of exactly 300 is removed.
				if (pair.Value.PassedTime < this._maintanceTime)
					continue;

				removeList.Add(pair.Key);
			}

			var removeIter = removeList.GetEnumerator();
			while (removeIter.MoveNext())
			{
				var pair = removeIter.Current;
				if (!this._tree.ContainsKey(pair))
					continue;
				this._tree.Remove(pair);
				
			}

			removeList.Clear();
		}

		public bool IsExist(ulong charNo) {
			return this._tree.ContainsKey(charNo);
		}

		/// <summary>
		/// Non-user agents are ignored, and so are inserts when the tree is full. A CharNo already
		/// present keeps its existing FriendInfo.
		/// </summary>
		public void Insert(Logic.NFeature.IAgent agent) {

			if (!agent.Type.Equals(Logic.NFeature.NAgent.Type.User))
				return;

			if (this._maxCount <= this._tree.Count)
				return;

			if (this._tree.ContainsKey(agent.Property.Player.CharNo))
				return;

			this._tree.Add(agent.Property.Player.CharNo, new NRecommendFriend.FriendInfo(agent));
		}

		public void Remove(ulong charNo) {
			if (!this._tree.ContainsKey(charNo))
				return;

			this._tree.Remove(charNo);
		}
	}
}
