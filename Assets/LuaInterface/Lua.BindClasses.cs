/*
 * Lets C# call a Lua function kept in the registry, and wraps C# delegates in binder objects that
 * read their arguments from the Lua stack. CallFunctionFromStack pushes an error handler, fetches
 * the function by reference, pushes ten arguments, runs it protected and restores the stack
 * height. The CBind family wraps delegates that return a value: GlueCall reads arguments from
 * stack slots 1..n, calls the delegate and pushes its result. The CVoidBind family does the same
 * for delegates with no result and pushes nothing. In both families, MetaToString pushes the
 * delegate's ToString text and Index, NewIndex and GetVar have no effect.
 */
using System;
using System.Reflection;

namespace LuaInterface
{
    /// <summary>
    /// Wrapper class for Lua functions that handles the lua stack, type conversions, etc.
    /// </summary>
    public partial class Lua
    {
        /// <summary>
        /// Calls the Lua function stored under registry reference refvalue with ten arguments and
        /// returns its single result converted to R. The stack is left at the height it had on
        /// entry.
        /// </summary>
        public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(int refvalue, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9, P10 p10)
        {
            // Saved so the final pop removes exactly what this call pushed, whatever path is
            // taken.
            int top = LuaDLL.lua_gettop(this.m_luaState);
            // Pushes m_luaError as a closure with no upvalues, to serve as the message handler for
            // lua_pcall below.
            LuaDLL.lua_pushcclosure(this.m_luaState, this.m_luaError, 0);
            // Absolute index of the handler just pushed. lua_pcall needs it as a fixed position,
            // because the function and arguments are pushed above it.
            int stackPos = LuaDLL.lua_gettop(this.m_luaState);
            // Pushes the registry entry for refvalue on top, just above the handler.
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            // Guards against a stale or wrong reference. Calling a non-function with lua_pcall
            // would only produce a Lua error value, not a result.
            if (LuaDLL.lua_isfunction(this.m_luaState, -1))
            {
                // Arguments are pushed in order p1..p10, so p1 becomes the callee's first
                // parameter. The true flag is passed the same way to every push in this file.
                PutValueFromLuaStack<P1>(this.m_luaState, p1, this, true);
                PutValueFromLuaStack<P2>(this.m_luaState, p2, this, true);
                PutValueFromLuaStack<P3>(this.m_luaState, p3, this, true);
                PutValueFromLuaStack<P4>(this.m_luaState, p4, this, true);
                PutValueFromLuaStack<P5>(this.m_luaState, p5, this, true);
                PutValueFromLuaStack<P6>(this.m_luaState, p6, this, true);
                PutValueFromLuaStack<P7>(this.m_luaState, p7, this, true);
                PutValueFromLuaStack<P8>(this.m_luaState, p8, this, true);
                PutValueFromLuaStack<P9>(this.m_luaState, p9, this, true);
                PutValueFromLuaStack<P10>(this.m_luaState, p10, this, true);
                // Pops the function and its 10 arguments and leaves exactly 1 value. On success
                // that is the first result, padded with nil if none. On failure it is the error
                // object returned by the handler at stackPos.
                LuaDLL.lua_pcall(this.m_luaState, 10, 1, stackPos);
            }
            else
            {
                // Reports the failure by name through LuaErrorFunction. The non-function value
                // fetched from the registry stays on top of the stack.
                LuaErrorFunction("FunctionCall Error :: " + MethodBase.GetCurrentMethod().Name);
            }

            // Read before the pop, because index -1 refers to the value that the pop below
            // discards. Example: top 3 on entry, handler at 4, function at 5, args up to 15. After
            // lua_pcall the result is at 5.
            R result = (R)GetValueFromLuaStack<R>(this.m_luaState, -1, this);
            int newTop = LuaDLL.lua_gettop(this.m_luaState);
            // In the example above newTop is 5, so 5 - 3 = 2 values are popped (the handler and
            // the result), and the stack returns to height 3.
            LuaDLL.lua_pop(this.m_luaState, newTop - top);
            return result;
        }




		/// <summary>
		/// Binder with no delegate. It keeps the Lua instance and the LuaCSFunction it was given,
		/// but each member returns 0 or null and touches no stack.
		/// </summary>
		public class CBind : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public CBind(Lua lua, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_luaCs = cs;
			}

			/// <summary>
			/// Returning 0 with nothing pushed means a Lua call through this binder yields no
			/// values.
			/// </summary>
			public int GlueCall(IntPtr luaState)
			{
				return 0;
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				return 0;
			}

			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Binds a parameterless delegate that returns R. Each GlueCall invokes it and pushes the
		/// result onto the calling Lua stack.
		/// </summary>
		public class CBind<R> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			/// <summary>
			/// Invoked on every GlueCall. Its ToString text is also what MetaToString reports.
			/// </summary>
			public Call<R> m_fCall;

			public CBind(Lua lua, Call<R> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				// Builds a new delegate over call.Invoke rather than storing call itself. A null
				// call therefore fails here, at construction, not at first use. The binder also
				// holds its own delegate object instead of sharing the caller's.
				this.m_fCall = new Call<R>(call.Invoke);
				this.m_luaCs = cs;
			}

			/// <summary>
			/// Returns what PutValueFromLuaStack returns for the pushed result. The method reads
			/// nothing from the stack, so any arguments Lua passed are ignored.
			/// </summary>
			public int GlueCall(IntPtr luaState)
			{
				try
				{
					return PutValueFromLuaStack<R>(luaState, m_fCall(), m_lua, true);
				}
				catch (Exception ex)
				{
					// Any exception from the delegate or from the conversion is logged and
					// swallowed. Lua then sees zero results instead of an error.
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			/// <summary>
			/// Returns 0 without pushing anything. Index and NewIndex behave this way in every
			/// binder in this file.
			/// </summary>
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			/// <summary>
			/// Delegate does not override ToString, so the pushed string is the delegate's type
			/// name, not the target method's name. Returning 1 matches the single value pushed.
			/// </summary>
			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}

			/// <summary>
			/// Has no value to expose; every binder here returns null.
			/// </summary>
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Binds a one-parameter delegate returning R. The argument is read from absolute stack
		/// slot 1, converted to P and cast before the call.
		/// </summary>
		public class CBind<R, P> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P> m_fCall;

			public CBind(Lua lua, Call<R, P> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					// Slot 1 is the first value on the stack, which in a Lua C function is its
					// first argument. The (P) cast can throw for a value that does not convert,
					// and the catch below handles that.
					return PutValueFromLuaStack<R>(luaState, m_fCall((P)GetValueFromLuaStack<P>(luaState, 1, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}

			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Two-parameter form: slots 1 and 2 map to P1 and P2. Otherwise it works like the
		/// one-parameter binder.
		/// </summary>
		public class CBind<R, P1, P2> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					// C# evaluates arguments left to right, so slot 1 is converted before slot 2.
					// The delegate runs only after both conversions succeed.
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}

			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Three-parameter form: stack slots 1 to 3 map in order to P1..P3, and the converted
		/// result is pushed as R.
		/// </summary>
		public class CBind<R, P1, P2, P3> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2, P3> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2, P3> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2, P3>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					// If any one of the three conversions throws, the delegate is not called and
					// the catch returns 0.
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Four-parameter form: slots 1 to 4 feed P1..P4. Exceptions, the string form and the empty
		/// members match the smaller forms.
		/// </summary>
		public class CBind<R, P1, P2, P3, P4> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2, P3, P4> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2, P3, P4> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2, P3, P4>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Five-parameter form: slots 1 to 5 feed P1..P5 before the call. Any later stack values
		/// are never read.
		/// </summary>
		public class CBind<R, P1, P2, P3, P4, P5> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2, P3, P4, P5> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2, P3, P4, P5> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2, P3, P4, P5>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Six-parameter form: slots 1 to 6 map to P1..P6, and the delegate's R result is pushed
		/// back to Lua.
		/// </summary>
		public class CBind<R, P1, P2, P3, P4, P5, P6> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2, P3, P4, P5, P6> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2, P3, P4, P5, P6> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2, P3, P4, P5, P6>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua), (P6)GetValueFromLuaStack<P6>(luaState, 6, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Seven-parameter form: slots 1 to 7 map to P1..P7. Any exception is logged and the call
		/// returns 0.
		/// </summary>
		public class CBind<R, P1, P2, P3, P4, P5, P6, P7> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2, P3, P4, P5, P6, P7> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2, P3, P4, P5, P6, P7> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2, P3, P4, P5, P6, P7>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua), (P6)GetValueFromLuaStack<P6>(luaState, 6, m_lua), (P7)GetValueFromLuaStack<P7>(luaState, 7, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Eight-parameter form: slots 1 to 8 map to P1..P8, and the delegate's R result is pushed
		/// for Lua.
		/// </summary>
		public class CBind<R, P1, P2, P3, P4, P5, P6, P7, P8> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2, P3, P4, P5, P6, P7, P8> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2, P3, P4, P5, P6, P7, P8> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2, P3, P4, P5, P6, P7, P8>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua), (P6)GetValueFromLuaStack<P6>(luaState, 6, m_lua), (P7)GetValueFromLuaStack<P7>(luaState, 7, m_lua), (P8)GetValueFromLuaStack<P8>(luaState, 8, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Nine-parameter form: slots 1 to 9 map to P1..P9, read left to right before the delegate
		/// runs.
		/// </summary>
		public class CBind<R, P1, P2, P3, P4, P5, P6, P7, P8, P9> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua), (P6)GetValueFromLuaStack<P6>(luaState, 6, m_lua), (P7)GetValueFromLuaStack<P7>(luaState, 7, m_lua), (P8)GetValueFromLuaStack<P8>(luaState, 8, m_lua), (P9)GetValueFromLuaStack<P9>(luaState, 9, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Ten-parameter form, the largest here: slots 1 to 10 map to P1..P10. It pairs in arity
		/// with CallFunctionFromStack, which pushes ten arguments going the other way.
		/// </summary>
		public class CBind<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> m_fCall;

			public CBind(Lua lua, Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					// Ten conversions happen before the call. A failure at slot k means slots
					// k+1..10 are never read.
					return PutValueFromLuaStack<R>(luaState, m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua), (P6)GetValueFromLuaStack<P6>(luaState, 6, m_lua), (P7)GetValueFromLuaStack<P7>(luaState, 7, m_lua), (P8)GetValueFromLuaStack<P8>(luaState, 8, m_lua), (P9)GetValueFromLuaStack<P9>(luaState, 9, m_lua), (P10)GetValueFromLuaStack<P10>(luaState, 10, m_lua)), m_lua, true);
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Binds a delegate with no parameters and no result. GlueCall only invokes it.
		/// </summary>
		public class CVoidBind : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall m_fCall;

			public CVoidBind(Lua lua, VoidCall call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall(call.Invoke);
				this.m_luaCs = cs;
			}

			/// <summary>
			/// Unlike the other binders, there is no try/catch here. An exception from the delegate
			/// reaches whatever called GlueCall.
			/// </summary>
			public int GlueCall(IntPtr luaState)
			{
				m_fCall();
				// Nothing is pushed, so the count returned is 0.
				return 0;
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Binds a one-parameter delegate with no result. Slot 1 is converted to P and passed in,
		/// and no value is pushed back.
		/// </summary>
		public class CVoidBind<P> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall<P> m_fCall;

			public CVoidBind(Lua lua, VoidCall<P> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall<P>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					// A conversion or cast failure here skips the delegate entirely.
					m_fCall((P)GetValueFromLuaStack<P>(luaState, 1, m_lua));
					return 0;
				}
				catch (Exception ex)
				{
					// Success and failure both return 0, so Lua cannot tell from the result count
					// whether the delegate ran.
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Two-parameter void form: slots 1 and 2 map to P1 and P2. It returns 0 on every path.
		/// </summary>
		public class CVoidBind<P1, P2> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall<P1, P2> m_fCall;

			public CVoidBind(Lua lua, VoidCall<P1, P2> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall<P1, P2>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua));
					return 0;
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Three-parameter void form: slots 1 to 3 map to P1..P3. Exceptions are logged and
		/// swallowed.
		/// </summary>
		public class CVoidBind<P1, P2, P3> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall<P1, P2, P3> m_fCall;

			public CVoidBind(Lua lua, VoidCall<P1, P2, P3> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall<P1, P2, P3>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua));
					return 0;
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Four-parameter void form: slots 1 to 4 map in order to P1..P4. No result is pushed.
		/// </summary>
		public class CVoidBind<P1, P2, P3, P4> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall<P1, P2, P3, P4> m_fCall;

			public CVoidBind(Lua lua, VoidCall<P1, P2, P3, P4> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall<P1, P2, P3, P4>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua));
					return 0;
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Five-parameter void form: slots 1 to 5 map to P1..P5, converted left to right before the
		/// call.
		/// </summary>
		public class CVoidBind<P1, P2, P3, P4, P5> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall<P1, P2, P3, P4, P5> m_fCall;

			public CVoidBind(Lua lua, VoidCall<P1, P2, P3, P4, P5> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall<P1, P2, P3, P4, P5>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua));
					return 0;
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Six-parameter void form: slots 1 to 6 map to P1..P6. It returns 0 whether or not the
		/// call succeeds.
		/// </summary>
		public class CVoidBind<P1, P2, P3, P4, P5, P6> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall<P1, P2, P3, P4, P5, P6> m_fCall;

			public CVoidBind(Lua lua, VoidCall<P1, P2, P3, P4, P5, P6> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall<P1, P2, P3, P4, P5, P6>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua), (P6)GetValueFromLuaStack<P6>(luaState, 6, m_lua));
					return 0;
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Seven-parameter void form: slots 1 to 7 map to P1..P7. A failed conversion is logged and
		/// the delegate is not called.
		/// </summary>
		public class CVoidBind<P1, P2, P3, P4, P5, P6, P7> : IBindBase
		{
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall<P1, P2, P3, P4, P5, P6, P7> m_fCall;

			public CVoidBind(Lua lua, VoidCall<P1, P2, P3, P4, P5, P6, P7> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall<P1, P2, P3, P4, P5, P6, P7>(call.Invoke);
				this.m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua), (P6)GetValueFromLuaStack<P6>(luaState, 6, m_lua), (P7)GetValueFromLuaStack<P7>(luaState, 7, m_lua));
					return 0;
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}

			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}
			public object GetVar()
			{
				return null;
			}
		}

		public partial class CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8> : IBindBase
		{
			/// <summary>
			/// Eight-parameter void form, declared partial. The Lua instance passed in is handed to
			/// each GetValueFromLuaStack call in GlueCall.
			/// </summary>
			public Lua m_lua;

			public LuaCSFunction m_luaCs;

			public VoidCall<P1, P2, P3, P4, P5, P6, P7, P8> m_fCall;

			public CVoidBind(Lua lua, VoidCall<P1, P2, P3, P4, P5, P6, P7, P8> call, LuaCSFunction cs)
			{
				this.m_lua = lua;
				this.m_fCall = new VoidCall<P1, P2, P3, P4, P5, P6, P7, P8>(call.Invoke);
				this.m_luaCs = cs;
			}

			/// <summary>
			/// Reads slots 1 to 8 as P1..P8, invokes the delegate and returns 0. An exception is
			/// logged, and 0 is returned as well.
			/// </summary>
			public int GlueCall(IntPtr luaState)
			{
				try
				{
					m_fCall((P1)GetValueFromLuaStack<P1>(luaState, 1, m_lua), (P2)GetValueFromLuaStack<P2>(luaState, 2, m_lua), (P3)GetValueFromLuaStack<P3>(luaState, 3, m_lua), (P4)GetValueFromLuaStack<P4>(luaState, 4, m_lua), (P5)GetValueFromLuaStack<P5>(luaState, 5, m_lua), (P6)GetValueFromLuaStack<P6>(luaState, 6, m_lua), (P7)GetValueFromLuaStack<P7>(luaState, 7, m_lua), (P8)GetValueFromLuaStack<P8>(luaState, 8, m_lua));
					return 0;
				}
				catch (Exception ex)
				{
					Debug2.Log(ex.ToString());
					return 0;
				}
			}

			/// <summary>
			/// Returns 0 with nothing pushed, as Index and NewIndex do in the other binders.
			/// </summary>
			public int Index(IntPtr luaState)
			{
				return 0;
			}

			public int NewIndex(IntPtr luaState)
			{
				return 0;
			}
		}

    }
}
