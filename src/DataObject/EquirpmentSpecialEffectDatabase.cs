/*
 * Holds one equipment special-effect record in seven fields, five of them anti-cheat obscured
 * ints, with a getter and setter for each. serialize writes the base class data and then these
 * fields in a fixed order, and deserialize reads them back in that same order. NewInstance and
 * copyFrom let code that works only with IContent create and fill records.
 */
using UnityEngine;
using System.IO;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	[System.Serializable]
	public class EquirpmentSpecialEffectDatabase : AbstractContent {
		private ObscuredInt id = 0;
		private ObscuredInt name = 6001;
		private ObscuredInt minValue = 1;
		private ObscuredInt maxValue = 1;
		private bool canRepeat=false;
		private ObscuredInt randRate = 1;


		private bool canReset=false;

		public EquirpmentSpecialEffectDatabase(){}
		public ObscuredInt getId(){
			return(id);
		}
		public void setId(ObscuredInt value ){
			id = value;
		}
		public ObscuredInt getName(){
			return(name);
		}
		public void setName(ObscuredInt value ){
			name = value;
		}
		public ObscuredInt getMinValue(){
			return(minValue);
		}
		public void setMinValue(ObscuredInt value ){
			minValue = value;
		}
		public ObscuredInt getMaxValue(){
			return(maxValue);
		}
		public void setMaxValue(ObscuredInt value ){
			maxValue = value;
		}
		public bool getCanRepeat(){
			return(canRepeat);
		}
		public void setCanRepeat(bool value ){
			canRepeat = value;
		}
		public ObscuredInt getRandRate(){
			return(randRate);
		}
		public void setRandRate(ObscuredInt value ){
			randRate = value;
		}
		public bool getCanReset(){
			return(canReset);
		}
		public void setCanReset(bool value ){
			canReset = value;
		}


		/// <summary>
		/// Each int takes four bytes and each bool one, so a record adds 22 bytes after the base
		/// data, in the order deserialize expects.
		/// </summary>
		public override void serialize(BinaryWriter writer){
			base.serialize(writer);
			writer.Write(id);
			writer.Write(name);
			writer.Write(minValue);
			writer.Write(maxValue);
			writer.Write(canRepeat);
			writer.Write(randRate);
			writer.Write(canReset);
		}
		/// <summary>
		/// Reads must match serialize in order and type; reading out of order would shift every
		/// later field.
		/// </summary>
		public override void deserialize(BinaryReader reader){
			base.deserialize(reader);
			id = reader.ReadInt32();
			name = reader.ReadInt32();
			minValue = reader.ReadInt32();
			maxValue = reader.ReadInt32();
			canRepeat = reader.ReadBoolean();
			randRate = reader.ReadInt32();
			canReset = reader.ReadBoolean();
		}
		public override IContent NewInstance(){
			return new EquirpmentSpecialEffectDatabase ();
		}
		/// <summary>
		/// Values are joined with no separator, so the defaults give "0600111False1False", which
		/// cannot be split back into fields.
		/// </summary>
		public string toString(){
			string s = string.Empty;
			s = s + id;
			s = s + name;
			s = s + minValue;
			s = s + maxValue;
			s = s + canRepeat;
			s = s + randRate;
			s = s + canReset;
			return(s);
		}
		public override void copyFrom(IContent copyTarget) {
			// A target of any other type, or null, leaves this record unchanged.
			if(copyTarget is EquirpmentSpecialEffectDatabase){
				EquirpmentSpecialEffectDatabase temp = (EquirpmentSpecialEffectDatabase)copyTarget;
				id = temp.getId();
				name = temp.getName();
				minValue = temp.getMinValue();
				maxValue = temp.getMaxValue();
				canRepeat = temp.getCanRepeat();
				randRate = temp.getRandRate();
				canReset = temp.getCanReset();
			}
		}
	}
}
