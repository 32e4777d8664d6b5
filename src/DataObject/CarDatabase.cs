using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

namespace DataObject {
	//!	@ingroup DataObject
	//	@{
	//!	@class 	CarDatabase.cs
	//!	@brief	DB 참조용 Class
	//  @date	2016/06/09 16:02:14
	//==================================================
	[System.Serializable]
	public class CarDatabase : AbstractContent
	{
		/// <summary>
		/// Defaults used by NewInstance: name 300001, seat size 100, unlock level 1, cost type 1,
		/// cost value 40, and zero for speed, angular speed, acceleration, reward type and reward
		/// value.
		/// </summary>
		private ObscuredInt id = 0;                                         // $$_Id_$$
		private ObscuredInt name = 300001;                                  // $$_Name_$$
		private ObscuredInt speed = 0;                                      // $$_Speed_$$
		private ObscuredInt angularSpeed = 0;                               // $$_AngularSpeed_$$
		private ObscuredInt acceleration = 0;                               // $$_Acceleration_$$
		private ObscuredInt seatSize = 100;                                 // $$_SeatSize_$$
		private ObscuredInt unlockLevel = 1;                                // $$_UnlockLevel_$$
		private ObscuredInt rewardType = 0;                                 // $$_RewardType_$$
		private ObscuredInt rewardValue = 0;                                // $$_RewardValue_$$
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
		@brief	speed 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getSpeed () { return this.speed; }
		/**!
		@brief	speed 의 Setter 함수
		-------------------------------------------*/
		public void setSpeed (ObscuredInt value) { this.speed = value; }

		/**!
		@brief	angularSpeed 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getAngularSpeed () { return this.angularSpeed; }
		/**!
		@brief	angularSpeed 의 Setter 함수
		-------------------------------------------*/
		public void setAngularSpeed (ObscuredInt value) { this.angularSpeed = value; }

		/**!
		@brief	acceleration 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getAcceleration () { return this.acceleration; }
		/**!
		@brief	acceleration 의 Setter 함수
		-------------------------------------------*/
		public void setAcceleration (ObscuredInt value) { this.acceleration = value; }

		/**!
		@brief	seatSize 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getSeatSize () { return this.seatSize; }
		/**!
		@brief	seatSize 의 Setter 함수
		-------------------------------------------*/
		public void setSeatSize (ObscuredInt value) { this.seatSize = value; }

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
			// Twelve 4-byte ints follow the base header, 48 bytes in all. The field order is the
			// stored format, so any change here needs the same change in deserialize, and existing
			// binary data would no longer line up.
			writer.Write((int)id);  // Id
			writer.Write((int)name); // Name
			writer.Write((int)speed); // Speed
			writer.Write((int)angularSpeed); // AngularSpeed
			writer.Write((int)acceleration); // Acceleration
			writer.Write((int)seatSize); // SeatSize
			writer.Write((int)unlockLevel); // UnlockLevel
			writer.Write((int)rewardType); // RewardType
			writer.Write((int)rewardValue); // RewardValue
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
			// The read order mirrors serialize field for field. A short stream throws
			// EndOfStreamException, leaving a mix of new and old values in the fields read so far.
			id = reader.ReadInt32(); // Id
			name = reader.ReadInt32(); // Name
			speed = reader.ReadInt32(); // Speed
			angularSpeed = reader.ReadInt32(); // AngularSpeed
			acceleration = reader.ReadInt32(); // Acceleration
			seatSize = reader.ReadInt32(); // SeatSize
			unlockLevel = reader.ReadInt32(); // UnlockLevel
			rewardType = reader.ReadInt32(); // RewardType
			rewardValue = reader.ReadInt32(); // RewardValue
			quality = reader.ReadInt32(); // Quality
			costType = reader.ReadInt32(); // CostType
			costValue = reader.ReadInt32(); // CostValue
		}

		/**!
		@brief	객체의 인스턴스를 하나 구성하여 돌려줍니다.
		@param 	none
		-------------------------------------------*/
		public override IContent NewInstance(){
			// Returns a default-valued record intended as an empty shell for deserialize or
			// copyFrom.
			CarDatabase newCarDatabase = new CarDatabase();
			return newCarDatabase;
		}

		/**!
		@brief 객채 안의 변수 출력
		@param 	none
		-------------------------------------------*/
		public string toString(){
			//Debug용 객체 내부 변수 출력
			string output = string.Empty;
			// Values are joined with no separator, so the string cannot be parsed back. For
			// example, seat size 100 followed by unlock level 1 prints as "1001".
			output += id;
			output += name;
			output += speed;
			output += angularSpeed;
			output += acceleration;
			output += seatSize;
			output += unlockLevel;
			output += rewardType;
			output += rewardValue;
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
			if(copyTarget is CarDatabase){
				// Nothing changes when the target is null or another content type. Otherwise all
				// twelve fields are overwritten from the target's getters.
				CarDatabase target = (CarDatabase) copyTarget;
				id = target.getId();
				name = target.getName();
				speed = target.getSpeed();
				angularSpeed = target.getAngularSpeed();
				acceleration = target.getAcceleration();
				seatSize = target.getSeatSize();
				unlockLevel = target.getUnlockLevel();
				rewardType = target.getRewardType();
				rewardValue = target.getRewardValue();
				quality = target.getQuality();
				costType = target.getCostType();
				costValue = target.getCostValue();
			}
		}
	}
}
