/*
 * Builds a snapshot of skill points for each skill layer, one tempSkillPoint per layer in the
 * order of the SkillLayer container. The snapshot is taken at construction and again on every init
 * call.
 */
namespace NGameObject.NObject.NField {
	using global::System.Collections.Generic;

	public class QuickSkillManager {

		public List<tempSkillPoint> TempSkillPoint = new List<tempSkillPoint>();

		public class tempSkillPoint {

			//보유 포인트
			public int accumulatePoint;
			//소모 포인트
			public int usedPoint;
			//보너스 포인트
			public int bonusPoint;

			//최대 포인트 값
			public int maxPoint;
			//남은 포인트
			public int remainPoint;

			/// <summary>
			/// A missing key leaves a value at 0 through TryGetValue. Then max = accumulated +
			/// bonus and remain = max − used; for example 10 + 2 − 5 gives 7. remain goes negative
			/// if used exceeds max.
			/// </summary>
			public tempSkillPoint(ushort layerIndex) {
				Logic.Static.Entity.User.Property.Player.Level.AccumulateSkillPointTree.TryGetValue(layerIndex, out this.accumulatePoint);
				Logic.Static.Entity.User.SkillDeck.PointTree.TryGetValue(layerIndex, out this.usedPoint);
				Logic.Static.Entity.User.SkillDeck.BonusPointTree.TryGetValue((int)layerIndex, out this.bonusPoint);
				this.maxPoint = this.accumulatePoint + this.bonusPoint;
				this.remainPoint = this.maxPoint - this.usedPoint;
			}
		}

		public QuickSkillManager() {
			this.IsShow = false;
			this.IsPointChange = false;
			this.PointChangeLayerIdx = 0;
			this.init();
		}

		//빠른장착창 보여지는지 여부
		public bool IsShow { get; set; }

		//스킬포인트 변화 했는지 여부
		public bool IsPointChange { get; set; }

		//스킬포인트 변화했을시 변화된 layerIdx
		public int PointChangeLayerIdx { get; set; }


		/// <summary>
		/// Clears first, so repeated calls rebuild the list rather than adding duplicates.
		/// </summary>
		public void init() {
			this.TempSkillPoint.Clear();
			foreach (Swift.Infra.NFlyweight.AFlyweight flyAf1 in Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Static.Instance.Container) {
				var flyweight = flyAf1 as Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Flyweight;
				tempSkillPoint _temp = new tempSkillPoint(flyweight.Index.Value);
				this.TempSkillPoint.Add(_temp);

			}
		}
	}
}
