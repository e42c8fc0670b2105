/*
 * Holds teleport data set in the inspector (display name, exit position and effect lifetime) plus
 * an effect-object list; its Unity callbacks are empty.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class TeleportTrigger : MonoBehaviour {
	
	List<GameObject> _listEffectObject = new List<GameObject>(); 
	
	public string displayName = string.Empty;
	public Vector3 outPosition = Vector3.zero;
	public float effectObjectLiveTime = 0;
	
	/// <summary>
	///  _listEffectObject
	/// </summary>
	public System.Collections.Generic.List<UnityEngine.GameObject> listEffectObject {
		// Returns the list instance itself, so changes made by callers change this component's
		// list.
		get {
			return _listEffectObject;
		}
	}
	
	void Start() {	
	}
	
	void OnTriggerEnter(Collider other) {
	}
	
	void OnTriggerExit(Collider other) {
	}
	
	void OnDestroy() {
	}
}
