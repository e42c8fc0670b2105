/*
 * Holds one eagerly created instance, exposed through Instance, with no other state.
 */
using UnityEngine;

namespace NGameObject.NResource.NMonoBehaviour
{
	public class Static
	{
        private static Static instance = new Static();
        public static Static Instance
        {
            get { return instance; }
        }
	}
}
