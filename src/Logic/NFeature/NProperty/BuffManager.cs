/*
 * Keeps one owner's buffs in two dictionaries that must stay in step: one keyed by buff handle and
 * one keyed by the buff flyweight's tag, so a tagged buff can also be found by its tag. Insert
 * rejects a buff whose handle or tag is already held, and Remove takes a buff out of both
 * dictionaries. Deserialize clears both and rebuilds them from a count-prefixed list of buffs read
 * from an AReader. Serialize writes every buff inside nested XmlFormatter scopes.
 */
using System.Collections.Generic;
using Logic.NFeature.NResult;
using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight;
using Swift.Infra;
using Swift.Infra.IO;
using System.Xml;
using System;

namespace Logic.NFeature.NProperty
{
	public class BuffManager
	{
		//! 프로퍼티
        public Dictionary<uint, Buff> Tree { get { return tree; } }
		public Dictionary<BinaryFlyweight, Buff> TagTree { get { return tagTree; } }
		/// <summary>
		/// Set to false by Remove when the removed buff's flyweight has an active switch toggle;
		/// nothing shown here sets it to true.
		/// </summary>
		public bool SwitchToggle { get; set; }

		//! 변수

        #region Var
        Dictionary<uint, Buff> tree = new Dictionary<uint, Buff>();
		// to find slot when detach
		Dictionary<BinaryFlyweight, Buff> tagTree = new Dictionary<BinaryFlyweight, Buff>();
        #endregion

		//! 함수
		#region Func

		public BuffManager()
		{
		}

		public void Clear()
		{
			tree.Clear();
			tagTree.Clear();
		}

		public bool Insert(Buff buff)
		{
			// A repeated handle is refused here quietly, before the try block, so it is never
			// logged.
			if( tree.ContainsKey(buff.Handle) ) return false;
			try
			{
				if(tree.ContainsKey(buff.Handle))
					throw new Exception("already existing buff handle.");

				// Untagged buffs skip the tag check and are stored in tree only.
				if(buff.Flyweight.Tag != null)
				{
					if(tagTree.ContainsKey(buff.Flyweight.Tag))
						throw new Exception("already existing buff flyweight tag.");
				}
			}
			catch (Exception e)
			{
				// A tag clash is logged to Unity and reported to Crittercism, and the buff is
				// refused.
				UnityEngine.Debug.LogError(e.ToString());

				Crittercism.LogHandledException(e);
				return false;
			}

			// Both adds run only after every check has passed, so a refused buff leaves both
			// dictionaries unchanged.
			tree.Add(buff.Handle, buff);
			if(buff.Flyweight.Tag != null)
				tagTree.Add(buff.Flyweight.Tag, buff);
			return true;
		}

        public Buff Remove(uint handle)
        {
            Buff result;
            bool check = tree.TryGetValue(handle, out result);
            if(!check) return null;
			tree.Remove(handle);
			// Mirrors Insert: only tagged buffs were put in tagTree.
			if(result.Flyweight.Tag != null)
				tagTree.Remove(result.Flyweight.Tag);

			if(result.Flyweight.SwitchToggle.Active)
				SwitchToggle = false;
			return result;
        }

        public void Deserialize( AReader reader )
        {
            const bool REQUIRE = true;
			Clear();

			bool bResult;
			
			ushort count;
			
			bResult = reader.Read(out count); Trace.Assert( REQUIRE == bResult );
			// The count is a ushort, so one stream holds at most 65535 buffs.
			for(ushort i = 0; i < count; i++)
			{
				var buff = new Buff(); buff.Deserialize(reader);
				// Insert's result is ignored: a buff whose handle or tag repeats an earlier one in
				// the stream is dropped.
				Insert(buff);
			}
        }

		public void DeserializeEnter( AReader reader )
		{
			Deserialize(reader);
		}
		#endregion
		
		#region Serialize
		public void Serialize(XmlWriter xmlWriter)
		{
			using (new XmlFormatter(xmlWriter, this))
			{
				foreach (var pair in tree)
				{
					using (new XmlFormatter(xmlWriter, this))
					{
						pair.Value.Serialize(xmlWriter);
					}
				}
			}
		}
		#endregion
	}
}
