using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

// ReSharper disable StaticMemberInGenericType

namespace Fenrevel.Panels.Configuration.PanelFlash {
	/// <summary>
	/// Provides static methods that can serialize and deserialize structures into byte arrays.
	/// </summary>
	public static class Structure {

		/// <summary>
		/// Initializes all inner fields of a structure.
		/// </summary>
		/// <typeparam name="T">Type of the structure.</typeparam>
		/// <param name="structure">Structure to operate on.</param>
		public static void InitFields<T>(T structure) where T : class {
			// The parameter is copied into an object local so that SetValue works on the same
			// boxed reference; for a class type this is the instance itself, so the reassignment
			// at the end changes nothing the caller sees.
			object workingStructure = structure;
			// Only non-public instance fields are visited; public fields and properties keep
			// whatever value they had.
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)) {
				if (field.FieldType == typeof(string)) {
					field.SetValue(workingStructure, string.Empty);
				}
				else {
					// Fields whose current value is null are skipped, so an IFlashSerializable
					// field must already hold an instance before Init can reach it.
					var value = field.GetValue(structure) as IFlashSerializable;
					if (value != null) {
						value.Init();
						field.SetValue(workingStructure, value);
					}
				}
			}
			structure = (T) workingStructure;
		}

		/// <summary>
		/// Initializes a new array of the specified structures.
		/// </summary>
		/// <typeparam name="T">Type of the structures.</typeparam>
		/// <param name="length">Length of the array.</param>
		/// <returns>An array of initialized structures.</returns>
		public static T[] NewArray<T>(int length) where T : class, IFlashSerializable, new() {
			// Every element is constructed and initialized, so callers never see null slots,
			// unlike a plain new T[length].
			var result = new T[length];
			for (int i = 0; i < length; i++) {
				result[i] = new T();
				result[i].Init();
			}
			return result;
		}

		/// <summary>
		/// Writes a String to the stream.
		/// </summary>
		/// <param name="stream">Stream to write to.</param>
		/// <param name="value">String to serialize.</param>
		/// <param name="length">Length of the string. The string is truncated or padded with 0 if it doesn't match length.</param>
		/// <remarks>Serializes the string in UTF-8 encoding.</remarks>
		public static void SerializeString(Stream stream, string value, int length) {
			// length counts bytes, not characters, so a multi-byte UTF-8 character can be cut in
			// half by the truncation below.
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			var result = new byte[length];
			// Copies at most length bytes; any remaining bytes in the zero-filled buffer act as
			// padding, so the output is always exactly length bytes.
			int count = result.Length > bytes.Length ? bytes.Length : result.Length;
			Buffer.BlockCopy(bytes, 0, result, 0, count);
			stream.Write(result, 0, length);
		}

		/// <summary>
		/// Reads a String from the stream.
		/// </summary>
		/// <param name="stream">Stream to read from.</param>
		/// <param name="length">Number of bytes to read from the stream.</param>
		/// <returns>The deserialized String.</returns>
		/// <remarks>The string is assumed to be in UTF-8 encoding.</remarks>
		public static string DeserializeString(Stream stream, int length) {
			var value = new byte[length];
			// The return value of Read is ignored; on a short read the unfilled tail stays zero
			// and is trimmed away like padding.
			stream.Read(value, 0, length);

			// Trim trailing NULLs
			int count = value.Length;
			// Only trailing zeros are removed, so a zero byte in the middle of the field remains
			// in the returned string.
			while (count > 0 && value[count - 1] == 0) {
				count--;
			}
			Array.Resize(ref value, count);

			return Encoding.UTF8.GetString(value);
		}

		/// <summary>
		/// Serializes a set of structures.
		/// </summary>
		/// <typeparam name="T">Type of structures to serialize.</typeparam>
		/// <param name="stream">Stream to write to.</param>
		/// <param name="value">Array of structures to serialize.</param>
		/// <param name="count">Maximum number of structures to write.</param>
		public static void SerializeArray<T>(Stream stream, T[] value, int count) where T : class, IFlashSerializable {
			// Writes exactly count elements; value must hold at least count entries or indexing
			// throws.
			for (int i = 0; i < count; i++) {
				value[i].Serialize(stream);
			}
		}

		/// <summary>
		/// Deserializes a set of structures.
		/// </summary>
		/// <typeparam name="T">Type of structures to deserialize.</typeparam>
		/// <param name="stream">Stream to read from.</param>
		/// <param name="count">Maximum number of structures read.</param>
		/// <returns>Array of deserialized structures.</returns>
		public static T[] DeserializeArray<T>(Stream stream, int count) where T : class, IFlashSerializable, new() {
			var result = new T[count];
			for (int i = 0; i < count; i++) {
				result[i] = new T();
				// A failing element is swallowed and left as a default-constructed instance, and
				// the stream stays wherever the failed read left it, so later elements may be
				// misaligned.
				try {
					result[i].Deserialize(stream);
				}
				catch {}
			}
			return result;
		}

		/// <summary>
		/// Serializes an array of integers.
		/// </summary>
		/// <typeparam name="T">Type of integer to serialize.</typeparam>
		/// <param name="stream">Stream to write to.</param>
		/// <param name="value">Array of integers to serialize.</param>
		/// <param name="count">Maximum number of integers to write.</param>
		/// <param name="type">Actual type of integer to serialize.</param>
		public static void SerializeIntArray<T>(Stream stream, T[] value, int count, Type type) where T : struct {
			for (int i = 0; i < count; i++) {
				SerializeInt(stream, value[i], type);
			}
		}

		/// <summary>
		/// Deserializes an array of integers.
		/// </summary>
		/// <typeparam name="T">Type of integer to deserialize.</typeparam>
		/// <param name="stream">Stream to read from.</param>
		/// <param name="count">Maximum number of integers read.</param>
		/// <param name="type">Actual type of integer to deserialize.</param>
		/// <returns>Deserialized array of integers.</returns>
		public static T[] DeserializeIntArray<T>(Stream stream, int count, Type type) where T : struct {
			var result = new T[count];
			for (int i = 0; i < count; i++) {
				result[i] = DeserializeInt<T>(stream, type);
			}
			return result;
		}

		/// <summary>
		/// Serializes an integer.
		/// </summary>
		/// <remarks>
		/// Supported formats are byte, sbyte, short, ushort, int, uint, long, and ulong.
		/// </remarks>
		/// <typeparam name="T">Type of integer to serialize.</typeparam>
		/// <param name="stream">Stream to write to.</param>
		/// <param name="value">Integer to serialize.</param>
		/// <param name="type">Actual type of integer to serialize.</param>
		public static void SerializeInt<T>(Stream stream, T value, Type type) where T : struct {
			// Signed and unsigned values of the same width share one branch; a signed value is
			// written as its bits, any other must be that unsigned type or unbox as it.
			if (type == typeof(byte) || type == typeof(sbyte)) {
				stream.WriteByte(value is sbyte s ? (byte) s : (byte) (object) value);
			}
			else if (type == typeof(short) || type == typeof(ushort)) {
				// BitConverter uses the machine byte order, which on common platforms is
				// little-endian, e.g. 0x1234 is written as 34 12.
				var bytes = BitConverter.GetBytes(value is short s ? (ushort) s : (ushort) (object) value);
				stream.Write(bytes, 0, bytes.Length);
			}
			else if (type == typeof(int) || type == typeof(uint)) {
				var bytes = BitConverter.GetBytes(value is int i ? (uint) i : (uint) (object) value);
				stream.Write(bytes, 0, bytes.Length);
			}
			else if (type == typeof(long) || type == typeof(ulong)) {
				var bytes = BitConverter.GetBytes(value is long l ? (ulong) l : (ulong) (object) value);
				stream.Write(bytes, 0, bytes.Length);
			}
			else {
				throw new ArgumentException("Invalid type");
			}
		}

		/// <summary>
		/// Deserializes an integer.
		/// </summary>
		/// <remarks>
		/// Supported formats are byte, sbyte, short, ushort, int, uint, long, and ulong.
		/// </remarks>
		/// <typeparam name="T">Type of integer to deserialize.</typeparam>
		/// <param name="stream">Stream to read from.</param>
		/// <param name="type">Actual type of integer to deserialize.</param>
		/// <returns>Deserialized integer.</returns>
		public static T DeserializeInt<T>(Stream stream, Type type) where T : struct {
			// ReadByte returns -1 at end of stream, which ConvertTo then fails to place into a
			// byte type.
			if (type == typeof(byte)) {
				return ConvertTo<T>(stream.ReadByte());
			}
			if (type == typeof(sbyte)) {
				// The cast reinterprets the byte, so 0xFF becomes -1.
				return ConvertTo<T>((sbyte) stream.ReadByte());
			}
			if (type == typeof(short)) {
				var bytes = new byte[2];
				// The count returned by Read is ignored; a short read leaves zero bytes in the
				// high positions of the value.
				stream.Read(bytes, 0, bytes.Length);
				return ConvertTo<T>(BitConverter.ToInt16(bytes, 0));
			}
			if (type == typeof(ushort)) {
				var bytes = new byte[2];
				stream.Read(bytes, 0, bytes.Length);
				return ConvertTo<T>(BitConverter.ToUInt16(bytes, 0));
			}
			if (type == typeof(int)) {
				var bytes = new byte[4];
				stream.Read(bytes, 0, bytes.Length);
				return ConvertTo<T>(BitConverter.ToInt32(bytes, 0));
			}
			if (type == typeof(uint)) {
				var bytes = new byte[4];
				stream.Read(bytes, 0, bytes.Length);
				return ConvertTo<T>(BitConverter.ToUInt32(bytes, 0));
			}
			if (type == typeof(long)) {
				var bytes = new byte[8];
				stream.Read(bytes, 0, bytes.Length);
				return ConvertTo<T>(BitConverter.ToInt64(bytes, 0));
			}
			if (type == typeof(ulong)) {
				var bytes = new byte[8];
				stream.Read(bytes, 0, bytes.Length);
				return ConvertTo<T>(BitConverter.ToUInt64(bytes, 0));
			}
			throw new ArgumentException("Invalid type");
		}

		/// <summary>
		/// Converts an object to a value of a certain type.
		/// </summary>
		/// <typeparam name="T">Type of value to convert to.</typeparam>
		/// <param name="input">Object to convert.</param>
		/// <returns>Converted value.</returns>
		static T ConvertTo<T>(object input) {
			var output = default(T);
			// Null and DBNull both yield default(T) instead of throwing.
			if (input == null || input == DBNull.Value) {
				return output;
			}
			if (typeof(T).IsEnum) {
				// Enums are built from the value as read, so a uint word with the high bit set
				// still gives its enum value.
				output = (T) Enum.ToObject(typeof(T), input);
			}
			else {
				// ChangeType checks ranges and throws OverflowException, e.g. a ushort of 70000 is
				// impossible but an int of -1 into ushort throws.
				output = (T) Convert.ChangeType(input, typeof(T), CultureInfo.InvariantCulture);
			}
			return output;
		}
	}
}
