/*
 * Holds one record of player data (id, name, defense power, attack score, icon, country, level,
 * team and equipment strings, boss level and three int timers), and moves it to and from a binary
 * stream or into another instance. Most int fields are ObscuredInt from the anti-cheat library,
 * which keeps the value encoded in memory and converts implicitly to and from int; playerId and
 * attackScore are plain long. serialize and deserialize must visit the fields in exactly the same
 * order, after the base class's own data. copyFrom copies field by field from another object of
 * this type.
 */
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace DataObject
{
	[System.Serializable]
	public class UserCaptureLocation : AbstractContent
	{
		/// <summary>
		/// Fields start at zero or an empty string, which is what a fresh instance from NewInstance
		/// holds until deserialize or copyFrom fills it.
		/// </summary>
		private ObscuredInt id = 0;
		private long playerId;
		private string playerName = string.Empty;
		private ObscuredInt defensePower = 0;
		private long attackScore;
		private ObscuredInt playerIcon = 0;
		private ObscuredInt countryId = 0;
		private ObscuredInt level = 0;
		/// <summary>
		/// teamIds, teamLevels and equipmentIds are stored as single strings; this class only
		/// stores and transfers them and never splits them.
		/// </summary>
		private string teamIds = string.Empty;
		private string teamLevels = string.Empty;
		private ObscuredInt bossLevel = 0;
		private string equipmentIds = string.Empty;
		private ObscuredInt nextResetTime = 0;
		private ObscuredInt nextAttackTime = 0;
		private ObscuredInt rewardTime = 0;

		public UserCaptureLocation() : base()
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

		public long getPlayerId ()
		{
			return playerId;
		}

		public void setPlayerId (long value)
		{
			this.playerId = value;
		}

		public string getPlayerName ()
		{
			return playerName;
		}

		public void setPlayerName (string value)
		{
			this.playerName = value;
		}

		public ObscuredInt getDefensePower ()
		{
			return defensePower;
		}

		public void setDefensePower (ObscuredInt value)
		{
			this.defensePower = value;
		}

		public long getAttackScore ()
		{
			return attackScore;
		}

		public void setAttackScore (long value)
		{
			this.attackScore = value;
		}

		public ObscuredInt getPlayerIcon ()
		{
			return playerIcon;
		}

		public void setPlayerIcon (ObscuredInt value)
		{
			this.playerIcon = value;
		}

		public ObscuredInt getCountryId ()
		{
			return countryId;
		}

		public void setCountryId (ObscuredInt value)
		{
			this.countryId = value;
		}

		public ObscuredInt getLevel ()
		{
			return level;
		}

		public void setLevel (ObscuredInt value)
		{
			this.level = value;
		}

		public string getTeamIds ()
		{
			return teamIds;
		}

		public void setTeamIds (string value)
		{
			this.teamIds = value;
		}

		public string getTeamLevels ()
		{
			return teamLevels;
		}

		public void setTeamLevels (string value)
		{
			this.teamLevels = value;
		}

		public ObscuredInt getBossLevel ()
		{
			return bossLevel;
		}

		public void setBossLevel (ObscuredInt value)
		{
			this.bossLevel = value;
		}

		public string getEquipmentIds ()
		{
			return equipmentIds;
		}

		public void setEquipmentIds (string value)
		{
			this.equipmentIds = value;
		}

		public ObscuredInt getNextResetTime ()
		{
			return nextResetTime;
		}

		public void setNextResetTime (ObscuredInt value)
		{
			this.nextResetTime = value;
		}

		public ObscuredInt getNextAttackTime ()
		{
			return nextAttackTime;
		}

		public void setNextAttackTime (ObscuredInt value)
		{
			this.nextAttackTime = value;
		}

		public ObscuredInt getRewardTime ()
		{
			return rewardTime;
		}

		public void setRewardTime (ObscuredInt value)
		{
			this.rewardTime = value;
		}

		/// <summary>
		/// Writes the base data first, then each field in declaration order: ObscuredInt values as
		/// 4-byte ints after an explicit int cast, the two longs as 8 bytes, and strings through
		/// putString. Any change here needs the matching change at the same position in
		/// deserialize.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)id);
			writer.Write(playerId);
			putString(playerName, writer);
			writer.Write((int)defensePower);
			writer.Write(attackScore);
			writer.Write((int)playerIcon);
			writer.Write((int)countryId);
			writer.Write((int)level);
			putString(teamIds, writer);
			putString(teamLevels, writer);
			writer.Write((int)bossLevel);
			putString(equipmentIds, writer);
			writer.Write((int)nextResetTime);
			writer.Write((int)nextAttackTime);
			writer.Write((int)rewardTime);
		}

		public override void deserialize(System.IO.BinaryReader reader)
		{
			base.deserialize(reader);
			// The plain int returned by ReadInt32 converts implicitly into ObscuredInt on
			// assignment.
			id = reader.ReadInt32();
			playerId = reader.ReadInt64();
			// Each string is read as a 32-bit byte count followed by that many bytes decoded as
			// UTF-8, so putString must produce that layout; a count of 0 gives an empty string,
			// and ReadBytes throws on a negative count.
			ObscuredInt size_playerName = reader.ReadInt32();
			playerName = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (size_playerName));
			defensePower = reader.ReadInt32();
			attackScore = reader.ReadInt64();
			playerIcon = reader.ReadInt32();
			countryId = reader.ReadInt32();
			level = reader.ReadInt32();
			ObscuredInt size_teamIds = reader.ReadInt32();
			teamIds = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (size_teamIds));
			ObscuredInt size_teamLevels = reader.ReadInt32();
			teamLevels = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (size_teamLevels));
			bossLevel = reader.ReadInt32();
			ObscuredInt size_equipmentIds = reader.ReadInt32();
			equipmentIds = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (size_equipmentIds));
			nextResetTime = reader.ReadInt32();
			nextAttackTime = reader.ReadInt32();
			rewardTime = reader.ReadInt32();
		}

		public override IContent NewInstance()
		{
			return new UserCaptureLocation();
		}

		/// <summary>
		/// Joins the field values with no separator, in serialize order; for example id 5, playerId
		/// 12 and playerName "ab" start the result as "512ab".
		/// </summary>
		public string toString()
		{
			string ret = string.Empty;
			ret += id;
			ret += playerId;
			ret += playerName;
			ret += defensePower;
			ret += attackScore;
			ret += playerIcon;
			ret += countryId;
			ret += level;
			ret += teamIds;
			ret += teamLevels;
			ret += bossLevel;
			ret += equipmentIds;
			ret += nextResetTime;
			ret += nextAttackTime;
			ret += rewardTime;

			return ret;
		}

		public override void copyFrom(IContent copyTarget)
		{
			// Leaves this object unchanged when copyTarget is not a UserCaptureLocation. Strings
			// are shared by reference, which is harmless because they are immutable.
			if(copyTarget is UserCaptureLocation)
			{
				UserCaptureLocation temp = (UserCaptureLocation)copyTarget;
				id = temp.getId();
				playerId = temp.getPlayerId();
				playerName = temp.getPlayerName();
				defensePower = temp.getDefensePower();
				attackScore = temp.getAttackScore();
				playerIcon = temp.getPlayerIcon();
				countryId = temp.getCountryId();
				level = temp.getLevel();
				teamIds = temp.getTeamIds();
				teamLevels = temp.getTeamLevels();
				bossLevel = temp.getBossLevel();
				equipmentIds = temp.getEquipmentIds();
				nextResetTime = temp.getNextResetTime();
				nextAttackTime = temp.getNextAttackTime();
				rewardTime = temp.getRewardTime();
			}
		}
	}
}
