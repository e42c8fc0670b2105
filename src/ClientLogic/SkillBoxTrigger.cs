/*
 * Component whose trigger-enter handler does nothing.
 */
using UnityEngine;

namespace ClientLogic
{
	using NGameObject.NObject.NField;
	
	namespace NAction
	{
		public class SkillBoxTrigger : MonoBehaviour
		{
			void OnTriggerEnter( Collider other )
			{
			}
		}
	}
}
