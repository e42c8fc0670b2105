/*
 * Holds an inspector-assigned list of ItemSlot entries, with no logic.
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;

namespace NGameObject.NControl.NSelectUser
{
	public class PetInfo : MonoBehaviour 
	{
		public List< ItemSlot > listPets;
	}
}
