/*
 * Holds one tower building record of eight integer fields and converts it to and from the binary
 * content format. serialize writes the base part and then the eight values as Int32 in declaration
 * order. deserialize reads them back in that same order, so the two methods together define the
 * record layout. NewInstance gives the loader an empty object to fill, and copyFrom overwrites all
 * eight fields from another TowerBuildingDatabase.
 */
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/********************************************************************
	*** 타워 건설 DB클래스
	********************************************************************/
    [System.Serializable]
	public class TowerBuildingDatabase : AbstractContent
	{
        ///////////////////////////////////////////////////////////////////
        // TDB 필드 시작
		private ObscuredInt id = 0 ; // ID
		private ObscuredInt name = 80001 ; // 이름(언어)
		private ObscuredInt description = 90001 ; // 설명(언어)
		private ObscuredInt addValue = 0 ; // 추가값
		private ObscuredInt maxLevel = 0 ; // 최대레벨 제한
		private ObscuredInt unlockValue = 0 ; // 해금 기준 지역
		private ObscuredInt buildingType = 0 ; // 건설타입
		/// <summary>
		/// This is the last value in the record layout, after buildingType, so it is the final
		/// Int32 written and read.
		/// </summary>
		private ObscuredInt buddyAddValue = 0; // 버디 추가 값
        // TDB 필드 끝
        ///////////////////////////////////////////////////////////////////

        /********************************************************************
        *** Methods
        ********************************************************************/
        public ObscuredInt getId(){ return id; }
        public void setId(ObscuredInt value){ id = value; }
        
        public ObscuredInt getName(){ return name; }
        public void setName(ObscuredInt value){ name = value; }
        
        public ObscuredInt getDescription(){ return description; }
        public void setDescription(ObscuredInt value){ description = value; }
        
        public ObscuredInt getAddValue(){ return addValue; }
        public void setAddValue(ObscuredInt value){ addValue = value; }
        
        public ObscuredInt getMaxLevel(){ return maxLevel; }
        public void setMaxLevel(ObscuredInt value){ maxLevel = value; }
        
        public ObscuredInt getUnlockValue(){ return unlockValue; }
        public void setUnlockValue(ObscuredInt value){ unlockValue = value; }
        
        public ObscuredInt getBuildingType(){ return buildingType; }
        public void setBuildingType(ObscuredInt value){ buildingType = value; }
        
        public ObscuredInt getBuddyAddValue(){ return buddyAddValue; }
        public void setBuddyAddValue(ObscuredInt value){ buddyAddValue = value; }
        
        /// <summary>
        /// Each field takes four bytes, so the record is 32 bytes after the base part. Reordering
        /// lines here without the same change in deserialize shifts every later value.
        /// </summary>
        public override void serialize(BinaryWriter writer)
		{
            base.serialize(writer);
            
            writer.Write((int)id);
            writer.Write((int)name);
            writer.Write((int)description);
            writer.Write((int)addValue);
            writer.Write((int)maxLevel);
            writer.Write((int)unlockValue);
            writer.Write((int)buildingType);
            writer.Write((int)buddyAddValue);
		}
		
		/// <summary>
		/// Reads exactly the eight Int32 values that serialize wrote. A shorter stream makes
		/// ReadInt32 throw EndOfStreamException partway through, after the earlier fields have
		/// already been replaced.
		/// </summary>
		public override void deserialize(BinaryReader reader)
		{
            base.deserialize(reader);
            
            id = (ObscuredInt)reader.ReadInt32();
            name = (ObscuredInt)reader.ReadInt32();
            description = (ObscuredInt)reader.ReadInt32();
            addValue = (ObscuredInt)reader.ReadInt32();
            maxLevel = (ObscuredInt)reader.ReadInt32();
            unlockValue = (ObscuredInt)reader.ReadInt32();
            buildingType = (ObscuredInt)reader.ReadInt32();
            buddyAddValue = (ObscuredInt)reader.ReadInt32();
        }
	    
	    public override IContent NewInstance(){
	        return new TowerBuildingDatabase();
	    }
	    
	    /// <summary>
	    /// Uses no separators. For example, id 2, name 80001, description 90001 and five zeros give
	    /// "2800019000100000".
	    /// </summary>
	    public string toString(){
	        string result = string.Empty;
	        
            result += id;
            result += name;
            result += description;
            result += addValue;
            result += maxLevel;
            result += unlockValue;
            result += buildingType;
            result += buddyAddValue;
	        return result;
	    }
	    
	    /// <summary>
	    /// An argument of any other type, or null, changes nothing. The base part is not copied
	    /// here.
	    /// </summary>
	    public override void copyFrom(IContent copyTarget){
	        if(copyTarget is TowerBuildingDatabase){
	            TowerBuildingDatabase target = (TowerBuildingDatabase)copyTarget;

                id = target.getId();
                name = target.getName();
                description = target.getDescription();
                addValue = target.getAddValue();
                maxLevel = target.getMaxLevel();
                unlockValue = target.getUnlockValue();
                buildingType = target.getBuildingType();
                buddyAddValue = target.getBuddyAddValue();
	        }
	    }
    }
}
