/*
 * Decides whether the local player may perform a given kind of input right now. It combines the
 * player's action state, status flags on the user's battler, and a timed lock. The timed lock is a
 * flag plus an end tick measured on Environment.TickCount. SetSkillLock, SetWarpLock and SetLock
 * set that lock, and ReleaseLock clears it. IsLock tests its conditions in a fixed order and
 * returns true at the first one that blocks.
 */
using System;
using UnityEngine;
using Logic.NFeature.NProperty.NBattler;

namespace NGameObject.NObject.NField
{
    public class Control
    {
        public enum ControlType
        {
            Move,
            Attack,
            Skill,
            Jump
        }

        private bool _lock;
        private int _endTick;

        public Control()
        {
            _lock = false;
        }

        public void SetSkillLock()
        {
            Field field = Static.Instance.Field;

            // While the field's skill pre-processor is active, no skill lock is set, and any lock
            // already in place is left as it is.
            if (field.SkillPreProcessor.Active) return;

            _lock = true;
            // Locks for 500 ms from now. For example, at tick 1000 input stays locked through tick
            // 1500, because IsLock uses <=.
            _endTick = Environment.TickCount + 500;
        }

        public void SetWarpLock()
        {
            _lock = true;

            _endTick = Environment.TickCount + 10000;
        }

        public void SetLock(int duration)
        {
            // A zero duration clears the lock rather than setting one that expires at once.
            if (duration == 0)
            {
                _lock = false;
                return;
            }

            _lock = true;
            _endTick = Environment.TickCount + duration;
        }

        public void ReleaseLock()
        {
            _lock = false;
        }

        public bool IsLock(ControlType controlType)
        {
            // Everything is blocked until the player's action has entered, and while the battler
            // is disabled.
            if (!Static.Instance.Field.PC.ActionNew.IsEnter) return true;

            if (!Logic.Static.Entity.User.Property.Battler.IsEnable) return true;

            // 상태이상에 따른 제한
            Option varOption = Logic.Static.Entity.User.Property.Battler.Option;

            // Faint, temptation and freezing each block all four control types, while seal blocks
            // only Skill.
            bool isFaint = varOption.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.Faint);
            if (isFaint)
            {
                if (controlType == ControlType.Attack ||
                    controlType == ControlType.Jump ||
                    controlType == ControlType.Move ||
                    controlType == ControlType.Skill)
                {
                    return true;
                }
            }

            bool isTemptation = varOption.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.Temptation);
            if (isTemptation)
            {
                if (controlType == ControlType.Attack ||
                    controlType == ControlType.Jump ||
                    controlType == ControlType.Move ||
                    controlType == ControlType.Skill)
                {
                    return true;
                }
            }

            bool isSeal = varOption.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.Seal);
            if (isSeal && controlType == ControlType.Skill) return true;

            bool isFreezing = varOption.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.Freezing);
            if (isFreezing)
            {
                if (controlType == ControlType.Attack ||
                    controlType == ControlType.Jump ||
                    controlType == ControlType.Move ||
                    controlType == ControlType.Skill)
                {
                    return true;
                }
            }

            if (!Static.Instance.Field.PC.ActionNew.Stock.Base.IsActive) return true;

            if (Static.Instance.Field.PC.ActionNew.IsDead) return true;

            // The timed lock is checked last, so the status checks apply even when no lock is set.
            // Once the end tick has passed, the flag is cleared here on the next query rather than
            // by a timer.
            if (_lock)
            {
                if (Environment.TickCount <= _endTick) return true;
                _lock = false;
            }

            return false;
        }
    }
}
