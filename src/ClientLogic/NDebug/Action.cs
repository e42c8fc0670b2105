/*
 * Debug overlay that draws boxes for the player, a chosen agent, skill ranges and targets, plus
 * cell, hit-offset, selection and wave-shot views. Initialize builds the drawers and must run
 * before UpdateDraw, which reads them on each call. Terminate shuts them down and nulls the actor
 * and skill drawers. Skill hits reach the overlay in two steps: TargetAgentActorBox stores a
 * target while the skill drawer is on, and the next UpdateDraw turns it into one green box per hit
 * agent. ClientAgentActorBox and DrawTargetAim likewise only store state that UpdateDraw later
 * draws.
 */
using System.Collections.Generic;

using UnityEngine;

using Logic.NFeature;
using Logic.NFeature.NResult;
using Logic.NPerform.NGame.NWorld;

using ClientLogic.Table.NFlyweight.NItem;

using NGameObject.NObject.NField;


namespace ClientLogic.NDebug
{
	public class Action : IDebug
	{
        public DrawActor DrawClientUser{ get; private set; }
        public DrawActor DrawClientAgent { get; private set; }
        public DrawActor DrawServerRealtimeUser { get; private set; }
        public DrawActor DrawServerRealtimeAgent { get; private set; }
        public DrawSkill DrawSkill{ get; private set; }
        /// <summary>
        /// Also rebuilt by Initialize, unlike DrawSelect and DrawDebugWaveShot, which keep the
        /// instances created here.
        /// </summary>
        public DrawCell DrawCell = new DrawCell();
        public DrawHitOffset DrawHitOffset;
        public DrawSelect DrawSelect = new DrawSelect();
        public DrawDebugWaveShot DrawDebugWaveShot = new DrawDebugWaveShot();

        /// <summary>
        /// Pending skill target; null means the target boxes are not rebuilt this frame.
        /// </summary>
        Target? target;
        public List<DrawActor> ListTargetActor{ get; private set; }


        public List<DrawActor> ListMonster { get; private set; }

        /// <summary>
        /// Size and object of the agent chosen by ClientAgentActorBox, read by UpdateDraw.
        /// </summary>
        int agentHeight;
        int agentWidth;
     
        NGameObject.NObject.NField.Agent agentObject;

        /// <summary>
        /// Once set, the skill drawer shows these points instead of the skill range until it is set
        /// back to null.
        /// </summary>
        Vector2[] targetAimPoint;

        public override void Initialize()
        {
			this.DrawClientUser			= new DrawActor();
            this.DrawClientAgent = new DrawActor();
			this.DrawServerRealtimeUser	= new DrawActor();
            this.DrawServerRealtimeAgent = new DrawActor();
            this.DrawSkill = new DrawSkill();
            this.ListTargetActor = new List<DrawActor>();
			this.DrawCell				= new DrawCell();
            this.DrawHitOffset = new DrawHitOffset();

            this.ListMonster = new List<DrawActor>();

            this.DrawClientUser.Initialize		(Color.blue,    "DrawClientUser");
            this.DrawClientAgent.Initialize(Color.magenta, "DrawClientAgent");
			this.DrawServerRealtimeUser.Initialize	(Color.red,     "DrawServerRealtimeUser");
            this.DrawServerRealtimeAgent.Initialize(Color.cyan, "DrawServerRealtimeAgent");
			this.DrawSkill.Initialize			("DrawSkill");
			this.DrawCell.Initialize			();
            this.DrawHitOffset.Initialize       ();
            this.DrawSelect.Initialize();
            this.DrawDebugWaveShot.Initialize();

            // The list holds one drawer per agent in the container at the moment Initialize runs.
            for (int i = 0; i < Logic.NFeature.NAgent.Static.Container.Count; ++i)
            {
                this.ListMonster.Add(new DrawActor());
            }
        }

        public override void Terminate()
        {
            this.DrawClientUser.Terminate();
            this.DrawClientUser		= null;
            this.DrawClientAgent.Terminate();
            this.DrawClientAgent = null;
			this.DrawServerRealtimeUser.Terminate();
			this.DrawServerRealtimeUser = null;
            this.DrawServerRealtimeAgent.Terminate();
            this.DrawServerRealtimeAgent = null;
			this.DrawSkill.Terminate();
			this.DrawSkill	        = null;

            for (int i = 0; i < this.ListTargetActor.Count; ++i)
            {
                this.ListTargetActor[i].Terminate();
            }
            this.ListTargetActor.Clear();

            for (int i = 0; i < this.ListMonster.Count; ++i)
            {
                this.ListMonster[i].Terminate();
            }
            this.ListMonster.Clear();

			this.DrawCell.Terminate();
            this.DrawHitOffset.Terminate();
            this.DrawSelect.Terminate();
            this.DrawDebugWaveShot.Terminate();
        }

        public override bool IsClientUserShow()
        {
            if (this.DrawClientUser != null)
                return this.DrawClientUser.IsActive();
            return false;
        }

        public override void ClientUserShowOn()
        {
            if (this.DrawClientUser != null)
                this.DrawClientUser.SetActive(true);
        }

        /// <summary>
        /// Hiding the user box also hides the chosen agent box, though only DrawClientUser is
        /// null-checked.
        /// </summary>
        public override void ClientUserShowOff()
        {
            if (this.DrawClientUser != null)
            {
                this.DrawClientUser.SetActive(false);
                this.DrawClientAgent.SetActive(false);
            }
        }

        public void TargetAgentActorBox(Target target)
        {
            if (this.DrawSkill == null)
            {
                return;
            }
			// Targets are ignored while the skill overlay is off, so none are held back to draw
			// later.
			if (this.DrawSkill.IsOn == false)
			{
				return;
			}
            this.target = target;
        }

        /// <summary>
        /// Boxes from the previous target are torn down before new ones are built, one per agent in
        /// the target.
        /// </summary>
        public void DrawTargetAgentActorBox()
        {
            if (target == null)
                return;

            for (int i = 0; i < this.ListTargetActor.Count; ++i)
            {
                this.ListTargetActor[i].Terminate();
            }
            this.ListTargetActor.Clear();

            for (int i = 0; i < this.target.Value.AgentList.Count; ++i)
            {
                Target.AgentInfo info = this.target.Value.AgentList[i];
                NGameObject.NObject.NField.Agent agentObject = info.agent.Pair as NGameObject.NObject.NField.Agent;

         		int agentHeight = info.agent.Property.Actor.Flyweight.Height;
               	int agentWidth	= info.agent.Property.Actor.Flyweight.Width;

                DrawActor actor = new DrawActor();
                actor.Initialize(Color.green, "DrawTarget");

                // Width is halved with integer division, so 61 gives 30; height and the agent
                // object's position are passed unchanged.
                actor.Draw(agentWidth / 2, agentHeight, agentObject.transform.position);

                this.ListTargetActor.Add(actor);             
            }

            // Clearing the target makes the next call return early, so the current box list stays
            // until a new target arrives.
            target	= null;
        }

        public void ClientAgentActorBox(uint handle)
        {
            // An unknown handle only logs a warning and leaves the previous agent choice in place.
            Logic.NFeature.IAgent agent = Logic.NFeature.NAgent.Static.Container.Search(handle);
            if (agent == null)
            {
                Debug.LogWarning("ClientAgentActorBox Not exist agent / " + handle);
                return;
            }

            this.agentHeight = agent.Property.Actor.Flyweight.Height;
            this.agentWidth = agent.Property.Actor.Flyweight.Width;
            NGameObject.NObject.NField.Agent agentObject = agent.Pair as NGameObject.NObject.NField.Agent;
            this.agentObject = agentObject;
            this.DrawClientAgent.SetActive(true);
        }

        public override void UpdateDraw()
        {
            // Nothing is drawn without a field and its PC.
            if (NGameObject.NObject.Static.Instance.Field == null) return;
            NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
            if (agent == null) return;

            if (this.DrawClientUser.IsActive())
            {
				// The user box size comes from the player's job actor data rather than the agent
				// flyweight.
				int agentHeight	= Logic.Static.Entity.User.Property.Player.Job.Actor.Height.Value;
				int agentWidth	= Logic.Static.Entity.User.Property.Player.Job.Actor.Width.Value;
                this.DrawClientUser.Draw(agentWidth / 2, agentHeight, NGameObject.NObject.Static.Instance.Field.PC.transform.position);
            }


            if (this.DrawSkill.IsActive())
            {
                if (targetAimPoint != null)
                {
                    this.DrawSkill.DrawTargetAim(targetAimPoint);
                }
                else
                {
                    this.DrawSkill.Draw(NGameObject.NObject.Static.Instance.Field.PC.transform.position, agent.ActionNew.BaseDirection);                   
                }

                DrawTargetAgentActorBox();
            }

            // The agent box also needs a stored object, so it stays undrawn until
            // ClientAgentActorBox has succeeded.
            if (this.DrawClientAgent.IsActive() && agentObject != null)
            {
                this.DrawClientAgent.Draw(agentWidth / 2, agentHeight, agentObject.transform.position);
            }

			// Each remaining drawer draws only when its own IsOn flag is set.
			if (this.DrawCell.IsOn)
			{
                this.DrawCell.Draw();
            }

            if (this.DrawHitOffset.IsOn)
            {
                this.DrawHitOffset.Draw();
            }
            if (this.DrawSelect.IsOn)
            {
                this.DrawSelect.Draw();
            }
            if (this.DrawDebugWaveShot.IsOn)
            {
                this.DrawDebugWaveShot.Draw();
            }
        }

        public void DrawTargetAim(Vector2[] rectPoint)
        {
            targetAimPoint = rectPoint;
        }
    }
}
