// Stands in for the LuaInterface native binding layer (LuaDLL) over the native Lua 5.4 from NuGet KeraLua: the types beside LuaDLL.
using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
	/// <summary>
	/// Lua 5.4 type tags, as lua_type returns them.
	/// </summary>
	public enum LuaTypes
	{
		LUA_TNONE = -1,
		LUA_TNIL = 0,
		LUA_TBOOLEAN = 1,
		LUA_TLIGHTUSERDATA = 2,
		LUA_TNUMBER = 3,
		LUA_TSTRING = 4,
		LUA_TTABLE = 5,
		LUA_TFUNCTION = 6,
		LUA_TUSERDATA = 7,
		LUA_TTHREAD = 8,
	}

	/// <summary>
	/// Lua 5.4 lua_gc options.
	/// </summary>
	public enum LuaGCOptions
	{
		LUA_GCSTOP = 0,
		LUA_GCRESTART = 1,
		LUA_GCCOLLECT = 2,
		LUA_GCCOUNT = 3,
		LUA_GCCOUNTB = 4,
		LUA_GCSTEP = 5,
		LUA_GCISRUNNING = 9,
	}

	/// <summary>
	/// Lua 5.4 lua_compare operators.
	/// </summary>
	public enum LuaCompareOp
	{
		LUA_OPEQ = 0,
		LUA_OPLT = 1,
	}

	public static class LuaIndexes
	{
		// Lua 5.4: -LUAI_MAXSTACK - 1000.
		public const int LUA_REGISTRYINDEX = -1000000 - 1000;
	}

	/// <summary>
	/// The data a LuaChunkReader hands to lua_load: a chunk in unmanaged memory and its byte
	/// count; the reader sets chunkSize to 0 once the chunk is given out.
	/// </summary>
	public struct ReaderInfo
	{
		public IntPtr chunkData;
		public int chunkSize;
	}

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LuaCSFunction(IntPtr luaState);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LuaFunctionCallback(IntPtr luaState);

	/// <summary>
	/// lua_Reader: returns the next piece of the chunk and its size, or IntPtr.Zero at the end.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate IntPtr LuaChunkReader(IntPtr luaState, ref ReaderInfo data, out UIntPtr size);

	public delegate void LuaErrorReport(string errorString);
}
