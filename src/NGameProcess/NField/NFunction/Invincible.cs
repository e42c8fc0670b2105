/*
 * Turns an agent's invincible state on and off and manages the Twinkle component that makes it
 * blink. Start records the flags and back-reference on agent.Invincible, replaces any existing
 * Twinkle with a new one when blinking is requested, and halves the agent's alpha unless the call
 * comes from the updater. End first reports the first agent it is colliding with to the server, if
 * a channel exists. It then clears the active flag, stops and destroys Twinkle, and restores an
 * opaque white color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic;
using NGameObject.NObject.NField;
using static NGameObject.NObject.NField.NAgent.Invincible;
using NGameObject.NObject;
using UnityEngine;
using NGameProcess.NField.NFunction.NUI;
using NBase.NProcess.NPerform;
using NGameProcess.NField.NFunction.NResource;
using NBase.NObject.NFlyweight;
using UIBase.NUtility;
using NGameObject.NObject.NField.NControl;
using Logic.NPerform.NGame;

namespace NGameProcess.NField.NFunction
{
    public class Invincible
    {
        //무적 시작
        public static void Start(NGameObject.NObject.NField.Agent agent, bool isFromUpdater, bool isTwinkle)
        {
            agent.Invincible.IsFromUpdater = isFromUpdater;
            agent.Invincible.IsTwinkle = isTwinkle;
            agent.Invincible.Agent = agent;
            agent.Invincible.Active = true;

            //트윙클 중단
            if (null != agent.Invincible.twinkle)
            {
                // Any earlier Twinkle is destroyed first, so repeated Start calls do not stack
                // blinking components on the same agent.
                UnityEngine.Object.Destroy(agent.Invincible.twinkle);
            }

            if (isTwinkle)
            {
                Twinkle twinkle = agent.gameObject.AddComponent<Twinkle>();
                agent.Invincible.twinkle = twinkle;
                agent.Invincible.twinkle.agent = agent;
            }

            if (false == isFromUpdater)
            {
                // Only calls that are not from the updater set the half-transparent alpha. End
                // resets it to alpha 1.
                Twinkle.SetAlpha(agent, 0.5f);
            }
        }

        //무적 끝
        public static void End(NGameObject.NObject.NField.Agent agent)
        {
            //이미 그 몹을 맞으면 뒈지네?
            if (0 != agent.dicCollidedAgent.Count)
            {
                if (null != Logic.Static.Entity.Channel)
                {
                    // Only the first entry of dicCollidedAgent is reported, even when several
                    // agents are touching.
                    KeyValuePair<uint, NGameObject.NObject.NField.Agent> pair = agent.dicCollidedAgent.First();
                    NGameObject.NObject.NField.Agent agentCollide = pair.Value;
                    // When the current action type equals 6, the vertical request is sent with the
                    // y coordinate. Otherwise the horizontal request is sent with the x coordinate
                    // and direction. Both pass the other agent's handle before this agent's
                    // handle.
                    if (6 == agent.ActionNew.Stock.Base.Type)
                    {
                        Logic.NPerform.NGame.NWorld.CQ_CollideInVertical.Send((int)agent.ActionNew.Walker.Absolute.y, agentCollide.LogicAgent.Handle, agent.LogicAgent.Handle);
                    }
                    else
                    {
                        Logic.NPerform.NGame.NWorld.CQ_CollideInHorizontal.Send((int)agent.ActionNew.Walker.Absolute.x, agent.ActionNew.Stock.Base.Direction, agentCollide.LogicAgent.Handle, agent.LogicAgent.Handle);
                    }

                }
            }

            agent.Invincible.Active = false;
            //트윙클 완료하고
            if (null != agent.Invincible.twinkle)
            {
                // Coroutines are stopped explicitly because Unity's Destroy takes effect only at
                // the end of the frame, and a running coroutine could otherwise change the color
                // again after the reset below.
                agent.Invincible.twinkle.StopAllCoroutines();
                UnityEngine.GameObject.Destroy(agent.Invincible.twinkle);
            }
            Twinkle.SetColor(agent, new Color(1, 1, 1, 1));
        }
    }
}
