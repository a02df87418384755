/*
 * Tests the byte layer under the network code. The shared ByteWriteStream and ByteReadStream
 * round-trip values, and StreamFile writes and reads a typed file under a chosen root. The send
 * and receive buffers frame each message with a four-byte length and must rebuild it from any
 * chunking. Bytes yields the same content for the same length, so the tests can rebuild expected
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetWork;
using Xunit;

public class StreamTests
{
	static byte[] Bytes(int n)
	{
		byte[] b = new byte[n];
		// Seeded by the length, so equal lengths give equal bytes.
		new Random(n).NextBytes(b);
		return b;
	}

	static byte[] Framed(byte[] msg)
	{
		// The length from BitConverter, then the body: 100 bytes become 104.
		return BitConverter.GetBytes(msg.Length).Concat(msg).ToArray();
	}

	// What the send thread hands the socket.
	static byte[] Drain(SendMsgBuffer b)
	{
		List<byte> sent = new List<byte>();
		// Collects every range PeekSendParam offers until it returns false.
		int start, len;
		while (b.PeekSendParam(out start, out len)) sent.AddRange(new ArraySegment<byte>(b.GetSourceData(), start, len));
		return sent.ToArray();
	}

	[Fact]
	public void ByteStreams()
	{
		ByteWriteStream w = ByteWriteStream.Instance;
		string big = new string('牌', 600);
		// The first call discards whatever the shared writer held; the second gives its bytes to
		// the reader.
		w.PitchData();
		w.Write(7u); w.Write(-3); w.Write("你好 ok"); w.Write(big); w.Write(42u);
		ByteReadStream r = ByteReadStream.Instance;
		r.SetReadData(w.PitchData());
		uint a, c; int b; string s, t;
		r.Read(out a); r.Read(out b); r.Read(out s); r.Read(out t); r.Read(out c);
		Assert.Equal((7u, -3, "你好 ok", big, 42u), (a, b, s, t, c));
	}

	[Fact]
	public void FileStore()
	{
		string root = Path.Combine(Path.GetTempPath(), "cardgame-sf-" + Guid.NewGuid().ToString("N")) + "/";
		Directory.CreateDirectory(root);
		StreamFile.SetRootPath(root);
		StreamFile f = new StreamFile();
		Assert.False(f.Open("save", "r"));
		Assert.True(f.CreateFile("save"));
		Assert.True(f.Open("save", "w"));
		f.Write(true); f.Write(-5); f.Write(9u); f.Write("name牌");
		f.Close();
		Assert.True(f.Open("save", "r"));
		// A write while the file is open for reading must not change it; the length check below
		// would catch it.
		f.Write(1);
		bool bl; int n; uint u; string s;
		f.Read(out bl); f.Read(out n); f.Read(out u); f.Read(out s);
		f.Close();
		Assert.Equal((true, -5, 9u, "name牌"), (bl, n, u, s));
		Assert.Equal(23, new FileInfo(root + "save").Length);
		Directory.Delete(root, true);
	}

	[Fact]
	public void MessageBuffers()
	{
		SendMsgBuffer send = new SendMsgBuffer();
		byte[] m1 = Bytes(1018), m2 = Bytes(100), m3 = Bytes(1500);
		// 1020 bytes framed make 1024.
		send.WriteMsg(Bytes(1020));
		Assert.Equal(Framed(Bytes(1020)), Drain(send));
		send.WriteMsg(m1);
		send.WriteMsg(m2);
		Assert.Equal(Framed(m1).Concat(Framed(m2)), Drain(send));
		Assert.Empty(Drain(send));

		// Chunks as the socket gives them: m1 split, m2's length split over the ring's end, m3 past 1024,
		// then m2 twice, its body over the grown ring's end the first time.
		RecvMsgBuffer recv = new RecvMsgBuffer();
		// The framed m1 takes 1022 bytes, so 500 completes nothing and 1022 ends m1. 1024 is two
		// bytes into m2's length and 1126 ends m2. m3's 1504 bytes end at 2630, and 2734 is 2630
		// plus one framed m2.
		byte[] s = Framed(m1).Concat(Framed(m2)).Concat(Framed(m3)).Concat(Framed(m2)).Concat(Framed(m2)).ToArray();
		int[] cuts = { 500, 1022, 1024, 1126, 2126, 2630, 2734, s.Length };
		byte[][] want = { null, m1, null, m2, null, m3, m2, m2 };
		int at = 0, size;
		for (int i = 0; i < cuts.Length; i++)
		{
			recv.Write(s[at..cuts[i]], cuts[i] - at);
			at = cuts[i];
			byte[] msg = recv.PeekMsg(out size);
			Assert.Equal(want[i], msg == null ? null : msg[..size]);
			// A second peek at once returns null, so each chunk here yields at most one message.
			Assert.Null(recv.PeekMsg(out size));
		}
	}
}
