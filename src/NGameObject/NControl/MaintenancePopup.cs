/*
 * Maintenance notice popup with two layouts, all-at-once and sequential, each a GameObject with
 * its own confirm button; SetType shows the requested layout and returns it to the caller.
 */
using System;
using UnityEngine;
using UIBase;
using UIBase.NComponent;
using Logic;
using Logic.NFeature;

namespace NGameObject.NControl {

	public class MaintenancePopup : IControl {
		[Serializable]
		public class Container {
			public GameObject GameObject;
			public CUIButton BtnConfirm;
		}

		public enum EType {
			All,
			Sequence
		}

		public Container AllContainer;
		public Container SequenceContainer;

		public CUIText TextKickTime;

		public override void SetBackButton() {
		}

		public override void SetTutorial() {
		}

		/// <summary>
		/// Both layouts are hidden first so at most one is active; a value outside the two enum
		/// members leaves both hidden and returns null.
		/// </summary>
		public Container SetType(EType type) {
			AllContainer.GameObject.SetActive(false);
			SequenceContainer.GameObject.SetActive(false);

			if(type == EType.All) {
				AllContainer.GameObject.SetActive(true);
				return AllContainer;
			} else if(type == EType.Sequence) {
				SequenceContainer.GameObject.SetActive(true);
				return SequenceContainer;
			}

			return null;
		}
	}
}
