//------------------------------------------------------------------------------
// packet 헤더 크기와 sequence 범위.
// 헤더 : size(2) + encrypt type(1) + sequence(1) + checksum(2) + packet type(2)
//------------------------------------------------------------------------------
public static class NetworkConstants
{
	public const int HEADER_SIZE = 8;

	// 헤더에는 sequence 의 하위 1 byte 만 실리므로 1..255 를 돌아간다.
	public const int MAX_PACKET_SEQUENCE = 255;
}
