/*
 * Holds a Bluetooth UUID as raw bytes in either 2-byte or 16-byte form, built from hex text, a
 * byte array or a 16-bit number, and compared byte by byte.
 */
using System;
using System.Globalization;
using System.Text;

namespace BleController
{
	public class UUID
	{
		internal byte[] uuidBytes;

		private UUID()
		{ }

		public override bool Equals(object obj)
		{
			if (!(obj is UUID))
			{
				return false;
			}
			UUID other = (UUID)obj;
			if (other.uuidBytes.Length != uuidBytes.Length)
			{
				return false;
			}
			for (int i = 0; i < uuidBytes.Length; i++)
			{
				if (uuidBytes[i] != other.uuidBytes[i])
				{
					return false;
				}
			}
			return true;
		}

		public static UUID FromString(String name)
		{
			UUID uuid = new UUID();
			name = name.Replace("-", "");
			// Hyphens are removed first, so only 4 or 32 hex digits are accepted and other lengths
			// give null; bytes keep text order, so "180D" gives 18 0D.
			if (name.Length == 4)
			{
				uuid.uuidBytes = new byte[2];
			}
			else if (name.Length == 32)
			{
				uuid.uuidBytes = new byte[16];
			}
			else
			{
				return null;
			}
			for (int i = 0; i < uuid.uuidBytes.Length; i++)
			{
				uuid.uuidBytes[i] = byte.Parse(name.Substring(i * 2, 2), NumberStyles.HexNumber);
			}
			return uuid;
		}

		public static UUID FromBytes(byte[] bytes)
		{
			UUID uuid = new UUID();
			if (bytes.Length == 2)
			{
				uuid.uuidBytes = new byte[2];
				bytes.CopyTo(uuid.uuidBytes, 0);
				return uuid;
			}
			else if (bytes.Length == 16)
			{
				uuid.uuidBytes = new byte[16];
				bytes.CopyTo(uuid.uuidBytes, 0);
				return uuid;
			}
			return null;
		}

		public static UUID FromUint16(UInt16 value)
		{
			UUID uuid = new UUID();
			uuid.uuidBytes = new byte[2];
			// Low byte first: 0x180D gives 0D 18, the reverse of FromString("180D"), so those two
			// are not equal.
			uuid.uuidBytes[0] = (byte)(value & 0xFF);
			uuid.uuidBytes[1] = (byte)(value >> 8);
			return uuid;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < uuidBytes.Length; i++)
			{
				// Uppercase hex with a space after each byte, for example "0D 18 ".
				sb.AppendFormat("{0:X2} ", uuidBytes[i]);
			}
			return sb.ToString();
		}
    }
}
