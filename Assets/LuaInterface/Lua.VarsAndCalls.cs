/*
 * Lets C# code read and write fields of global Lua tables up to three keys deep, and call global
 * Lua functions with up to eight arguments. Every public method notes the stack top on entry and
 * calls RestoreStack before it returns, so the Lua stack is left as it was found. Table access
 * goes through OpenGlobalTable, then EnterSubTable for each inner level, then PushTableField for
 * the last key. A call pushes the error handler, the function and the arguments in that order,
 * runs them through lua_pcall and converts the top of the stack to R.
 */
using System;

namespace LuaInterface
{
	public partial class Lua
	{
		/// <summary>
		/// Decides which key types are sent as integer indexes. A numeric key is turned into an int
		/// by Convert.ToInt32, which rounds rather than truncates (2.5 becomes 2 and 3.5 becomes 4)
		/// and throws when the value is outside the int range.
		/// </summary>
		private static bool IsNumericKey(Type type)
		{
			return type == typeof(char)
				|| type == typeof(sbyte)
				|| type == typeof(byte)
				|| type == typeof(short)
				|| type == typeof(ushort)
				|| type == typeof(int)
				|| type == typeof(uint)
				|| type == typeof(long)
				|| type == typeof(ulong)
				|| type == typeof(float)
				|| type == typeof(double)
				|| type == typeof(decimal);
		}

		/// <summary>
		/// Pops whatever was pushed since oldTop was recorded. For example, with oldTop 3 and a
		/// current top of 6 it pops 3 values; when nothing was pushed it pops 0.
		/// </summary>
		private void RestoreStack(int oldTop)
		{
			LuaDLL.lua_pop(m_luaState, LuaDLL.lua_gettop(m_luaState) - oldTop);
		}

		/// <summary>
		/// Pushes table[key] with a raw lookup, so no metamethods run. It returns false and pushes
		/// nothing when P is neither string nor numeric. The value it pushes may be nil or of any
		/// type.
		/// </summary>
		private bool PushTableField<P>(int tableIndex, P key)
		{
			if (typeof(P) == typeof(string))
			{
				LuaDLL.lua_pushstring(m_luaState, Convert.ToString(key));
				LuaDLL.lua_rawget(m_luaState, tableIndex);
				return true;
			}
			if (IsNumericKey(typeof(P)))
			{
				int index = Convert.ToInt32(key);
				LuaDLL.lua_rawgeti(m_luaState, tableIndex, index);
				return true;
			}
			return false;
		}

		/// <summary>
		/// On success the nested value stays on the stack and tableIndex becomes its absolute
		/// index. An absolute index stays valid while more values are pushed, where -1 would not.
		/// It returns false when the value is not a table, but the value remains pushed, so the
		/// caller must still restore the stack.
		/// </summary>
		private bool EnterSubTable<P>(ref int tableIndex, P key)
		{
			if (!PushTableField<P>(tableIndex, key))
			{
				return false;
			}
			tableIndex = LuaDLL.lua_gettop(m_luaState);
			return LuaDLL.lua_istable(m_luaState, tableIndex);
		}

		/// <summary>
		/// Leaves the global on the stack even when it is not a table, so the caller's RestoreStack
		/// must remove it.
		/// </summary>
		private bool OpenGlobalTable(string strTable, out int tableIndex)
		{
			LuaDLL.lua_getglobal(m_luaState, strTable);
			tableIndex = LuaDLL.lua_gettop(m_luaState);
			return LuaDLL.lua_istable(m_luaState, -1);
		}

		/// <summary>
		/// Sets strTable[p1][p2][p3] = r. Both p1 and p2 must reach existing tables, because no
		/// missing level is created. It returns false when a level is missing, when P3 is not a
		/// supported key type, or when PutValueFromLuaStack returns 0.
		/// </summary>
		public bool lua_setvar<P1, P2, P3, R>(string strTable, P1 p1, P2 p2, P3 p3, R r)
		{
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int tableIndex;
			if (!OpenGlobalTable(strTable, out tableIndex)
				|| !EnterSubTable<P1>(ref tableIndex, p1)
				|| !EnterSubTable<P2>(ref tableIndex, p2))
			{
				RestoreStack(oldTop);
				return false;
			}
			if (typeof(P3) == typeof(string))
			{
				// The key is pushed before the value, as lua_rawset needs the table's key below
				// the value and pops both.
				LuaDLL.lua_pushstring(m_luaState, Convert.ToString(p3));
				if (PutValueFromLuaStack<R>(m_luaState, r, this, true) == 0)
				{
					RestoreStack(oldTop);
					return false;
				}
				LuaDLL.lua_rawset(m_luaState, tableIndex);
			}
			else if (IsNumericKey(typeof(P3)))
			{
				// lua_rawseti takes the index as an argument, so only the value is pushed here.
				int index = Convert.ToInt32(p3);
				if (PutValueFromLuaStack<R>(m_luaState, r, this, true) == 0)
				{
					RestoreStack(oldTop);
					return false;
				}
				LuaDLL.lua_rawseti(m_luaState, tableIndex, index);
			}
			else
			{
				RestoreStack(oldTop);
				return false;
			}
			RestoreStack(oldTop);
			return true;
		}

		/// <summary>
		/// Reads strTable[p]. Success only means the lookup ran: a missing field still returns
		/// true, and r gets whatever GetValueFromLuaStack makes of nil.
		/// </summary>
		public bool lua_getvar<P, R>(string strTable, P p, ref R r)
		{
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int tableIndex;
			if (!OpenGlobalTable(strTable, out tableIndex)
				|| !PushTableField<P>(tableIndex, p))
			{
				RestoreStack(oldTop);
				return false;
			}
			// The field pushed by PushTableField is on top, so index -1 reads it.
			r = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
			RestoreStack(oldTop);
			return true;
		}

		public bool lua_getvar<P1, P2, R>(string strTable, P1 p1, P2 p2, ref R r)
		{
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int tableIndex;
			if (!OpenGlobalTable(strTable, out tableIndex)
				|| !EnterSubTable<P1>(ref tableIndex, p1)
				|| !PushTableField<P2>(tableIndex, p2))
			{
				RestoreStack(oldTop);
				return false;
			}
			r = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
			RestoreStack(oldTop);
			return true;
		}

		public bool lua_getvar<P1, P2, P3, R>(string strTable, P1 p1, P2 p2, P3 p3, ref R r)
		{
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int tableIndex;
			if (!OpenGlobalTable(strTable, out tableIndex)
				|| !EnterSubTable<P1>(ref tableIndex, p1)
				|| !EnterSubTable<P2>(ref tableIndex, p2)
				|| !PushTableField<P3>(tableIndex, p3))
			{
				RestoreStack(oldTop);
				return false;
			}
			r = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
			RestoreStack(oldTop);
			return true;
		}

		/// <summary>
		/// Creates an empty table with a "__name" field holding strTable and stores it as the
		/// global strTable. After the two strings are pushed the table sits at -3, and lua_rawset
		/// pops the key and value so the table is back on top for lua_setglobal. SetMetaTable runs
		/// only after the global exists.
		/// </summary>
		public void lua_createtable(string strTable)
		{
			LuaDLL.lua_newtable(m_luaState);
			LuaDLL.lua_pushstring(m_luaState, "__name");
			LuaDLL.lua_pushstring(m_luaState, strTable);
			LuaDLL.lua_rawset(m_luaState, -3);
			LuaDLL.lua_setglobal(m_luaState, strTable);
			SetMetaTable(strTable);
		}

		/// <summary>
		/// Setting a global to nil removes it from the globals.
		/// </summary>
		public void lua_clearvar(string strName)
		{
			LuaDLL.lua_pushnil(m_luaState);
			LuaDLL.lua_setglobal(m_luaState, strName);
		}

		public void lua_cleartable(string strName)
		{
			lua_clearvar(strName);
		}

		/// <summary>
		/// The error handler is pushed before the function, so it stays below the function and its
		/// arguments, where lua_pcall expects the handler index. When the global is not a function
		/// the handler and the pushed value stay on the stack, and the caller's RestoreStack
		/// removes them.
		/// </summary>
		private bool PrepareCall(string strFuncName, out int errorFuncIndex)
		{
			LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
			errorFuncIndex = LuaDLL.lua_gettop(m_luaState);
			LuaDLL.lua_getglobal(m_luaState, strFuncName);
			if (LuaDLL.lua_isfunction(m_luaState, LuaDLL.lua_gettop(m_luaState)))
			{
				return true;
			}
			this.LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: CallFunction");
			return false;
		}

		/// <summary>
		/// Asks lua_pcall for one result and reads it from the top of the stack. argCount must
		/// equal the number of arguments pushed after the function, or pcall takes the wrong stack
		/// slots as the function and its arguments.
		/// </summary>
		private R FinishCall<R>(int argCount, int errorFuncIndex)
		{
			int resultCount = typeof(R) != typeof(void) ? 1 : 0;
			LuaDLL.lua_pcall(m_luaState, argCount, resultCount, errorFuncIndex);
			return (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
		}

		/// <summary>
		/// When the function cannot be found, the error callback runs and default(R) is returned.
		/// </summary>
		public R CallFunction<R>(string strFuncName)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				result = FinishCall<R>(0, errorFuncIndex);
			}
			RestoreStack(oldTop);
			return result;
		}

		public R CallFunction<R, P>(string strFuncName, P p)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				// Arguments are pushed in parameter order, so p becomes the first Lua argument.
				PutValueFromLuaStack<P>(m_luaState, p, this, true);
				result = FinishCall<R>(1, errorFuncIndex);
			}
			RestoreStack(oldTop);
			return result;
		}

		public R CallFunction<R, P1, P2>(string strFuncName, P1 p1, P2 p2)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				// p1 is pushed before p2, so p1 is the first Lua argument and p2 the second.
				PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
				PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
				result = FinishCall<R>(2, errorFuncIndex);
			}
			RestoreStack(oldTop);
			return result;
		}

		public R CallFunction<R, P1, P2, P3>(string strFuncName, P1 p1, P2 p2, P3 p3)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				// All three arguments must be pushed before FinishCall, because the count of 3
				// tells lua_pcall how many slots above the function are arguments.
				PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
				PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
				PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
				result = FinishCall<R>(3, errorFuncIndex);
			}
			RestoreStack(oldTop);
			return result;
		}

		public R CallFunction<R, P1, P2, P3, P4>(string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				// Any count change here must also be made in the FinishCall argument below.
				PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
				PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
				PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
				PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
				result = FinishCall<R>(4, errorFuncIndex);
			}
			RestoreStack(oldTop);
			return result;
		}

		public R CallFunction<R, P1, P2, P3, P4, P5>(string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				// The five arguments are pushed in order, so p1 is the first Lua argument and p5
				// the last.
				PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
				PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
				PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
				PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
				PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
				result = FinishCall<R>(5, errorFuncIndex);
			}
			RestoreStack(oldTop);
			return result;
		}

		public R CallFunction<R, P1, P2, P3, P4, P5, P6>(string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				// The six arguments go on top of the function pushed by PrepareCall, in parameter
				// order.
				PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
				PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
				PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
				PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
				PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
				PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
				result = FinishCall<R>(6, errorFuncIndex);
			}
			RestoreStack(oldTop);
			return result;
		}

		public R CallFunction<R, P1, P2, P3, P4, P5, P6, P7>(string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				// Each argument is pushed in parameter order, and the number pushed must match the
				// 7 passed to FinishCall.
				PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
				PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
				PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
				PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
				PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
				PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
				PutValueFromLuaStack<P7>(m_luaState, p7, this, true);
				result = FinishCall<R>(7, errorFuncIndex);
			}
			RestoreStack(oldTop);
			return result;
		}

		public R CallFunction<R, P1, P2, P3, P4, P5, P6, P7, P8>(string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8)
		{
			R result = default(R);
			int oldTop = LuaDLL.lua_gettop(m_luaState);
			int errorFuncIndex;
			if (PrepareCall(strFuncName, out errorFuncIndex))
			{
				// The eight arguments fill the slots lua_pcall reads as arguments, with p1
				// directly above the function.
				PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
				PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
				PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
				PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
				PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
				PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
				PutValueFromLuaStack<P7>(m_luaState, p7, this, true);
				PutValueFromLuaStack<P8>(m_luaState, p8, this, true);
				result = FinishCall<R>(8, errorFuncIndex);
			}
			// The stack is restored whether or not the function was found, which removes the
			// handler, the result or the failed lookup.
			RestoreStack(oldTop);
			return result;
		}
	}
}
