/*
 * Holds one talent record and converts it to and from the binary content format. Its fields are
 * integer text keys, a double value, a target string, a flag and several integer settings.
 * serialize writes the base part and then each field in declaration order, and deserialize must
 * consume the same sequence, including the length-prefixed string. NewInstance gives the loader a
 * blank object to fill, and copyFrom overwrites every field from another TalentDatabase.
 */
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/********************************************************************
	*** 재능 DB클래스
	********************************************************************/
    [System.Serializable]
	public class TalentDatabase : AbstractContent
	{
        ///////////////////////////////////////////////////////////////////
        // TDB 필드 시작
		private ObscuredInt id = 0 ; // 재능UI 로딩용 ID
		private ObscuredInt name = 500001 ; // 이름(언어)
		private ObscuredInt description = 600001 ; // 설명(언어)
		/// <summary>
		/// Written and read as an 8-byte double, so changing its type changes the record layout.
		/// </summary>
		private ObscuredDouble talentValue = 0 ; //재능 적용값
		/// <summary>
		/// Stored as a length-prefixed UTF-8 string. A length of zero reads back as an empty
		/// target.
		/// </summary>
		private string target = string.Empty ; // 적용 대상
        /// <summary>
        /// BinaryWriter.Write(bool) stores this as a single byte, and ReadBoolean reads it back.
        /// </summary>
        private bool isActive = true; // 동시적용여부
        private ObscuredInt cdTime = 5; // 재첨가능시간

        private ObscuredInt unlockedLevel = 0; // 해금 레벨
        private ObscuredInt talentType = 0; // 필드의 스피드 조절 기능 추가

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
        
        public ObscuredDouble getTalentValue(){ return talentValue; }
        public void setTalentValue(ObscuredDouble value){ talentValue = value; }
        
        public string getTarget(){ return target; }
        public void setTarget(string value){ target = value; }
        
        public bool getIsActive(){ return isActive; }
        public void setIsActive(bool value){ isActive = value; }
        
        public ObscuredInt getCdTime(){ return cdTime; }
        public void setCdTime(ObscuredInt value){ cdTime = value; }

        public ObscuredInt getUnlockedLevel(){ return unlockedLevel; }
        public void setUnlockedLevel(ObscuredInt value){ unlockedLevel = value; }
        public ObscuredInt getTalentType(){ return talentType; }
        public void setTalentType(ObscuredInt value){ talentType = value; }		
        
        /// <summary>
        /// The order here defines the record: base part, three Int32, a double, the string, a bool
        /// byte, then three Int32. deserialize mirrors it line for line.
        /// </summary>
        public override void serialize(BinaryWriter writer)
		{
            base.serialize(writer);
            
            writer.Write((int)id);
            writer.Write((int)name);
            writer.Write((int)description);
            writer.Write((double)talentValue);
            // putString comes from the base class. deserialize reads this back as an Int32 byte
            // count followed by that many UTF-8 bytes, so putString must write that layout.
            putString(target, writer);
            writer.Write(isActive);
            writer.Write((int)cdTime);
            writer.Write((int)unlockedLevel);
            writer.Write((int)talentType);
		}
		
		public override void deserialize(BinaryReader reader)
		{
            base.deserialize(reader);
            
            id = (ObscuredInt)reader.ReadInt32();
            name = (ObscuredInt)reader.ReadInt32();
            description = (ObscuredInt)reader.ReadInt32();
            talentValue = (ObscuredDouble)reader.ReadDouble();
            // A negative length makes ReadBytes throw. A stream that ends early returns fewer
            // bytes, which truncates target, and the reads after it then hit the end of the
            // stream.
            ObscuredInt strlen = (ObscuredInt)reader.ReadInt32();
            target= System.Text.Encoding.UTF8.GetString(reader.ReadBytes((int)strlen));
            isActive = reader.ReadBoolean();
            cdTime = (ObscuredInt)reader.ReadInt32();
            unlockedLevel = (ObscuredInt)reader.ReadInt32();
            talentType = (ObscuredInt)reader.ReadInt32();
        }
	    
	    public override IContent NewInstance(){
	        return new TalentDatabase();
	    }
	    
	    /// <summary>
	    /// Joins the values with no separator. The double uses the current culture's default
	    /// formatting and the flag appears as True or False. For example, id 1, talentValue 0.5 and
	    /// isActive true contribute "1", "0.5" and "True".
	    /// </summary>
	    public string toString(){
	        string result = string.Empty;
	        
            result += id;
            result += name;
            result += description;
            result += talentValue;
            result += target;
            result += isActive;
            result += cdTime;
            result += unlockedLevel;
            result += talentType;
	        return result;
	    }
	    
	    public override void copyFrom(IContent copyTarget){
	        // An argument of any other type, or null, leaves the record untouched. The base part
	        // is not copied.
	        if(copyTarget is TalentDatabase){
	            TalentDatabase target = (TalentDatabase)copyTarget;

                id = target.getId();
                name = target.getName();
                description = target.getDescription();
                talentValue = target.getTalentValue();
                // this. is needed because the local variable target hides the field of the same
                // name.
                this.target = target.getTarget();
                isActive = target.getIsActive();
                cdTime = target.getCdTime();
                unlockedLevel = target.getUnlockedLevel();
                talentType = target.getTalentType();
            }
	    }
    }
}
