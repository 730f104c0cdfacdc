using System.IO;
using System.Text;
using Xunit;

public class PacketTests
{
	[Fact]
	public void PacketReadTakesTheLengthPrefixInBytes()
	{
		var ms = new MemoryStream();
		var bw = new BinaryWriter(ms);
		byte[] text = Encoding.Unicode.GetBytes("팀명");
		bw.Write((ushort)text.Length);
		bw.Write(text);
		bw.Write(1234567);
		byte[] fixedField = new byte[20];
		Encoding.Unicode.GetBytes("ab ").CopyTo(fixedField, 0);
		bw.Write(fixedField);

		var read = new PacketRead(ms.ToArray());
		Assert.Equal("팀명", read.ReadString());
		Assert.Equal(1234567, read.ReadInt32());
		Assert.Equal("ab", read.ReadFixedString(20));
	}
}
