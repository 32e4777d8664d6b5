using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

namespace DataObject {
	//!	@ingroup DataObject
	//	@{
	//!	@class 	BuddyDatabase.cs
	//!	@brief	DB 참조용 Class
	//  @date	2016/06/09 16:02:14
	//==================================================
	[System.Serializable]
	public class BuddyDatabase : AbstractContent
	{
		/// <summary>
		/// Defaults below are what NewInstance hands back before deserialize or copyFrom overwrites
		/// them. A fresh record therefore reads as name 200001, hp 100, attack 1, defense 1, cost
		/// type 1, cost value 40, not as all zeros.
		/// </summary>
		private ObscuredInt id = 0;                                         // $$_Id_$$
		private ObscuredInt name = 200001;                                  // $$_Name_$$
		private ObscuredInt gunType = 0;                                    // $$_GunType_$$
		private ObscuredInt talentType = 0;                                 // $$_TalentType_$$
		private ObscuredInt talentValue = 0;                                // $$_TalentValue_$$
		private ObscuredInt baseHp = 100;                                   // $$_BaseHp_$$
		private ObscuredInt baseAttack = 1;                                 // $$_BaseAttack_$$
		private ObscuredInt baseDefense = 1;                                // $$_BaseDefense_$$
		private ObscuredInt unlockLevel = 0;                                // $$_UnlockLevel_$$
		private ObscuredInt quality = 0;                                    // $$_Quality_$$
		private ObscuredInt costType = 1;                                   // $$_CostType_$$
		private ObscuredInt costValue = 40;                                 // $$_CostValue_$$

		// Create getter setter method
		/**!
		@brief	id 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getId () { return this.id; }
		/**!
		@brief	id 의 Setter 함수
		-------------------------------------------*/
		public void setId (ObscuredInt value) { this.id = value; }

		/**!
		@brief	name 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getName () { return this.name; }
		/**!
		@brief	name 의 Setter 함수
		-------------------------------------------*/
		public void setName (ObscuredInt value) { this.name = value; }

		/**!
		@brief	gunType 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getGunType () { return this.gunType; }
		/**!
		@brief	gunType 의 Setter 함수
		-------------------------------------------*/
		public void setGunType (ObscuredInt value) { this.gunType = value; }

		/**!
		@brief	talentType 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getTalentType () { return this.talentType; }
		/**!
		@brief	talentType 의 Setter 함수
		-------------------------------------------*/
		public void setTalentType (ObscuredInt value) { this.talentType = value; }

		/**!
		@brief	talentValue 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getTalentValue () { return this.talentValue; }
		/**!
		@brief	talentValue 의 Setter 함수
		-------------------------------------------*/
		public void setTalentValue (ObscuredInt value) { this.talentValue = value; }

		/**!
		@brief	baseHp 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getBaseHp () { return this.baseHp; }
		/**!
		@brief	baseHp 의 Setter 함수
		-------------------------------------------*/
		public void setBaseHp (ObscuredInt value) { this.baseHp = value; }

		/**!
		@brief	baseAttack 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getBaseAttack () { return this.baseAttack; }
		/**!
		@brief	baseAttack 의 Setter 함수
		-------------------------------------------*/
		public void setBaseAttack (ObscuredInt value) { this.baseAttack = value; }

		/**!
		@brief	baseDefense 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getBaseDefense () { return this.baseDefense; }
		/**!
		@brief	baseDefense 의 Setter 함수
		-------------------------------------------*/
		public void setBaseDefense (ObscuredInt value) { this.baseDefense = value; }

		/**!
		@brief	unlockLevel 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getUnlockLevel () { return this.unlockLevel; }
		/**!
		@brief	unlockLevel 의 Setter 함수
		-------------------------------------------*/
		public void setUnlockLevel (ObscuredInt value) { this.unlockLevel = value; }

		/**!
		@brief	quality 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getQuality () { return this.quality; }
		/**!
		@brief	quality 의 Setter 함수
		-------------------------------------------*/
		public void setQuality (ObscuredInt value) { this.quality = value; }

		/**!
		@brief	costType 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getCostType () { return this.costType; }
		/**!
		@brief	costType 의 Setter 함수
		-------------------------------------------*/
		public void setCostType (ObscuredInt value) { this.costType = value; }

		/**!
		@brief	costValue 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getCostValue () { return this.costValue; }
		/**!
		@brief	costValue 의 Setter 함수
		-------------------------------------------*/
		public void setCostValue (ObscuredInt value) { this.costValue = value; }
		

		/**!
		@brief	해당 객체의 내용을 바이너리 포맷으로 출력합니다.
		@param 	BinaryWriter *writer				(출력 위치)
		-------------------------------------------*/
		public override void serialize(BinaryWriter writer){

			// 컨텐츠의 버전 입력
			base.serialize(writer);
			// Each field goes out as a plain 4-byte int after the base header, so a record is the
			// base header plus 12 × 4 = 48 bytes. The order here must match deserialize exactly;
			// moving, adding or removing a line shifts every field after it on read.
			writer.Write((int)id);  // Id
			writer.Write((int)name); // Name
			writer.Write((int)gunType); // GunType
			writer.Write((int)talentType); // TalentType
			writer.Write((int)talentValue); // TalentValue
			writer.Write((int)baseHp); // BaseHp
			writer.Write((int)baseAttack); // BaseAttack
			writer.Write((int)baseDefense); // BaseDefense
			writer.Write((int)unlockLevel); // UnlockLevel
			writer.Write((int)quality); // Quality
			writer.Write((int)costType); // CostType
			writer.Write((int)costValue); // CostValue
		}

		/**!
		@brief	해당 객체의 내용을 바이너리 포맷으로 입력합니다
		@param 	BinaryReader * reader				(입력 위치)
		-------------------------------------------*/
		public override void deserialize(BinaryReader reader){

			//버전 확인
			base.deserialize(reader);
			// Reads must follow the same order serialize writes. The int from ReadInt32 is
			// implicitly wrapped back into an ObscuredInt. A stream that ends early throws
			// EndOfStreamException partway through, leaving earlier fields already overwritten.
			id = reader.ReadInt32(); // Id
			name = reader.ReadInt32(); // Name
			gunType = reader.ReadInt32(); // GunType
			talentType = reader.ReadInt32(); // TalentType
			talentValue = reader.ReadInt32(); // TalentValue
			baseHp = reader.ReadInt32(); // BaseHp
			baseAttack = reader.ReadInt32(); // BaseAttack
			baseDefense = reader.ReadInt32(); // BaseDefense
			unlockLevel = reader.ReadInt32(); // UnlockLevel
			quality = reader.ReadInt32(); // Quality
			costType = reader.ReadInt32(); // CostType
			costValue = reader.ReadInt32(); // CostValue
		}

		/**!
		@brief	객체의 인스턴스를 하나 구성하여 돌려줍니다.
		@param 	none
		-------------------------------------------*/
		public override IContent NewInstance(){
			// Returns a record holding only the field defaults. It is meant as an empty target for
			// deserialize or copyFrom, not as a copy of this instance.
			BuddyDatabase newBuddyDatabase = new BuddyDatabase();
			return newBuddyDatabase;
		}

		/**!
		@brief 객채 안의 변수 출력
		@param 	none
		-------------------------------------------*/
		public string toString(){
			//Debug용 객체 내부 변수 출력
			string output = string.Empty;
			// Values are appended with no separator, so the result is for eyeballing only and
			// cannot be split back apart. For example, id 5 and name 200001 print as "5200001...".
			output += id;
			output += name;
			output += gunType;
			output += talentType;
			output += talentValue;
			output += baseHp;
			output += baseAttack;
			output += baseDefense;
			output += unlockLevel;
			output += quality;
			output += costType;
			output += costValue;
			return output;
		}

		/**!
		@brief	내용을 복붙
		@param 	IContent *copyTarget				(복사 대상)
		-------------------------------------------*/
		public override void copyFrom(IContent copyTarget){
			
			//복사 대상이 같은 타입이 아니면 스킵
			if(copyTarget is BuddyDatabase){
				// A null or differently typed target fails the `is` test above, and the call then
				// does nothing; no field is reset. Every field is copied by value through the
				// getters, so later setter calls on either record do not affect the other.
				BuddyDatabase target = (BuddyDatabase) copyTarget;
				id = target.getId();
				name = target.getName();
				gunType = target.getGunType();
				talentType = target.getTalentType();
				talentValue = target.getTalentValue();
				baseHp = target.getBaseHp();
				baseAttack = target.getBaseAttack();
				baseDefense = target.getBaseDefense();
				unlockLevel = target.getUnlockLevel();
				quality = target.getQuality();
				costType = target.getCostType();
				costValue = target.getCostValue();
			}
		}
	}
}
