/*
 * Holds the per-user state of one unlockable item: id, item id, level, count, unlocked flag,
 * assign id and new flag. serialize writes the base data and then these seven fields in a fixed
 * order, and deserialize reads them back in the same order. UserUnderground stores these items as
 * room map values and writes and reads them one after another inside its own record, so the layout
 * here also fixes the layout of that record. copyFrom copies every field from another
 * UserUnlockItem.
 */
using System;
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject {
	[Serializable]
	public class UserUnlockItem : AbstractContent {

		//SPACE OF VARIABLES
		private ObscuredInt id = 0;
		private ObscuredInt itemId = 0;
		/// <summary>
		/// Level starts at 1 rather than 0 for a new item.
		/// </summary>
		private ObscuredInt level = 1;
		private ObscuredInt count = 0;
		private bool hasUnlocked = false;
		/// <summary>
		/// The default is -1 rather than 0; deserialize and copyFrom overwrite it.
		/// </summary>
		private ObscuredInt assignId = -1;
		/// <summary>
		/// A new instance starts with this flag set to true.
		/// </summary>
		private bool isNew = true;

		//SPACE OF GETTER/SETTER

		public ObscuredInt getId() {
			return id;
		}

		public void setId(ObscuredInt value) {
			id = value;
		}


		public ObscuredInt getItemId() {
			return itemId;
		}

		public void setItemId(ObscuredInt value) {
			itemId = value;
		}


		public ObscuredInt getLevel() {
			return level;
		}

		public void setLevel(ObscuredInt value) {
			level = value;
		}


		public ObscuredInt getCount() {
			return count;
		}

		public void setCount(ObscuredInt value) {
			count = value;
		}


		public bool getHasUnlocked() {
			return hasUnlocked;
		}

		public void setHasUnlocked(bool value) {
			hasUnlocked = value;
		}


		public ObscuredInt getAssignId() {
			return assignId;
		}

		public void setAssignId(ObscuredInt value) {
			assignId = value;
		}


		public bool getIsNew() {
			return isNew;
		}

		public void setIsNew(bool value) {
			isNew = value;
		}

		//PRIVATE METHODS

		//PUBLIC METHODS
		public override void serialize(BinaryWriter writer) {
			base.serialize (writer);
			// After the base data, a record holds five Int32 values and two bools, which is 5 × 4
			// + 2 = 22 bytes.
			writer.Write ((int)id);
			writer.Write ((int)itemId);
			writer.Write ((int)level);
			writer.Write ((int)count);
			writer.Write (hasUnlocked);
			writer.Write ((int)assignId);
			writer.Write (isNew);
		}

		public override void deserialize(BinaryReader reader) {
			// This order must mirror serialize. Because UserUnderground reads these records back
			// to back, a mismatch here throws off every later room and the hasUnlocked flag that
			// follows them.
			base.deserialize (reader);
			id = reader.ReadInt32 ();
			itemId = reader.ReadInt32 ();
			level = reader.ReadInt32 ();
			count = reader.ReadInt32 ();
			hasUnlocked = reader.ReadBoolean ();
			assignId = reader.ReadInt32 ();
			isNew = reader.ReadBoolean ();
		}

		public override IContent NewInstance() {
			return new UserUnlockItem ();
		}

		/// <summary>
		/// The fields are joined with no separators between them.
		/// </summary>
		public string toString() {
			string s = string.Empty;
			s += "" + id;
			s += "" + itemId;
			s += "" + level;
			s += "" + count;
			s += "" + hasUnlocked;
			s += "" + assignId;
			s += "" + isNew;
			return s;
		}

		//COPY TARGET BECAUSE MAY NOT SAME INSTANCE TYPE
		public override void copyFrom (IContent copyTarget) {
			// Null or other types are ignored. UserUnderground builds a new item and calls this
			// method for each room, so the copied map holds separate item objects.
			if (copyTarget is UserUnlockItem) {
				//GET REF WITH CORRECT TYPE
				UserUnlockItem dataCopy = (UserUnlockItem)copyTarget;
				//COPY ALL ATTRIBUTE BELOW
				this.id = dataCopy.getId ();
				this.itemId = dataCopy.getItemId ();
				this.level = dataCopy.getLevel ();
				this.count = dataCopy.getCount ();
				this.hasUnlocked = dataCopy.getHasUnlocked ();
				this.assignId = dataCopy.getAssignId ();
				this.isNew = dataCopy.getIsNew ();
			}
		}
	}
}
