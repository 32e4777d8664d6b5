using System;
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

namespace DataObject {
	/// <summary>
	/// Saved underground state; the room map is written as a count followed by key and item pairs,
	/// then the unlock flag last.
	/// </summary>
	[Serializable]
	public class UserUnderground : AbstractContent {

		//SPACE OF VARIABLES
		private ObscuredInt id = 0;
		/// <summary>
		/// Getter hands out this same dictionary, so callers that change it change the saved
		/// record.
		/// </summary>
		private Dictionary<ObscuredInt, UserUnlockItem> userRoomMap = new Dictionary<ObscuredInt, UserUnlockItem>();
		private bool hasUnlocked = false;

		//SPACE OF GETTER/SETTER

		public ObscuredInt getId() {
			return id;
		}

		public void setId(ObscuredInt value) {
			id = value;
		}


		public Dictionary<ObscuredInt, UserUnlockItem> getUserRoomMap() {
			return userRoomMap;
		}

		public void setUserRoomMap(Dictionary<ObscuredInt, UserUnlockItem> value) {
			userRoomMap = value;
		}


		public bool getHasUnlocked() {
			return hasUnlocked;
		}

		public void setHasUnlocked(bool value) {
			hasUnlocked = value;
		}

		//PRIVATE METHODS

		//PUBLIC METHODS
		public override void serialize(BinaryWriter writer) {
			base.serialize (writer);
			//SAVE ID
			writer.Write ((int)id);
			//GET SIZE OF DICTIONARY
			writer.Write (userRoomMap.Count);
			//FOR EACH ENTRY
			foreach (KeyValuePair<ObscuredInt, UserUnlockItem> entry in userRoomMap) {
				//SAVE KEY
				writer.Write (((int)entry.Key));
				//SERIALIZE VALUE
				entry.Value.serialize (writer);
			}
			// Written after every room entry, so a reader must consume all entries before this
			// flag.
			writer.Write (hasUnlocked);
		}

		public override void deserialize(BinaryReader reader) {
			base.deserialize (reader);
			// Order here mirrors serialize exactly; the map is cleared before refilling so a
			// reused instance holds no stale rooms.
			id = reader.ReadInt32 ();
			//GET SIZE OF DICTIONARY
			ObscuredInt size = reader.ReadInt32 ();
			//WE CLEAR OLD DICTIONARY FIRST
			userRoomMap.Clear ();
			//GET ENTRY
			for (ObscuredInt i = 0; i < size; i++) {
				//READ KEY
				ObscuredInt key = reader.ReadInt32 ();
				//READ VALUE
				UserUnlockItem value = new UserUnlockItem();
				// Each item reads its own fields straight from the stream, so item layout changes
				// shift everything after it.
				value.deserialize (reader);
				//ADD TO USER DICTIONARY
				userRoomMap.Add (key, value);
			}
			hasUnlocked = reader.ReadBoolean ();
		}

		public override IContent NewInstance() {
			return new UserUnderground ();
		}

		public string toString() {
			string s = string.Empty;
			s += "" + id;
			s += "" + hasUnlocked;
			return s;
		}

		//COPY TARGET BECAUSE MAY NOT SAME INSTANCE TYPE
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is UserUnderground) {
				//GET REF WITH CORRECT TYPE
				UserUnderground dataCopy = (UserUnderground)copyTarget;
				//COPY ALL ATTRIBUTE BELOW
				this.id = dataCopy.getId ();
				// Rooms are deep copied into new items; this map is cleared first so no old
				// rooms remain.
				List<KeyValuePair<ObscuredInt, UserUnlockItem>> sourceRooms = new List<KeyValuePair<ObscuredInt, UserUnlockItem>> (dataCopy.getUserRoomMap ());
				userRoomMap.Clear ();
				foreach (KeyValuePair<ObscuredInt, UserUnlockItem> entry in sourceRooms) {
					UserUnlockItem item = new UserUnlockItem ();
					item.copyFrom (entry.Value);
					userRoomMap.Add (entry.Key, item);
				}
				this.hasUnlocked = dataCopy.getHasUnlocked ();
			}
		}
	}
}
