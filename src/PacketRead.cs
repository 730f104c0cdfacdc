/*
 * Reads a received packet body field by field through a BinaryReader over the byte array, in the
 * order and little-endian layout that PacketWriter's Serialize methods wrote. Each call advances
 * the shared position.
 */
using System;
using System.IO;
using System.Text;

//------------------------------------------------------------------------------
// packet 분해 클래스.
//------------------------------------------------------------------------------
public class PacketRead
{
	MemoryStream	memStream;
	BinaryReader	br;

	public PacketRead(byte[] pBuff)
	{
		memStream = new MemoryStream(pBuff);
		br = new BinaryReader(memStream);
	}

	public bool ReadBoolean()
    {
        return br.ReadBoolean();
    }

	public byte ReadByte()
	{
		return br.ReadByte();
	}

	public byte[] ReadBytes(int count)
	{
		return br.ReadBytes(count);
	}

	public short ReadInt16()
	{
		return br.ReadInt16();
	}

	public UInt16 ReadUInt16()
	{
		return br.ReadUInt16();
	}

	public UInt32 ReadUInt32()
	{
		return br.ReadUInt32();
	}

	public Int32 ReadInt32()
	{
		return br.ReadInt32();
	}

	public Int64 ReadInt64()
	{
		return br.ReadInt64();
	}

	public double ReadDouble()
	{
		return br.ReadDouble();
	}

    public float ReadFloat()
    {
        return br.ReadSingle();
    }

	public string ReadString()
	{
		// The prefix is a byte count, not a character count: a prefix of 4 reads 4 bytes, which is
		// two UTF-16 characters.
		UInt16 wLen = br.ReadUInt16();
		Encoding enc = Encoding.Unicode;
		return enc.GetString(br.ReadBytes(wLen), 0, wLen);
	}

    public string ReadStringA()
    {
        UInt16 wLen = br.ReadUInt16();
        Encoding enc = Encoding.ASCII;
        return enc.GetString(br.ReadBytes(wLen), 0, wLen);
    }

	public string ReadFixedString(int nLength)
	{
		// Reads exactly nLength bytes of UTF-16, cuts at the first null character, then trims
		// whitespace.
		return ExtendedTrim(Encoding.Unicode.GetString(br.ReadBytes(nLength), 0, nLength));
	}

	public Guid ReadGuid()
	{
		return new Guid(br.ReadBytes(16));
	}

	//Char 로 잘라낸 문자열 추출 메서드
	private string ExtendedTrim(string source)
	{
		string returnvalue = source;

		int i = returnvalue.IndexOf('\0');
		// Keeping the null in the substring and trimming it afterwards gives the same text as
		// cutting just before it.
		if (i > -1)
			returnvalue = source.Substring(0, i + 1);

		return returnvalue.TrimEnd('\0').Trim();
	}
}
