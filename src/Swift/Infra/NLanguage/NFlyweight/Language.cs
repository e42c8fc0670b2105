/*
 * Typed cell bindings fill flyweight records from sheet rows and resolve references between
 * tables. Each value class adds itself to its owner's ValueList when it is constructed.
 * Loader.Load then creates one flyweight per row, lets each value read its own column, and inserts
 * the record. Loader.Link later walks every stored record, so IndexRef can turn its loaded number
 * into an object through Static.ContainerTree. Register maps strategy names to strategy objects
 * for StrategyRef. A failing value records its cell through SetLoadFailValueName before returning
 * a failure code, and Loader then reports that code.
 */
namespace Swift.Infra.NLanguage.NFlyweight {

/// <summary>
/// Holds a numeric key to a record of another table. Load only parses the key and Link finds the
/// object, so Link must run after the target table is loaded and its container is in
/// Static.ContainerTree.
/// </summary>
public class IndexRef<TFlyweight> : IValue where TFlyweight : AFlyweight {

private bool nullable;

private ushort value;

private string name;

private string foreignType;

private AFlyweight owner;

private TFlyweight flyweight;

private bool Break;

	public IndexRef(string name, AFlyweight flyweight) {

		// TFlyweight must carry FlyweightAttribute, or attribute is null and reading Sort throws.
		// Sort names the table whose container Link searches.
		FlyweightAttribute attribute = (FlyweightAttribute)System.Attribute.GetCustomAttribute(typeof(TFlyweight), typeof(FlyweightAttribute));

		this.name = name;
		owner = flyweight;
		foreignType = attribute.Sort;
		nullable = false;

		// Joining the owner's ValueList is what makes Loader.Load and Loader.Link visit this
		// value, and the order of construction sets the order of loading.
		flyweight.ValueList.Add(this);
	}

	/// <summary>
	/// Lets a missing or empty cell load as key 0 and lets Link accept a null result; the assertion
	/// allows only one call.
	/// </summary>
	public void SetNullable() {

		Trace.Assert(false == nullable);

		nullable = true;
	}

	public string Name {
		get {
			return name;
		}
	}

	public TFlyweight Flyweight {
		get {
			return flyweight;
		}
	}

	public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix) {

		Trace.Assert(!Break);

		// The column name is prefix + name, and Loader passes an empty prefix, so a value named
		// Grade reads column Grade.
		string				rowName = prefix + name;
		string				data;
		bool				is_ = row.TryGetValue(rowName, out data);

		if(!is_) {

			if(nullable) {
				value = 0;
				return EResult.Success;
			}

			// TryGetValue failed, so data is null here and the recorded value prints as empty.
			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		if(data == string.Empty) {

			if(nullable) {
				value = 0;
				return EResult.Success;
			}

			flyweight = default(TFlyweight);
			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNull;
		}

		try {
			// Convert.ToUInt16 throws on text that is not a number or lies outside 0..65535, such
			// as "70000" or "-1"; both cases are returned as Overflow.
			value = System.Convert.ToUInt16(data);
		}
		catch(System.Exception) {
			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.Overflow;
		}

		return EResult.Success;
	}

	public void Link() {

		IContainer				container;
		// ContainerTree is keyed by the attribute's Sort value taken in the constructor.
		bool					is_ = Static.ContainerTree.TryGetValue(foreignType, out container);
		
		if(false == is_){
			string				temp = BuildFullName(string.Empty);

			// When the target table has no container, the failure is reported and flyweight keeps
			// its earlier value.
			Swift.Infra.NLanguage.NSheet.Static.Error.LinkFail(temp, foreignType, System.Convert.ToString(value));
			return;
		}

		// A non-null result of another type makes this cast throw; FileList.FileLinkValidate
		// catches exceptions per loader.
		flyweight = (TFlyweight)container.Search(value);

		// A null result is an error only for a non-nullable reference; a nullable key 0 with no
		// matching record resolves to null without a report.
		if(null == flyweight && false == nullable) {

			string				temp = BuildFullName(string.Empty);

			Swift.Infra.NLanguage.NSheet.Static.Error.LinkFail(temp, foreignType, System.Convert.ToString(value));
		}
	}

	public string BuildValue() {
		return System.Convert.ToString(value);
	}

	/// <summary>
	/// Appends this value's name to the owner's full name: if the owner yields "Item.7" and this
	/// field is "Grade", the result is "Item.7.Grade".
	/// </summary>
	public string BuildFullName(string name) {
		string				temp = owner.BuildFlyweightFullName(name);

		return temp + "." + this.name;
	}

	/// <summary>
	/// After this call any later Load fails its Trace.Assert, which stops on this value.
	/// </summary>
	public void DebugBreak() {
		Break = true;
	}
}

//=====================================================================================================//

public class StrategyRef : IValue {

private string name;

/// <summary>
/// Strategy name, read from the cell or given by SetDefault; null means there is no default, so a
/// missing or empty cell fails to load.
/// </summary>
private string value;

private AFlyweight parent;

/// <summary>
/// Result of the register lookup; null when the name is not registered or its node has no strategy
/// yet.
/// </summary>
private IStrategy strategy;

private Register register;

private bool Break;

	public StrategyRef(string name, AFlyweight flyweight, Register register) {

		this.name = name;
		this.value = null;
		flyweight.ValueList.Add(this);

		this.parent = flyweight;
		this.register = register;
		this.strategy = null;
	}

	public string Name {
		get {
			return name;
		}
	}

	public string Text {
		get {
			return value;
		}
	}

	public IStrategy Value {
		get {
			return strategy;
		}
	}

	/// <summary>
	/// Repeats the lookup with the current name. value must not be null, because a null Dictionary
	/// key throws.
	/// </summary>
	public void SetStrategy() {

		strategy = register.Search(value);
	}

	public void SetDefault(string value) {

		this.value = value;
	}

	/// <summary>
	/// Here the default is a name, and the strategy is looked up during Load rather than in Link,
	/// so strategies attached to the Register later are not seen until SetStrategy runs.
	/// </summary>
	public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix) {

		Trace.Assert(!Break);

		string				rowName = prefix + name;
		string				data;
		bool				is_ = row.TryGetValue(rowName, out data);

		if(!is_) {

			// The default name stays in value, so BuildValue writes the default.
			if(null != value) {
				strategy = register.Search(value);
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		if(data == string.Empty) {

			if(null != value) {
				strategy = register.Search(value);
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNull;
		}

		// Cell text replaces any default name.
		value = data;
		strategy = register.Search(value);

		return EResult.Success;
	}

	public void Link() {

	}

	public string BuildValue() {
		return value;
	}

	public string BuildFullName(string name) {
		string				temp = parent.BuildFlyweightFullName(name);

		return temp + "." + this.name;
	}

	public void DebugBreak() {
		Break = true;
	}
}

//=====================================================================================================//

public class Integer : IValue {

private int value;

private string name;

private bool nullable;

/// <summary>
/// min and max start at the full int range, so no bound is checked until SetMin or SetMax narrows
/// it.
/// </summary>
private int min;

private int max;

private AFlyweight parent;

private bool Break;

	public Integer(string name, AFlyweight flyweight) {

		parent = flyweight;
		nullable = false;
		this.name = name;
		flyweight.ValueList.Add(this);

		min = int.MinValue;
		max = int.MaxValue;
	}

	/// <summary>
	/// Asserts that nullable is still false, so bounds must be set before SetDefault. It also
	/// asserts that the new minimum does not exceed max.
	/// </summary>
	public void SetMin(int value) {

		Trace.Assert(false == nullable);
		Trace.Assert(max >= value);

		min = value;
	}

	public void SetMax(int value) {

		Trace.Assert(false == nullable);
		Trace.Assert(min <= value);

		max = value;
	}

	/// <summary>
	/// Makes the column optional, so a missing or empty cell keeps this default. The assertions
	/// allow only one call and require the default to lie within min..max.
	/// </summary>
	public void SetDefault(int value) {

		Trace.Assert(false == nullable);

		nullable = true;
		this.value = value;

		Trace.Assert(this.value >= min);
		Trace.Assert(this.value <= max);
	}

	public int Value {
		get {
			return value;
		}
	}

	public string Name {
		get {
			return name;
		}
	}

	public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix) {

		Trace.Assert(!Break);

		string				rowName = prefix + name;
		string				data;
		bool				is_ = row.TryGetValue(rowName, out data);

		if(!is_) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		if(data == string.Empty) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		try {
			// Convert.ToInt32 throws for text that is not a number or lies outside the int range,
			// and that is returned as Overflow.
			value = System.Convert.ToInt32(data);
		}
		catch(System.Exception) {
			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.Overflow;
		}

		// With min 0 and max 100, "150" parses and is stored in value, then this check returns
		// IntegerOverflow.
		if(value < min || value > max) {
			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.IntegerOverflow;
		}

		return EResult.Success;
	}

	public void Link() {

	}

	public string BuildValue() {
		return System.Convert.ToString(value);
	}

	public string BuildFullName(string name) {
		string				temp = parent.BuildFlyweightFullName(name);

		return temp + "." + this.name;
	}

	public void DebugBreak() {
		Break = true;
	}
}

//=====================================================================================================//

public class Bool : IValue {

private bool value;

private string name;

private bool nullable;

private AFlyweight parent;

private bool Break;

	public Bool(string name, AFlyweight flyweight) {

		nullable = false;
		this.name = name;
		parent = flyweight;
		flyweight.ValueList.Add(this);
	}

	/// <summary>
	/// Makes the column optional with this default; the assertion allows only one call.
	/// </summary>
	public void SetDefault(bool value) {

		Trace.Assert(!nullable);

		nullable = true;
		this.value = value;
	}

	public bool Value {
		get {
			return value;
		}
	}

	public string Name {
		get {
			return name;
		}
	}

	public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix) {

		Trace.Assert(!Break);

		string				rowName = prefix + name;
		string				data;
		bool				is_ = row.TryGetValue(rowName, out data);

		if(!is_) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		if(data == string.Empty) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		try {
			// Convert.ToBoolean accepts only "True" or "False", ignoring case and surrounding
			// spaces; "1" or "yes" throw and are returned as Overflow.
			value = System.Convert.ToBoolean(data);
		}
		catch(System.Exception) {
			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.Overflow;
		}

		return EResult.Success;
	}

	public void Link() {

	}

	public string BuildValue() {
		return System.Convert.ToString(value);
	}

	public string BuildFullName(string name) {
		string				temp = parent.BuildFlyweightFullName(name);

		return temp + "." + this.name;
	}

	public void DebugBreak() {
		Break = true;
	}
}

//=====================================================================================================//

public class Percentage : IValue {

private Swift.Infra.Basis.Percent value;

private string name;

private bool nullable;

private AFlyweight parent;

private bool Break;

	public Percentage(string name, AFlyweight flyweight) {

		nullable = false;
		this.name = name;
		parent = flyweight;
		value = new Swift.Infra.Basis.Percent();
		flyweight.ValueList.Add(this);
	}

	/// <summary>
	/// Sets the default in the Percent as a numerator and denominator, and makes the column
	/// optional; the assertion allows only one call.
	/// </summary>
	public void SetDefault(int numerator, int denominator) {

		Trace.Assert(!nullable);

		nullable = true;
		value.Set(numerator, denominator);
	}

	public Swift.Infra.Basis.Percent Value {
		get {
			return value;
		}
	}

	public string Name {
		get {
			return name;
		}
	}

	public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix) {

		Trace.Assert(!Break);

		string				rowName = prefix + name;
		string				data;
		bool				is_ = row.TryGetValue(rowName, out data);

		if(!is_) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		if(data == string.Empty) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		try {
			// Percent.Set does the parsing; any exception it throws is returned as Overflow.
			value.Set(data);
		}
		catch(System.Exception) {
			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.Overflow;
		}

		return EResult.Success;
	}

	public void Link() {

	}

	/// <summary>
	/// Writes the Percent's raw value, not the original cell text.
	/// </summary>
	public string BuildValue() {
		return System.Convert.ToString(value.RawValue);
	}

	public string BuildFullName(string name) {
		string				temp = parent.BuildFlyweightFullName(name);

		return temp + "." + this.name;
	}

	public void DebugBreak() {
		Break = true;
	}
}

//=====================================================================================================//

public class Permillage : IValue {

private Swift.Infra.Basis.Permill value;

private string name;

private bool nullable;

private AFlyweight parent;

private bool Break;

	public Permillage(string name, AFlyweight flyweight) {

		nullable = false;
		this.name = name;
		parent = flyweight;
		value = new Swift.Infra.Basis.Permill();
		flyweight.ValueList.Add(this);
	}

	/// <summary>
	/// As in Percentage, the default is a numerator and denominator pair, and setting it makes the
	/// column optional.
	/// </summary>
	public void SetDefault(int numerator, int denominator) {

		Trace.Assert(!nullable);

		nullable = true;
		value.Set(numerator, denominator);
	}

	public Swift.Infra.Basis.Permill Value {
		get {
			return value;
		}
	}

	public string Name {
		get {
			return name;
		}
	}

	public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix) {

		Trace.Assert(!Break);

		string				rowName = prefix + name;
		string				data;
		bool				is_ = row.TryGetValue(rowName, out data);

		if(!is_) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		if(data == string.Empty) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		try {
			value.Set(data);
		}
		catch(System.Exception) {
			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.Overflow;
		}

		return EResult.Success;
	}

	public void Link() {

	}

	public string BuildValue() {
		return System.Convert.ToString(value.RawValue);
	}

	public string BuildFullName(string name) {
		string				temp = parent.BuildFlyweightFullName(name);

		return temp + "." + this.name;
	}

	public void DebugBreak() {
		Break = true;
	}
}

//=====================================================================================================//

public class Text : IValue {

private string value;

private string name;

private bool nullable;

private AFlyweight parent;

private bool Break;

	public Text(string name, AFlyweight flyweight) {

		nullable = false;
		this.name = name;
		parent = flyweight;
		flyweight.ValueList.Add(this);
	}

	/// <summary>
	/// Makes the column optional with this default; the assertion allows only one call.
	/// </summary>
	public void SetDefault(string value) {

		Trace.Assert(!nullable);

		nullable = true;
		this.value = value;
	}

	public string Value {
		get {
			return value;
		}
		// The setter lets other code replace the text after Load.
		set {
			this.value = value;;
		}
	}

	public string Name {
		get {
			return name;
		}
	}

	public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix) {

		Trace.Assert(!Break);

		string				rowName = prefix + name;
		string				data;
		bool				is_ = row.TryGetValue(rowName, out data);

		if(!is_) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNotExist;
		}

		if(data == string.Empty) {

			if(nullable) {
				return EResult.Success;
			}

			Swift.Infra.NLanguage.NSheet.Static.Error.SetLoadFailValueName(rowName, data);
			return EResult.CellIsNull;
		}

		// Turns each two-character backslash-n sequence into a real newline, so a cell reading
		// Line1\nLine2 yields two lines.
		value = data.Replace("\\n", "\n");

		return EResult.Success;
	}

	public void Link() {

	}

	public string BuildValue() {
		return value;
	}

	public string BuildFullName(string name) {
		string				temp = parent.BuildFlyweightFullName(name);

		return temp + "." + this.name;
	}
	
	public void DebugBreak() {
		Break = true;
	}
}

//=====================================================================================================//

class Loader : Swift.Infra.NLanguage.NSheet.ILoader {

/// <summary>
/// Holds the records of one table type; Load fills it and Link walks it.
/// </summary>
private IContainer container;

private IExtend extend;

private Swift.Infra.NFlyweight.FileTable fileTable;

private Swift.Infra.NSheet.ISerializer serializer;

	/// <summary>
	/// Registers this loader under type in both FileList and BuildInFileList. A type that is
	/// already present makes Dictionary.Add throw, and that exception is traced and asserted.
	/// </summary>
	public Loader(IContainer container, string type, IExtend extend) {

		this.container = container;
		this.extend = extend;

		try {

			Swift.Infra.NLanguage.NSheet.Static.FileList.LoaderTree.Add(type, this);
			Swift.Infra.NLanguage.NSheet.Static.BuildInFileList.LoaderTree.Add(type, this);
		}
		catch(System.Exception exception) {
			Trace.WriteLine(exception.ToString());
			Trace.Assert(false);
		}
	}

	/// <summary>
	/// Builds one record per table row, and each value reads its own column with an empty prefix. A
	/// failing value is reported through ValueLoadFail, but the record is still inserted and
	/// OnAfterLoad still runs.
	/// </summary>
	public void Load(Swift.Infra.NLanguage.NSheet.Table table) {

		foreach(var value in table.DataSet) {

			AFlyweight					flyweight = container.Create();

			foreach(IValue iter in flyweight.ValueList) {

				EResult					result = iter.Load(value.Value, container, string.Empty);

				if(EResult.Success != result) {
					Swift.Infra.NLanguage.NSheet.Static.Error.ValueLoadFail(result.ToString());
				}
			}

			container.Insert(flyweight);

			if(null != extend) {
				extend.OnAfterLoad(flyweight, value.Value);
			}
		}
	}

	/// <summary>
	/// Links every value of every stored record and then calls OnAfterLink once. This must come
	/// after the Load of each table that an IndexRef points to.
	/// </summary>
	public void Link() {

		foreach(AFlyweight iterX in container) {

			foreach(IValue iterY in iterX.ValueList) {
				iterY.Link();
			}
		}

		if(null != extend) {
			extend.OnAfterLink();
		}
	}

	/// <summary>
	/// Validation here is only the extension hook, so nothing runs when extend is null.
	/// </summary>
	public void Validate() {

		if(null != extend) {
			extend.OnAfterValidate();
		}
	}

	public Swift.Infra.NSheet.ISerializer Serializer {
		get {
			return serializer;
		}
		set {
			serializer = value;
		}
	}

	/// <summary>
	/// Each call replaces the previous FileTable. Until the first call GetFileTable returns null,
	/// and FileList.Export and Import then use the serializer alone.
	/// </summary>
	public Swift.Infra.NFlyweight.FileTable OpenFileTable(Swift.Infra.NFlyweight.FileTable.Type type) {

		fileTable = new Swift.Infra.NFlyweight.FileTable(type, false);

		return fileTable;
	}

	public Swift.Infra.NFlyweight.FileTable GetFileTable() {
		return fileTable;
	}
}

//=====================================================================================================//

public class Register {

/// <summary>
/// Maps a strategy type name to a node; a name can be declared first and given its strategy later.
/// </summary>
private System.Collections.Generic.Dictionary<string, Node> tree = new System.Collections.Generic.Dictionary<string, Node>();

	public Register() {

	}

	/// <summary>
	/// Declares a name with an empty node; declaring the same name twice makes Dictionary.Add
	/// throw.
	/// </summary>
	public void Regist(string type) {

		tree.Add(type, new Node());
	}

	/// <summary>
	/// Attaches the strategy to the node for its Type. That Type must already be declared, or the
	/// indexer throws KeyNotFoundException, and the assertion allows only one strategy per name.
	/// </summary>
	public void Regist(IStrategy strategy) {

		Node					node = tree[strategy.Type];

		Trace.Assert(null == node.Strategy);

		node.Strategy = strategy;
	}

	/// <summary>
	/// Returns null both for an unknown name and for a declared name that has no strategy yet.
	/// </summary>
	public IStrategy Search(string type) {

		Node					node;
		bool					is_ = tree.TryGetValue(type, out node);

		if(!is_) {
			return null;
		}

		return node.Strategy;
	}

private class Node {

public IStrategy Strategy = null;

	public Node() {

	}
}
}

//=====================================================================================================//

static class Static {

/// <summary>
/// Maps a table type name, as given by FlyweightAttribute.Sort, to its container; IndexRef.Link
/// looks up targets here.
/// </summary>
private static System.Collections.Generic.Dictionary<string, IContainer> containerTree = new System.Collections.Generic.Dictionary<string, IContainer>();

	public static System.Collections.Generic.Dictionary<string, IContainer> ContainerTree {
		get {
			return containerTree;
		}
	}
}
}
