/*
 * Tracks an aiming angle for a skill that has aim data. Open stores the skill and its aim limits.
 * Each frame, Update turns how long the Up or Down toggle is held into a signed time, clamped to
 * the skill's aim time. It maps that time to an angle within the skill's maximum and sends it with
 * the skill index once at least 0.1 s has built up. SetAngle sets the angle directly, IsActive and
 * GetAngle answer queries, and Close clears all state.
 */
using Swift;
using System;

namespace NGameObject.NObject.NField.NAgent
{
	public class SkillAim
	{
		private ulong startTick;
		private ulong endTick;

		private Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill;
		private int angle;
		private float angleAccum;
		private float sendAccum;

		private int maxAngle;
		private float maxAngleTime;

		public SkillAim()
		{
		}

		public void Open(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill)
		{
			// Skills without aim data return before any field is touched, so a skill opened
			// earlier stays active.
			if (skill.Active.Aim.Null)
			{
				return;
			}
			this.skill = skill;
			startTick = Logic.Static.Entity.ServerTick;
			endTick = startTick + (ulong)skill.Active.TimeLength;
			angle = 0;
			angleAccum = 0.0f;
			sendAccum = 0.0f;
			// Divided by 1000 so it can be compared with the Time.deltaTime seconds summed in
			// Update; for example 500 becomes 0.5.
			maxAngleTime = skill.Active.Aim.MaxTimeLength / 1000.0f;
			maxAngle = skill.Active.Aim.MaxAngle;
		}

		public void Close()
		{
			skill = null;
			startTick = 0ul;
			endTick = 0ul;
			angle = 0;
			angleAccum = 0.0f;
			sendAccum = 0.0f;
			maxAngle = 0;
			maxAngleTime = 0.0f;
		}

		public void SetAngle(ulong tick, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill, int angle)
		{
			// A call for a skill other than the one held is ignored. With no skill held, the given
			// one is adopted even without Open, and the clamp then uses whatever maxAngle holds,
			// which is 0 after Close.
			if (this.skill != null && this.skill != skill)
			{
				return;
			}
			this.skill = skill;
			// Only the upper bound is clamped; negative angles pass through unchanged.
			this.angle = Math.Min(angle, maxAngle);
		}

		public bool IsActive(ushort skillIndex)
		{
			if (skill == null || skill.Index != skillIndex)
			{
				return false;
			}
			return true;
		}

		public float GetAngle()
		{
			return angle;
		}

		public void Update()
		{
			// Nothing runs before Open or after Close, because both leave skill null.
			if (skill == null)
			{
				return;
			}

			Field field = Static.Instance.Field;

			// LookDirection flips the sign, so the same toggle turns the angle the opposite way
			// when the character faces the other side; holding Up and Down together cancels out.
			if (field.Toggle.Up)
			{
				if (field.PC.ActionNew.LookDirection)
				{
					angleAccum += UnityEngine.Time.deltaTime;
				}
				else
				{
					angleAccum -= UnityEngine.Time.deltaTime;
				}
			}
			if (field.Toggle.Down)
			{
				if (field.PC.ActionNew.LookDirection)
				{
					angleAccum -= UnityEngine.Time.deltaTime;
				}
				else
				{
					angleAccum += UnityEngine.Time.deltaTime;
				}
			}

			// Clamping the held time to ±maxAngleTime keeps the derived angle within ±maxAngle.
			if (maxAngleTime < angleAccum)
			{
				angleAccum = maxAngleTime;
			}
			if (-maxAngleTime > angleAccum)
			{
				angleAccum = -maxAngleTime;
			}

			// Holding time as a share of maxAngleTime is scaled by maxAngle and truncated to an int,
			// e.g. 0.25 s of a 0.5 s maxAngleTime with a maxAngle of 60 gives 30.
			angle = maxAngleTime > 0.0f ? (int)(angleAccum / maxAngleTime * maxAngle) : 0;

			sendAccum += UnityEngine.Time.deltaTime;
			// Resetting to zero rather than subtracting 0.1 drops the remainder, so each send
			// needs a fresh 0.1 s of summed frame time.
			if (0.1f <= sendAccum)
			{
				sendAccum = 0.0f;
				Logic.NPerform.NGame.NSkill.CN_Aim.Send(skill.Index, angle);
			}
		}

		public Logic.NFeature.NResult.Target? CreateTarget()
		{
			// Returns null when no skill is held; otherwise returns a Target made by its default
			// constructor.
			if (skill == null)
			{
				return null;
			}

			Field field = Static.Instance.Field;
			var range = new UnityEngine.Rect((int)field.PC.ActionNew.Walker.Absolute.x, (int)field.PC.ActionNew.Walker.Absolute.y, skill.Active.Target.MaxWidth.Value, skill.Active.Target.UpHeight.Value + skill.Active.Target.DownHeight.Value);

			var target = new Logic.NFeature.NResult.Target();

			return target;
		}
	}
}
