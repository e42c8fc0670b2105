using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class RopeTrigger : MonoBehaviour {
	public int id;									// <- instance id
	public int topTerrainIndex;						// <- 로프 트리거 바로위에 있는 지형의 index
	public int bottomTerrainIndex;					// <- 로프 트리거 바로아래에 있는 지형의 index
	
	void Start() {
	}
	
	/// <summary>
	/// Enter and exit handlers are empty, so this component only stores terrain indices for other
	/// code to read.
	/// </summary>
	void OnTriggerEnter(Collider other) {
	}
	
	void OnTriggerExit(Collider other) {
	}
	
	void OnDestroy() {
	}
}
