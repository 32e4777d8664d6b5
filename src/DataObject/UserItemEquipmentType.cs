/*
 * Holds one map entry for UserItemEquipment: an id, a type and a value, all ObscuredInt. It writes
 * and reads them as three 4-byte ints after the base data, and copies them from another instance
 * of the same type.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	[Serializable]
	public class UserItemEquipmentType : AbstractContent
	{
		private ObscuredInt id = 0;

		private ObscuredInt specialtype = 0;

		private ObscuredInt specialValue = 0;

		public UserItemEquipmentType() : base()
		{
			
		}

		public ObscuredInt getId ()
		{
			return id;
		}

		public void setId (ObscuredInt value)
		{
			this.id = value;
		}

		public ObscuredInt getSpecialtype ()
		{
			return specialtype;
		}

		public void setSpecialtype (ObscuredInt value)
		{
			this.specialtype = value;
		}

		public ObscuredInt getSpecialValue ()
		{
			return specialValue;
		}

		public void setSpecialValue (ObscuredInt value)
		{
			this.specialValue = value;
		}

		/// <summary>
		/// Writes 12 bytes after the base data, in the order id, specialtype, specialValue;
		/// deserialize reads them back in the same order.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)id);
			writer.Write((int)specialtype);
			writer.Write((int)specialValue);
		}

		public override void deserialize(System.IO.BinaryReader reader)
		{
			base.deserialize(reader);
			id = reader.ReadInt32();
			specialtype = reader.ReadInt32();
			specialValue = reader.ReadInt32();
		}

		public override IContent NewInstance()
		{
			return new UserItemEquipmentType();
		}
		public string toString()
		{
			string ret = string.Empty;
			ret += id;
			ret += specialtype;
			ret += specialValue;

			return ret;
		}

		public override void copyFrom(IContent copyTarget)
		{
			// Leaves this object unchanged when copyTarget is of any other type.
			if(copyTarget is UserItemEquipmentType)
			{
				UserItemEquipmentType temp = (UserItemEquipmentType)copyTarget;
				this.id = temp.getId();
				this.specialtype = temp.getSpecialtype();
				this.specialValue = temp.getSpecialValue();
			}
		}
	}
}
