/*
 * Defines the UI table, whose rows describe a screen's index, code, resource paths, asset bundle,
 * asset, atlas code and a dynamic flag. After each row loads, a hook decides whether the row is
 * tied to an asset entry. Rows without an Asset value register their ResourcePath in the shared
 * asset container. Rows that name an Asset get no such entry. A lazily built singleton facade
 * holds the rows.
 */
using System;
using System.Collections.Generic;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Type = System.Type;

/// <summary>
/// 界面
/// </summary>
namespace ClientLogic.Table.NFlyweight.NUI
{
	public class UI
	{
		[Flyweight("Client.UI")]
		public class Flyweight : AFlyweight
		{
			/// <summary>
			/// 界面编号
			/// </summary>
			public Swift.Infra.NFlyweight.Index Index;
			/// <summary>
			/// 标识
			/// </summary>
			public Swift.Infra.NFlyweight.Code Code;
			/// <summary>
			/// 资源路径
			/// </summary>
			public Swift.Infra.NFlyweight.Text ResourcePath;
			/// <summary>
			/// 备用资源路径
			/// </summary>
			public Swift.Infra.NFlyweight.Text ResourcePath2;
			/// <summary>
			/// 资源包名称
			/// </summary>
			public Swift.Infra.NFlyweight.Text AssetBundle;
			/// <summary>
			/// 资源名称
			/// </summary>
			public Swift.Infra.NFlyweight.Text Asset;
			/// <summary>
			/// This is not a column. OnAfterLoad fills it from the shared asset container.
			/// </summary>
			public NBase.NObject.NFlyweight.Asset AssetFlyweight;
			/// <summary>
			/// 图集编号
			/// </summary>
			public Swift.Infra.NFlyweight.Text AtlasCode;
			/// <summary>
			/// 是否动态创建图集
			/// </summary>
			public Swift.Infra.NFlyweight.Bool Dynamic;

			public Flyweight()
			{
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.ResourcePath = new Swift.Infra.NFlyweight.Text("ResourcePath", this);
				this.ResourcePath.SetDefault(string.Empty);
				this.AssetBundle = new Swift.Infra.NFlyweight.Text("AssetBundle", this);
				this.AssetBundle.SetDefault(string.Empty);
				this.Asset = new Swift.Infra.NFlyweight.Text("Asset", this);
				this.Asset.SetDefault(string.Empty);
				this.AtlasCode = new Swift.Infra.NFlyweight.Text("AtlasCode", this);
				this.AtlasCode.SetDefault(string.Empty);
				// Unlike the text columns, Dynamic defaults to true, so a row that leaves it unset
				// counts as dynamic.
				this.Dynamic = new Swift.Infra.NFlyweight.Bool("Dynamic", this);
				this.Dynamic.SetDefault(true);
			}
		}

		class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
				var ui = flyweight as Flyweight;
				// A row with an empty Asset has its ResourcePath inserted into the asset
				// container, with false as the second argument, and keeps the result. A row that
				// names an Asset gets AssetFlyweight set to null. Later code can therefore test
				// AssetFlyweight for null to tell which path a row took.
				if (string.IsNullOrEmpty(ui.Asset.Value))
				{
					ui.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(ui.ResourcePath.Value, false);
				}
				else
				{
					ui.AssetFlyweight = null;
				}
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
		}

		public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
			}

			static Static instance = null;
			public static Static Instance
			{
				get
				{
					// The facade is built on first access and then reused.
					if (instance == null)
					{
						instance = new Static();
					}
					return instance;
				}
			}
		}
	}
}
