// Stand-in for the anti-cheat toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): values
// are kept masked with a per-value key in memory, with the conversions the game uses;
// ObscuredPrefs stores through PlayerPrefs.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	static class Keys
	{
		static readonly System.Random rng = new System.Random();
		internal static int Next() { lock (rng) return rng.Next(1, int.MaxValue); }
	}

	/// <summary>
	/// There is no cheating detection here: unlike the toolkit's types, nothing checks the masked
	/// value or reports tampering to a detector.
	/// </summary>
	public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
	{
		readonly int key, hidden;
		ObscuredInt(int value) { key = Keys.Next(); hidden = value ^ key; }
		int Value => hidden ^ key;
		public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
		public static implicit operator int(ObscuredInt value) => value.Value;
		public static ObscuredInt operator ++(ObscuredInt v) => v.Value + 1;
		public static ObscuredInt operator --(ObscuredInt v) => v.Value - 1;
		public bool Equals(ObscuredInt other) => Value == other.Value;
		public override bool Equals(object obj) => obj is ObscuredInt o && Equals(o);
		public override int GetHashCode() => Value.GetHashCode();
		public override string ToString() => Value.ToString();
		public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);
	}

	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
	{
		readonly int key, hidden;
		ObscuredFloat(float value) { key = Keys.Next(); hidden = BitConverter.SingleToInt32Bits(value) ^ key; }
		float Value => BitConverter.Int32BitsToSingle(hidden ^ key);
		public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
		public static implicit operator float(ObscuredFloat value) => value.Value;
		public bool Equals(ObscuredFloat other) => Value.Equals(other.Value);
		public override bool Equals(object obj) => obj is ObscuredFloat o && Equals(o);
		public override int GetHashCode() => Value.GetHashCode();
		public override string ToString() => Value.ToString();
		public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);
	}

	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		readonly int key, hidden;
		ObscuredBool(bool value) { key = Keys.Next(); hidden = (value ? 1 : 0) ^ key; }
		bool Value => (hidden ^ key) == 1;
		public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
		public static implicit operator bool(ObscuredBool value) => value.Value;
		public bool Equals(ObscuredBool other) => Value == other.Value;
		public override bool Equals(object obj) => obj is ObscuredBool o && Equals(o);
		public override int GetHashCode() => Value.GetHashCode();
		public override string ToString() => Value.ToString();
	}

	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		readonly char key;
		readonly char[] hidden;
		ObscuredString(string value)
		{
			key = (char)Keys.Next();
			hidden = value.ToCharArray();
			for (int i = 0; i < hidden.Length; i++) hidden[i] ^= key;
		}
		string Value
		{
			get
			{
				var c = (char[])hidden.Clone();
				for (int i = 0; i < c.Length; i++) c[i] ^= key;
				return new string(c);
			}
		}
		public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
		public static implicit operator string(ObscuredString value) => value?.Value;
		public static bool operator ==(ObscuredString a, ObscuredString b) => a?.Value == b?.Value;
		public static bool operator !=(ObscuredString a, ObscuredString b) => !(a == b);
		public bool Equals(ObscuredString other) => this == other;
		public override bool Equals(object obj) => obj is ObscuredString o ? this == o : obj is string s && Value == s;
		public override int GetHashCode() => Value.GetHashCode();
		public override string ToString() => Value;
	}

	public static class ObscuredPrefs
	{
		/// <summary>
		/// Keys and values reach PlayerPrefs unchanged, in plain form, while the toolkit's
		/// ObscuredPrefs encrypts them before storing.
		/// </summary>
		public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
		public static int GetInt(string key) => PlayerPrefs.GetInt(key);
		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
		public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);
		public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
		public static string GetString(string key) => PlayerPrefs.GetString(key);
		public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
		public static bool GetBool(string key) => PlayerPrefs.GetInt(key) == 1;
		public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
