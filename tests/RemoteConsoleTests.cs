using RalneRia;
using UnityEngine;
using Xunit;

public class RemoteConsoleTests
{
	[Fact]
	public void PacketWrittenIsReadBackThroughPacketFactory()
	{
		var sent = new LogPacket();
		sent.data.logType = LogType.Warning;
		sent.data.logContent = "경고 message";
		sent.data.frameCount = 42;
		sent.data.objectName = "SRoot";
		sent.Write();

		// A socket hands over its whole receive buffer: the packet's bytes and what follows them.
		var buffer = new byte[4096];
		sent._byteArrayBuffer.CopyTo(buffer, 0);
		var type = (AbstractPacket.Type)System.BitConverter.ToInt32(buffer, 0);
		var got = (LogPacket)PacketFactory.Instance(type);
		got.CopyFrom(buffer);
		got.Read();

		Assert.Equal(sent.packetSize, got.packetSize);
		Assert.Equal((LogType.Warning, "경고 message", 42, "SRoot"), (got.data.logType, got.data.logContent, got.data.frameCount, got.data.objectName));
	}

	[Fact]
	public void UnknownPacketTypeHasNoPacket()
	{
		Assert.Null(PacketFactory.Instance((AbstractPacket.Type)99));
	}
}
