// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: holds an int plainly
// (no encryption), serializable, compared and hashed by value, converting to and from int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		private int value;

		private ObscuredInt(int value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.value;
		}

		// An int widens to the other number types, as the callers assign ObscuredInt values to them.
		public static implicit operator ObscuredLong(ObscuredInt input)
		{
			return input.value;
		}

		public static implicit operator ObscuredFloat(ObscuredInt input)
		{
			return input.value;
		}

		public static implicit operator ObscuredDouble(ObscuredInt input)
		{
			return input.value;
		}

		public bool Equals(ObscuredInt other)
		{
			return value.Equals(other.value);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && Equals((ObscuredInt)obj);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public string ToString(string format)
		{
			return value.ToString(format);
		}
	}
}
