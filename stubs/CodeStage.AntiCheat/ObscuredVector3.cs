// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredVector3: holds a
// UnityEngine.Vector3 plainly (no encryption), compared and hashed by value, converting to and from Vector3.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredVector3 : IEquatable<ObscuredVector3>
	{
		private Vector3 value;

		private ObscuredVector3(Vector3 value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredVector3(Vector3 value)
		{
			return new ObscuredVector3(value);
		}

		public static implicit operator Vector3(ObscuredVector3 value)
		{
			return value.value;
		}

		public bool Equals(ObscuredVector3 other)
		{
			return value.Equals(other.value);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredVector3 && Equals((ObscuredVector3)obj);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
