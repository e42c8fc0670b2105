/*
 * Bare control for the map set screen; its back button registers nothing.
 */
using UnityEngine;
using Logic;
using Logic.NTable;
using Logic.NFeature;

namespace NGameObject.NControl {
	public class MapSet : IControl {

		public override void SetBackButton() {
		}
	}
}
