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

		// A packet reads its own size from the bytes received, which may run on past it.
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

	[Fact]
	public void AHostAndAClientOnThisMachineCarryTheGamesLogOneWayAndACommandTheOther()
	{
		TestRun.Start();
		int port = ServerSide.FreePort();
		// The editor's console hosts; the game connects to it through SRemoteConsole (its component steps it each frame).
		var editor = new SConsoleNetwork(SConsoleType.EDITOR);
		SystemInfoData info = null;
		LogData log = null;
		string command = null;
		editor.delegateOnReceiveSystemInfo = data => info = data;
		editor.delegateOnReceiveLog = data => log = data;
		SRemoteConsole.delegateOnReceiveCommand = text => command = text;
		editor.StartHost(port);
		SRemoteConsole.StartClient("127.0.0.1", port);

		// Once connected the game sends its system info, then its log, each on its own frame. A log carries the stack it
		// was logged from, and one receive of the library takes 4096 bytes at the most: the log comes from a worker
		// thread's short stack, not the test runner's deep one.
		TestRun.Until(() => { editor.Update(); return info != null; });
		var logging = new System.Threading.Thread(() => SRemoteConsole.Log("골 scored"));
		logging.Start();
		logging.Join();
		TestRun.Until(() => { editor.Update(); return log != null; });
		editor.SendCommand("pause");
		TestRun.Until(() => { editor.Update(); return command != null; });
		Assert.Equal((SystemInfo.operatingSystem, LogType.Log, "골 scored", "pause"), (info.operatingSystem, log.logType, log.logContent, command));
	}
}
