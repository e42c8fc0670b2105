using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A warp gate's trigger. Every gate of the loaded map is listed in Static, so the tutorial can
/// hide and show them all; a gate leaves the list when it is destroyed.
/// </summary>
public class WarpgateTrigger : MonoBehaviour {
	
	public class Static {
		private static Static instance = new Static();
		public static Static Instance { get { return instance; } }
		
		private List<WarpgateTrigger> triggerList = new List<WarpgateTrigger>();
		public List<WarpgateTrigger> TriggerList { get { return triggerList; } }
	}
	
	void Awake() {
		Static.Instance.TriggerList.Add(this);
	}
	
	void OnDestroy() {
		Static.Instance.TriggerList.Remove(this);
	}
}
