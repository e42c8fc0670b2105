/*
 * When any collider enters, looks up warp table entry 1 and, only if it exists, runs a CQ_Warp
 * command with fixed arguments. The public output position, effect list, destroy time and gate
 * name are not read here.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class SimpleTeleport : MonoBehaviour {
	
	public Vector3 m_OutPosition = Vector3.zero;
	public List<GameObject> m_OutEffectList = new List<GameObject>();
	public float m_OutEffectDestoryTime;
	public string warpgateName = string.Empty;
	
	void OnTriggerEnter(Collider other) {
		Logic.NTable.NFlyweight.NWorld.Warp.Flyweight sFlyweight = Logic.NTable.NFlyweight.NWorld.Warp.Static.Instance.Container.Search(1) as Logic.NTable.NFlyweight.NWorld.Warp.Flyweight;
		if( null == sFlyweight ) {
			return;
		}
		
		// The entry found above only serves as an existence check.
		Logic.NPerform.ICommand command = new Logic.NPerform.NGame.NWorld.CQ_Warp( 0 , true, 1 );
		command.Execute();
	}	
	
}
