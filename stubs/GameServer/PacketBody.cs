// Stand-in for the game server: reading and writing packet bodies in the client's field encoding.
using System;
using System.IO;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// Reads a request body: little-endian numbers, strings as a byte-length prefix and UTF-16LE,
	/// "A" strings as a character-count prefix and one ASCII byte a character.
	/// </summary>
	public class BodyReader
	{
		readonly BinaryReader m_Reader;

		public BodyReader(byte[] body)
		{
			m_Reader = new BinaryReader(new MemoryStream(body ?? new byte[0]));
		}

		public bool AtEnd { get { return m_Reader.BaseStream.Position >= m_Reader.BaseStream.Length; } }
		public byte Byte() { return m_Reader.ReadByte(); }
		public bool Bool() { return m_Reader.ReadBoolean(); }
		public short Short() { return m_Reader.ReadInt16(); }
		public ushort UShort() { return m_Reader.ReadUInt16(); }
		public int Int() { return m_Reader.ReadInt32(); }
		public uint UInt() { return m_Reader.ReadUInt32(); }
		public long Long() { return m_Reader.ReadInt64(); }
		public double Double() { return m_Reader.ReadDouble(); }
		public string Str() { int n = m_Reader.ReadUInt16(); return Encoding.Unicode.GetString(m_Reader.ReadBytes(n)); }
		public string StrA() { int n = m_Reader.ReadUInt16(); return Encoding.ASCII.GetString(m_Reader.ReadBytes(n)); }
		public byte[] Rest() { return m_Reader.ReadBytes((int)(m_Reader.BaseStream.Length - m_Reader.BaseStream.Position)); }
	}

	/// <summary>
	/// Builds a reply body in the same encoding.
	/// </summary>
	public class BodyWriter
	{
		readonly MemoryStream m_Stream = new MemoryStream();
		readonly BinaryWriter m_Writer;

		public BodyWriter() { m_Writer = new BinaryWriter(m_Stream); }

		public BodyWriter Byte(int v) { m_Writer.Write((byte)v); return this; }
		public BodyWriter Bool(bool v) { m_Writer.Write(v); return this; }
		public BodyWriter Short(int v) { m_Writer.Write((short)v); return this; }
		public BodyWriter UShort(int v) { m_Writer.Write((ushort)v); return this; }
		public BodyWriter Int(int v) { m_Writer.Write(v); return this; }
		public BodyWriter UInt(uint v) { m_Writer.Write(v); return this; }
		public BodyWriter Long(long v) { m_Writer.Write(v); return this; }
		public BodyWriter Double(double v) { m_Writer.Write(v); return this; }
		public BodyWriter Str(string v)
		{
			byte[] b = Encoding.Unicode.GetBytes(v ?? string.Empty);
			m_Writer.Write((ushort)b.Length);
			m_Writer.Write(b);
			return this;
		}
		public BodyWriter StrA(string v)
		{
			v = v ?? string.Empty;
			m_Writer.Write((ushort)v.Length);
			m_Writer.Write(Encoding.ASCII.GetBytes(v));
			return this;
		}

		public byte[] ToArray() { m_Writer.Flush(); return m_Stream.ToArray(); }
	}
}
