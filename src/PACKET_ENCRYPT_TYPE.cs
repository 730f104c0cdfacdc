// packet 암호화 방식. 헤더의 encrypt type byte 값 그대로 (NetworkSocket.PacketDecrpt : 13 AES, 25 XOR).
public enum PACKET_ENCRYPT_TYPE : byte
{
    pET_NONE = 0,
    pET_AES = 13,
    pET_XOR = 25,
}
