/*
 * Holds a setting keyed by an id, with an int, a double, a string and a long value slot, and moves
 * it to and from a binary stream in a fixed order. The getter and setter names drop the Obscured
 * prefix the int and double fields carry. copyFrom copies all five fields from another
 * UserSetting.
 */
using System;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	[Serializable]
	public class UserSetting : AbstractContent
	{
		private ObscuredInt id = 0;

		/// <summary>
		/// The int and double slots use the anti-cheat obscured types; the string and long slots
		/// are stored plainly.
		/// </summary>
		private ObscuredInt ObscuredIntValue = 0;

		private ObscuredDouble ObscuredDoubleValue = 0;

		private string stringValue = string.Empty;

		private long longValue = 0;

		public UserSetting() : base()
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

		public ObscuredInt getIntValue ()
		{
			return ObscuredIntValue;
		}

		public void setIntValue (ObscuredInt value)
		{
			this.ObscuredIntValue = value;
		}

		public ObscuredDouble getDoubleValue ()
		{
			return ObscuredDoubleValue;
		}

		public void setDoubleValue (ObscuredDouble value)
		{
			this.ObscuredDoubleValue = value;
		}

		public string getStringValue ()
		{
			return stringValue;
		}

		public void setStringValue (string value)
		{
			this.stringValue = value;
		}

		public long getLongValue ()
		{
			return longValue;
		}

		public void setLongValue (long value)
		{
			this.longValue = value;
		}

		/// <summary>
		/// After the base data this writes 4 + 4 + 8 bytes for id, int and double, then the string
		/// through putString, then 8 bytes for the long.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)id);
			writer.Write((int)ObscuredIntValue);
			writer.Write((double)ObscuredDoubleValue);
			putString(stringValue, writer);
			writer.Write(longValue);
		}

		public override void deserialize(System.IO.BinaryReader reader)
		{
			base.deserialize(reader);
			id = reader.ReadInt32();
			ObscuredIntValue = reader.ReadInt32();
			ObscuredDoubleValue = reader.ReadDouble();
			// The string is read as a 32-bit byte count followed by that many UTF-8 bytes, so
			// putString must write that layout for a round trip.
			ObscuredInt size_stringValue = reader.ReadInt32();
			stringValue = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (size_stringValue));
			longValue = reader.ReadInt64();
		}

		public override IContent NewInstance()
		{
			return new UserSetting();
		}
		/// <summary>
		/// Joins all five values with no separator, in serialize order.
		/// </summary>
		public string toString()
		{
			string ret = string.Empty;
			ret += id;
			ret += ObscuredIntValue;
			ret += ObscuredDoubleValue;
			ret += stringValue;
			ret += longValue;

			return ret;
		}

		public override void copyFrom(IContent copyTarget)
		{
			if(copyTarget is UserSetting)
			{
				UserSetting temp = (UserSetting)copyTarget;
				this.id = temp.getId();
				this.ObscuredIntValue = temp.getIntValue();
				this.ObscuredDoubleValue = temp.getDoubleValue();
				this.stringValue = temp.getStringValue();
				this.longValue = temp.getLongValue();
			}
		}
	}
}
