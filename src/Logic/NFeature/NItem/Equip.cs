/*
 * Holds the equipment state of one item: upgrade count, sealing, dynamic, potential and label
 * options with the label's validity period, and the upgrade, default and cost table rows that
 * match the current upgrade count. The constructor reads every field from the reader in a fixed
 * order. It keeps the potential data and the upgrade tables only when the item's table row has
 * those sections. New potential rolls are staged with AddTempPotentialOption and made live with
 * OverwritePotentialOption. After construction the object changes only through its setters and
 * Add/Clear methods, and none of these re-read any tables.
 */
namespace Logic.NFeature.NItem {
	#region Inner Classes

	using System.Collections.Generic;
	using Swift.Infra;
	using Swift.Infra.IO;

	#endregion

	public class Equip {
		/// <summary>
		/// The constructor also uses this count as the key that picks the default and cost table
		/// rows; setting Count later does not pick them again.
		/// </summary>
		private int count;                          // 강화 횟수
		/// <summary>
		/// The constructor does not read this field or isEquipLevelHigh; they start as 0 and false
		/// and change only through their setters.
		/// </summary>
		private int successCount;
		private bool isEquipLevelHigh;
		private Logic.NTable.NFlyweight.NUpgrade.Upgrade.BinaryFlyweight flyweight;
		private Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight defaultFlyweight;

		/// <summary>
		/// Keys are option indexes and values are option amounts; Dictionary.Add throws on an index
		/// already present, so a duplicate from the stream or from a caller fails.
		/// </summary>
		private Dictionary<short, int> dynamicOptionTree = new Dictionary<short, int>();
		private Dictionary<short, int> potentialOptionTree = new Dictionary<short, int>();
		/// <summary>
		/// Staging area for a new potential roll; its contents become live only through
		/// OverwritePotentialOption.
		/// </summary>
		private Dictionary<short, int> tempPotentialOptionTree = new Dictionary<short, int>();

		// 봉인
		private bool isSealed;
		private Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight costFlyweight;
		private Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight unsealCostFlyweight;

		private Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight labelFlyweight;
		private Dictionary<short, int> labelOptionTree = new Dictionary<short, int>();
		private Period labelPeriod;

		// 잠재옵션
		private bool isValued;
		private ushort potentialGrade;
		
		public Equip(AReader reader, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight) {
			const bool BOOL = true;
			bool __brv;

			__brv = reader.Read(out this.isSealed);
			Trace.Assert(BOOL == __brv);

			__brv = reader.Read(out count);
			Trace.Assert(BOOL == __brv);

			// Every option block is stored as a count followed by that many pairs of a short index
			// and an int value.
			__brv = reader.Read(out int dynamicOptionTreeCount);
			Trace.Assert(BOOL == __brv);

			for (int i = 0; i < dynamicOptionTreeCount; i++) {
				__brv = reader.Read(out short optionIndex);
				Trace.Assert(BOOL == __brv);

				__brv = reader.Read(out int optionValue);
				Trace.Assert(BOOL == __brv);
				
				dynamicOptionTree.Add(optionIndex, optionValue);
			}

			// 잠재옵션
			__brv = reader.Read(out bool isValued);
			Trace.Assert(BOOL == __brv);
			
			__brv = reader.Read(out int potentialGrade);
			Trace.Assert(BOOL == __brv);

			__brv = reader.Read(out int potentialOptionTreeCount);
			Trace.Assert(BOOL == __brv);

			Dictionary<short, int> potentialOptionTree = new Dictionary<short, int>();
			
			for (int i = 0; i < potentialOptionTreeCount; i++) {
				__brv = reader.Read(out short optionIndex);
				Trace.Assert(BOOL == __brv);

				__brv = reader.Read(out int optionValue);
				Trace.Assert(BOOL == __brv);

				potentialOptionTree.Add(optionIndex, optionValue);
			}
			
			// The label index is resolved against the label table, and whatever SearchIndex
			// returns is stored unchanged.
			__brv = reader.Read(out short labelFlyweightIndex);
			Trace.Assert(BOOL == __brv);
			this.labelFlyweight = Logic.NTable.NFlyweight.NMasterPiece.Label.Static.Instance.Container.SearchIndex(labelFlyweightIndex);
			
			__brv = reader.Read(out ushort optionCount);
			Trace.Assert(BOOL == __brv);

			for (int i = 0; i < optionCount; i++)
			{
				__brv = reader.Read(out short optionIndex);
				Trace.Assert(BOOL == __brv);

				__brv = reader.Read(out int optionValue);
				Trace.Assert(BOOL == __brv);

				this.labelOptionTree.Add(optionIndex, optionValue);
			}

			// Period reads on from the same reader, so it must come after the label options.
			this.labelPeriod = new Period(reader);
			
			if (!flyweight.Equip.Potential.Null) {
				this.isValued = isValued;
				
				this.potentialGrade = (ushort)potentialGrade;

				foreach (KeyValuePair<short, int> kv in potentialOptionTree) {
					this.potentialOptionTree.Add(kv.Key, kv.Value);
				}
			}
			// For items whose table row has no upgrade section, the upgrade, default and cost rows
			// all stay null.
			if (!flyweight.Equip.Upgrade.Null) {
				this.flyweight = flyweight.Equip.Upgrade.UpgradeRef;
				
				// Example: with count 3 the default row is DefaultTree[3]; if that key is absent,
				// defaultFlyweight stays null.
				if (this.flyweight.DefaultTree.TryGetValue(this.count, out Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight _defaultFlyweight ))
				{
					this.defaultFlyweight = _defaultFlyweight;
				}

				// TryGetValue sets costFlyweight to null when there is no cost row for the current
				// count.
				flyweight.Equip.Upgrade.CostRef.Tree.TryGetValue(this.count, out costFlyweight);
				unsealCostFlyweight = flyweight.Equip.Upgrade.UnsealCostRef;
			}
		}
		
		public Dictionary<short, int> DynamicOptionTree {
			get { return this.dynamicOptionTree; }
		}

		public Dictionary<short, int> PotentialOptionTree {
			get { return this.potentialOptionTree; }
		}

		public Dictionary<short, int> TempPotentialOptionTree {
			get { return this.tempPotentialOptionTree; }
		}

		public Dictionary<short, int> LabelOptionTree
		{
			get { return this.labelOptionTree; }
		}
		
		public int Count {
			get { return this.count; }
			set { this.count = value; }
		}
		
		public int SuccessCount {
			get { return successCount; }
			set { successCount = value; }
		}

		public Logic.NTable.NFlyweight.NUpgrade.Upgrade.BinaryFlyweight Flyweight {
			get { return flyweight; }
			set { flyweight = value; }
		}

		public Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight DefaultFlyweight
		{
			get { return defaultFlyweight; }
			set { defaultFlyweight = value; }
		}

		public bool IsEquipLevelHigh {
			get { return isEquipLevelHigh; }
			set { isEquipLevelHigh = value; }
		}

		public bool IsSealed
		{
			get { return isSealed; }
			set { isSealed = value; }
		}

		public Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight CostFlyweight
		{
			get { return costFlyweight; }
			set { costFlyweight = value; }
		}

		public Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight UnsealCostFlyweight
		{
			get { return unsealCostFlyweight; }
			set { unsealCostFlyweight = value; }
		}

		public void AddDynamicOption(short optionIndex, int optionValue) {
			this.dynamicOptionTree.Add(optionIndex, optionValue);
		}

		public void ClearDynamicOption() {
			this.dynamicOptionTree.Clear();
		}

		public void AddPotentialOption(short optionIndex, int optionValue) {
			this.potentialOptionTree.Add(optionIndex, optionValue);
		}
		
		public void ClearPotentialOption() {
			this.potentialOptionTree.Clear();
		}

		public void AddTempPotentialOption(short optionIndex, int optionValue) {
			this.tempPotentialOptionTree.Add(optionIndex, optionValue);
		}

		public void ClearTempPotentialOption() {
			this.tempPotentialOptionTree.Clear();
		}

		/// <summary>
		/// Replaces the live potential options with the staged ones and then empties the staging
		/// dictionary; if nothing was staged, the item ends with no potential options.
		/// </summary>
		public void OverwritePotentialOption() {
			this.potentialOptionTree.Clear();
			foreach (KeyValuePair<short, int> kv in this.tempPotentialOptionTree) {
				this.potentialOptionTree.Add(kv.Key, kv.Value);
			}
			this.tempPotentialOptionTree.Clear();
		}

		public bool GetValued() {
			return this.isValued;
		}

		public void SetValued(bool isValued) {
			this.isValued = isValued;
		}

		public ushort GetPotentialGrade() {
			return this.potentialGrade;
		}

		/// <summary>
		/// The int is cast to ushort, so in an unchecked context 70000 is stored as 4464 (70000 −
		/// 65536); grades should stay within 0..65535.
		/// </summary>
		public void SetPotentialGrade(int grade) {
			this.potentialGrade = (ushort)grade;
		}

		public Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight LabelFlyweight
		{
			get { return this.labelFlyweight; }
			set { this.labelFlyweight = value; }
		}
		
		public void ClearLabelOption()
		{
			this.labelOptionTree.Clear();
		}
		
		public void AddLabelOption(short optionIndex, int optionValue)
		{
			this.labelOptionTree.Add(optionIndex, optionValue);
		}

		public Period GetLabelPeriod()
		{
			return this.labelPeriod;
		}
		
		public void SetLabelPeriod(Period period)
		{
			this.labelPeriod = period;
		}
	}
}
