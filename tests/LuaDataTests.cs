/*
 * Checks the Lua-held game data. Patched bundles sent at login override the built-in values, and
 * the item list is rebuilt from them. String tables per language give the screen texts, and a
 * language without tables makes lookups return the key unchanged.
 */
using System.Linq;
using Defines;
using DynamicData;
using Xunit;

public class LuaDataTests
{
	[Fact]
	public void PatchedLuaBundlesRunOverTheBuiltInDataAndTheItemListFollowsThem()
	{
		using var server = new ServerSide();
		Game.Start(server);
		// Two patched bundles: one sets PATCH_NOTE, the other defines one item row whose first
		// field, 2, becomes the item id.
		Game.ToLogin(server, true, "PATCH_NOTE = 'from lua1'", "Item = { [0] = { [0] = 2, 0, 1, 0, 2, 1, 0, 0, 0, 0, 100, 0, 0, '', '', '', 0, 0, 0, 93, 0, 0, 0,"
			+ " '2000.01.01 00:00:00', '2099.12.31 23:59:59', 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, '', '' } } Item_count = 1");
		// Waits for both the Lua load and the item load to finish before reading either.
		TestRun.Until(() => T3Lua.Instance._bLoadLua && T3Lua.Instance._bLoadItem);
		Assert.Equal("from lua1", T3Lua.GetString("PATCH_NOTE"));
		Assert.Equal(new[] { 2 }, SharedData.listItems.Select(i => i._iItemID));
	}

	[Fact]
	public void StringTablesComeFromTheLuaDataAndGiveTheScreenTexts()
	{
		TestRun.Start();
		StringData.ChangeLanguage(LanguageType.ENG);
		Assert.Equal("Logging in", StringData.dicNetworkMsg[5].GetDesc());
		Assert.Equal("Login failed.", StringData.GetStringFromGameText(T3Lua.GetString("AUTH_FAIL")));
	}

	[Fact]
	public void ALanguageWithoutTablesLeavesTheKeysAsTheyAre()
	{
		TestRun.Start();
		StringData.ChangeLanguage(LanguageType.ENG);
		// Switching to a language with no tables after English empties the message table rather
		// than keeping the English one.
		StringData.ChangeLanguage(LanguageType.THAI);
		Assert.Empty(StringData.dicNetworkMsg);
		Assert.Equal("950", StringData.GetStringFromGameText("950"));
		Assert.Equal("AUTH_FAIL", StringData.GetStringFromGameText("AUTH_FAIL"));
	}
}
