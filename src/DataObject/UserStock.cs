/*
 * Holds one stock entry's per-user state: an id, a current value, a bought flag, a bought count
 * and a bought value, with the ints kept as ObscuredInt. serialize writes the base data and then
 * these five fields in a fixed order, and deserialize reads them back in that same order, so the
 * two methods must always change together. copyFrom copies every field from another UserStock
 * instance.
 */
using System;
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject {
	[Serializable]
	public class UserStock : AbstractContent {

		//SPACE OF VARIABLES
		private ObscuredInt id = 0;
		/// <summary>
		/// A new instance starts at 20, but deserialize and copyFrom overwrite this value.
		/// </summary>
		private ObscuredInt currentValue = 20;
		private bool hasBought = false;
		private ObscuredInt boughtCount = 0;
		private ObscuredInt boughtValue = 0;

		//SPACE OF GETTER/SETTER

		public ObscuredInt getId() {
			return id;
		}

		public void setId(ObscuredInt value) {
			id = value;
		}


		public ObscuredInt getCurrentValue() {
			return currentValue;
		}

		public void setCurrentValue(ObscuredInt value) {
			currentValue = value;
		}


		public bool getHasBought() {
			return hasBought;
		}

		public void setHasBought(bool value) {
			hasBought = value;
		}


		public ObscuredInt getBoughtCount() {
			return boughtCount;
		}

		public void setBoughtCount(ObscuredInt value) {
			boughtCount = value;
		}


		public ObscuredInt getBoughtValue() {
			return boughtValue;
		}

		public void setBoughtValue(ObscuredInt value) {
			boughtValue = value;
		}

		//PRIVATE METHODS

		//PUBLIC METHODS
		public override void serialize(BinaryWriter writer) {
			base.serialize (writer);
			// Each ObscuredInt is cast to a plain int, so it is written as a 4-byte Int32 that
			// ReadInt32 reads back; hasBought is written as a one-byte bool.
			writer.Write ((int)id);
			writer.Write ((int)currentValue);
			writer.Write (hasBought);
			writer.Write ((int)boughtCount);
			writer.Write ((int)boughtValue);
		}

		public override void deserialize(BinaryReader reader) {
			// The read order must match serialize exactly: base data, id, currentValue, hasBought,
			// boughtCount, then boughtValue. Reordering or adding a field on only one side shifts
			// every later read.
			base.deserialize (reader);
			id = reader.ReadInt32 ();
			currentValue = reader.ReadInt32 ();
			hasBought = reader.ReadBoolean ();
			boughtCount = reader.ReadInt32 ();
			boughtValue = reader.ReadInt32 ();
		}

		public override IContent NewInstance() {
			return new UserStock ();
		}

		public string toString() {
			string s = string.Empty;
			// The values are joined with no separators. For example, id 3, value 20, not bought, 0
			// and 0 give "320False00".
			s += "" + id;
			s += "" + currentValue;
			s += "" + hasBought;
			s += "" + boughtCount;
			s += "" + boughtValue;
			return s;
		}

		//COPY TARGET BECAUSE MAY NOT SAME INSTANCE TYPE
		public override void copyFrom (IContent copyTarget) {
			// Null or any other type fails this check, and the object is then left unchanged.
			if (copyTarget is UserStock) {
				//GET REF WITH CORRECT TYPE
				UserStock dataCopy = (UserStock)copyTarget;
				//COPY ALL ATTRIBUTE BELOW
				this.id = dataCopy.getId ();
				this.currentValue = dataCopy.getCurrentValue ();
				this.hasBought= dataCopy.getHasBought ();
				this.boughtCount = dataCopy.getBoughtCount ();
				this.boughtValue = dataCopy.getBoughtValue ();
			}
		}
	}
}
