using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

namespace DataObject {
	//!	@ingroup DataObject
	//	@{
	//!	@class 	CaptureDefenderDatabase.cs
	//!	@brief	DB 참조용 Class
	//  @date	2016/06/09 16:02:14
	//==================================================
	[System.Serializable]
	public class CaptureDefenderDatabase : AbstractContent
	{
		/// <summary>
		/// Field defaults become the contents of NewInstance: name 300001, hp 150, attack 5, dp 4,
		/// unlock type 1, unlock value 80, level-up cost 100.
		/// </summary>
		private ObscuredInt id = 0;                                         // $$_Id_$$
		private ObscuredInt name = 300001;                                  // $$_Name_$$
		private ObscuredInt baseHp = 150;                                   // $$_BaseHp_$$
		private ObscuredInt baseAttack = 5;                                 // $$_BaseAttack_$$
		private ObscuredInt baseDp = 4;                                     // $$_BaseDp_$$
		private ObscuredInt unlockType = 1;                                 // $$_UnlockType_$$
		private ObscuredInt unlockValue = 80;                               // $$_UnlockValue_$$
		private ObscuredInt levelUpCost = 100;                              // $$_LevelUpCost_$$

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
		@brief	baseDp 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getBaseDp () { return this.baseDp; }
		/**!
		@brief	baseDp 의 Setter 함수
		-------------------------------------------*/
		public void setBaseDp (ObscuredInt value) { this.baseDp = value; }

		/**!
		@brief	unlockType 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getUnlockType () { return this.unlockType; }
		/**!
		@brief	unlockType 의 Setter 함수
		-------------------------------------------*/
		public void setUnlockType (ObscuredInt value) { this.unlockType = value; }

		/**!
		@brief	unlockValue 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getUnlockValue () { return this.unlockValue; }
		/**!
		@brief	unlockValue 의 Setter 함수
		-------------------------------------------*/
		public void setUnlockValue (ObscuredInt value) { this.unlockValue = value; }

		/**!
		@brief	levelUpCost 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getLevelUpCost () { return this.levelUpCost; }
		/**!
		@brief	levelUpCost 의 Setter 함수
		-------------------------------------------*/
		public void setLevelUpCost (ObscuredInt value) { this.levelUpCost = value; }
		

		/**!
		@brief	해당 객체의 내용을 바이너리 포맷으로 출력합니다.
		@param 	BinaryWriter *writer				(출력 위치)
		-------------------------------------------*/
		public override void serialize(BinaryWriter writer){

			// 컨텐츠의 버전 입력
			base.serialize(writer);
			// Eight fields follow the base header as 4-byte ints, 32 bytes in all. This order is
			// the wire format and must stay identical to deserialize.
			writer.Write((int)id);  // Id
			writer.Write((int)name); // Name
			writer.Write((int)baseHp); // BaseHp
			writer.Write((int)baseAttack); // BaseAttack
			writer.Write((int)baseDp); // BaseDp
			writer.Write((int)unlockType); // UnlockType
			writer.Write((int)unlockValue); // UnlockValue
			writer.Write((int)levelUpCost); // LevelUpCost
		}

		/**!
		@brief	해당 객체의 내용을 바이너리 포맷으로 입력합니다
		@param 	BinaryReader * reader				(입력 위치)
		-------------------------------------------*/
		public override void deserialize(BinaryReader reader){

			//버전 확인
			base.deserialize(reader);
			// Fields are read in exactly the order serialize writes them. If the stream is
			// truncated, ReadInt32 throws EndOfStreamException after the earlier fields have
			// already been replaced.
			id = reader.ReadInt32(); // Id
			name = reader.ReadInt32(); // Name
			baseHp = reader.ReadInt32(); // BaseHp
			baseAttack = reader.ReadInt32(); // BaseAttack
			baseDp = reader.ReadInt32(); // BaseDp
			unlockType = reader.ReadInt32(); // UnlockType
			unlockValue = reader.ReadInt32(); // UnlockValue
			levelUpCost = reader.ReadInt32(); // LevelUpCost
		}

		/**!
		@brief	객체의 인스턴스를 하나 구성하여 돌려줍니다.
		@param 	none
		-------------------------------------------*/
		public override IContent NewInstance(){
			// Gives an instance carrying only the field defaults, ready to be filled by
			// deserialize or copyFrom.
			CaptureDefenderDatabase newCaptureDefenderDatabase = new CaptureDefenderDatabase();
			return newCaptureDefenderDatabase;
		}

		/**!
		@brief 객채 안의 변수 출력
		@param 	none
		-------------------------------------------*/
		public string toString(){
			//Debug용 객체 내부 변수 출력
			string output = string.Empty;
			// Fields are concatenated with no delimiter, so adjacent numbers run together. For
			// example, hp 150 and attack 5 show as "1505". This output is for debug reading only.
			output += id;
			output += name;
			output += baseHp;
			output += baseAttack;
			output += baseDp;
			output += unlockType;
			output += unlockValue;
			output += levelUpCost;
			return output;
		}

		/**!
		@brief	내용을 복붙
		@param 	IContent *copyTarget				(복사 대상)
		-------------------------------------------*/
		public override void copyFrom(IContent copyTarget){
			
			//복사 대상이 같은 타입이 아니면 스킵
			if(copyTarget is CaptureDefenderDatabase){
				// A null or mismatched target skips the whole block and leaves this record
				// unchanged. Otherwise all eight fields are taken from the target.
				CaptureDefenderDatabase target = (CaptureDefenderDatabase) copyTarget;
				id = target.getId();
				name = target.getName();
				baseHp = target.getBaseHp();
				baseAttack = target.getBaseAttack();
				baseDp = target.getBaseDp();
				unlockType = target.getUnlockType();
				unlockValue = target.getUnlockValue();
				levelUpCost = target.getLevelUpCost();
			}
		}
	}
}
