/*
 * Spins the object about its Y axis at 100 degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	Vector3 angle;
	
	void Start()
	{
		// The starting angles are kept so X and Z stay fixed.
		angle = this.transform.eulerAngles;
	}
	
	void Update()
	{
		angle.y += Time.deltaTime * 100f;
		this.transform.eulerAngles = angle;
	}
}
