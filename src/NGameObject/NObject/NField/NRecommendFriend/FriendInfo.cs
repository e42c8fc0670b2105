/*
 * Copies an agent's character number, name, job index, localized job name and level at
 * construction. It also records the real time of construction, so PassedTime gives the whole
 * seconds elapsed since then.
 */
using UnityEngine;
using Logic.NFeature;

namespace NGameObject.NObject.NField.NRecommendFriend
{
    public class FriendInfo
    {		
		int jopIndex = 0;
		public int JopIndex { get { return jopIndex; } }
		string jopName = string.Empty;
		public string JopName { get { return jopName; } }
		
		ulong charNo = 0;
		public ulong CharNo { get { return charNo; } }
		string charName = string.Empty;
		public string CharName { get { return charName; } }
		
		int level = 0;
		public int Level { get { return level;} }
		
		float _startObserveTime = 0.0f;
		
		/// <summary>
		/// Truncates toward zero. For example, started at 10.2 and now 15.9 gives 5.
		/// </summary>
		public int PassedTime { get { return (int)( Time.realtimeSinceStartup - _startObserveTime ); } }
		
		public FriendInfo(IAgent agent)
        {
			// The job pair is cast with `as`. If it is not a job flyweight, flyweight is null and
			// the next line throws.
			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweight = agent.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.JobName.Value);
			
			charNo = agent.Property.Player.CharNo;
			charName = agent.Property.Player.CharName;
			jopIndex = flyweight.Index.Value;
			jopName = message;
			
			level = agent.Property.Battler.Level;
			_startObserveTime = Time.realtimeSinceStartup;
		}
	}
}
