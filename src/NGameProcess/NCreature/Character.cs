/*
 * Builds and refreshes how player-character creatures are drawn, for both field actors and UI
 * preview actors. The factory methods create a Creature, attach it to a GameObject and build its
 * player group. They then collect job, gender, six customization choices and a suit item list from
 * an agent, a saved view, a job default or draw data. The update methods change one choice or the
 * whole set on an existing creature. Every path ends in setResource, which layers all choices into
 * one node-to-asset map. It compares that map with the previous one and clears or sets only the
 * nodes that changed, at a priority that depends on the caller.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NBase;
using NBase.NObject;
using NGameObject.NObject;
using ClientLogic.Table.NFlyweight.NCharacter;
using ClientLogic.Table.NFlyweight.NCustomize;
using ClientLogic.Table.NFlyweight.NItemLayer;
using ClientLogic.Table.NFlyweight.NVehicle;
using static Logic.Static;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NCreature
{
	/// <summary>
	/// Holds no state of its own. Each method reads or writes a Creature's DrawData and finishes in
	/// setResource, where the layering and the per-node comparison happen.
	/// </summary>
	public static class Character
	{
		/// <summary>
		/// Creates the creature for ownerAgent but draws it with resourceAgent's look, so the two
		/// agents may differ. Suit items come from FakeViewList when it has any entry and otherwise
		/// from ViewList, with no equip-level filtering.
		/// </summary>
		static public Creature AddFieldCreatureComponent( GameObject parent, Logic.NFeature.IAgent ownerAgent, Logic.NFeature.IAgent resourceAgent, int layer, UIWidget targetWidget )
		{
			// The as cast yields null when Pair is not a field agent, and that value is handed to
			// the Field actor unchanged.
			var NObjectAgent = ownerAgent.Pair as NGameObject.NObject.NField.Agent;
			var NObjectCreature = new Creature( new NGameObject.NObject.NCreature.Actor.Field(NObjectAgent), layer, targetWidget );
			ALogicObjectComponent2<Creature>.Combine<Component>( parent, NObjectCreature, null );
			NObjectCreature.BuildPlayerGroup();
			
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = resourceAgent.Property.Player.Job;
			r.Gender = resourceAgent.Property.Player.Gender;
			r.Body = resourceAgent.Property.Player.Body;
			r.Ear = resourceAgent.Property.Player.Ear;
			r.Face = resourceAgent.Property.Player.Face;
			r.LensColor = resourceAgent.Property.Player.LensColor;
			r.Hair = resourceAgent.Property.Player.Hair;
			r.HairColor = resourceAgent.Property.Player.HairColor;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			// A non-empty FakeViewList replaces ViewList entirely; the two lists are never merged.
			if(resourceAgent.Property.Suit.FakeViewList.Count > 0)
			{
				foreach(var v in resourceAgent.Property.Suit.FakeViewList)
				{
					r.suitItemList.Add(v.Item.Base.Flyweight);
				}
			}
			else
			{
				foreach(var v in resourceAgent.Property.Suit.ViewList)
				{
					r.suitItemList.Add(v.Item.Base.Flyweight);
				}
			}	
			
			// Example: the local user's own agent gets 600, another user agent gets 1100, and any
			// non-user agent keeps 1000. The value is only passed through to Creature.SetResource.
			var priority = 1000u;
			if( ownerAgent.Type == Logic.NFeature.NAgent.Type.User )
			{					
				if( ownerAgent == Entity.User )
				{
					priority = 600u;
				}
				else
				{									
					priority = 1100u;
				}
			}
			setResource(NObjectCreature,r,priority);
			
			return NObjectCreature;
		}

		/// <summary>
		/// UI preview for a bare job and gender. All six customization slots take each table's
		/// DefaultFlyweight, and the suit is the job's own Suit list, drawn at priority 200 with
		/// base weapons allowed.
		/// </summary>
		static public Creature AddUICreatureComponent( GameObject owner, Logic.NTable.NFlyweight.NCharacter.Job.Flyweight jobFlyweight, Logic.NTable.NFlyweight.NStatic.Gender.Flyweight genderFlyweight, bool direction, int layer, UIWidget targetWidget )
		{
			var NObjectCreature = new Creature( new NGameObject.NObject.NCreature.Actor.UICharacter(jobFlyweight,direction), layer, targetWidget );
			ALogicObjectComponent2<Creature>.Combine<Component>( owner, NObjectCreature, null );
			NObjectCreature.BuildPlayerGroup();
			
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = jobFlyweight;
			r.Gender = genderFlyweight;
			r.Body = Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.DefaultFlyweight;
			r.Ear = Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.DefaultFlyweight;
			r.Face = Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.DefaultFlyweight;
			r.LensColor = Logic.NTable.NFlyweight.NCustomize.LensColor.Static.Instance.DefaultFlyweight;
			r.Hair = Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.DefaultFlyweight;
			r.HairColor = Logic.NTable.NFlyweight.NCustomize.HairColor.Static.Instance.DefaultFlyweight;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			foreach( var v in jobFlyweight.Suit )
			{
				r.suitItemList.Add( v.Item );
			}
			setResource(NObjectCreature,r,200,true);
			
			return NObjectCreature;
		}

		/// <summary>
		/// UI copy of an agent's current look. Both the actor's job and the drawn job come from
		/// agent.Property.Player.Job, and the suit follows the same FakeViewList-over-ViewList rule
		/// as the field factory.
		/// </summary>
		static public Creature AddUICreatureComponent( GameObject owner, Logic.NFeature.IAgent agent, bool direction, int layer, UIWidget targetWidget  )
		{
			var NObjectAgent = agent.Pair as NGameObject.NObject.NField.Agent;
			var NObjectCreature = new Creature( new NGameObject.NObject.NCreature.Actor.UICharacter(agent.Property.Player.Job,direction), layer, targetWidget );
			ALogicObjectComponent2<Creature>.Combine<Component>( owner, NObjectCreature, null );
			NObjectCreature.BuildPlayerGroup();
			
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = agent.Property.Player.Job;
			r.Gender = agent.Property.Player.Gender;
			r.Body = agent.Property.Player.Body;
			r.Ear = agent.Property.Player.Ear;
			r.Face = agent.Property.Player.Face;
			r.LensColor = agent.Property.Player.LensColor;
			r.Hair = agent.Property.Player.Hair;
			r.HairColor = agent.Property.Player.HairColor;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			if( agent.Property.Suit.FakeViewList.Count > 0 )
			{
				foreach( var v in agent.Property.Suit.FakeViewList )
				{
					r.suitItemList.Add( v.Item.Base.Flyweight );
				}
			}
			else
			{
				foreach( var v in agent.Property.Suit.ViewList )
				{
					r.suitItemList.Add( v.Item.Base.Flyweight );
				}
			}
			setResource(NObjectCreature,r,200,true);
			return NObjectCreature;
		}

		/// <summary>
		/// Builds the suit from stored item indexes. An index that SearchIndex cannot resolve, or
		/// that resolves to an item with null Equip data, is dropped. A view holding only such
		/// indexes therefore gets an empty suit, and setResource fills the nodes from base items.
		/// </summary>
		static public Creature AddUICreatureComponent( GameObject owner, Logic.NConfig.UserView.Info userView, bool direction, int layer, UIWidget targetWidget  )
		{
			var NObjectCreature = new Creature( new NGameObject.NObject.NCreature.Actor.UICharacter(userView.view.jobFlyweight,direction), layer, targetWidget );
			ALogicObjectComponent2<Creature>.Combine<Component>( owner, NObjectCreature, null );
			NObjectCreature.BuildPlayerGroup();
			
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = userView.view.jobFlyweight;
			r.Gender = userView.view.genderFlyweight;
			r.Body = userView.view.bodyFlyweight;
			r.Ear = userView.view.earFlyweight;
			r.Face = userView.view.faceFlyweight;
			r.LensColor = userView.view.lensColorFlyweight;
			r.Hair = userView.view.hairFlyweight;
			r.HairColor = userView.view.hairColorFlyweight;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			foreach( var suitItemIndex in userView.suitView.suits )
			{
				var item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex( suitItemIndex );
				if( item == null )
				{
					continue;		
				}
				if(item.Equip.Null)
				{
					continue;
				}
				r.suitItemList.Add(item);
			}
			// The filtered list is passed through Suit.SyncTree before drawing, as in the
			// nickname-search overload.
			Logic.NPerform.NLogic.NProcess.Suit.SyncTree(r.suitItemList);
			setResource(NObjectCreature,r,200,true);
			return NObjectCreature;
		}

		/// <summary>
		/// Same flow as the UserView.Info overload, except that the suit indexes sit directly on
		/// userView.suits rather than under suitView.
		/// </summary>
		static public Creature AddUICreatureComponent( GameObject owner, Logic.NConfig.NickNameSearchUserView.Info userView, bool direction, int layer, UIWidget targetWidget  )
		{
			var NObjectCreature = new Creature( new NGameObject.NObject.NCreature.Actor.UICharacter(userView.view.jobFlyweight,direction), layer, targetWidget );
			ALogicObjectComponent2<Creature>.Combine<Component>( owner, NObjectCreature, null );
			NObjectCreature.BuildPlayerGroup();
			
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = userView.view.jobFlyweight;
			r.Gender = userView.view.genderFlyweight;
			r.Body = userView.view.bodyFlyweight;
			r.Ear = userView.view.earFlyweight;
			r.Face = userView.view.faceFlyweight;
			r.LensColor = userView.view.lensColorFlyweight;
			r.Hair = userView.view.hairFlyweight;
			r.HairColor = userView.view.hairColorFlyweight;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			foreach( var suitItemIndex in userView.suits )
			{
				var item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex( suitItemIndex );
				if( item == null )
				{
					continue;		
				}
				if(item.Equip.Null)
				{
					continue;
				}
				r.suitItemList.Add(item);
			}
			Logic.NPerform.NLogic.NProcess.Suit.SyncTree(r.suitItemList);
			setResource(NObjectCreature,r,200,true);
			return NObjectCreature;
		}
		
		/// <summary>
		/// Flattens every list in DicSuit into one suit list in dictionary order and ignores the
		/// keys. usebaseWeapon is forwarded, so false keeps base items out of the Weapon, WeaponL
		/// and Weapon2 nodes.
		/// </summary>
		static public Creature AddUICreatureComponent( GameObject owner, bool direction, int layer, UIWidget targetWidget, NGameObject.NObject.NStatic.CharacterDrawData drawData, bool usebaseWeapon )
		{
			var NObjectCreature = new Creature( new NGameObject.NObject.NCreature.Actor.UICharacter(drawData.JobFlyweight,direction), layer, targetWidget );
			ALogicObjectComponent2<Creature>.Combine<Component>( owner, NObjectCreature, null );
			NObjectCreature.BuildPlayerGroup();
			
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = drawData.JobFlyweight;
			r.Gender = drawData.GenderFlyweight;
			r.Body = drawData.BodyFlyweight;
			r.Ear = drawData.EarFlyweight;
			r.Face = drawData.FaceFlyweight;
			r.LensColor = drawData.LensColorFlyweight;
			r.Hair = drawData.HairFlyweight;
			r.HairColor = drawData.HairColorFlyweight;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			foreach( var iter in drawData.DicSuit )
			{
				foreach( var suit in iter.Value )
				{
					r.suitItemList.Add(suit);
				}
			}
			setResource(NObjectCreature,r,200,usebaseWeapon);
			return NObjectCreature;
		}
		/// <summary>
		/// Judges wearability against the job and gender in Entity.User, not against the creature
		/// being drawn. An item without Equip data fails, and a null GenderRef lets any gender
		/// pass.
		/// </summary>
		static public bool CheckWearableItem( Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item )
		{
			if(item.Equip.Null)
			{
				return false;
			}
			var jobCheck = item.Equip.JobSet.IsInclude( Entity.User.Property.Player.Job, item );
			if(jobCheck == false)
			{
				return false;
			}
			if( item.Equip.GenderRef != null && (item.Equip.GenderRef.Equals ( Entity.User.Property.Player.Gender ) == false) )
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Rebuilds the look from the agent but keeps the creature's current Vehicle. Only ViewList
		/// is read, and slots whose Equip reports IsEquipLevelHigh are left out, so their nodes
		/// fall back to base items or stay empty.
		/// </summary>
		static public void UpdateCreatureResource( Creature creature, Logic.NFeature.IAgent agent )
		{
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = agent.Property.Player.Job;
			r.Gender = agent.Property.Player.Gender;
			r.Body = agent.Property.Player.Body;
			r.Ear = agent.Property.Player.Ear;
			r.Face = agent.Property.Player.Face;
			r.LensColor = agent.Property.Player.LensColor;
			r.Hair = agent.Property.Player.Hair;
			r.HairColor = agent.Property.Player.HairColor;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			r.Vehicle = creature.DrawData.Flyweights.Vehicle;			
			foreach( var slot in agent.Property.Suit.ViewList )
			{
				if(slot.Item.Equip != null && slot.Item.Equip.IsEquipLevelHigh == true)
				{
					continue;	
				}
				r.suitItemList.Add( slot.Item.Base.Flyweight );
			}

			setResource(creature,r,200,true);
		}
		/// <summary>
		/// Differs from the ViewList overload above in three ways: FakeViewList wins when it is
		/// non-empty, there is no equip-level filter, and the priority is 1000 instead of 200.
		/// </summary>
		static public void UpdateCreatureResourceFake( Creature creature, Logic.NFeature.IAgent agent )
		{
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = agent.Property.Player.Job;
			r.Gender = agent.Property.Player.Gender;
			r.Body = agent.Property.Player.Body;
			r.Ear = agent.Property.Player.Ear;
			r.Face = agent.Property.Player.Face;
			r.LensColor = agent.Property.Player.LensColor;
			r.Hair = agent.Property.Player.Hair;
			r.HairColor = agent.Property.Player.HairColor;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			r.Vehicle = creature.DrawData.Flyweights.Vehicle;
			if( agent.Property.Suit.FakeViewList.Count > 0 )
			{
				foreach( var v in agent.Property.Suit.FakeViewList )
				{
					r.suitItemList.Add( v.Item.Base.Flyweight );
				}
			}
			else
			{
				foreach( var v in agent.Property.Suit.ViewList )
				{
					r.suitItemList.Add( v.Item.Base.Flyweight );
				}
			}		
			setResource(creature,r,1000,true);
		}
		
		/// <summary>
		/// This and the five single-choice updates below change one field on the creature's own
		/// flyweight set, then rebuild the whole map at priority 1000. Only nodes whose asset
		/// actually changes are touched by the final comparison.
		/// </summary>
		static public void UpdateCreatureResource( Creature creature, Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight body )
		{
			creature.DrawData.Flyweights.Body = body;
			setResource(creature,creature.DrawData.Flyweights,1000,true);
		}
		
		static public void UpdateCreatureResource( Creature creature, Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight ear )
		{
			creature.DrawData.Flyweights.Ear = ear;
			setResource(creature,creature.DrawData.Flyweights,1000,true);
		}

		static public void UpdateCreatureResource( Creature creature, Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight face )
		{
			creature.DrawData.Flyweights.Face = face;
			setResource(creature,creature.DrawData.Flyweights,1000,true);
		}

		static public void UpdateCreatureResource( Creature creature, Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight lensColor )
		{
			creature.DrawData.Flyweights.LensColor = lensColor;
			setResource(creature,creature.DrawData.Flyweights,1000,true);
		}

		static public void UpdateCreatureResource( Creature creature, Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight hair )
		{
			creature.DrawData.Flyweights.Hair = hair;
			setResource(creature,creature.DrawData.Flyweights,1000,true);
		}
		
		static public void UpdateCreatureResource( Creature creature, Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight hairColor )
		{
			creature.DrawData.Flyweights.HairColor = hairColor;
			setResource(creature,creature.DrawData.Flyweights,1000,true);
		}

		/// <summary>
		/// The caller's list is stored by reference, so any later change the caller makes to it
		/// shows up at the next rebuild.
		/// </summary>
		static public void UpdateCreatureResource( Creature creature, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> suitItemList )
		{
			creature.DrawData.Flyweights.suitItemList = suitItemList;
			setResource(creature,creature.DrawData.Flyweights,1000,true);
		}
		
		/// <summary>
		/// Mirrors the drawData factory on an existing creature. Because r is new, its Vehicle
		/// stays unset and any vehicle the creature had is dropped from the drawn look.
		/// </summary>
		static public void UpdateCreatureResource( Creature creature, NGameObject.NObject.NStatic.CharacterDrawData drawData, bool usebaseWeapon = true )
		{
			var r = new Creature.TDrawData.TFlyweights();
			r.Job = drawData.JobFlyweight;
			r.Gender = drawData.GenderFlyweight;
			r.Body = drawData.BodyFlyweight;
			r.Ear = drawData.EarFlyweight;
			r.Face = drawData.FaceFlyweight;
			r.LensColor = drawData.LensColorFlyweight;
			r.Hair = drawData.HairFlyweight;
			r.HairColor = drawData.HairColorFlyweight;
			r.suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			foreach(var iter in drawData.DicSuit)
			{
				foreach( var suit in iter.Value )
				{
					r.suitItemList.Add(suit);
				}
			}
			setResource(creature,r,200,usebaseWeapon);
		}

		/// <summary>
		/// A UICharacter actor gets 200 and has its own Vehicle kept in step. The creature in
		/// Static.Instance.Field.PC gets 700, and any other creature gets 1200. The suit list is
		/// left alone, and setResource still applies the vehicle's forcing items on top of it.
		/// </summary>
		static public void UpdateVehicle( Creature creature, ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight vehicle )
		{
			creature.DrawData.Flyweights.Vehicle = vehicle;
			var priority = 1000u;	
			var uiCharacterActor = creature.Actor as NGameObject.NObject.NCreature.Actor.UICharacter;
			if( uiCharacterActor != null )
			{
				uiCharacterActor.Vehicle = vehicle;
				priority = 200u;
			}
			else if( Static.Instance.Field.PC.Creature == creature )
			{
				priority = 700u;
			}					
			else
			{									
				priority = 1200u;
			}
			setResource(creature,creature.DrawData.Flyweights,priority,true);
		}
		
		/// <summary>
		/// Besides setting the vehicle, rebuilds suitItemList from the logic agent's ViewList,
		/// skipping IsEquipLevelHigh slots. It then puts the vehicle's wearable forcing items into
		/// that list before drawing.
		/// </summary>
		static public void UpdateFieldVehicle( NGameObject.NObject.NField.Agent agent, ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight vehicle )
		{
			var creature = agent.Creature;
			creature.DrawData.Flyweights.Vehicle = vehicle;

			var priority = 1000u;	
			var uiCharacterActor = creature.Actor as NGameObject.NObject.NCreature.Actor.UICharacter;
			if( uiCharacterActor != null )
			{
				uiCharacterActor.Vehicle = vehicle;
				priority = 200u;
			}
			else if( Static.Instance.Field.PC.Creature == creature )
			{
				priority = 700u;
			}					
			else
			{									
				priority = 1200u;
			}
			
			var flyweights = creature.DrawData.Flyweights;
			
			// suitItemList is a list object shared with the creature's draw data, so Clear and Add
			// overwrite the creature's stored suit directly.
			flyweights.suitItemList.Clear();
			foreach( var slot in agent.LogicAgent.Property.Suit.ViewList )
			{
				if(slot.Item.Equip != null && slot.Item.Equip.IsEquipLevelHigh == true)
				{
					continue;	
				}
				flyweights.suitItemList.Add( slot.Item.Base.Flyweight );
			}
			
			// add Vehicle Force Item
			if(flyweights.Vehicle != null)
			{
				// Each wearable forcing item takes over its part. Every suit item with Equip data
				// on the same Equip.Parts is removed, and then the forcing item is appended.
				// Example: if the list holds two items on part P, both go and the forcing item
				// becomes the only entry for P.
				foreach(var v in flyweights.Vehicle.ForcingItems)
				{
					if(CheckWearableItem(v.Item.Logic))
					{
						flyweights.suitItemList.RemoveAll( s => !s.Equip.Null && s.Equip.Parts.Equals( v.Item.Logic.Equip.Parts ) );
						flyweights.suitItemList.Add( v.Item.Logic );
					}
				}
			}
			setResource(creature,creature.DrawData.Flyweights,priority,true);
		}

		/// <summary>
		/// Records which ImgData belongs to an asset. Nothing is recorded when the part has no
		/// ImgData entries or no asset. A single entry is used whatever the job. With several
		/// entries, the key is the index of the job's CashWeaponType. The first record for an asset
		/// is kept, and later calls for the same asset leave it unchanged.
		/// </summary>
		static void SetImgData( ClientLogic.Table.NFlyweight.NItem.PartsSet.BinaryParts parts, Logic.NTable.NFlyweight.NCharacter.Job.Flyweight job, Dictionary<NBase.NObject.NFlyweight.Asset, ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight> imgTree )
		{
			if( parts.ImgDataTree.Count == 0 )
			{
				return;
			}				
			if( parts.AssetFlyweight == null )
			{
				return;
			}
			ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight imgData = null;
			if( parts.ImgDataTree.Count == 1 )
			{
				imgData = parts.ImgDataTree.First().Value;
				if( imgTree.ContainsKey( parts.AssetFlyweight ) == false )
				{
					imgTree.Add( parts.AssetFlyweight, imgData );
				}
				return;
			}
			// Example: entries keyed 1 and 2 with a job whose CashWeaponType index is 2 store
			// entry 2. An index of 3 finds no entry, and null is stored for the asset.
			var jobTable = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			var typeNo = jobTable.CashWeaponType.Flyweight.Index.Value;
			parts.ImgDataTree.TryGetValue (typeNo, out imgData);
			if( imgTree.ContainsKey( parts.AssetFlyweight ) == false )
			{
				imgTree.Add( parts.AssetFlyweight, imgData );
			}
		}

		/// <summary>
		/// Resolves a flyweight set into a node-to-asset map, where later writes overwrite earlier
		/// ones. The order is body, ear, face, hair, suit items, vehicle forcing items, deferred
		/// above-part items, base items (only into empty nodes), vehicle frame, and finally
		/// visual-off nodes forced to null.
		/// </summary>
		static void setResource( NGameObject.NObject.Creature creature, NGameObject.NObject.Creature.TDrawData.TFlyweights flyweights, uint priority, bool usebaseWeapon = true )
		{
			// The old map is kept only for the comparison at the end. DrawData.NodeTree is
			// replaced once the new map is complete.
			var preNodeTree = creature.DrawData.NodeTree;
			// Collects ImgData per asset during this build. It is looked up when a changed node is
			// set at the end.
			var preImgTree = new Dictionary<NBase.NObject.NFlyweight.Asset, ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight>();
			var nodeTree = new Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, NBase.NObject.NFlyweight.Asset>();
			// Every configured node starts as null, so the map always holds the full node set in
			// the configuration's order, which the positional comparison at the end depends on.
			foreach( var nodeIter in ClientLogic.NXml.XmlData.CharacterSetting.NodeTree )
			{
				nodeTree.Add( nodeIter.Value, null );
			}
			
			var suits = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			// Keys each drawn item by its Equip.Parts slot. Dictionary.Add rejects a second key,
			// so suitItemList may hold at most one directly drawn item per part.
			var equippedItemTree = new Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			// Used as a set of nodes that must end up empty; each value repeats its key.
			var performNodeTree = new Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, ClientLogic.NXml.NCharacter.CharacterSetting.Node>();

			var body = flyweights.Body.pair as ClientLogic.Table.NFlyweight.NCustomize.Body.BinaryFlyweight;
			foreach( var parts in body.BinaryPartsSet.Parts )
			{
				nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
				SetImgData(parts,flyweights.Job,preImgTree);
			}
			var ear = flyweights.Ear.pair as ClientLogic.Table.NFlyweight.NCustomize.Ear.BinaryFlyweight;
			// Ear parts are chosen to match the body, face parts the lens color, and hair parts
			// the hair color. A null parts set leaves those nodes as the earlier layers set them.
			var partsSet = ear.SearchPartsSet( body );
			if( partsSet != null )
			{
				foreach( var parts in partsSet.Parts )
				{
					nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
					SetImgData(parts,flyweights.Job,preImgTree);
				}
			}
			var face = flyweights.Face.pair as ClientLogic.Table.NFlyweight.NCustomize.Face.BinaryFlyweight;
			var lensColor = flyweights.LensColor.pair as ClientLogic.Table.NFlyweight.NCustomize.LensColor.Flyweight;
			partsSet = face.SearchPartsSet( lensColor );
			if( partsSet != null )
			{
				foreach( var parts in partsSet.Parts )
				{
					nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
					SetImgData(parts,flyweights.Job,preImgTree);
				}
			}
			var hair = flyweights.Hair.pair as ClientLogic.Table.NFlyweight.NCustomize.Hair.BinaryFlyweight;
			var hairColor = flyweights.HairColor.pair as ClientLogic.Table.NFlyweight.NCustomize.HairColor.Flyweight;
			partsSet = hair.SearchPartsSet( hairColor );
			if( partsSet != null )
			{
				foreach( var parts in partsSet.Parts )
				{
					nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
					SetImgData(parts,flyweights.Job,preImgTree);
				}
			}
			// A suit item is skipped when it is a vehicle, when its part is not visible, or when
			// it has no client parts set. An item whose part lists above-parts is deferred to
			// suits, so it can be checked once everything else is equipped.
			foreach( var item in flyweights.suitItemList )
			{
				// 탈것
				if( !item.Vehicle.Null )
				{
					continue;					
				}
				if(!item.Equip.Parts.Visible.Value)
				{
					continue;
				}
				
				var logicItem = item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				
				if( logicItem.BinaryPartsSet == null )
				{
					continue;
				}
				if( 0 < item.Equip.Parts.DicAboveParts.Count )
				{
					suits.Add(item);
					continue;
				}
				
				if( 0 < logicItem.Equip.VisualOffNodeList.Count )
				{
					foreach( var node in logicItem.Equip.VisualOffNodeList )
					{
						if( performNodeTree.ContainsKey( node ) == false )
						{
							performNodeTree.Add( node, node );
						}
					}
				}					
				foreach( var parts in logicItem.BinaryPartsSet.Parts )
				{
					nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
					SetImgData(parts,flyweights.Job,preImgTree);
				}

				equippedItemTree.Add( item.Equip.Parts, item );
			}
			
			// 탈것 아이템
			if(flyweights.Vehicle != null)
			{
				// CheckWearableItem filters forcing items by the local user's job and gender.
				foreach( var item in flyweights.Vehicle.ForcingItems )
				{
					if(!CheckWearableItem(item.Item.Logic))
					{
						continue;
					}
					
					if( item.Item.BinaryPartsSet == null )
					{
						continue;
					}
					if( 0 < item.Item.Logic.Equip.Parts.DicAboveParts.Count )
					{
						suits.Add(item.Item.Logic);
						continue;
					}
					// Each part the forcing item lists as incompatible evicts the item equipped
					// there: it leaves equippedItemTree and its nodes are set to null. Example: a
					// suit item on an incompatible part Q loses its nodes unless a later layer,
					// such as base items, refills them.
					foreach( var incompatible in item.Item.Logic.Equip.Parts.IncompatiblePartsElements )
					{
						Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight targetEquippedItem;
						if(equippedItemTree.TryGetValue( incompatible.CodeRef.Flyweight, out targetEquippedItem ) == true)
						{
							equippedItemTree.Remove( incompatible.CodeRef.Flyweight );
							var targetEquippedLogicItem = targetEquippedItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
							foreach( var parts in targetEquippedLogicItem.BinaryPartsSet.Parts )
							{
								nodeTree[parts.NodeFlyweight] = null;
								SetImgData(parts,flyweights.Job,preImgTree);
							}
						}
					}
					
					if( 0 < item.Item.Equip.VisualOffNodeList.Count )
					{
						foreach( var node in item.Item.Equip.VisualOffNodeList )
						{
							if( performNodeTree.ContainsKey( node ) == false )
							{
								performNodeTree.Add( node, node );
							}
						}
					}
					Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight targetItem = null;
					// The item already on the forcing item's own part is evicted the same way. The
					// forcing item's parts are then written, and it takes that slot.
					if( equippedItemTree.TryGetValue( item.Item.Logic.Equip.Parts, out targetItem ) == true )
					{
						equippedItemTree.Remove( item.Item.Logic.Equip.Parts );
						var tItem = targetItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
						foreach( var parts in tItem.BinaryPartsSet.Parts )
						{
							nodeTree[parts.NodeFlyweight] = null;
						}
					}
					foreach( var parts in item.Item.BinaryPartsSet.Parts )
					{
						nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
						SetImgData(parts,flyweights.Job,preImgTree);
					}
					equippedItemTree.Add( item.Item.Logic.Equip.Parts, item.Item.Logic );
				}
			}

			// A deferred item is drawn only if none of its above-parts is occupied in
			// equippedItemTree at this point. Example: an item listing part X is hidden while any
			// item, forcing items included, is on X. Otherwise it is drawn and replaces whatever
			// held its own part.
			foreach( var item in suits )
			{
				var isAbove = false;
				foreach( var parts in item.Equip.Parts.DicAboveParts )
				{
					if( equippedItemTree.ContainsKey( parts.Value ) == true )
					{
						isAbove = true;
						break;
					}
				}
				if( isAbove )
				{
					continue;					
				}
				
				var selectItem = item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				if( 0 < selectItem.Equip.VisualOffNodeList.Count )
				{
					foreach( var node in selectItem.Equip.VisualOffNodeList )
					{
						if( performNodeTree.ContainsKey( node ) == false )
						{
							performNodeTree.Add( node, node );
						}
					}
				}					
				foreach( var parts in selectItem.BinaryPartsSet.Parts )
				{
					nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
					SetImgData(parts,flyweights.Job,preImgTree);
				}
				// Remove before Add lets the deferred item take its slot without Add rejecting an
				// existing key.
				if( equippedItemTree.ContainsKey( item.Equip.Parts ) == true )
				{
					equippedItemTree.Remove( item.Equip.Parts );
				}
				equippedItemTree.Add( item.Equip.Parts, item );
			}

			var jobFlyweight = flyweights.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight> baseItemTree = null;
			// Gender is matched by its code string: Male selects the job's male base item tree and
			// Female the female one.
			if( "Male" == flyweights.Gender.Code.Value )
			{
				baseItemTree = jobFlyweight.MaleBaseItemTree;
			}
			else if( "Female" == flyweights.Gender.Code.Value )
			{
				baseItemTree = jobFlyweight.FemaleBaseItemTree;
			}
			// Base items only fill nodes that are still null, so every earlier layer wins over
			// them, including nodes emptied by incompatibility eviction.
			foreach( var item in baseItemTree )
			{
				if(item.Value.BinaryPartsSet == null)
				{
					continue;
				}
				foreach( var parts in item.Value.BinaryPartsSet.Parts )
				{
					NBase.NObject.NFlyweight.Asset tempAsset = null;
					nodeTree.TryGetValue( parts.NodeFlyweight, out tempAsset );
					if(tempAsset != null)
					{
						continue;
					}
															
					// 일반구체에서는 무기일 나옴 않음. (설정에 따라 변경)
					if(usebaseWeapon == false && (parts.NodeFlyweight.Name.Equals("Weapon") || parts.NodeFlyweight.Name.Equals("WeaponL") || parts.NodeFlyweight.Name.Equals("Weapon2")) )
					{
						// With usebaseWeapon false, base items never fill the Weapon, WeaponL or
						// Weapon2 nodes; suit, forcing or vehicle items still can.
						continue;
					}
					
					nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
					SetImgData(parts,flyweights.Job,preImgTree);
				}
			}
			if(flyweights.Vehicle != null)
			{
				if( 0 < flyweights.Vehicle.VisualOffNodeList.Count )
				{
					foreach( var node in flyweights.Vehicle.VisualOffNodeList )
					{
						if( performNodeTree.ContainsKey( node ) == false )
						{
							performNodeTree.Add( node, node );
						}
					}
				}
				// Vehicle frame elements overwrite their nodes unconditionally, even ones set by
				// suit or base items, and their ImgData goes straight into preImgTree.
				foreach( var parts in flyweights.Vehicle.FrameElements )
				{
					nodeTree[parts.NodeFlyweight] = parts.AssetFlyweight;
					if(parts.ImgData != null)
					{
						preImgTree.Add(parts.AssetFlyweight,parts.ImgData);
					}
				}
				
			}
			// Visual-off nodes gathered from suit, forcing, deferred and vehicle data are cleared
			// last, so they hide a node whatever any layer put there.
			foreach( var iter in performNodeTree )
			{
				nodeTree[iter.Key] = null;
			}
			// The new flyweights and map are stored before any resource call, so DrawData already
			// reflects the new look while nodes are updated.
			creature.DrawData.Flyweights = flyweights;
			creature.DrawData.NodeTree = nodeTree;
			// Pairs old and new entries by position, not by key, and stops at the shorter map.
			// Equal asset references are skipped, and a null asset clears the node. Any other
			// asset is set with its recorded ImgData, or null if none was recorded, at this call's
			// priority.
			var preNodeEnumerator = preNodeTree.GetEnumerator();
			var nodeEnumerator = nodeTree.GetEnumerator();
			while( preNodeEnumerator.MoveNext() && nodeEnumerator.MoveNext() )
			{
				var preNodeIter = preNodeEnumerator.Current;
				var nodeIter = nodeEnumerator.Current;
				if( preNodeIter.Value == nodeIter.Value )
				{
					continue;	
				}
				if( nodeIter.Value == null )
				{
					creature.ClearResource( nodeIter.Key );
				}
				else
				{
					ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight imgData = null;
					preImgTree.TryGetValue( nodeIter.Value, out imgData );
					creature.SetResource( nodeIter.Value, nodeIter.Key, priority, imgData );
				}
			}
		}
	}
}
