using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

namespace DataObject {
	//!	@ingroup DataObject
	//	@{
	//!	@class 	CityDatabase.cs
	//!	@brief	DB 참조용 Class
	//  @date	2016/06/09 16:02:14
	//==================================================
	[System.Serializable]
	public class CityDatabase : AbstractContent
	{
		/// <summary>
		/// Defaults for NewInstance: city name 400001, boss name 70001, an empty boss type,
		/// stageChange "None", and hasSecondStage false. Unlike the int fields, the two strings and
		/// the bool are held as plain types.
		/// </summary>
		private ObscuredInt id = 0;                                         // $$_Id_$$
		private ObscuredInt countryId = 0;                                  // $$_CountryId_$$
		private ObscuredInt cityName = 400001;                              // $$_CityName_$$
		private ObscuredInt bossName = 70001;                               // $$_BossName_$$
		private string bossType = string.Empty;                             // $$_BossType_$$
		private ObscuredInt weaponType = 0;                                 // $$_WeaponType_$$
		private ObscuredInt strengthType = 0;                               // $$_StrengthType_$$
		private ObscuredInt policeCount = 0;                                // $$_PoliceCount_$$
		private bool hasSecondStage;                                        // $$_HasSecondStage_$$
		private string stageChange = "None";                                // $$_StageChange_$$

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
		@brief	countryId 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getCountryId () { return this.countryId; }
		/**!
		@brief	countryId 의 Setter 함수
		-------------------------------------------*/
		public void setCountryId (ObscuredInt value) { this.countryId = value; }

		/**!
		@brief	cityName 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getCityName () { return this.cityName; }
		/**!
		@brief	cityName 의 Setter 함수
		-------------------------------------------*/
		public void setCityName (ObscuredInt value) { this.cityName = value; }

		/**!
		@brief	bossName 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getBossName () { return this.bossName; }
		/**!
		@brief	bossName 의 Setter 함수
		-------------------------------------------*/
		public void setBossName (ObscuredInt value) { this.bossName = value; }

		/**!
		@brief	bossType 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public string getBossType () { return this.bossType; }
		/**!
		@brief	bossType 의 Setter 함수
		-------------------------------------------*/
		public void setBossType (string value) { this.bossType = value; }

		/**!
		@brief	weaponType 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getWeaponType () { return this.weaponType; }
		/**!
		@brief	weaponType 의 Setter 함수
		-------------------------------------------*/
		public void setWeaponType (ObscuredInt value) { this.weaponType = value; }

		/**!
		@brief	strengthType 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getStrengthType () { return this.strengthType; }
		/**!
		@brief	strengthType 의 Setter 함수
		-------------------------------------------*/
		public void setStrengthType (ObscuredInt value) { this.strengthType = value; }

		/**!
		@brief	policeCount 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public ObscuredInt getPoliceCount () { return this.policeCount; }
		/**!
		@brief	policeCount 의 Setter 함수
		-------------------------------------------*/
		public void setPoliceCount (ObscuredInt value) { this.policeCount = value; }

		/**!
		@brief	hasSecondStage 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public bool getHasSecondStage () { return this.hasSecondStage; }
		/**!
		@brief	hasSecondStage 의 Setter 함수
		-------------------------------------------*/
		public void setHasSecondStage (bool value) { this.hasSecondStage = value; }

		/**!
		@brief	stageChange 의 Getter 함수
		@param 	none
		-------------------------------------------*/
		public string getStageChange () { return this.stageChange; }
		/**!
		@brief	stageChange 의 Setter 함수
		-------------------------------------------*/
		public void setStageChange (string value) { this.stageChange = value; }
		

		/**!
		@brief	해당 객체의 내용을 바이너리 포맷으로 출력합니다.
		@param 	BinaryWriter *writer				(출력 위치)
		-------------------------------------------*/
		public override void serialize(BinaryWriter writer){

			// 컨텐츠의 버전 입력
			base.serialize(writer);
			// Layout after the base header: four ints, a string, three ints, a one-byte bool, then
			// a string. Deserialize reads each string as an int byte length followed by that many
			// UTF-8 bytes, so putString has to emit exactly that shape.
			writer.Write((int)id);  // Id
			writer.Write((int)countryId); // CountryId
			writer.Write((int)cityName); // CityName
			writer.Write((int)bossName); // BossName
			putString(bossType,writer); // BossType
			writer.Write((int)weaponType); // WeaponType
			writer.Write((int)strengthType); // StrengthType
			writer.Write((int)policeCount); // PoliceCount
			writer.Write(hasSecondStage); // HasSecondStage
			putString(stageChange,writer); // StageChange
		}

		/**!
		@brief	해당 객체의 내용을 바이너리 포맷으로 입력합니다
		@param 	BinaryReader * reader				(입력 위치)
		-------------------------------------------*/
		public override void deserialize(BinaryReader reader){

			//버전 확인
			base.deserialize(reader);
			// Fields are read in the same order serialize writes them. Any mismatch in a string's
			// length prefix misaligns every field that comes after it.
			id = reader.ReadInt32(); // Id
			countryId = reader.ReadInt32(); // CountryId
			cityName = reader.ReadInt32(); // CityName
			bossName = reader.ReadInt32(); // BossName
			// The length prefix is the byte count, not the character count. A negative value makes
			// ReadBytes throw ArgumentOutOfRangeException. A length running past the end of the
			// stream yields fewer bytes, and the following ReadInt32 then fails.
			ObscuredInt bossTypeLength = reader.ReadInt32(); // BossType
			bossType = System.Text.Encoding.UTF8.GetString(reader.ReadBytes((int)bossTypeLength));
			weaponType = reader.ReadInt32(); // WeaponType
			strengthType = reader.ReadInt32(); // StrengthType
			policeCount = reader.ReadInt32(); // PoliceCount
			// The bool occupies a single byte, so it shifts the offset of stageChange by one
			// compared with an int field.
			hasSecondStage = reader.ReadBoolean(); // HasSecondStage
			// This uses the same length-prefixed UTF-8 format as bossType. A zero length gives an
			// empty string, not the "None" default.
			ObscuredInt stageChangeLength = reader.ReadInt32(); // StageChange
			stageChange = System.Text.Encoding.UTF8.GetString(reader.ReadBytes((int)stageChangeLength));
		}

		/**!
		@brief	객체의 인스턴스를 하나 구성하여 돌려줍니다.
		@param 	none
		-------------------------------------------*/
		public override IContent NewInstance(){
			// Returns a record with the default field values. bossType starts empty and
			// stageChange starts as "None".
			CityDatabase newCityDatabase = new CityDatabase();
			return newCityDatabase;
		}

		/**!
		@brief 객채 안의 변수 출력
		@param 	none
		-------------------------------------------*/
		public string toString(){
			//Debug용 객체 내부 변수 출력
			string output = string.Empty;
			// Strings and the bool are appended as text with no delimiters. For example,
			// policeCount 3 and hasSecondStage true print as "3True".
			output += id;
			output += countryId;
			output += cityName;
			output += bossName;
			output += bossType;
			output += weaponType;
			output += strengthType;
			output += policeCount;
			output += hasSecondStage;
			output += stageChange;
			return output;
		}

		/**!
		@brief	내용을 복붙
		@param 	IContent *copyTarget				(복사 대상)
		-------------------------------------------*/
		public override void copyFrom(IContent copyTarget){
			
			//복사 대상이 같은 타입이 아니면 스킵
			if(copyTarget is CityDatabase){
				// A null or mismatched target leaves the record untouched. The two strings are
				// shared by reference, which cannot leak changes because strings are immutable.
				CityDatabase target = (CityDatabase) copyTarget;
				id = target.getId();
				countryId = target.getCountryId();
				cityName = target.getCityName();
				bossName = target.getBossName();
				bossType = target.getBossType();
				weaponType = target.getWeaponType();
				strengthType = target.getStrengthType();
				policeCount = target.getPoliceCount();
				hasSecondStage = target.getHasSecondStage();
				stageChange = target.getStageChange();
			}
		}
	}
}
