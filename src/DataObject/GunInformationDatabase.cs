/*
 * Holds one gun entry and moves it to and from a binary stream in a fixed field order, after the
 * base class's own data. The entry has an id, a name, a bullet count, three doubles and a target
 * count. Numeric fields use the anti-cheat library's obscured types, which keep values encoded in
 * memory. They are cast to plain int or double only when written.
 */
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	[System.Serializable()]
	public class GunInformationDatabase : AbstractContent{

		private long id;
		private string name = string.Empty;
		private ObscuredInt bulletCount = 0;
		private ObscuredDouble hitTime = 0;
		private ObscuredDouble reloadingTime = 0;
		private ObscuredDouble damageRate = 0;
		/// <summary>
		/// Unlike the other numeric fields, targets starts at 1, so a new object, including one
		/// from NewInstance, reports one target.
		/// </summary>
		private ObscuredInt targets = 1;
		
		public long getId(){
			return this.id;
		}
		public void setId( long value ){
			this.id = value;
		}

		public string getName(){
			return this.name;
		}
		public void setName( string value ){
			this.name = value;
		}

		public ObscuredInt getBulletCount(){
			return this.bulletCount;
		}
		public void setBulletCount( ObscuredInt value ){
			this.bulletCount = value;
		}
		
		public ObscuredDouble getHitTime(){
			return this.hitTime;
		}
		public void setHitTime( ObscuredDouble value ){
			this.hitTime = value;
		}
		
		public ObscuredDouble getReloadingTime(){
			return this.reloadingTime;
		}
		public void setReloadingTime( ObscuredDouble value ){
			this.reloadingTime = value;
		}
		
		public ObscuredDouble getDamageRate(){
			return this.damageRate;
		}
		public void setDamageRate( ObscuredDouble value ){
			this.damageRate = value;
		}
		
		public ObscuredInt getTargets(){
			return this.targets;
		}
		public void setTargets( ObscuredInt value ){
			this.targets = value;
		}

		/// <summary>
		/// The order here must match deserialize exactly: base data, 8-byte id, name, int, three
		/// doubles, int.
		/// </summary>
		public override void serialize( BinaryWriter writer ){
			base.serialize( writer );

			writer.Write( this.id );
			this.putString( this.name, writer );
			writer.Write( (int)this.bulletCount );
			writer.Write( (double)this.hitTime );
			writer.Write( (double)this.reloadingTime );
			writer.Write( (double)this.damageRate );
			writer.Write( (int)this.targets );
		}
		
		public override void deserialize( BinaryReader reader ){
			base.deserialize( reader );

			this.id = reader.ReadInt64 ();
			// The name is read as a 32-bit byte count followed by that many UTF-8 bytes, so
			// putString has to write that layout or every later field shifts.
			int len = reader.ReadInt32 ();
			this.name = System.Text.Encoding.UTF8.GetString ( reader.ReadBytes( len ) );
			this.bulletCount = reader.ReadInt32 ();
			this.hitTime = reader.ReadDouble ();
			this.reloadingTime = reader.ReadDouble ();
			this.damageRate = reader.ReadDouble ();
			this.targets = reader.ReadInt32 ();
		}
		
		public override IContent NewInstance(){
			return new GunInformationDatabase();
		}
		
		/// <summary>
		/// Values are appended with no separator, so id 3, name "A" and bullet count 10 start the
		/// result as "3A10".
		/// </summary>
		public string toString(){
			string str = string.Empty;
			str += this.id;
			str += this.name;
			str += this.bulletCount;
			str += this.hitTime;
			str += this.reloadingTime;
			str += this.damageRate;
			str += this.targets;
			return str;
		}
		
		/// <summary>
		/// Anything that is not a GunInformationDatabase, null included, leaves this object
		/// unchanged.
		/// </summary>
		public override void copyFrom( IContent copyTarget ){
			if( copyTarget is GunInformationDatabase ){
				GunInformationDatabase value = (GunInformationDatabase)copyTarget;

				this.id = value.getId();
				this.name = value.getName();
				this.bulletCount = value.getBulletCount();
				this.hitTime = value.getHitTime();
				this.reloadingTime = value.getReloadingTime();
				this.damageRate = value.getDamageRate();
				this.targets = value.getTargets();
			}
		}
	}
}
