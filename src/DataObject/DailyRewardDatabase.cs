using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

namespace DataObject {
	//!	@ingroup DataObject
	//	@{
	//!	@class 	DailyRewardDatabase.cs
	//!	@brief	DB 참조용 Class
	//  @date	2016/06/09 16:02:14
	//==================================================
	[System.Serializable]
	public class DailyRewardDatabase : AbstractContent
	{
		/// <summary>
		/// NewInstance yields id, reward type and reward value all set to 0.
		/// </summary>
		private ObscuredInt id = 0;                                         // $$_Id_$$
		private ObscuredInt rewardType = 0;                                 // $$_RewardType_$$
		private ObscuredInt rewardValue = 0;                                // $$_RewardValue_$$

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
		@brief	rewardType 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getRewardType () { return this.rewardType; }
		/**!
		@brief	rewardType 의 Setter 함수
		-------------------------------------------*/
		public void setRewardType (ObscuredInt value) { this.rewardType = value; }

		/**!
		@brief	rewardValue 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getRewardValue () { return this.rewardValue; }
		/**!
		@brief	rewardValue 의 Setter 함수
		-------------------------------------------*/
		public void setRewardValue (ObscuredInt value) { this.rewardValue = value; }
		

		/**!
		@brief	해당 객체의 내용을 바이너리 포맷으로 출력합니다.
		@param 	BinaryWriter *writer				(출력 위치)
		-------------------------------------------*/
		public override void serialize(BinaryWriter writer){

			// 컨텐츠의 버전 입력
			base.serialize(writer);
			// Three 4-byte ints follow the base header, 12 bytes in all. Deserialize must read
			// them in this same order.
			writer.Write((int)id);  // Id
			writer.Write((int)rewardType); // RewardType
			writer.Write((int)rewardValue); // RewardValue
		}

		/**!
		@brief	해당 객체의 내용을 바이너리 포맷으로 입력합니다
		@param 	BinaryReader * reader				(입력 위치)
		-------------------------------------------*/
		public override void deserialize(BinaryReader reader){

			//버전 확인
			base.deserialize(reader);
			// The read order mirrors serialize. A truncated stream throws EndOfStreamException
			// after some fields have already been set.
			id = reader.ReadInt32(); // Id
			rewardType = reader.ReadInt32(); // RewardType
			rewardValue = reader.ReadInt32(); // RewardValue
		}

		/**!
		@brief	객체의 인스턴스를 하나 구성하여 돌려줍니다.
		@param 	none
		-------------------------------------------*/
		public override IContent NewInstance(){
			// Returns an all-default record meant to be filled by deserialize or copyFrom.
			DailyRewardDatabase newDailyRewardDatabase = new DailyRewardDatabase();
			return newDailyRewardDatabase;
		}

		/**!
		@brief 객채 안의 변수 출력
		@param 	none
		-------------------------------------------*/
		public string toString(){
			//Debug용 객체 내부 변수 출력
			string output = string.Empty;
			// Numbers are joined with no separator. For example, id 1, type 2, value 300 print as
			// "12300".
			output += id;
			output += rewardType;
			output += rewardValue;
			return output;
		}

		/**!
		@brief	내용을 복붙
		@param 	IContent *copyTarget				(복사 대상)
		-------------------------------------------*/
		public override void copyFrom(IContent copyTarget){
			
			//복사 대상이 같은 타입이 아니면 스킵
			if(copyTarget is DailyRewardDatabase){
				// When the target is null or a different type, this record keeps its current
				// values.
				DailyRewardDatabase target = (DailyRewardDatabase) copyTarget;
				id = target.getId();
				rewardType = target.getRewardType();
				rewardValue = target.getRewardValue();
			}
		}
	}
}
