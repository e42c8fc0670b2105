/*
 * Defines the client-side item table: each sheet row becomes a Flyweight whose columns are bound
 * field objects, with optional sections for equipment, vehicles, effects, name tags, chat
 * balloons, megaphones, weather effects, karma scissors, pet equipment, rebirth flames and damage
 * skins. After rows load, Extend resolves sound and resource paths of the present sections into
 * asset entries. Serializer then writes every row into the binary file table as a fixed sequence:
 * base fields, then each section's null flag and data, then the logic part. CodeIndexContainer
 * reads a record back on demand by index or code into a BinaryFlyweight and its Binary* section
 * objects, caching the result under both keys. The write order in Serializer.Serialize and the
 * read order in CodeIndexContainer.Deserialize must stay identical, section by section and field
 * by field, or every later field is read from the wrong bytes.
 */
namespace ClientLogic.Table.NFlyweight.NItem
{
	using System.Collections.Generic;
	using Swift.Infra.NFlyweight;
	using UnityEngine;
	
	public class Item
	{
		/// <summary>
		/// Equipment section of an item row. Parts is required, while WeaponType and Grade are
		/// marked nullable, so rows may leave those columns blank.
		/// </summary>
		public class Equip : SubFlyweight
		{
			public Integer Level;
			public CodeRef<NItem.Parts.Flyweight> Parts;
			public CodeRef<NItem.WeaponType.Flyweight> WeaponType;
			public CodeRef<NItem.Grade.Flyweight> Grade;
			/// <summary>
			/// Concatenated two-character visual slot codes, read by VisualOffNodeList; defaults to
			/// empty, which yields an empty list.
			/// </summary>
			public Text VSlotCode;
			
			/// <summary>
			/// Built once on first access to VisualOffNodeList and then reused, so later changes to
			/// VSlotCode are not reflected.
			/// </summary>
			private List<ClientLogic.NXml.NCharacter.CharacterSetting.Node> visualOffNodeList;
			
			public Equip( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				Level = new Integer( "Level", this );
				Parts = new CodeRef<NItem.Parts.Flyweight>( "Parts", this );
				WeaponType = new CodeRef<NItem.WeaponType.Flyweight>( "WeaponType", this );
				WeaponType.SetNullable();
				Grade = new CodeRef<NItem.Grade.Flyweight>( "Grade", this );
				Grade.SetNullable();
				VSlotCode = new Text( "VSlotCode", this );
				VSlotCode.SetDefault( string.Empty );
			}
			
			/// <summary>
			/// Collects the character-setting nodes of every visual slot named in VSlotCode, in the
			/// order the codes appear. Each slot's whole NodeList is appended, so a node shared by
			/// two slots appears twice.
			/// </summary>
			public List<ClientLogic.NXml.NCharacter.CharacterSetting.Node> VisualOffNodeList
			{
				get
				{
					if( visualOffNodeList == null )
					{
						visualOffNodeList = new List<ClientLogic.NXml.NCharacter.CharacterSetting.Node>();
						
						// The empty list is cached before this return, so an empty code string is
						// not re-checked on later calls.
						if( string.IsNullOrEmpty( VSlotCode.Value ) )
							return visualOffNodeList;
							
						var code = VSlotCode.Value;
						
						// Splits the string into fixed two-character codes: "A1B2" gives "A1" at i
						// = 0 and "B2" at i = 2, each looked up in the VisualSlot container.
						for( var i = 0 ; i < code.Length ; i += 2 )
						{
							var c = code.Substring( i, 2 );
							var flyweight =
								ClientLogic.Table.NFlyweight.NCharacter.VisualSlot.Static.Instance.Container.SearchCode( c );
								
							// An unknown code is logged and skipped; the remaining codes are still
							// processed and the partial list is cached.
							if( flyweight == null )
							{
								Debug.Log( "VSlotCode Wrong Code " + c );
								continue;
							}
							
							foreach( var node in flyweight.NodeList )
								visualOffNodeList.Add( node );
						}
					}
					
					return visualOffNodeList;
				}
			}
		}
		
		/// <summary>
		/// Vehicle section; Code references a vehicle row and is stored in binary form as that
		/// row's index.
		/// </summary>
		public class Vehicle : SubFlyweight
		{
			public CodeRef<ClientLogic.Table.NFlyweight.NVehicle.Vehicle.Flyweight> Code;
			
			public Vehicle( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				Code = new CodeRef<ClientLogic.Table.NFlyweight.NVehicle.Vehicle.Flyweight>( "Code", this );
			}
		}
		
		/// <summary>
		/// Character effect section; like Vehicle, its reference is stored in binary form as an
		/// index and resolved lazily on read.
		/// </summary>
		public class CharacterEffect : SubFlyweight
		{
			public CodeRef<NItem.CharacterEffect.Flyweight> Code;
			
			public CharacterEffect( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				Code = new CodeRef<ClientLogic.Table.NFlyweight.NItem.CharacterEffect.Flyweight>( "Code", this );
			}
		}
		
		/// <summary>
		/// Medal, NamePlate and Title each hold only a NameTag reference, and their binary forms
		/// write it as the name tag's index.
		/// </summary>
		public class Medal : SubFlyweight
		{
			public CodeRef<ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight> NameTag;
			
			public Medal( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				NameTag = new CodeRef<ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight>( "NameTag", this );
			}
		}
		
		public class NamePlate : SubFlyweight
		{
			public CodeRef<ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight> NameTag;
			
			public NamePlate( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				NameTag = new CodeRef<ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight>( "NameTag", this );
			}
		}
		
		/// <summary>
		/// Chat balloon section; unlike the name-tag sections, its binary form stores the
		/// referenced code text, not an index.
		/// </summary>
		public class ChatBalloon : SubFlyweight
		{
			public CodeRef<ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight> Code;
			
			public ChatBalloon( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				Code = new CodeRef<ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight>( "Code", this );
			}
		}
		
		public class Title : SubFlyweight
		{
			public CodeRef<ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight> NameTag;
			
			public Title( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				NameTag = new CodeRef<ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight>( "NameTag", this );
			}
		}
		
		/// <summary>
		/// Megaphone section: display category, message colour code, an optional effect, three
		/// timing values that default to 0 when blank, and a chat icon name with a fixed default.
		/// </summary>
		public class Megaphone : SubFlyweight
		{
			public IndexRef<NEffect.Effect.Flyweight> EffectIndex;
			public Text Category;
			public Text MessageColorCode;
			public Integer AppearTime;
			public Integer WalkOutTime;
			public Integer PlayTime;
			public Text ChatIcon;
			
			public Megaphone( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				Category = new Text( "Category", this );
				MessageColorCode = new Text( "MessageColorCode", this );
				EffectIndex = new IndexRef<NEffect.Effect.Flyweight>( "EffectIndex", this );
				AppearTime = new Integer( "AppearTime", this );
				WalkOutTime = new Integer( "WalkOutTime", this );
				PlayTime = new Integer( "PlayTime", this );
				ChatIcon = new Text( "ChatIcon", this );
				
				// Only the effect reference may be blank; Category and MessageColorCode have no
				// default set here.
				EffectIndex.SetNullable();
				AppearTime.SetDefault( 0 );
				WalkOutTime.SetDefault( 0 );
				PlayTime.SetDefault( 0 );
				ChatIcon.SetDefault( "chat_talk_megapgone_icon" );
			}
		}
		
		/// <summary>
		/// Weather effect section. Its sound path is turned into an asset entry by OnAfterLoad, and
		/// BinaryWeatherEffect.Serialize writes that entry's path rather than SoundPath itself.
		/// </summary>
		public class WeatherEffect : SubFlyweight
		{
			public Bool IsRotation;
			public IndexRef<NEffect.Effect.Flyweight> EffectIndex;
			public Integer EffectMinSize;
			public Integer EffectMaxSize;
			public Integer Speed;
			public Integer EffectTimeLength;
			public Text Direction;
			public Text SoundPath;
			public NBase.NObject.NFlyweight.Asset SoundAssetFlyweight;
			public CodeRef<NBattle.Buff.Flyweight> BuffCode;
			public CodeRef<NFloatNotice.FloatNotice.Flyweight> FloatNoticeCode;
			public Text FloatNoticeMessage;
			
			public WeatherEffect( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				IsRotation = new Bool( "IsRotation", this );
				EffectIndex = new IndexRef<NEffect.Effect.Flyweight>( "EffectIndex", this );
				// The sheet columns are named "MinSize" and "MaxSize", while the fields carry an
				// Effect prefix.
				EffectMinSize = new Integer( "MinSize", this );
				EffectMaxSize = new Integer( "MaxSize", this );
				Speed = new Integer( "Speed", this );
				EffectTimeLength = new Integer( "EffectTimeLength", this );
				Direction = new Text( "Direction", this );
				SoundPath = new Text( "SoundPath", this );
				BuffCode = new CodeRef<NBattle.Buff.Flyweight>( "BuffCode", this );
				FloatNoticeCode = new CodeRef<NFloatNotice.FloatNotice.Flyweight>( "FloatNoticeCode", this );
				FloatNoticeMessage = new Text( "FloatNoticeMessage", this );
				
				// Both sizes fall back to 100 when the row leaves them blank; EffectIndex,
				// BuffCode and FloatNoticeCode may be blank.
				EffectMinSize.SetDefault( 100 );
				EffectMaxSize.SetDefault( 100 );
				EffectIndex.SetNullable();
				SoundPath.SetDefault( string.Empty );
				FloatNoticeCode.SetNullable();
				FloatNoticeMessage.SetDefault( string.Empty );
				BuffCode.SetNullable();
			}
			
			/// <summary>
			/// Called from Extend.OnAfterLoad for non-null sections. With an empty SoundPath no
			/// asset entry is created and SoundAssetFlyweight stays null, which the binary writer
			/// stores as an empty string.
			/// </summary>
			public void OnAfterLoad()
			{
				if( !string.IsNullOrEmpty( SoundPath.Value ) )
					SoundAssetFlyweight =
						NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( SoundPath.Value, true );
			}
		}
		
		/// <summary>
		/// Pet equipment section. Resource is converted to AssetFlyweight by Extend.OnAfterLoad,
		/// not by a method of this class.
		/// </summary>
		public class PetEquipSub : SubFlyweight
		{
			public Text Resource;
			public NBase.NObject.NFlyweight.Asset AssetFlyweight;
			
			public PetEquipSub( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				Resource = new Text( "Resource", this );
			}
		}
		
		/// <summary>
		/// Karma scissors section: a list of grade references plus an optional sound that
		/// OnAfterLoad turns into an asset entry.
		/// </summary>
		public class KarmaScissors : SubFlyweight
		{
			public Elements<GradeElements> GradeElements;
			public Text Sound;
			public NBase.NObject.NFlyweight.Asset SoundAssetFlyweight;
			
			public KarmaScissors( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				// Each element is read from the "Grade" group of the row; see GradeElements for
				// the per-element reference.
				GradeElements = new Elements<GradeElements>( "Grade", this );
				Sound = new Text( "Sound", this );
				
				Sound.SetDefault( string.Empty );
			}
			
			/// <summary>
			/// Same pattern as WeatherEffect.OnAfterLoad: an empty Sound leaves SoundAssetFlyweight
			/// null.
			/// </summary>
			public void OnAfterLoad()
			{
				if( !string.IsNullOrEmpty( Sound.Value ) )
					SoundAssetFlyweight =
						NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( Sound.Value, true );
			}
		}
		
		/// <summary>
		/// One entry of KarmaScissors.GradeElements, holding a single grade code reference.
		/// </summary>
		public class GradeElements : AElement
		{
			public CodeRef<NItem.Grade.Flyweight> Grade;
			
			public GradeElements()
			{
				Grade = new CodeRef<NItem.Grade.Flyweight>( "Grade", this );
			}
		}
		
		/// <summary>
		/// Rebirth flame section with an optional sound. Sound has no default set, unlike
		/// KarmaScissors.Sound.
		/// </summary>
		public class RebirthFlame : SubFlyweight
		{
			public Text Sound;
			public NBase.NObject.NFlyweight.Asset SoundAssetFlyweight;
			
			public RebirthFlame( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				Sound = new Text( "Sound", this );
			}
			
			/// <summary>
			/// Passes false as the second Insert argument, where WeatherEffect and KarmaScissors
			/// pass true.
			/// </summary>
			public void OnAfterLoad()
			{
				if( !string.IsNullOrEmpty( Sound.Value ) )
					SoundAssetFlyweight =
						NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( Sound.Value, false );
			}
		}
		
		public class DamageSkin : SubFlyweight
		{
			public CodeRef<ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight> Code;
			
			public DamageSkin( string name, AFlyweight flyweight )
				:
				base( name, flyweight )
			{
				Code = new CodeRef<ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight>( "Code", this );
			}
		}
		
		/// <summary>
		/// One item row of the "Client.Item" sheet. The constructor binds each field to its column
		/// name; every section, SortOrder and PartsSet are marked nullable, so a row fills only the
		/// sections its type uses.
		/// </summary>
		[Flyweight( "Client.Item" )]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;
			public StrategyRef Type;
			public Text Language;
			public Text Description;
			public Text IconName;
			public Text PreviewImage;
			public CodeRef<SortOrder.Flyweight> SortOrder;
			public CodeRef<NItem.PartsSet.Flyweight> PartsSet;
			public Equip Equip;
			public Vehicle Vehicle;
			public CharacterEffect CharacterEffect;
			public Medal Medal;
			public NamePlate NamePlate;
			public Title Title;
			public ChatBalloon ChatBalloon;
			public Megaphone Megaphone;
			public WeatherEffect WeatherEffect;
			public KarmaScissors KarmaScissors;
			public PetEquipSub PetEquip;
			public RebirthFlame RebirthFlame;
			public DamageSkin DamageSkin;
			
			public Text AssetBundle;
			public Text Asset;
			
			public Flyweight()
			{
				Code = new Code( "Code", this );
				Index = new Index( "Index", this );
				// The Type column is resolved through the TypeRegister filled in the Static
				// constructor, so Static.Instance is created here if it does not exist yet.
				Type = new StrategyRef( "Type", this, Item.Static.Instance.TypeRegister );
				IconName = new Text( "IconName", this );
				Description = new Text( "Description", this );
				Description.SetDefault( string.Empty );
				PreviewImage = new Text( "PreviewImage", this );
				PreviewImage.SetDefault( string.Empty );
				Language = new Text( "Language", this );
				
				// SortOrder and every sub-section may be absent; the binary writers check each
				// section's Null flag before writing its data.
				SortOrder = new CodeRef<SortOrder.Flyweight>( "SortOrder", this );
				SortOrder.SetNullable();
				Equip = new Equip( "Equip", this );
				Equip.SetNullable();
				Vehicle = new Vehicle( "Vehicle", this );
				Vehicle.SetNullable();
				CharacterEffect = new CharacterEffect( "CharacterEffect", this );
				CharacterEffect.SetNullable();
				Medal = new Medal( "Medal", this );
				Medal.SetNullable();
				NamePlate = new NamePlate( "NamePlate", this );
				NamePlate.SetNullable();
				Title = new Title( "Title", this );
				Title.SetNullable();
				ChatBalloon = new ChatBalloon( "ChatBalloon", this );
				ChatBalloon.SetNullable();
				Megaphone = new Megaphone( "Megaphone", this );
				Megaphone.SetNullable();
				WeatherEffect = new WeatherEffect( "WeatherEffect", this );
				WeatherEffect.SetNullable();
				KarmaScissors = new KarmaScissors( "KarmaScissors", this );
				KarmaScissors.SetNullable();
				PartsSet = new CodeRef<NItem.PartsSet.Flyweight>( "PartsSet", this );
				PartsSet.SetNullable();
				PetEquip = new PetEquipSub( "PetEquip", this );
				PetEquip.SetNullable();
				RebirthFlame = new RebirthFlame( "RebirthFlame", this );
				RebirthFlame.SetNullable();
				DamageSkin = new DamageSkin( "DamageSkin", this );
				DamageSkin.SetNullable();
			}
			
			/// <summary>
			/// Counterpart row in the logic table, taken from the base class's pair field; the
			/// as-cast yields null when the pair is missing or of another type.
			/// </summary>
			public Logic.NTable.NFlyweight.NItem.Item.Flyweight Logic
			{
				get
				{
					return pair as Logic.NTable.NFlyweight.NItem.Item.Flyweight;
				}
			}
		}
		
		/// <summary>
		/// Load hooks passed to the Facade by the Static constructor. Only OnAfterLoad does work:
		/// it resolves asset paths so Serializer can later write them.
		/// </summary>
		private class Extend : IExtend
		{
			public Extend()
			{
			}
			
			/// <summary>
			/// Skips every section whose Null flag is set, so assets are inserted only for sections
			/// the row actually fills. PetEquip is handled inline because PetEquipSub has no
			/// OnAfterLoad of its own.
			/// </summary>
			public void OnAfterLoad( Swift.Infra.NFlyweight.AFlyweight flyweight, Dictionary<string, string> row )
			{
				var s = flyweight as Item.Flyweight;
				
				if( !s.WeatherEffect.Null )
					s.WeatherEffect.OnAfterLoad();
				
				// Inserts Resource.Value without an empty-string check, unlike the sound paths
				// handled by the OnAfterLoad methods.
				if( !s.PetEquip.Null )
					s.PetEquip.AssetFlyweight =
						NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(
							s.PetEquip.Resource.Value, false );
				
				if( !s.KarmaScissors.Null )
					s.KarmaScissors.OnAfterLoad();
					
				if( !s.RebirthFlame.Null )
					s.RebirthFlame.OnAfterLoad();
			}
			
			/// <summary>
			/// The link and validate hooks do nothing for this table; Serializer.Validate carries
			/// the post-validation step.
			/// </summary>
			public void OnAfterLink()
			{
				
			}
			
			public void OnAfterValidate()
			{
				
			}
		}
		
		/// <summary>
		/// Binary counterpart of Equip. Deserialize resolves Parts, WeaponType and Grade eagerly
		/// from their codes, and VisualOffNodeList repeats Equip's two-character parsing on the
		/// plain VSlotCode string.
		/// </summary>
		public class BinaryEquip
		{
			public bool Null;
			public int Level;
			public Parts.Flyweight Parts;
			public WeaponType.Flyweight WeaponType;
			public Grade.Flyweight Grade;
			public string VSlotCode;
			
			private List<ClientLogic.NXml.NCharacter.CharacterSetting.Node> visualOffNodeList;
			
			public BinaryEquip()
			{
				
			}
			
			/// <summary>
			/// Same algorithm and caching as Equip.VisualOffNodeList: pairs of characters, unknown
			/// codes logged and skipped, the list built once.
			/// </summary>
			public List<ClientLogic.NXml.NCharacter.CharacterSetting.Node> VisualOffNodeList
			{
				get
				{
					if( visualOffNodeList == null )
					{
						visualOffNodeList = new List<ClientLogic.NXml.NCharacter.CharacterSetting.Node>();
						
						if( string.IsNullOrEmpty( VSlotCode ) )
							return visualOffNodeList;
							
						var code = VSlotCode;
						
						for( var i = 0 ; i < code.Length ; i += 2 )
						{
							var c = code.Substring( i, 2 );
							var flyweight =
								ClientLogic.Table.NFlyweight.NCharacter.VisualSlot.Static.Instance.Container.SearchCode( c );
								
							if( flyweight == null )
							{
								Debug.Log( "VSlotCode Wrong Code " + c );
								continue;
							}
							
							foreach( var node in flyweight.NodeList )
								visualOffNodeList.Add( node );
						}
					}
					
					return visualOffNodeList;
				}
			}
			
			/// <summary>
			/// Writes a bool null flag first. For a present section it then writes level, parts,
			/// weapon type, grade and slot codes in exactly the order Deserialize reads them.
			/// </summary>
			public static void Serialize( Equip flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				var level = flyweight.Level.Value;
				var parts = flyweight.Parts.Value;
				var weaponType = flyweight.WeaponType.Value;
				var grade = flyweight.Grade.Value;
				var vSlot = flyweight.VSlotCode.Value;
				writer.Write( level );
				writer.Write( parts );
				writer.Write( weaponType );
				writer.Write( grade );
				writer.Write( vSlot );
			}
			
			/// <summary>
			/// Reads the null flag written by Serialize. A null section stops here, leaving every
			/// other field at its default value.
			/// </summary>
			public static void Deserialize( BinaryEquip flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				int level;
				string parts;
				string weaponType;
				string grade;
				string vSlot;
				reader.Read( out level );
				reader.Read( out parts );
				reader.Read( out weaponType );
				reader.Read( out grade );
				reader.Read( out vSlot );
				
				flyweight.Level = level;
				// The three references are read as code strings and looked up immediately in their
				// sheet containers. A blank nullable reference round-trips as whatever value
				// Serialize wrote.
				flyweight.Parts = NItem.Parts.Static.Instance.Container.SearchCode( parts );
				flyweight.WeaponType = NItem.WeaponType.Static.Instance.Container.SearchCode( weaponType );
				flyweight.Grade = NItem.Grade.Static.Instance.Container.SearchCode( grade );
				flyweight.VSlotCode = vSlot;
			}
		}
		
		/// <summary>
		/// Binary counterpart of Vehicle. Deserialize stores only the vehicle index, and Code
		/// resolves it on first access.
		/// </summary>
		public class BinaryVehicle
		{
			public bool Null;
			public ushort index;
			private NVehicle.Vehicle.BinaryFlyweight code;
			
			public BinaryVehicle()
			{
				
			}
			
			/// <summary>
			/// Looks up the vehicle's binary record by index on first access and caches it. A
			/// failed lookup leaves code null, so the next access tries again.
			/// </summary>
			public NVehicle.Vehicle.BinaryFlyweight Code
			{
				get
				{
					if( code == null )
						code = NVehicle.Vehicle.Static.Instance.BinaryContainer.SearchIndex( index );
						
					return code;
				}
			}
			
			public static void Serialize( Vehicle flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				// A missing vehicle reference is written as index 0, so the reader cannot tell it
				// from a row whose index really is 0.
				var patternIndex = flyweight.Code.Flyweight == null ? (ushort)0 : flyweight.Code.Flyweight.Index.Value;
				
				writer.Write( patternIndex );
			}
			
			public static void Deserialize( BinaryVehicle flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				ushort patternIndex;
				reader.Read( out patternIndex );
				
				flyweight.index = patternIndex;
			}
		}
		
		/// <summary>
		/// Binary counterpart of CharacterEffect, built the same way as BinaryVehicle: index stored
		/// now, record resolved lazily.
		/// </summary>
		public class BinaryCharacterEffect
		{
			public bool Null;
			public ushort index;
			private ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight code;
			
			public BinaryCharacterEffect()
			{
				
			}
			
			public ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight Code
			{
				get
				{
					if( code == null )
						code = NItem.CharacterEffect.Static.Instance.BinaryContainer.SearchIndex( index );
						
					return code;
				}
			}
			
			public static void Serialize( CharacterEffect flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				var patternIndex = flyweight.Code.Flyweight == null ? (ushort)0 : flyweight.Code.Flyweight.Index.Value;
				
				writer.Write( patternIndex );
			}
			
			public static void Deserialize( BinaryCharacterEffect flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				ushort patternIndex;
				reader.Read( out patternIndex );
				
				flyweight.index = patternIndex;
			}
		}
		
		/// <summary>
		/// Binary counterpart of Medal. Unlike BinaryVehicle, it resolves the name tag from its
		/// index during Deserialize.
		/// </summary>
		public class BinaryMedal
		{
			public bool Null;
			public NNameTag.NameTag.Flyweight NameTag;
			
			public BinaryMedal()
			{
				
			}
			
			public static void Serialize( Medal flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				// A missing name tag is written as index 0.
				var nameTagIndex = flyweight.NameTag.Flyweight == null ? (ushort)0 : flyweight.NameTag.Flyweight.Index.Value;
				
				writer.Write( nameTagIndex );
			}
			
			public static void Deserialize( BinaryMedal flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				ushort nameTagIndex;
				reader.Read( out nameTagIndex );
				
				flyweight.NameTag = NNameTag.NameTag.Static.Instance.Container.SearchIndex( nameTagIndex );
			}
		}
		
		/// <summary>
		/// Same layout as BinaryMedal: null flag, then a name tag index written as 0 when the
		/// reference is missing.
		/// </summary>
		public class BinaryNamePlate
		{
			public bool Null;
			public NNameTag.NameTag.Flyweight NameTag;
			
			public BinaryNamePlate()
			{
				
			}
			
			public static void Serialize( NamePlate flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				var nameTagIndex = flyweight.NameTag.Flyweight == null ? (ushort)0 : flyweight.NameTag.Flyweight.Index.Value;
				
				writer.Write( nameTagIndex );
			}
			
			public static void Deserialize( BinaryNamePlate flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				ushort nameTagIndex;
				reader.Read( out nameTagIndex );
				
				flyweight.NameTag = NNameTag.NameTag.Static.Instance.Container.SearchIndex( nameTagIndex );
			}
		}
		
		/// <summary>
		/// Binary counterpart of ChatBalloon. The code text is written as is and looked up by code
		/// when read.
		/// </summary>
		public class BinaryChatBalloon
		{
			public bool Null;
			public NChatBalloon.ChatBalloon.Flyweight Code;
			
			public BinaryChatBalloon()
			{
				
			}
			
			public static void Serialize( ChatBalloon flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;

				writer.Write( flyweight.Code.Value );
			}
			
			public static void Deserialize( BinaryChatBalloon flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				string code;
				reader.Read( out code );
				
				flyweight.Code = NChatBalloon.ChatBalloon.Static.Instance.Container.SearchCode( code );
			}
		}
		
		/// <summary>
		/// Same layout as BinaryMedal and BinaryNamePlate.
		/// </summary>
		public class BinaryTitle
		{
			public bool Null;
			public NNameTag.NameTag.Flyweight NameTag;
			
			public BinaryTitle()
			{
				
			}
			
			public static void Serialize( Title flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				var nameTagIndex = flyweight.NameTag.Flyweight == null ? (ushort)0 : flyweight.NameTag.Flyweight.Index.Value;
				
				writer.Write( nameTagIndex );
			}
			
			public static void Deserialize( BinaryTitle flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				ushort nameTagIndex;
				reader.Read( out nameTagIndex );
				
				flyweight.NameTag = NNameTag.NameTag.Static.Instance.Container.SearchIndex( nameTagIndex );
			}
		}
		
		/// <summary>
		/// Binary counterpart of Megaphone. Plain values are copied, and the effect is kept as
		/// FxIndex until EffectIndex is first read.
		/// </summary>
		public class BinaryMegaphone
		{
			public bool Null;
			public string Category;
			public string MessageColorCode;
			public int AppearTime;
			public int WalkOutTime;
			public int PlayTime;
			public ushort FxIndex;
			public string ChatIcon;
			
			private NEffect.Effect.BinaryFlyweight effectIndex;
			
			public BinaryMegaphone()
			{
				
			}
			
			/// <summary>
			/// Resolves FxIndex against the effect binary container on first access and caches the
			/// result; a null result is looked up again next time.
			/// </summary>
			public NEffect.Effect.BinaryFlyweight EffectIndex
			{
				get
				{
					if( effectIndex == null )
						effectIndex = NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex( FxIndex );
						
					return effectIndex;
				}
			}
			
			public static void Serialize( Megaphone flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				var category = flyweight.Category.Value;
				var messageColorCode = flyweight.MessageColorCode.Value;
				var appearTime = flyweight.AppearTime.Value;
				var walkOutTime = flyweight.WalkOutTime.Value;
				var playTime = flyweight.PlayTime.Value;
				
				// A missing effect is written as index 0. The chat icon is written after the
				// effect index, matching the read order in Deserialize.
				var effectIndex = flyweight.EffectIndex.Flyweight == null ? (ushort)0 : flyweight.EffectIndex.Flyweight.Index.Value;
				var chatIcon = flyweight.ChatIcon.Value;
				
				writer.Write( category );
				writer.Write( messageColorCode );
				writer.Write( appearTime );
				writer.Write( walkOutTime );
				writer.Write( playTime );
				writer.Write( effectIndex );
				
				writer.Write( chatIcon );
			}
			
			public static void Deserialize( BinaryMegaphone flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				string category;
				string messageColorCode;
				int appearTime;
				int walkOutTime;
				int playTime;
				ushort fxIndex;
				string chatIcon;
				reader.Read( out category );
				reader.Read( out messageColorCode );
				reader.Read( out appearTime );
				reader.Read( out walkOutTime );
				reader.Read( out playTime );
				reader.Read( out fxIndex );
				reader.Read( out chatIcon );

				flyweight.Category = category;
				flyweight.MessageColorCode = messageColorCode;
				flyweight.AppearTime = appearTime;
				flyweight.WalkOutTime = walkOutTime;
				flyweight.PlayTime = playTime;
				flyweight.FxIndex = fxIndex;
				flyweight.ChatIcon = chatIcon;
			}
		}
		
		/// <summary>
		/// Binary counterpart of WeatherEffect. Buff and float notice are resolved by index while
		/// reading, the effect only lazily through EffectIndex, and the sound is rebuilt as an
		/// asset entry from its stored path.
		/// </summary>
		public class BinaryWeatherEffect
		{
			public bool Null;
			public bool IsRotation;
			public int EffectMinSize;
			public int EffectMaxSize;
			public int Speed;
			public int EffectTimeLength;
			public string Direction;
			public string FloatNoticeMessage;
			public NBase.NObject.NFlyweight.Asset SoundAssetFlyweight;
			public NBattle.Buff.Flyweight BuffCode;
			public NFloatNotice.FloatNotice.Flyweight FloatNoticeCode;
			public ushort FxIndex;
			
			private NEffect.Effect.BinaryFlyweight effectIndex;

			public BinaryWeatherEffect()
			{
				
			}
			
			public NEffect.Effect.BinaryFlyweight EffectIndex
			{
				get
				{
					if( effectIndex == null )
						effectIndex = NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex( FxIndex );
						
					return effectIndex;
				}
			}
			
			public static void Serialize( WeatherEffect flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				// Plain values are written first, in the same order Deserialize reads them,
				// followed by the sound path and the three references.
				var isRotation = flyweight.IsRotation.Value;
				var effectMinSize = flyweight.EffectMinSize.Value;
				var effectMaxSize = flyweight.EffectMaxSize.Value;
				var speed = flyweight.Speed.Value;
				var effectTimeLength = flyweight.EffectTimeLength.Value;
				var direction = flyweight.Direction.Value;
				var floatNoticeMessage = flyweight.FloatNoticeMessage.Value;
				
				writer.Write( isRotation );
				writer.Write( effectMinSize );
				writer.Write( effectMaxSize );
				writer.Write( speed );
				writer.Write( effectTimeLength );
				writer.Write( direction );
				writer.Write( floatNoticeMessage );  
				
				// Writes the path of the asset entry created in OnAfterLoad, or an empty string
				// when no sound was set, so Extend.OnAfterLoad must run before serialization for
				// the sound to be kept.
				var soundAssetName = flyweight.SoundAssetFlyweight == null ? string.Empty : flyweight.SoundAssetFlyweight.Path;
				// Missing buff, float notice and effect references are each written as 0.
				var buffCode = flyweight.BuffCode.Flyweight == null ? (ushort)0 : (ushort)flyweight.BuffCode.Flyweight.Index.Value;
				var floatNoticeCode = flyweight.FloatNoticeCode.Flyweight == null ? (ushort)0 : flyweight.FloatNoticeCode.Flyweight.Index.Value;
				var effectIndex = flyweight.EffectIndex.Flyweight == null ? (ushort)0 : flyweight.EffectIndex.Flyweight.Index.Value;

				writer.Write( soundAssetName );
				writer.Write( buffCode );
				writer.Write( floatNoticeCode );
				writer.Write( effectIndex );
			}
			
			public static void Deserialize( BinaryWeatherEffect flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
                reader.Read(out isNull);

				flyweight.Null = isNull;

				if (flyweight.Null)
				    return;

				bool isRotation;
				int effectMinSize;
				int effectMaxSize;
				int speed;
				int effectTimeLength;
				string direction;
				string floatNoticeMessage;                
                reader.Read(out isRotation);
                reader.Read(out effectMinSize);
				reader.Read(out effectMaxSize);
				reader.Read(out speed);
				reader.Read(out effectTimeLength);
				reader.Read(out direction);
				reader.Read(out floatNoticeMessage);

                flyweight.IsRotation = isRotation;
                flyweight.EffectMinSize = effectMinSize;
				flyweight.EffectMaxSize = effectMaxSize;
				flyweight.Speed = speed;
				flyweight.EffectTimeLength = effectTimeLength;
				flyweight.Direction = direction;
				flyweight.FloatNoticeMessage = floatNoticeMessage;
				
				string soundAssetName;
				ushort buffCode;
				ushort floatNoticeCode;
				ushort effectIndex;

				reader.Read( out soundAssetName );
				reader.Read( out buffCode );
				reader.Read( out floatNoticeCode );
				reader.Read( out effectIndex );

				// Insert is called with whatever path was stored, including the empty string
				// written for a missing sound.
				flyweight.SoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( soundAssetName, true );
				flyweight.BuffCode = NBattle.Buff.Static.Instance.Container.SearchIndex( buffCode );
				flyweight.FloatNoticeCode = NFloatNotice.FloatNotice.Static.Instance.Container.SearchIndex( floatNoticeCode );
				flyweight.FxIndex = effectIndex;
			}
		}
		
		/// <summary>
		/// Binary counterpart of PetEquipSub; only the resource asset path is stored.
		/// </summary>
		public class BinaryPetEquipSub
		{
			public bool Null;
			public NBase.NObject.NFlyweight.Asset AssetFlyweight;
			
			public BinaryPetEquipSub()
			{
				
			}
			
			public static void Serialize( PetEquipSub flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
					
				// Despite the variable name, this is the pet equipment resource path set by
				// Extend.OnAfterLoad, or an empty string if none was set.
				var soundAssetName = flyweight.AssetFlyweight == null ? string.Empty : flyweight.AssetFlyweight.Path;
				writer.Write( soundAssetName );
			}
			
			public static void Deserialize( BinaryPetEquipSub flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				string soundAssetName;
				reader.Read( out soundAssetName );
				
				flyweight.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( soundAssetName, false );
			}
		}
		
		/// <summary>
		/// Binary counterpart of KarmaScissors: the grade list is stored as a count followed by
		/// that many grade codes, then the sound path.
		/// </summary>
		public class BinaryKarmaScissors
		{
			public bool Null;
			public NBase.NObject.NFlyweight.Asset SoundAssetFlyweight;
			
			/// <summary>
			/// Deserialize appends to this list, so each instance should be filled only once.
			/// </summary>
			public List<NItem.Grade.Flyweight> GradeElements = new List<Grade.Flyweight>();
			
			public BinaryKarmaScissors()
			{
				
			}
			
			public static void Serialize( KarmaScissors flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
				
				// The count is written as an int before the keys so Deserialize knows how many
				// strings to read; with zero grades only the count and the sound path follow.
				var gradeCount = flyweight.GradeElements.Count;
				writer.Write( gradeCount );
				
				foreach( var grade in flyweight.GradeElements )
				{
					var gradeKey = grade.Grade.Value;
					writer.Write( gradeKey );
				}
				
				var soundAssetName = flyweight.SoundAssetFlyweight == null ? string.Empty : flyweight.SoundAssetFlyweight.Path;
				
				writer.Write( soundAssetName );
			}
			
			public static void Deserialize( BinaryKarmaScissors flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
					
				var gradeCount = 0;
				
				reader.Read( out gradeCount );
				
				// Reads gradeCount codes and appends each lookup result in stored order; for
				// example, a count of 2 reads two strings before the sound path.
				for( var i = 0 ; i < gradeCount ; ++i )
				{
					string gradeKey;
					reader.Read( out gradeKey );
					var grade = NItem.Grade.Static.Instance.Container.SearchCode( gradeKey );
					flyweight.GradeElements.Add( grade );
				}
				
				string soundAssetName;
                
				reader.Read( out soundAssetName );
				
				flyweight.SoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( soundAssetName, true );
			}
		}
		
		/// <summary>
		/// Binary counterpart of RebirthFlame; only the sound asset path is stored.
		/// </summary>
		public class BinaryRebirthFlame
		{
			public bool Null;
			public NBase.NObject.NFlyweight.Asset SoundAssetFlyweight;
			
			public BinaryRebirthFlame()
			{
				
			}
			
			public static void Serialize( RebirthFlame flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				
				if( isNull )
					return;
				
				var soundAssetName = flyweight.SoundAssetFlyweight == null ? string.Empty : flyweight.SoundAssetFlyweight.Path;
				
                writer.Write( soundAssetName );
			}
			
			public static void Deserialize( BinaryRebirthFlame flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				
				flyweight.Null = isNull;
				
				if( flyweight.Null )
					return;
					
				string soundAssetName;
				reader.Read( out soundAssetName );
				
				flyweight.SoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( soundAssetName, true );
			}
		}
		
		/// <summary>
		/// Binary counterpart of DamageSkin; the skin is stored by code and resolved while reading.
		/// </summary>
		public class BinaryDamageSkin
		{
			public bool Null;
			public NItem.DamageSkin.Flyweight SkinFlyweight;
			
			public BinaryDamageSkin()
			{
				
			}
			
			public static void Serialize( DamageSkin flyweight, Swift.Infra.IO.AWriter writer )
			{
				var isNull = flyweight.Null;
				writer.Write( isNull );
				if( isNull )
					return;
				
				writer.Write( flyweight.Code.Value );
			}
			
			public static void Deserialize( BinaryDamageSkin flyweight, Swift.Infra.IO.AReader reader )
			{
				bool isNull;
				reader.Read( out isNull );
				flyweight.Null = isNull;
				if( flyweight.Null )
					return;
					
				string code;
				reader.Read( out code );
				
				// An unknown skin code is reported through the sheet validation error channel;
				// SkinFlyweight is left null.
				flyweight.SkinFlyweight = NItem.DamageSkin.Static.Instance.Container.SearchCode( code );
                if (flyweight.SkinFlyweight == null)
                    Swift.Infra.NSheet.Static.Error.ValidateFail("DamageSkin is not exist : " + code);
			}
		}
		
		/// <summary>
		/// Read-only item record rebuilt from the binary file table by CodeIndexContainer. Every
		/// section object exists from construction, and each section's Null field tells whether the
		/// row filled it.
		/// </summary>
		public class BinaryFlyweight
		{
			public string Code;
			public ushort Index;
			public Swift.Infra.NFlyweight.IStrategy Type;
			/// <summary>
			/// Resolved from the same type text as Type, but through NewTypeRegister.
			/// </summary>
			public Swift.Infra.NFlyweight.IStrategy NewType;
			public string Language;
			public string Description;
			public string IconName;
			public string PreviewImage;
			public NItem.SortOrder.Flyweight SortOrder;
			
			/// <summary>
			/// Only the parts set index is stored; BinaryPartsSet resolves it on first access.
			/// </summary>
			public ushort PartsSetIndex;
			private NItem.PartsSet.BinaryFlyweight binaryPartsSet;
			
			public BinaryEquip Equip = new BinaryEquip();
			public BinaryVehicle Vehicle = new BinaryVehicle();
			public BinaryCharacterEffect CharacterEffect = new BinaryCharacterEffect();
			public BinaryMedal Medal = new BinaryMedal();
			public BinaryNamePlate NamePlate = new BinaryNamePlate();
			public BinaryTitle Title = new BinaryTitle();
			public BinaryChatBalloon ChatBalloon = new BinaryChatBalloon();
			public BinaryMegaphone Megaphone = new BinaryMegaphone();
			public BinaryWeatherEffect WeatherEffect = new BinaryWeatherEffect();
			public BinaryKarmaScissors KarmaScissors = new BinaryKarmaScissors();
			public BinaryPetEquipSub PetEquip = new BinaryPetEquipSub();
			public BinaryRebirthFlame RebirthFlame = new BinaryRebirthFlame();
			public BinaryDamageSkin DamageSkin = new BinaryDamageSkin();
			
			/// <summary>
			/// The logic-side binary record is created together with this one, and the constructor
			/// points its pair field back here.
			/// </summary>
			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight();
			
			public BinaryFlyweight()
			{
				Logic.pair = this;
			}
			
			/// <summary>
			/// Looks the parts set up in the PartsSet index tree on first access. If the index is
			/// absent, TryGetValue leaves the field null and later accesses look again.
			/// </summary>
			public NItem.PartsSet.BinaryFlyweight BinaryPartsSet
			{
				get
				{
					if( binaryPartsSet == null )
					{
						var tree = NItem.PartsSet.Static.Instance.IndexTree;
						
						tree.TryGetValue( PartsSetIndex, out binaryPartsSet );
					}
					
					return binaryPartsSet;
				}
			}
		}
		
		/// <summary>
		/// Writes the loaded item table into the binary file table. Deserialize and Link are empty,
		/// because reading happens lazily through CodeIndexContainer.
		/// </summary>
		public class Serializer : Swift.Infra.NSheet.ISerializer
		{
			public Serializer()
			{
				
			}
			
			/// <summary>
			/// The writer argument is not used; every record goes into the file table owned by
			/// BinaryContainer. Each row is written as its base fields, then thirteen sections in
			/// fixed order, then the logic record, and CodeIndexContainer.Deserialize must read
			/// them back in the same order.
			/// </summary>
			public void Serialize( Swift.Infra.IO.AWriter writerOld )
			{
				var fileTable = Item.Static.Instance.BinaryContainer.FileTable;
				
				foreach( var t in Item.Static.Instance.Container )
				{
					var flyweight = t as Item.Flyweight;
					var code = flyweight.Code.Value;
					var index = flyweight.Index.Value;
					// The type is written as its text, so the reader can resolve it again through
					// both registers.
					var type = flyweight.Type.Text;
					var language = flyweight.Language.Value;
					var description = flyweight.Description.Value;
					var iconName = flyweight.IconName.Value;
					var sortOrder = flyweight.SortOrder.Value;
					// A missing parts set is written as index 0.
					var partsSetIndex = flyweight.PartsSet.Flyweight == null ? (ushort)0 : flyweight.PartsSet.Flyweight.Index.Value;
					var previewImageFileName = flyweight.PreviewImage.Value;
					
					// AddWrite is given both index and code; CodeIndexContainer later asks this
					// file table for a reader by either key.
					fileTable.AddWrite( index, code );
					fileTable.Write( code );
					fileTable.Write( index );
					fileTable.Write( type );
					fileTable.Write( language );
					fileTable.Write( description );
					fileTable.Write( iconName );
					fileTable.Write( sortOrder );
					fileTable.Write( partsSetIndex );
					fileTable.Write( previewImageFileName );
				//EQUIP
					BinaryEquip.Serialize( flyweight.Equip, fileTable );
				//VEHICLE
					BinaryVehicle.Serialize( flyweight.Vehicle, fileTable );
				//EFFECT
					BinaryCharacterEffect.Serialize( flyweight.CharacterEffect, fileTable );
				//MEDAL
					BinaryMedal.Serialize( flyweight.Medal, fileTable );
				//NAMEPLATE
					BinaryNamePlate.Serialize( flyweight.NamePlate, fileTable );
				//TITLE
					BinaryTitle.Serialize( flyweight.Title, fileTable );
				//CHATBALLOON
					BinaryChatBalloon.Serialize( flyweight.ChatBalloon, fileTable );
				//MEGAPHONE
					BinaryMegaphone.Serialize( flyweight.Megaphone, fileTable );
				//WEATHER
					BinaryWeatherEffect.Serialize( flyweight.WeatherEffect, fileTable );
				//KarmaScissors
					BinaryKarmaScissors.Serialize( flyweight.KarmaScissors, fileTable );
				//Pet Equip Sub
					BinaryPetEquipSub.Serialize( flyweight.PetEquip, fileTable );
					BinaryRebirthFlame.Serialize( flyweight.RebirthFlame, fileTable );
				//DamageSkin Sub
					BinaryDamageSkin.Serialize( flyweight.DamageSkin, fileTable );
				//// logic serialize
					Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight.Serialize( flyweight.Logic, fileTable );
				}
			}
			
			public void Deserialize( Swift.Infra.IO.AReader reader )
			{
				
			}
			
			public void Link()
			{
				
			}
			
			/// <summary>
			/// After validation, asks the shop list to refresh its links, which runs once this
			/// table has been processed.
			/// </summary>
			public void Validate()
			{
				ClientLogic.Table.NFlyweight.NShop.ShopList.Static.Instance.UpdateLink();
			}
		}
		
		/// <summary>
		/// Facade for the item table, created lazily as a single instance. It owns the type
		/// registers, the binary container and the serializer.
		/// </summary>
		public class Static : Swift.Infra.NFlyweight.Facade<Item.Flyweight>
		{
			private static Static instance = null;
			
			public static Static Instance
			{
				get
				{
					if( instance == null )
						instance = new Static();
						
					return instance;
				}
			}
			
			/// <summary>
			/// Type names a row may use in its Type column; Flyweight binds its Type field to this
			/// register, and CodeIndexContainer resolves stored type text through it.
			/// </summary>
			public Swift.Infra.NFlyweight.Register TypeRegister = new Swift.Infra.NFlyweight.Register();
			public Swift.Infra.NFlyweight.Register NewTypeRegister = new Swift.Infra.NFlyweight.Register();
			/// <summary>
			/// Set only in the constructor and used both to write records (Serializer) and to read
			/// them (SearchIndex and SearchCode).
			/// </summary>
			public CodeIndexContainer BinaryContainer
			{
				get;
				private set;
			}
			
			/// <summary>
			/// Runs on the first access to Instance. The order matters: registers are filled before
			/// rows can resolve their types, the container is paired with the logic table's
			/// container, and the binary container and serializer are set last.
			/// </summary>
			public Static()
				: base( new Extend() )
			{
				TypeRegister.Regist( "Equip" );
				TypeRegister.Regist( "EquipCash" );
				TypeRegister.Regist( "Etc" );
				TypeRegister.Regist( "Megaphone" );
				TypeRegister.Regist( "WeatherEffect" );
				TypeRegister.Regist( "KarmaScissors" );
				TypeRegister.Regist( "Pet" );
				TypeRegister.Regist( "PetEquip" );
				TypeRegister.Regist( "PetFeed" );
				TypeRegister.Regist( "Potion" );
				TypeRegister.Regist( "Raw" );
				TypeRegister.Regist( "Return" );
				TypeRegister.Regist( "Vehicle" );
				TypeRegister.Regist( "Warp" );
				TypeRegister.Regist( "Teleport" );
				TypeRegister.Regist( "RebirthFlame" );
				TypeRegister.Regist( "BuffPotion" );
				TypeRegister.Regist( "FeverBuffPotion" );
				TypeRegister.Regist( "AutoHuntPotion" );
				TypeRegister.Regist( "Ticket" );
				TypeRegister.Regist( "SkillPotion" );
				TypeRegister.Regist( "Elixir" );
				TypeRegister.Regist( "PackageItems" );
				TypeRegister.Regist( "Box" );
				
				// Carries the same names in the same order as TypeRegister;
				// BinaryFlyweight.NewType is resolved through it.
				NewTypeRegister.Regist( "Equip" );
				NewTypeRegister.Regist( "EquipCash" );
				NewTypeRegister.Regist( "Etc" );
				NewTypeRegister.Regist( "Megaphone" );
				NewTypeRegister.Regist( "WeatherEffect" );
				NewTypeRegister.Regist( "KarmaScissors" );
				NewTypeRegister.Regist( "Pet" );
				NewTypeRegister.Regist( "PetEquip" );
				NewTypeRegister.Regist( "PetFeed" );
				NewTypeRegister.Regist( "Potion" );
				NewTypeRegister.Regist( "Raw" );
				NewTypeRegister.Regist( "Return" );
				NewTypeRegister.Regist( "Vehicle" );
				NewTypeRegister.Regist( "Warp" );
				NewTypeRegister.Regist( "Teleport" );
				NewTypeRegister.Regist( "RebirthFlame" );
				NewTypeRegister.Regist( "BuffPotion" );
				NewTypeRegister.Regist( "FeverBuffPotion" );
				NewTypeRegister.Regist( "AutoHuntPotion" );
				NewTypeRegister.Regist( "Ticket" );
				NewTypeRegister.Regist( "SkillPotion" );
				NewTypeRegister.Regist( "Elixir" );
				NewTypeRegister.Regist( "PackageItems" );
				NewTypeRegister.Regist( "Box" );
				
				// Pairs this container with the logic item container, which the Flyweight.Logic
				// property depends on.
				Container.Pair = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.Container;
				// The opened file table is shared by writing and reading; see CodeIndexContainer.
				BinaryContainer =
					new CodeIndexContainer(
						OpenFileTable( Swift.Infra.NFlyweight.FileTable.Type.Both,
									   false ) );
									   
				SetSerializer( new Serializer() );
			}
			
			/// <summary>
			/// Lazy reader over the binary file table. A record is deserialized the first time it
			/// is asked for, by index or by code, and is then cached in both dictionaries.
			/// </summary>
			public class CodeIndexContainer
			{
				private Dictionary<ushort,BinaryFlyweight> indexTree = new Dictionary<ushort, BinaryFlyweight>();
				private Dictionary<string,BinaryFlyweight> codeTree = new Dictionary<string, BinaryFlyweight>();
				
				public CodeIndexContainer( Swift.Infra.NFlyweight.FileTable fileTable )
				{
					FileTable = fileTable;
				}
				
				public Swift.Infra.NFlyweight.FileTable FileTable{ get; private set; }
				
				/// <summary>
				/// The int is truncated to ushort before lookup; for example, 65537 becomes 1.
				/// </summary>
				public BinaryFlyweight SearchIndex( int index )
				{
					return SearchIndex( (ushort)index );
				}
				
				/// <summary>
				/// Returns the cached record when present. Otherwise it asks the file table for a
				/// reader at this index; a null reader means no record, and that null is returned
				/// without caching.
				/// </summary>
				public BinaryFlyweight SearchIndex( ushort index )
				{
					BinaryFlyweight flyweight;
					var success = indexTree.TryGetValue( index, out flyweight );
					
					if( success )
						return flyweight;
						
					// Deserialize both fills the new record and adds it to indexTree and codeTree,
					// so later lookups by either key hit the cache.
					var reader = FileTable.GetReader( index );
					
					if( reader == null )
						return null;
						
					flyweight = new BinaryFlyweight();
					
					Deserialize( flyweight, reader );
					
					return flyweight;
				}
				
				/// <summary>
				/// Same as SearchIndex but keyed by code text, reading through the file table's
				/// code-keyed reader.
				/// </summary>
				public BinaryFlyweight SearchCode( string code )
				{
					BinaryFlyweight flyweight;
					var success = codeTree.TryGetValue( code, out flyweight );
					
					if( success )
						return flyweight;
						
					var reader = FileTable.GetReader( code );
					
					if( reader == null )
						return null;
						
					flyweight = new BinaryFlyweight();
					
					Deserialize( flyweight, reader );
					
					return flyweight;
				}
				
				/// <summary>
				/// Reads one record in the exact order Serializer.Serialize wrote it: nine base
				/// fields, each section in turn, then the logic record. References are resolved
				/// here through other tables' containers, so those tables must be available when
				/// the first item is looked up.
				/// </summary>
				private void Deserialize( BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader )
				{
					string code;
					ushort index;
					string type;
					string language;
					string description;
					string iconName;
					string sortOrder;
					ushort partsSetIndex;
					string previewImageFileName;
					var f = flyweight;
				
					reader.Read( out code );
					reader.Read( out index );
					reader.Read( out type );
					reader.Read( out language );
					reader.Read( out description );
					reader.Read( out iconName );
					reader.Read( out sortOrder );
					reader.Read( out partsSetIndex );
					reader.Read( out previewImageFileName );
					
					f.Code = code;
					f.Index = index;
					// The same stored text is resolved through both registers, filling Type and
					// NewType.
					f.Type = Item.Static.Instance.TypeRegister.Search( type );
					f.NewType = Item.Static.Instance.NewTypeRegister.Search( type );
					f.Language = language;
					f.Description = description;
					f.IconName = iconName;
					// The sort order is stored as code text and resolved immediately, while the
					// parts set stays an index for BinaryPartsSet to resolve later.
					f.SortOrder = SortOrder.Static.Instance.Container.SearchCode( sortOrder );
					f.PartsSetIndex = partsSetIndex;
					f.PreviewImage = previewImageFileName;
				//equip
					BinaryEquip.Deserialize( f.Equip, reader );					
				//vehicle
					BinaryVehicle.Deserialize( f.Vehicle, reader );
				//effect
					BinaryCharacterEffect.Deserialize( f.CharacterEffect, reader );
				//medal
					BinaryMedal.Deserialize( f.Medal, reader );
				//nameplate
					BinaryNamePlate.Deserialize( f.NamePlate, reader );
				//title
					BinaryTitle.Deserialize( f.Title, reader );
				//chatBalloon
					BinaryChatBalloon.Deserialize( f.ChatBalloon, reader );
				//megaphone
					BinaryMegaphone.Deserialize( f.Megaphone, reader );
				//weather effect
					BinaryWeatherEffect.Deserialize( f.WeatherEffect, reader );
				//KarmaScissors
					BinaryKarmaScissors.Deserialize( f.KarmaScissors, reader );
				//PetEquip
					BinaryPetEquipSub.Deserialize( f.PetEquip, reader );
					BinaryRebirthFlame.Deserialize( f.RebirthFlame, reader );
				//DamageSkin
					BinaryDamageSkin.Deserialize( f.DamageSkin, reader );
				//logic
					f.Logic.Code = f.Code;
					f.Logic.Index = f.Index;
					Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight.Deserialize( f.Logic, reader );
					
					// The record is cached under both keys only after every section and the logic
					// part have been read.
					indexTree.Add( index, f );
					codeTree.Add( code, f );
				}
			}
		}
	}
}
