using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;
using System.Text;

namespace DataObject {
	/// <summary>
	/// Id plus free text; the text is stored as a length prefix followed by its UTF-8 bytes.
	/// </summary>
	[Serializable]
	public class UserValue : AbstractContent {

		//SPACE OF VARIABLES
		private ObscuredInt id = 0;
		private string stringValue = string.Empty;

		//SPACE OF GETTER/SETTER

		public ObscuredInt getId() {
			return id;
		}

		public void setId(ObscuredInt value) {
			id = value;
		}


		public string getStringValue() {
			return stringValue;
		}

		public void setStringValue(string value) {
			stringValue = value;
		}

		//PRIVATE METHODS

		//PUBLIC METHODS
		public override void serialize(BinaryWriter writer) {
			base.serialize (writer);
			writer.Write ((int)id);
			// Writes the string through the base helper; deserialize expects an Int32 byte count
			// then that many UTF-8 bytes.
			putString (stringValue, writer);
		}

		public override void deserialize(BinaryReader reader) {
			base.deserialize (reader);
			id = reader.ReadInt32 ();
			//READ LENGTH OF STRING
			ObscuredInt stringSize = reader.ReadInt32 ();
			// ReadBytes may return fewer bytes at stream end, which yields a shorter string rather
			// than an error.
			stringValue = Encoding.UTF8.GetString (reader.ReadBytes (stringSize));
		}

		public override IContent NewInstance() {
			return new UserValue ();
		}

		public string toString() {
			string s = string.Empty;
			s += "" + id;
			s += "" + stringValue;
			return s;
		}

		//COPY TARGET BECAUSE MAY NOT SAME INSTANCE TYPE
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is UserValue) {
				//GET REF WITH CORRECT TYPE
				UserValue dataCopy = (UserValue)copyTarget;
				//COPY ALL ATTRIBUTE BELOW
				this.id = dataCopy.getId ();
				this.stringValue = dataCopy.getStringValue ();
			}
		}
	}
}
