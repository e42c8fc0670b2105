/*
 * Decides, at each polling interval, whether the OX quiz invite popup should be open. Initialize
 * picks the theme dungeon that has a quiz dungeon. Update polls about once a second, lengthened by
 * pauseSec. It needs an entered PC, no popup control, a finished tutorial and a multi-field world
 * (or no world). Then it opens the invite for a running hot time, for a scheduled open window or
 * for the dev flag, and otherwise closes it. SetPause pushes the next poll out to the end of the
 * hot time or to the scheduled start.
 */
namespace NGameObject.NObject.NField {
    using global::System;
    using global::UnityEngine;
	using static Logic.HotTime;
    using NGameProcess.NField.NFunction.NOxQuiz;

    public class QuizDungeon {

        Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight dungeonFlyweight;
        public Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight DungeonFlyweight {
            get { return this.dungeonFlyweight; }
        }

		public Stock hotTimeStock;

		public int HotTimeNo { get; set; }
		public Stock HotTimeStock {
			get {
				return this.hotTimeStock;
			}
		}

		Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight.OpenTimeSub openTime;
        public Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight.OpenTimeSub OpenTime {
            get { return this.openTime; }
        }

        /// <summary>
        /// Keeps the first matching dungeon. If none matches, dungeonFlyweight stays null and
        /// Update does nothing.
        /// </summary>
        public void Initialize() {
            foreach (Swift.Infra.NFlyweight.AFlyweight flyAf1 in Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container) {
                Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight = flyAf1 as Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
                if (flyweight.QuizDungeon.Flyweight == null) continue;
                this.dungeonFlyweight = flyweight;
                break;
            }
        }

        float pauseSec;
        /// <summary>
        /// The pause defaults to 3 s. For example, an open time of 20:00 with a 60 s countdown
        /// gives 72060 in seconds of the day. At 20:00:30 (72030) the pause becomes 30 s.
        /// </summary>
        public void SetPause() {
            this.pauseSec = 3f;
            var now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
          
			if (this.hotTimeStock != null && this.hotTimeStock.datetimeValue02 > now) {
				TimeSpan span = this.hotTimeStock.datetimeValue02 - now;
				this.pauseSec = (float)span.TotalSeconds;
				return;
			}

			if (this.openTime != null) {
                int openTimeIndex = this.openTime.Hour.Value * 3600 + this.openTime.Minute.Value * 60 + this.dungeonFlyweight.WaitRoomStartCountdown.Value;
                int nowIndex = now.Hour * 3600 + now.Minute * 60 + now.Second;
                if (openTimeIndex > nowIndex) {
                    this.pauseSec = openTimeIndex - nowIndex;
                    return;
                }
            }
        }

        float accumSec;
        public void Update() {
            if (this.dungeonFlyweight == null) {
                return;
            }

            this.accumSec += Time.deltaTime;
            // The interval is 1 s plus the pause: with pauseSec 30, the next check comes after 31
            // s. Both values are zeroed after each check that passes this gate.
            if (1f + this.pauseSec > this.accumSec) {
                return;
            }
            this.accumSec = 0f;
            this.pauseSec = 0f;

            Field field = Static.Instance.Field;

            if (!field.PC.ActionNew.IsEnter) {
                return;
            }

            if (field.PopupControl != null) {
                return;
            }

            if (!field.TutorialManager.IsFinish) {
                return;
            }

            var World = Logic.Static.Entity.User.Property.World.Flyweight;

            // A null world does not block the check.
            if (World != null) {
                if (World.Emigrater.eType != Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.MultiField) {
                    return;
                }
            }

            // These are cleared before the search, so values from an earlier pass do not survive
            // when nothing matches now.
            this.HotTimeNo = 0;

            this.hotTimeStock = null;
            this.openTime = null;
            DateTime dt = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			foreach (var item in Logic.Static.HotTime.NoTree) {
				Stock st = item.Value;
				if (st.type != 7002) continue; // Multy OX 퀴즈 아니면 continue;
				// A hot time counts only strictly between its two datetimes, and the first match
				// wins.
				if ( st.datetimeValue01 < dt && dt < st.datetimeValue02 )
				{
					this.hotTimeStock = st;
					this.HotTimeNo = item.Key;
					
					if ( field.OxQuizInvite == null )
						NGameProcess.NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Invite_open();

					return;
				}
			}

			

			Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight quizDungeon = this.dungeonFlyweight.QuizDungeon.Flyweight;
			// Within the dungeon's date range, each open slot runs from its start to start +
			// countdown − 3 s. For example, 20:00 with a 60 s countdown gives 72000 ≤ now < 72057.
			if (quizDungeon.StartTime < dt && dt < quizDungeon.EndTime) {
				int nowIndex = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
				foreach (var item in this.dungeonFlyweight.QuizDungeon.Flyweight.OpenOrderTree) {
					Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight.OpenTimeSub subFlyweight = item.Value;
					int openTimeIndex = subFlyweight.Hour.Value * 3600 + subFlyweight.Minute.Value * 60;
					int remainIndex = openTimeIndex + this.dungeonFlyweight.WaitRoomStartCountdown.Value - 3;
					if (openTimeIndex <= nowIndex && nowIndex < remainIndex) {
						this.openTime = subFlyweight;
						
						if ( field.OxQuizInvite == null )
							OxQuizFunc.oxQuiz_Invite_open();
						return;
					}
				}
			}

			// The dev flag keeps the invite open whatever the time.
			if (Logic.Static.Entity.User.Develop.Get(Logic.NFeature.NProperty.Develop.EBoolean.DevQuiz)) {
				
				//팝업이 없을시 팝업 만듬
				if (field.OxQuizInvite == null)
					OxQuizFunc.oxQuiz_Invite_open();

				
				return;


			}

			//HOTTIME도 아니며, 시간 끝났을 때.
			if (field.OxQuizInvite != null) {
				NGameProcess.NField.NHandler.NControl.NPopupControl.OxQuizBtn.Invite_Close();
			}
		}
    }
}
