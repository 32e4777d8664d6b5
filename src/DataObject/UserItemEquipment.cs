/*
 * Holds one equipment item: seven int fields, a map from int key to UserItemEquipmentType entries,
 * and a new-item flag. serialize writes the scalars, then the map as a count followed by key/entry
 * pairs, then the flag; deserialize reads the same layout back and replaces the map's contents.
 * copyFrom makes a deep copy, building a fresh UserItemEquipmentType for every entry, and guards
 * against copying an object onto itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	[Serializable]
	public class UserItemEquipment : AbstractContent
	{
		private ObscuredInt id = 0;

		private ObscuredInt index = 0;

		private ObscuredInt type = 0;

		private ObscuredInt gunType = 0;

		private ObscuredInt level = 0;

		private ObscuredInt quality = 0;

		private ObscuredInt refreshCount = 0;

		/// <summary>
		/// Starts empty rather than null, so serialize and deserialize work on a new instance
		/// without setup.
		/// </summary>
		private Dictionary<ObscuredInt, UserItemEquipmentType> specialEffectMap = new Dictionary<ObscuredInt, UserItemEquipmentType>();

		// The item is or is not shown new item.
		private bool isNewItem = true;

		public UserItemEquipment() : base()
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

		public ObscuredInt getIndex ()
		{
			return index;
		}

		public void setIndex (ObscuredInt value)
		{
			this.index = value;
		}

		public ObscuredInt getType ()
		{
			return type;
		}

		public void setType (ObscuredInt value)
		{
			this.type = value;
		}

		public ObscuredInt getGunType ()
		{
			return gunType;
		}

		public void setGunType (ObscuredInt value)
		{
			this.gunType = value;
		}

		public ObscuredInt getLevel ()
		{
			return level;
		}

		public void setLevel (ObscuredInt value)
		{
			this.level = value;
		}

		public ObscuredInt getQuality ()
		{
			return quality;
		}

		public void setQuality (ObscuredInt value)
		{
			this.quality = value;
		}

		public ObscuredInt getRefreshCount ()
		{
			return refreshCount;
		}

		public void setRefreshCount (ObscuredInt value)
		{
			this.refreshCount = value;
		}

		/// <summary>
		/// Returns the live dictionary, so changes made through it change this item.
		/// </summary>
		public Dictionary<ObscuredInt, UserItemEquipmentType> getSpecialEffectMap ()
		{
			return specialEffectMap;
		}

		/// <summary>
		/// Stores the given reference without copying; a null here makes serialize and deserialize
		/// throw when they touch the map.
		/// </summary>
		public void setSpecialEffectMap (Dictionary<ObscuredInt, UserItemEquipmentType> value)
		{
			this.specialEffectMap = value;
		}

		public bool getIsNewItem ()
		{
			return isNewItem;
		}

		public void setIsNewItem (bool value)
		{
			this.isNewItem = value;
		}

		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)id);
			writer.Write((int)index);
			writer.Write((int)type);
			writer.Write((int)gunType);
			writer.Write((int)level);
			writer.Write((int)quality);
			writer.Write((int)refreshCount);
			// Example layout after the base data: 28 bytes for the seven ints, 4 bytes for the
			// count, then per entry a 4-byte key plus whatever that entry writes, and finally 1
			// byte for the bool.
			writer.Write(specialEffectMap.Count);
			foreach(KeyValuePair<ObscuredInt, UserItemEquipmentType> elem in specialEffectMap)
			{
				writer.Write((int)elem.Key);
				elem.Value.serialize(writer);
			}
			writer.Write(isNewItem);
		}

		public override void deserialize(System.IO.BinaryReader reader)
		{
			base.deserialize(reader);
			id = reader.ReadInt32();
			index = reader.ReadInt32();
			type = reader.ReadInt32();
			gunType = reader.ReadInt32();
			level = reader.ReadInt32();
			quality = reader.ReadInt32();
			refreshCount = reader.ReadInt32();
			ObscuredInt size_specialEffectMap = reader.ReadInt32();
			// Clearing first makes deserialize replace the map instead of merging; a key repeated
			// in the stream makes Dictionary.Add throw.
			specialEffectMap.Clear();
			for(ObscuredInt i = 0; i < size_specialEffectMap; ++i)
			{
				ObscuredInt key = reader.ReadInt32();
				UserItemEquipmentType elem = new UserItemEquipmentType();
				elem.deserialize(reader);
				specialEffectMap.Add(key, elem);
			}
			isNewItem = reader.ReadBoolean();
		}

		public override IContent NewInstance()
		{
			return new UserItemEquipment();
		}
		/// <summary>
		/// Covers only the scalar fields and the flag, not specialEffectMap, with no separators
		/// between values.
		/// </summary>
		public string toString()
		{
			string ret = string.Empty;
			ret += id;
			ret += index;
			ret += type;
			ret += gunType;
			ret += level;
			ret += quality;
			ret += refreshCount;
			ret += isNewItem;

			return ret;
		}

		public override void copyFrom(IContent copyTarget)
		{
			if(copyTarget is UserItemEquipment)
			{
				UserItemEquipment temp = (UserItemEquipment)copyTarget;
				this.id = temp.getId();
				this.index = temp.getIndex();
				this.type = temp.getType();
				this.gunType = temp.getGunType();
				this.level = temp.getLevel();
				this.quality = temp.getQuality();
				this.refreshCount = temp.getRefreshCount();
				// Clearing is skipped when copying onto itself, since that would empty the very
				// map being copied.
				if(temp != this)
				{
					specialEffectMap.Clear();
				}
				// Iterates a snapshot list, so adding to specialEffectMap inside the loop does not
				// alter the collection being enumerated.
				foreach(KeyValuePair<ObscuredInt, UserItemEquipmentType> elem in new List<KeyValuePair<ObscuredInt, UserItemEquipmentType>>(temp.getSpecialEffectMap()))
				{
					// On a self-copy the loop stops at once, because re-adding existing keys would
					// make Add throw; the existing entries stay as they are.
					if(temp == this)
					{
						break;
					}
					UserItemEquipmentType equipmentType = new UserItemEquipmentType();
					equipmentType.copyFrom(elem.Value);
					specialEffectMap.Add(elem.Key, equipmentType);
				}
				this.isNewItem = temp.getIsNewItem();
			}
		}
	}
}
