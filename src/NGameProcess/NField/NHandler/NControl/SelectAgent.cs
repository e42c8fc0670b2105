/*
 * On release, contacts the field agent held in the UI's Temp.Key through Agent.ContactNPC. The tap
 * is ignored when that agent's game object is inactive in the hierarchy.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NResource;
using Logic.NPerform.NGame.NUser;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NAction.NBase;
using Logic.NFeature.NProperty.NAction.NBase;
using Logic.NFeature.NProperty;
using NGameObject.NControl;
using ClientLogic.NAction;
using UnityEngine;
using Swift.Infra.NLanguage;
using NGameObject.NObject.NField.NControl;
using Logic.NFeature.NResult;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl
{
	public class SelectAgent : NBase.NObject.IHandler
	{
		public SelectAgent()
		{
		}

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
		{
            // Temp.Key must be the tapped field Agent, because the as-cast gives null for anything
            // else.
            NGameObject.NObject.NField.Agent clickedAgent = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NObject.NField.Agent;
            // An agent that is hidden in the hierarchy cannot be contacted, so tapping it has no
            // effect.
            if (!clickedAgent.gameObject.activeInHierarchy)
            {
                return;
            }
            Logic.NFeature.IAgent agent = clickedAgent.LogicAgent;

            NGameProcess.NField.NFunction.Agent.ContactNPC(clickedAgent);
		}
	}
}
