/*
 * Stores an inspector-set GameObject and UIAtlas pair and has no behavior of its own.
 */
using UnityEngine;

namespace Client
{
	public class ChangeAtlas : MonoBehaviour
	{
		public GameObject gameObject;
		public UIAtlas atlas;
	}
}
