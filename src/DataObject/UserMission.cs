/*
 * Holds an id, a total upgrade count, and a map from int key to UserUnlockItem. serialize writes
 * the two ints, then the map as a count followed by key/item pairs; deserialize clears the map and
 * rebuilds it from the same layout. copyFrom copies the ints and deep-copies each UserUnlockItem
 * into a new object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	[Serializable]
	public class UserMission : AbstractContent
	{
		private ObscuredInt id = 0;

		private ObscuredInt totalUpgradeCount = 0;

		private Dictionary<ObscuredInt, UserUnlockItem> rewardUpgradeMap = new Dictionary<ObscuredInt, UserUnlockItem>();

		public UserMission() : base()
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

		public ObscuredInt getTotalUpgradeCount ()
		{
			return totalUpgradeCount;
		}

		public void setTotalUpgradeCount (ObscuredInt value)
		{
			this.totalUpgradeCount = value;
		}

		/// <summary>
		/// Returns the live dictionary, and the setter stores the caller's reference, so neither
		/// copies the map.
		/// </summary>
		public Dictionary<ObscuredInt, UserUnlockItem> getRewardUpgradeMap ()
		{
			return rewardUpgradeMap;
		}

		public void setRewardUpgradeMap (Dictionary<ObscuredInt, UserUnlockItem> value)
		{
			this.rewardUpgradeMap = value;
		}

		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)id);
			writer.Write((int)totalUpgradeCount);
			// The entry count is written before the pairs so deserialize knows how many key/item
			// pairs follow; 0 writes just the count.
			writer.Write(rewardUpgradeMap.Count);
			foreach(KeyValuePair<ObscuredInt, UserUnlockItem> elem in rewardUpgradeMap)
			{
				writer.Write((int)elem.Key);
				elem.Value.serialize(writer);
			}
		}

		public override void deserialize(System.IO.BinaryReader reader)
		{
			base.deserialize(reader);
			id = reader.ReadInt32();
			totalUpgradeCount = reader.ReadInt32();
			ObscuredInt size_rewardUpgradeMap = reader.ReadInt32();
			// Clearing makes deserialize replace the old entries; a key repeated in the stream
			// makes Dictionary.Add throw.
			rewardUpgradeMap.Clear();
			for(ObscuredInt i = 0; i < size_rewardUpgradeMap; ++i)
			{
				ObscuredInt key = reader.ReadInt32();
				UserUnlockItem elem = new UserUnlockItem();
				elem.deserialize(reader);
				rewardUpgradeMap.Add(key, elem);
			}
		}

		public override IContent NewInstance()
		{
			return new UserMission();
		}
		public string toString()
		{
			string ret = string.Empty;
			ret += id;
			ret += totalUpgradeCount;

			return ret;
		}

		public override void copyFrom(IContent copyTarget)
		{
			if(copyTarget is UserMission)
			{
				UserMission temp = (UserMission)copyTarget;
				this.id = temp.getId();
				this.totalUpgradeCount = temp.getTotalUpgradeCount();
				// On a self-copy this returns before the Clear, which would otherwise empty the
				// map it is about to copy from.
				if(temp == this)
				{
					return;
				}
				rewardUpgradeMap.Clear();
				foreach(KeyValuePair<ObscuredInt, UserUnlockItem> elem in temp.getRewardUpgradeMap())
				{
					UserUnlockItem unlockItem = new UserUnlockItem();
					unlockItem.copyFrom(elem.Value);
					rewardUpgradeMap.Add(elem.Key, unlockItem);
				}
			}
		}
	}
}
