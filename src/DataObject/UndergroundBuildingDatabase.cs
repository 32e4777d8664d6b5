/*
 * Holds one underground building record of six integer fields and converts it to and from the
 * binary content format. serialize writes the base part and then the six values as Int32 in
 * declaration order, and deserialize reads them in that same order. NewInstance supplies an empty
 * object for the loader, and copyFrom overwrites all six fields from another
 * UndergroundBuildingDatabase.
 */
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/********************************************************************
	*** 지하 건설 DB클래스
	********************************************************************/
    [System.Serializable]
	public class UndergroundBuildingDatabase : AbstractContent
	{
        ///////////////////////////////////////////////////////////////////
        // TDB 필드 시작
		private ObscuredInt id = 0 ; // ID
		private ObscuredInt name = 80001 ; // 이름(언어)
		private ObscuredInt description = 90001 ; // 설명(언어)
		private ObscuredInt unlockFloor = 0 ; // 해금 기준 층
		private ObscuredInt addValue = 0 ; // 추가값
		private ObscuredInt maxCount = 0 ; // 최대 건설 수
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
        
        public ObscuredInt getUnlockFloor(){ return unlockFloor; }
        public void setUnlockFloor(ObscuredInt value){ unlockFloor = value; }
        
        public ObscuredInt getAddValue(){ return addValue; }
        public void setAddValue(ObscuredInt value){ addValue = value; }
        
        public ObscuredInt getMaxCount(){ return maxCount; }
        public void setMaxCount(ObscuredInt value){ maxCount = value; }
        
        /// <summary>
        /// After the base part come six Int32 values, 24 bytes in total. The order must match
        /// deserialize exactly.
        /// </summary>
        public override void serialize(BinaryWriter writer)
		{
            base.serialize(writer);
            
            writer.Write((int)id);
            writer.Write((int)name);
            writer.Write((int)description);
            writer.Write((int)unlockFloor);
            writer.Write((int)addValue);
            writer.Write((int)maxCount);
		}
		
		/// <summary>
		/// Reads the six values in the order serialize wrote them. If the stream ends early,
		/// ReadInt32 throws after some fields have already changed.
		/// </summary>
		public override void deserialize(BinaryReader reader)
		{
            base.deserialize(reader);
            
            id = (ObscuredInt)reader.ReadInt32();
            name = (ObscuredInt)reader.ReadInt32();
            description = (ObscuredInt)reader.ReadInt32();
            unlockFloor = (ObscuredInt)reader.ReadInt32();
            addValue = (ObscuredInt)reader.ReadInt32();
            maxCount = (ObscuredInt)reader.ReadInt32();
        }
	    
	    public override IContent NewInstance(){
	        return new UndergroundBuildingDatabase();
	    }
	    
	    /// <summary>
	    /// Uses no separators. For example, id 4, name 80001, description 90001, unlockFloor 2,
	    /// addValue 10 and maxCount 3 give "480001900012103", so the field boundaries cannot be
	    /// recovered.
	    /// </summary>
	    public string toString(){
	        string result = string.Empty;
	        
            result += id;
            result += name;
            result += description;
            result += unlockFloor;
            result += addValue;
            result += maxCount;
	        return result;
	    }
	    
	    /// <summary>
	    /// An argument of any other type, or null, leaves the record as it is. The base part is not
	    /// copied.
	    /// </summary>
	    public override void copyFrom(IContent copyTarget){
	        if(copyTarget is UndergroundBuildingDatabase){
	            UndergroundBuildingDatabase target = (UndergroundBuildingDatabase)copyTarget;

                id = target.getId();
                name = target.getName();
                description = target.getDescription();
                unlockFloor = target.getUnlockFloor();
                addValue = target.getAddValue();
                maxCount = target.getMaxCount();
	        }
	    }
    }
}
