/*
 * Runtime data for one skill use: start tick, table entry, target, and the current step in a
 * doubly linked chain of State objects. It also holds a link tag that becomes readable from a
 * given tick, buff removal entries and counters. SkipState removes a state from the chain and adds
 * its remaining activator time to SkipActivatorTimeLength.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using StateElement = Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement;
using Logic.NFeature;
using Logic.NFeature.NResult;


namespace NGameObject.NObject.NField.NSkillPreProcessor
{
    public class Skill
    {
        public Skill()
        {
        }

		// 発動時間
        public ulong startTick;
        public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight;
		public Target target;
		public State state;
		
		private LinkSkillTag linkSkillTag;
		
        public List<BuffRemove> BuffRemoveList { get { return buffRemoveList; } }
        List<BuffRemove> buffRemoveList = new List<BuffRemove>();

		// 可視範囲プール判定用の、掃射情報
        public bool ChoiceLeft { get; set; }
        public bool ChoiceRight { get; set; }

        // スキル、ルートブリック側の回数カウンター
        public int KeepOnUseCount { get; set; }
        public int StateIngCount { get; set; }
        public int SkipActivatorTimeLength { get; set; }
		
		public void SetLinkSkillTag(Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight tag, ulong activeTick)
		{
			// Replaces any tag set earlier.
			linkSkillTag = new LinkSkillTag();
			linkSkillTag.Tag = tag;
			linkSkillTag.ActiveTick = activeTick;
		}
		
		public Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight GetLinkSkillTag(ulong tick)
		{
			// タグをもってなければ null で落ち
			if(null == linkSkillTag)
				return null;
			// タグの有効時間に達していなければ null で落ち
			if(linkSkillTag.ActiveTick > tick)
				return null;
			// 案の定タグ情報がおいてあったので、置いてあった情報を使う。
			return linkSkillTag.Tag;
		}

        public State SkipState(State checkState)
        {
            if (state == null) return null;
            if (checkState == null) return null;

            // The counter is raised before the current state's remaining repeats are computed.
            // With RepeatCount 3, a counter going from 0 to 1 gives count 3 and a counter going
            // from 1 to 2 gives count 2.
            StateIngCount++;
			
			int count = 1;
			if (checkState == state)
				count = checkState.flyweight.RepeatCount - StateIngCount + 1;
			else
                count = checkState.flyweight.RepeatCount;
			
            // スキップしていきます
            int timeLength = checkState.flyweight.Activator.TotalTimeLength * count;
			
            // The option is read from the global user entity, not from the attacker. When it is
            // set and SubTotalTimeLength is not negative, that length is used. With total 30, sub
            // 20 and count 2, this gives 40 instead of 60.
            bool attackSpeed = Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.AttackSpeed);
			if(attackSpeed && 0 <= checkState.flyweight.Activator.SubTotalTimeLength)
				timeLength = checkState.flyweight.Activator.SubTotalTimeLength * count;
				
            SkipActivatorTimeLength += timeLength;
			
            // The current pointer moves to the next state before unlinking, so it never refers to
            // the removed state.
            if (checkState == state)
                state = checkState.next;
			
            // cancelというのは、段数や効果がループしていて、ループカウントが残っている、状態
            checkState.cancel = true;

            // Returns the state after the removed one; the removed state still keeps its own prev
            // and next.
            return checkState.Unlink();
        }
		
        // ステート連鎖抜け
        public class State
        {
            public bool run;  // 実行済み？
            public ulong startTick;
            public StateElement flyweight;
			public int repeatCount;
            public State prev, next;
            public Skill skill;

            public bool cancel;

            public Result result;
			
			public State()
			{
			}
			
            /// <summary>
            /// Relinks only the neighbours and does not touch skill.state; SkipState moves that
            /// pointer itself.
            /// </summary>
            public State Unlink()
            {
                if (prev != null)
                    prev.next = next;
                if (next != null)
                    next.prev = prev;
                return next;
            }
        }
		
		// 連鎖タグ管理用
		public class LinkSkillTag
		{
			public ulong ActiveTick;
			public Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight Tag;
		}

        // バフ抜け管理用用
       public class BuffRemove
        {
            public ulong tick;

            public Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight Tag;
        }
    }
}
