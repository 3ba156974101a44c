// Stands in for the LuaInterface native binding layer (LuaDLL) over the native Lua 5.4 from NuGet KeraLua (library lua54).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
	/// <summary>
	/// P/Invoke into Lua 5.4. The older names the game calls (lua_open, lua_pcall, lua_pop,
	/// lua_tostring, ...) are Lua macros or 5.1 functions; here they are built from 5.4's exports.
	/// Strings cross as UTF-8.
	/// </summary>
	public static class LuaDLL
	{
		const string LUADLL = "lua54";
		const int LUA_MULTRET = -1;

		// State

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr luaL_newstate();

		public static IntPtr lua_open()
		{
			return luaL_newstate();
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void luaL_openlibs(IntPtr luaState);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_close(IntPtr luaState);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_atpanic(IntPtr luaState, LuaFunctionCallback panicf);

		// lua_gc is variadic in 5.4; one int argument is always passed.
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_gc(IntPtr luaState, LuaGCOptions what, int data);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool lua_checkstack(IntPtr luaState, int extra);

		// Stack

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_gettop(IntPtr luaState);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_settop(IntPtr luaState, int newTop);

		public static void lua_pop(IntPtr luaState, int amount)
		{
			lua_settop(luaState, -amount - 1);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushvalue(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern void lua_rotate(IntPtr luaState, int index, int n);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern void lua_copy(IntPtr luaState, int fromIndex, int toIndex);

		public static void lua_insert(IntPtr luaState, int index)
		{
			lua_rotate(luaState, index, 1);
		}

		public static void lua_remove(IntPtr luaState, int index)
		{
			lua_rotate(luaState, index, -1);
			lua_pop(luaState, 1);
		}

		public static void lua_replace(IntPtr luaState, int index)
		{
			lua_copy(luaState, -1, index);
			lua_pop(luaState, 1);
		}

		public static int lua_upvalueindex(int i)
		{
			return LuaIndexes.LUA_REGISTRYINDEX - i;
		}

		// Type checks

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern LuaTypes lua_type(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_typename")]
		static extern IntPtr lua_typename_ptr(IntPtr luaState, LuaTypes type);

		public static string lua_typename(IntPtr luaState, LuaTypes type)
		{
			return Marshal.PtrToStringUTF8(lua_typename_ptr(luaState, type));
		}

		public static bool lua_isnil(IntPtr luaState, int index)
		{
			return lua_type(luaState, index) == LuaTypes.LUA_TNIL;
		}

		public static bool lua_isboolean(IntPtr luaState, int index)
		{
			return lua_type(luaState, index) == LuaTypes.LUA_TBOOLEAN;
		}

		public static bool lua_istable(IntPtr luaState, int index)
		{
			return lua_type(luaState, index) == LuaTypes.LUA_TTABLE;
		}

		public static bool lua_isfunction(IntPtr luaState, int index)
		{
			return lua_type(luaState, index) == LuaTypes.LUA_TFUNCTION;
		}

		public static bool lua_islightuserdata(IntPtr luaState, int index)
		{
			return lua_type(luaState, index) == LuaTypes.LUA_TLIGHTUSERDATA;
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool lua_isnumber(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool lua_isstring(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool lua_iscfunction(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_isuserdata(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_rawequal(IntPtr luaState, int index1, int index2);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_compare(IntPtr luaState, int index1, int index2, LuaCompareOp op);

		// Reading values

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern double lua_tonumberx(IntPtr luaState, int index, IntPtr isnum);

		public static double lua_tonumber(IntPtr luaState, int index)
		{
			return lua_tonumberx(luaState, index, IntPtr.Zero);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool lua_toboolean(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_tolstring")]
		static extern IntPtr lua_tolstring_ptr(IntPtr luaState, int index, out UIntPtr len);

		/// <summary>
		/// The string's bytes stay owned by Lua; strLen is their count.
		/// </summary>
		public static IntPtr lua_tolstring(IntPtr luaState, int index, out int strLen)
		{
			UIntPtr len;
			IntPtr p = lua_tolstring_ptr(luaState, index, out len);
			strLen = (int)len;
			return p;
		}

		/// <summary>
		/// A string or number as UTF-8 text; null for any other value.
		/// </summary>
		public static string lua_tostring(IntPtr luaState, int index)
		{
			int len;
			IntPtr p = lua_tolstring(luaState, index, out len);
			if (p == IntPtr.Zero)
				return null;
			return Marshal.PtrToStringUTF8(p, len);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_rawlen")]
		static extern UIntPtr lua_rawlen_ptr(IntPtr luaState, int index);

		public static int lua_rawlen(IntPtr luaState, int index)
		{
			return (int)lua_rawlen_ptr(luaState, index);
		}

		public static int lua_strlen(IntPtr luaState, int index)
		{
			return lua_rawlen(luaState, index);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_touserdata(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_tocfunction(IntPtr luaState, int index);

		// Pushing values

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushnil(IntPtr luaState);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushnumber(IntPtr luaState, double number);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushboolean(IntPtr luaState, [MarshalAs(UnmanagedType.Bool)] bool value);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushlstring")]
		static extern IntPtr lua_pushlstring_native(IntPtr luaState, byte[] str, UIntPtr size);

		public static void lua_pushlstring(IntPtr luaState, byte[] str, int size)
		{
			lua_pushlstring_native(luaState, str, (UIntPtr)size);
		}

		/// <summary>
		/// Pushes the UTF-8 bytes with their length, so any text survives; null pushes nil.
		/// </summary>
		public static void lua_pushstring(IntPtr luaState, string str)
		{
			if (str == null)
			{
				lua_pushnil(luaState);
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(str);
			lua_pushlstring(luaState, bytes, bytes.Length);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushcclosure(IntPtr luaState, LuaCSFunction fn, int n);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushlightuserdata(IntPtr luaState, IntPtr udata);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr lua_newuserdatauv(IntPtr luaState, UIntPtr size, int nuvalue);

		public static IntPtr lua_newuserdata(IntPtr luaState, int size)
		{
			return lua_newuserdatauv(luaState, (UIntPtr)size, 1);
		}

		// Tables and globals

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_createtable(IntPtr luaState, int narr, int nrec);

		public static void lua_newtable(IntPtr luaState)
		{
			lua_createtable(luaState, 0, 0);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_getglobal(IntPtr luaState, [MarshalAs(UnmanagedType.LPUTF8Str)] string name);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_setglobal(IntPtr luaState, [MarshalAs(UnmanagedType.LPUTF8Str)] string name);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_gettable(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_settable(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_getfield(IntPtr luaState, int index, [MarshalAs(UnmanagedType.LPUTF8Str)] string key);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_setfield(IntPtr luaState, int index, [MarshalAs(UnmanagedType.LPUTF8Str)] string key);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_rawget(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_rawset(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_rawgeti(IntPtr luaState, int index, long n);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_rawseti(IntPtr luaState, int index, long n);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_next(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_getmetatable(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_setmetatable(IntPtr luaState, int index);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int luaL_newmetatable(IntPtr luaState, [MarshalAs(UnmanagedType.LPUTF8Str)] string meta);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr luaL_checkudata(IntPtr luaState, int index, [MarshalAs(UnmanagedType.LPUTF8Str)] string meta);

		// True when the field exists (5.4 returns its type, LUA_TNIL when absent).
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool luaL_getmetafield(IntPtr luaState, int index, [MarshalAs(UnmanagedType.LPUTF8Str)] string field);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int luaL_callmeta(IntPtr luaState, int index, [MarshalAs(UnmanagedType.LPUTF8Str)] string field);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int luaL_ref(IntPtr luaState, int registryIndex);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void luaL_unref(IntPtr luaState, int registryIndex, int reference);

		public static void lua_register(IntPtr luaState, string name, LuaCSFunction fn)
		{
			lua_pushcclosure(luaState, fn, 0);
			lua_setglobal(luaState, name);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "luaL_gsub")]
		static extern IntPtr luaL_gsub_ptr(IntPtr luaState, [MarshalAs(UnmanagedType.LPUTF8Str)] string str, [MarshalAs(UnmanagedType.LPUTF8Str)] string pattern, [MarshalAs(UnmanagedType.LPUTF8Str)] string replacement);

		/// <summary>
		/// The result is also left on the stack, as in C.
		/// </summary>
		public static string luaL_gsub(IntPtr luaState, string str, string pattern, string replacement)
		{
			return Marshal.PtrToStringUTF8(luaL_gsub_ptr(luaState, str, pattern, replacement));
		}

		// Calls, loading and errors

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_callk")]
		static extern void lua_callk_native(IntPtr luaState, int nArgs, int nResults, IntPtr ctx, IntPtr k);

		public static int lua_callk(IntPtr luaState, int nArgs, int nResults, IntPtr ctx, IntPtr k)
		{
			lua_callk_native(luaState, nArgs, nResults, ctx, k);
			// Always returns a fixed 0; Lua's lua_callk returns nothing, so this value reports no
			// status.
			return 0;
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern int lua_pcallk(IntPtr luaState, int nArgs, int nResults, int errfunc, IntPtr ctx, IntPtr k);

		public static int lua_pcall(IntPtr luaState, int nArgs, int nResults, int errfunc)
		{
			return lua_pcallk(luaState, nArgs, nResults, errfunc, IntPtr.Zero, IntPtr.Zero);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_load")]
		static extern int lua_load_native(IntPtr luaState, LuaChunkReader reader, ref ReaderInfo data, [MarshalAs(UnmanagedType.LPUTF8Str)] string chunkName, [MarshalAs(UnmanagedType.LPUTF8Str)] string mode);

		public static int lua_load(IntPtr luaState, LuaChunkReader reader, ref ReaderInfo data, string chunkName)
		{
			return lua_load_native(luaState, reader, ref data, chunkName, null);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "luaL_loadbufferx")]
		static extern int luaL_loadbufferx_native(IntPtr luaState, byte[] buff, UIntPtr size, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string mode);

		public static int luaL_loadbufferx(IntPtr luaState, byte[] buff, int size, string name, string mode)
		{
			return luaL_loadbufferx_native(luaState, buff, (UIntPtr)size, name, mode);
		}

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int luaL_loadfilex(IntPtr luaState, [MarshalAs(UnmanagedType.LPUTF8Str)] string fileName, [MarshalAs(UnmanagedType.LPUTF8Str)] string mode);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern int luaL_loadstring(IntPtr luaState, [MarshalAs(UnmanagedType.LPUTF8Str)] string chunk);

		// The do* helpers load, then run with LUA_MULTRET; the load or run status is returned
		// (0 on success, the error message on the stack otherwise).
		public static int luaL_dostring(IntPtr luaState, string chunk)
		{
			// C's luaL_dostring joins the two calls with ||, so any failure gives 1. Here, as in
			// lua_dobuffer and luaL_dofile, the status itself is returned, e.g. 3 (LUA_ERRSYNTAX)
			// for a chunk that does not compile.
			int err = luaL_loadstring(luaState, chunk);
			return err != 0 ? err : lua_pcall(luaState, 0, LUA_MULTRET, 0);
		}

		public static int lua_dostring(IntPtr luaState, string chunk)
		{
			return luaL_dostring(luaState, chunk);
		}

		public static int lua_dobuffer(IntPtr luaState, byte[] buff, string name)
		{
			int err = luaL_loadbufferx(luaState, buff, buff.Length, name, null);
			return err != 0 ? err : lua_pcall(luaState, 0, LUA_MULTRET, 0);
		}

		public static int luaL_dofile(IntPtr luaState, string fileName)
		{
			int err = luaL_loadfilex(luaState, fileName, null);
			return err != 0 ? err : lua_pcall(luaState, 0, LUA_MULTRET, 0);
		}

		// lua_error and luaL_error never return: Lua unwinds to the enclosing protected call.
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_error(IntPtr luaState);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern void luaL_where(IntPtr luaState, int level);

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern void lua_concat(IntPtr luaState, int n);

		/// <summary>
		/// As luaL_error(L, "%s", message): the message prefixed with the script position.
		/// </summary>
		public static int luaL_error(IntPtr luaState, string message)
		{
			luaL_where(luaState, 1);
			lua_pushstring(luaState, message);
			lua_concat(luaState, 2);
			return lua_error(luaState);
		}
	}
}
