// Stand-in for uNET's message types (UnityEngine.Networking): MsgType, MessageBase, NetworkWriter/NetworkReader, NetworkMessage,
// NetworkMessageDelegate, NetworkConnection. Packed integers are 7-bit varints; byte arrays carry a 2-byte length.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

	public class MsgType
	{
		public const short Highest = 47;
	}

	public abstract class MessageBase
	{
		public virtual void Serialize(NetworkWriter writer) { }
		public virtual void Deserialize(NetworkReader reader) { }
	}

	public class NetworkWriter
	{
		readonly List<byte> bytes = new List<byte>();

		public void WritePackedUInt32(uint value)
		{
			// Bytes carry 7-bit groups, low group first, with the top bit meaning more follow, so
			// 300 gives 0xAC, 0x02. uNET uses a prefix-byte scheme (one byte up to 240), so the
			// bytes match it only below 128.
			while (value >= 0x80) { bytes.Add((byte)(value | 0x80)); value >>= 7; }
			bytes.Add((byte)value);
		}

		public void WriteBytesFull(byte[] buffer)
		{
			int n = buffer == null ? 0 : buffer.Length;
			// For a buffer over 65535 bytes, uNET logs an error and writes nothing instead of
			// throwing.
			if (n > ushort.MaxValue) throw new System.ArgumentException("NetworkWriter.WriteBytesFull: more than 65535 bytes");
			bytes.Add((byte)n); bytes.Add((byte)(n >> 8));
			if (buffer != null) bytes.AddRange(buffer);
		}

		public byte[] ToArray() { return bytes.ToArray(); }
	}

	public class NetworkReader
	{
		readonly byte[] data;
		int pos;

		public NetworkReader(byte[] buffer) { data = buffer ?? new byte[0]; }

		byte Next()
		{
			if (pos >= data.Length) throw new System.IndexOutOfRangeException("NetworkReader: read past the end (" + data.Length + " bytes)");
			return data[pos++];
		}

		public uint ReadPackedUInt32()
		{
			uint v = 0;
			for (int shift = 0; ; shift += 7)
			{
				byte b = Next();
				v |= (uint)(b & 0x7f) << shift;
				if (b < 0x80) return v;
			}
		}

		public byte[] ReadBytesAndSize()
		{
			int n = Next() | Next() << 8;
			byte[] r = new byte[n];
			for (int i = 0; i < n; i++) r[i] = Next();
			return r;
		}
	}

	public class NetworkMessage
	{
		public short msgType;
		public NetworkConnection conn;
		public NetworkReader reader;

		public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
		{
			TMsg msg = new TMsg();
			msg.Deserialize(reader);
			return msg;
		}
	}

	// One end of a connection. On the server: the client at the other end is an in-process NetworkClient, or another device (peer).
	public class NetworkConnection
	{
		public int connectionId = -1;
		public string address = "";
		internal NetworkClient client;
		internal string peer;
		internal NetworkConnection serverSide;
		internal bool open = true;

		public override string ToString() { return "connection " + connectionId + (peer != null ? " (" + peer + ")" : ""); }
	}
}
