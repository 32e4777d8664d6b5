/*
 * Holds a small player profile record with id, icon, country flag, country index, last-login tick
 * and a PvP tutorial flag, and moves it to and from a binary stream in a fixed field order.
 * copyFrom copies every field from another UserPlayerInfo.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	[Serializable]
	public class UserPlayerInfo : AbstractContent
	{
		private ObscuredInt id = 0;

		private ObscuredInt userIcon = 0;

		private ObscuredInt userCountryFlag = 0;

		private ObscuredInt userCountryIndex = 0;

		/// <summary>
		/// Kept as a plain 64-bit long, written and read with 8 bytes, unlike the obscured int
		/// fields.
		/// </summary>
		private long userLastLoginTick = 0;

		private bool userPvpTutorial = false;

		public UserPlayerInfo() : base()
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

		public ObscuredInt getUserIcon ()
		{
			return userIcon;
		}

		public void setUserIcon (ObscuredInt value)
		{
			this.userIcon = value;
		}

		public ObscuredInt getUserCountryFlag ()
		{
			return userCountryFlag;
		}

		public void setUserCountryFlag (ObscuredInt value)
		{
			this.userCountryFlag = value;
		}

		public ObscuredInt getUserCountryIndex ()
		{
			return userCountryIndex;
		}

		public void setUserCountryIndex (ObscuredInt value)
		{
			this.userCountryIndex = value;
		}

		public long getUserLastLoginTick ()
		{
			return userLastLoginTick;
		}

		public void setUserLastLoginTick (long value)
		{
			this.userLastLoginTick = value;
		}

		public bool getUserPvpTutorial ()
		{
			return userPvpTutorial;
		}

		public void setUserPvpTutorial (bool value)
		{
			this.userPvpTutorial = value;
		}

		/// <summary>
		/// After the base data this writes 25 bytes: four 4-byte ints, an 8-byte long and a 1-byte
		/// bool.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)id);
			writer.Write((int)userIcon);
			writer.Write((int)userCountryFlag);
			writer.Write((int)userCountryIndex);
			writer.Write(userLastLoginTick);
			writer.Write(userPvpTutorial);
		}

		/// <summary>
		/// Reads in exactly the order serialize writes; reordering either one shifts every later
		/// field.
		/// </summary>
		public override void deserialize(System.IO.BinaryReader reader)
		{
			base.deserialize(reader);
			id = reader.ReadInt32();
			userIcon = reader.ReadInt32();
			userCountryFlag = reader.ReadInt32();
			userCountryIndex = reader.ReadInt32();
			userLastLoginTick = reader.ReadInt64();
			userPvpTutorial = reader.ReadBoolean();
		}

		public override IContent NewInstance()
		{
			return new UserPlayerInfo();
		}
		/// <summary>
		/// Joins the values with no separator; a bool appears as "True" or "False".
		/// </summary>
		public string toString()
		{
			string ret = string.Empty;
			ret += id;
			ret += userIcon;
			ret += userCountryFlag;
			ret += userCountryIndex;
			ret += userLastLoginTick;
			ret += userPvpTutorial;

			return ret;
		}

		public override void copyFrom(IContent copyTarget)
		{
			// Leaves this object unchanged when copyTarget is not a UserPlayerInfo.
			if(copyTarget is UserPlayerInfo)
			{
				UserPlayerInfo temp = (UserPlayerInfo)copyTarget;
				this.id = temp.getId();
				this.userIcon = temp.getUserIcon();
				this.userCountryFlag = temp.getUserCountryFlag();
				this.userCountryIndex = temp.getUserCountryIndex();
				this.userLastLoginTick = temp.getUserLastLoginTick();
				this.userPvpTutorial = temp.getUserPvpTutorial();
			}
		}
	}
}
