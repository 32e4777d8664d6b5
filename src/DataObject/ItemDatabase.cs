/*
 * Holds one item record of three integer fields and converts it to and from the shared binary
 * content format. serialize writes the base part and then id, name and rewardValue as Int32
 * values, and deserialize reads them back in that same order. NewInstance gives the loader an
 * empty object to fill, and copyFrom overwrites the fields from another ItemDatabase.
 */
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/********************************************************************
	*** 아이템 DB클래스
	********************************************************************/
    [System.Serializable]
	public class ItemDatabase : AbstractContent
	{
        ///////////////////////////////////////////////////////////////////
        // TDB 필드 시작
		private ObscuredInt id = 0 ; // 아이템 ID
		private ObscuredInt name = 7001 ; // 이름(언어)
		private ObscuredInt rewardValue = 1 ; // 보상개수
        // TDB 필드 끝
        ///////////////////////////////////////////////////////////////////

        /********************************************************************
        *** Methods
        ********************************************************************/
        public ObscuredInt getId(){ return id; }
        public void setId(ObscuredInt value){ id = value; }
        
        public ObscuredInt getName(){ return name; }
        public void setName(ObscuredInt value){ name = value; }
        
        public ObscuredInt getRewardValue(){ return rewardValue; }
        public void setRewardValue(ObscuredInt value){ rewardValue = value; }
        
        /// <summary>
        /// The base part comes first and the three fields follow in a fixed order. deserialize must
        /// read them in exactly this order, so a new field has to be added at the same position in
        /// both methods.
        /// </summary>
        public override void serialize(BinaryWriter writer)
		{
            base.serialize(writer);
            
            // Each ObscuredInt is cast to int so the plain value is written as four bytes.
            writer.Write((int)id);
            writer.Write((int)name);
            writer.Write((int)rewardValue);
		}
		
		public override void deserialize(BinaryReader reader)
		{
            base.deserialize(reader);
            
            id = (ObscuredInt)reader.ReadInt32();
            name = (ObscuredInt)reader.ReadInt32();
            rewardValue = (ObscuredInt)reader.ReadInt32();
		}
	    
	    public override IContent NewInstance(){
	        return new ItemDatabase();
	    }
	    
	    /// <summary>
	    /// Concatenates the values with no separator, so id 3, name 7001 and rewardValue 1 give
	    /// "370011".
	    /// </summary>
	    public string toString(){
	        string result = string.Empty;
	        
            result += id;
            result += name;
            result += rewardValue;
	        return result;
	    }
	    
	    /// <summary>
	    /// An argument of any other type, or null, leaves this record unchanged. The base part is
	    /// not copied here.
	    /// </summary>
	    public override void copyFrom(IContent copyTarget){
	        if(copyTarget is ItemDatabase){
	            ItemDatabase target = (ItemDatabase)copyTarget;

                id = target.getId();
                name = target.getName();
                rewardValue = target.getRewardValue();
	        }
	    }
    }
}
