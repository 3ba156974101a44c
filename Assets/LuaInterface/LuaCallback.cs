/*
 * Keeps a Lua value alive in the registry and lets C# call it later through a typed overload. The
 * constructor takes the value from the top of the Lua stack and stores its registry slot.
 * Finalized instances cannot free their slot directly, so they queue it in a shared list. The next
 * construction of any instance drains that list.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
	public class LuaCallback
	{
		public Lua lua
		{
			get
			{
				return this.m_lua;
			}
		}

		/// <summary>
		/// luaL_ref pops the value at the top of the stack, so the caller must push the function
		/// first, and the stack shrinks by one. Queued slots are then freed on whichever thread is
		/// constructing.
		/// </summary>
		public LuaCallback(IntPtr luaState)
		{
			this.m_lua = Lua.GetLuaInstance(luaState);
			this.m_ref = LuaDLL.luaL_ref(luaState, LuaIndexes.LUA_REGISTRYINDEX);
			LuaCallback.ReleasePending();
		}

		/// <summary>
		/// The list is copied and cleared under the lock, and the unref calls run after it is
		/// released, so a finalizer never waits on Lua work. An empty list returns without copying.
		/// </summary>
		private static void ReleasePending()
		{
			KeyValuePair<Lua, int>[] pending;
			lock (LuaCallback.s_pending)
			{
				if (LuaCallback.s_pending.Count == 0)
				{
					return;
				}
				pending = LuaCallback.s_pending.ToArray();
				LuaCallback.s_pending.Clear();
			}
			foreach (KeyValuePair<Lua, int> entry in pending)
			{
				entry.Key.luaL_unref(LuaIndexes.LUA_REGISTRYINDEX, entry.Value);
			}
		}

		/// <summary>
		/// The finalizer queues the registry slot to be freed on the game thread so the script
		/// function can be collected; it runs on the finalizer thread, not the game thread.
		/// </summary>
		~LuaCallback()
		{
			lock (LuaCallback.s_pending)
			{
				LuaCallback.s_pending.Add(new KeyValuePair<Lua, int>(this.m_lua, this.m_ref));
			}
		}

		/// <summary>
		/// Each overload passes the stored slot and its arguments to the owning Lua instance, which
		/// makes the call and converts the result to R.
		/// </summary>
		public R CallFunctionFromStack<R>()
		{
			return this.m_lua.CallFunctionFromStack<R>(this.m_ref);
		}

		public R CallFunctionFromStack<R, P1>(P1 p1)
		{
			return this.m_lua.CallFunctionFromStack<R, P1>(this.m_ref, p1);
		}

		public R CallFunctionFromStack<R, P1, P2>(P1 p1, P2 p2)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2>(this.m_ref, p1, p2);
		}

		public R CallFunctionFromStack<R, P1, P2, P3>(P1 p1, P2 p2, P3 p3)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2, P3>(this.m_ref, p1, p2, p3);
		}

		public R CallFunctionFromStack<R, P1, P2, P3, P4>(P1 p1, P2 p2, P3 p3, P4 p4)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2, P3, P4>(this.m_ref, p1, p2, p3, p4);
		}

		public R CallFunctionFromStack<R, P1, P2, P3, P4, P5>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2, P3, P4, P5>(this.m_ref, p1, p2, p3, p4, p5);
		}

		public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6>(this.m_ref, p1, p2, p3, p4, p5, p6);
		}

		public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7>(this.m_ref, p1, p2, p3, p4, p5, p6, p7);
		}

		public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8>(this.m_ref, p1, p2, p3, p4, p5, p6, p7, p8);
		}

		public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(this.m_ref, p1, p2, p3, p4, p5, p6, p7, p8, p9);
		}

		public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9, P10 p10)
		{
			return this.m_lua.CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(this.m_ref, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);
		}

		/// <summary>
		/// Shared by all instances. Each entry pairs a slot with its own Lua instance, so it is
		/// released in the registry it came from.
		/// </summary>
		private static readonly List<KeyValuePair<Lua, int>> s_pending = new List<KeyValuePair<Lua, int>>();

		private readonly Lua m_lua;

		private readonly int m_ref;
	}
}
