/*
 * Each trigger registers itself by id in a shared dictionary when it starts and removes itself
 * when destroyed. Other code looks up a trigger's object name through Static.Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class VerticalTrigger : MonoBehaviour {

	public int id;											// <- 수직 트리거 이미지 index
	public int bottomTerrainIndex;							// <- 수직 트리거 아래에 있는 이미지의 index
	public int topTerrainIndex = -1;						// <- 수직 트리거 위에 있는 이미지의 index
	public int topTerrainPoint = -1;
		
	void Start() {
		try {
			// Dictionary.Add throws on a duplicate id. The exception is caught and reported, and
			// the instance registered earlier stays in place.
			VerticalTrigger.Static.Instance.TriggerTree.Add(id, this);
		}
		catch( Exception e ) {
			Crittercism.LogHandledException(e);
		}
	}

	void OnTriggerEnter(Collider other) {	
	}
	
	void OnTriggerExit(Collider other) {
	}
	
	void OnDestroy() {
		// Removal goes by id alone, so it removes whichever instance is registered under that id.
		VerticalTrigger.Static.Instance.TriggerTree.Remove(id);			
	}
	
	public class Static{
		static Static instance = new Static();
		
		Dictionary<int, VerticalTrigger> triggerTree = new Dictionary<int, VerticalTrigger>();
		
		public static Static Instance {
			get{ return instance; }
		}
		
		public Dictionary<int, VerticalTrigger> TriggerTree { get{ return triggerTree; } }
		
		/// <summary>
		/// Returns the GameObject name, or an empty string when the id is absent or its object is
		/// destroyed, since Unity's null comparison treats destroyed objects as null.
		/// </summary>
		public string GetTriggerName(int id) {
			VerticalTrigger instance = null;
			
			triggerTree.TryGetValue( id, out instance );
			if( null == instance ) {
				return string.Empty;
			}
			
			return instance.name;
		}			
	}		
}
