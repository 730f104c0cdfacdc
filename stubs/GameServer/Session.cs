// Stand-in for the game server: one client link with the client's packet header, sequence, checksum and cipher.
using System;
using System.IO;
using System.Net.Sockets;
using com.mimul.crypt;

namespace GameServer
{
	/// <summary>
	/// Header (8 bytes): size (u16, header included), encrypt type (13 AES, 25 XOR, else none),
	/// sequence (1..255 then 1 again, one counter each way, from 1 on every connect), checksum (u16
	/// sum of the body bytes as sent), packet type (u16). The XOR key is the packet's sequence.
	/// </summary>
	public class Session
	{
		public const int HEADER_SIZE = 8;
		public const byte ENC_AES = 13;
		public const byte ENC_XOR = 25;
		const int MAX_SEQUENCE = 255;

		readonly Stream m_Stream;
		readonly AESCipher m_Cipher = new AESCipher(null, null);
		readonly object m_SendLock = new object();
		int m_RecvSeq;
		int m_SendSeq;

		public Account account;

		public Session(Stream stream)
		{
			m_Stream = stream;
		}

		static int Next(int seq)
		{
			return seq < MAX_SEQUENCE ? seq + 1 : 1;
		}

		static ushort Sum(byte[] data)
		{
			ushort sum = 0;
			for (int i = 0; i < data.Length; i++)
				sum += data[i];
			return sum;
		}

		static bool ReadFull(Stream stream, byte[] buff, int offset, int count)
		{
			while (count > 0)
			{
				int n = stream.Read(buff, offset, count);
				if (n <= 0)
					return false;
				offset += n;
				count -= n;
			}
			return true;
		}

		/// <summary>
		/// Reads the next packet; false at the end of the stream. A packet whose sequence or
		/// checksum is wrong throws InvalidDataException.
		/// </summary>
		public bool Read(out ushort type, out byte enc, out byte[] body)
		{
			type = 0;
			enc = 0;
			body = null;

			byte[] head = new byte[HEADER_SIZE];
			if (!ReadFull(m_Stream, head, 0, HEADER_SIZE))
				return false;

			int size = BitConverter.ToUInt16(head, 0);
			enc = head[2];
			byte seq = head[3];
			ushort checkSum = BitConverter.ToUInt16(head, 4);
			type = BitConverter.ToUInt16(head, 6);
			if (size < HEADER_SIZE)
				throw new InvalidDataException("packet size " + size);

			byte[] data = new byte[size - HEADER_SIZE];
			if (!ReadFull(m_Stream, data, 0, data.Length))
				return false;

			m_RecvSeq = Next(m_RecvSeq);
			if (seq != m_RecvSeq)
				throw new InvalidDataException(string.Format("packet sequence {0}, expected {1}", seq, m_RecvSeq));
			if (Sum(data) != checkSum)
				throw new InvalidDataException(string.Format("packet checksum {0}, body sums to {1}", checkSum, Sum(data)));

			switch (enc)
			{
			case ENC_AES: body = data.Length > 0 ? m_Cipher.Decrypt(data) : data; break;
			case ENC_XOR: body = m_Cipher.DecryptXOR(data, seq); break;
			default: body = data; break;
			}
			return true;
		}

		public void Send(ushort type, byte[] body, byte enc = 0)
		{
			lock (m_SendLock)
			{
				m_SendSeq = Next(m_SendSeq);
				byte seq = (byte)m_SendSeq;

				byte[] data;
				switch (enc)
				{
				case ENC_AES: data = m_Cipher.Encrypt(body); break;
				case ENC_XOR: data = m_Cipher.DecryptXOR(body, seq); break;
				default: data = body; break;
				}

				MemoryStream ms = new MemoryStream();
				BinaryWriter w = new BinaryWriter(ms);
				w.Write((ushort)(data.Length + HEADER_SIZE));
				w.Write(enc);
				w.Write(seq);
				w.Write(Sum(data));
				w.Write(type);
				w.Write(data);
				w.Flush();
				byte[] packet = ms.ToArray();
				m_Stream.Write(packet, 0, packet.Length);
				m_Stream.Flush();
			}
		}

		public void Send(PROTOCOL_TYPE type, BodyWriter body, byte enc = 0) { Send((ushort)type, body.ToArray(), enc); }
		public void Send(PROTOCOL_TYPE_CX type, BodyWriter body, byte enc = 0) { Send((ushort)type, body.ToArray(), enc); }
		public void Send(PROTOCOL_SYSTEM type, BodyWriter body, byte enc = 0) { Send((ushort)type, body.ToArray(), enc); }
	}
}
