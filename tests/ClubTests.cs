using System;
using System.Collections.Generic;
using System.Linq;
using Defines;
using Xunit;
using Proxy = __CALVAVEX_PROXY__.CCli2Cache;
using Stub = __CALVAVEX_STUB__.CCache2Cli;

public class ClubTests
{
	const int Day = 24 * 60 * 60;

	static byte[] Use(short type, params int[] fields) => fields.Aggregate(new COut().Push(type), (kOut, f) => kOut.Push((short)f)).ToArray();

	[Fact]
	public void UsingABuffWhileOneOfItsKindRunsNamesTheOneItReplacesAndTheReplyStartsIt()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		SharedData.PredictedServerTimeInSec = 1000;
		SharedData.listItems.AddRange(new[] { Rows.Item(32, 500, 0, 1, 7 * Day), Rows.Item(32, 501, 0, 1, 7 * Day) });
		var running = new STInven(3, 500, 32, 1, 0, 1, 7, 0, 1000 + 2 * Day, 0, 0, 0, 0);
		var unused = new STInven(4, 501, 32, 1, 0, 0, 7, 0, 0, 0, 0, 0, 0);
		SharedData.listInven.AddRange(new[] { running, unused });
		var screen = Scene.Fill(Scene.Part<ChangeBuffs>("ChangeBuffs"));
		screen._adapter = new ChangeBuffs.EfficedentAdapter();

		screen.OnTweenInComplete(true);
		Assert.Equal(2, SharedData.iBuffFPLeftDay);
		var offer = screen._adapter.GetData().SelectMany(row => row).Single(buff => buff._eBuffType == ChangeBuffs.E_BUFF_TYPE.E_LIST);
		Scene.Logged(() => screen.OnTouchUp(Scene.Button(5912, offer), 0, default));
		Scene.Logged(screen.Action2);

		server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestUseItem__).Pop(out short slot).Pop(out int _, out byte[] replaced);
		Assert.Equal((short)4, slot);
		Assert.Equal(BitConverter.GetBytes(3), replaced);

		Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponseUseItem__, kOut => kOut.Push((short)4).Block(b => b.Push((short)32).Push((short)3).Push((short)4).Push(1000).Push(1000 + 7 * Day)));

		Assert.Equal(new[] { unused }, SharedData.listInven);
		Assert.Equal((1, 1000, 1000 + 7 * Day), (unused.byIsuse, unused.iItemUseStartDate, unused.iItemUseEndDate));
		Assert.Equal(7, SharedData.iBuffFPLeftDay);
	}

	[Fact]
	public void EmblemAndKitRepliesDressTheTeamInTheOneFromTheNamedSlot()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		SharedData.listInven.Add(new STInven(6, 600, 33, 1, 0, 0, 0, 0, 0, 21, 0, 0, 0));
		SharedData.listInven.Add(new STInven(7, 700, 34, 1, 0, 0, 0, 0, 0, 31, 0, 0, 0));
		(SharedData.stTeamInfo.iEmblem, SharedData.stTeamInfo.iUniform) = (20, 30);
		void UseReply(byte[] data) => Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponseUseItem__, kOut => kOut.Push((short)0).Push(data.Length, data));

		BaseScene._loginNet.SetScene(Scene.Part<ChangeEmblems>("ChangeEmblems"));
		UseReply(Use(34, 5, 7));
		UseReply(Use(33, 5, 6));
		BaseScene._loginNet.SetScene(Scene.Part<ChangeUniforms>("ChangeUniforms"));
		UseReply(Use(34, 5, 9));
		Assert.Equal((21, 30), (SharedData.stTeamInfo.iEmblem, SharedData.stTeamInfo.iUniform));
		UseReply(Use(34, 5, 7));
		Assert.Equal((21, 31), (SharedData.stTeamInfo.iEmblem, SharedData.stTeamInfo.iUniform));
	}
}
