/*
 * Runs Lua chunks in an interpreter whose host functions sit under the "Gl" table. Reads globals
 * and table fields back into C#, and checks that a failing chunk returns a nonzero code.
 */
using LuaInterface;
using Xunit;

public class LuaTests
{
	[Fact]
	public void ChunkRunsAndRegisteredFunctionIsCalledFromLua()
	{
		var lua = new Lua("Gl");
		// The registered function is called from Lua as Gl.Mul, under the table named at
		// construction.
		lua.RegisterFunction<int, int, int>("Mul", new Lua.Call<int, int, int>((a, b) => a * b));
		Assert.Equal(0, lua.lua_dostring("t = { name = \"골키퍼\", n = 1 + 2 }; m = Gl.Mul(6, 7)"));

		string name = null;
		int n = 0, m = 0;
		lua.lua_getvar<string, string>("t", "name", ref name);
		lua.lua_getvar<string, int>("t", "n", ref n);
		lua.lua_getvar<int>("m", ref m);
		Assert.Equal(("골키퍼", 3, 42), (name, n, m));
	}

	[Fact]
	public void FailingChunkReportsAnError()
	{
		var lua = new Lua("Gl");
		// A raised Lua error comes back as a nonzero return code, not an exception.
		Assert.NotEqual(0, lua.lua_dostring("error('boom')"));
	}
}
