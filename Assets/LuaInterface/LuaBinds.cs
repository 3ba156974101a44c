using System;
using System.Reflection;

namespace LuaInterface
{
	public partial class Lua
	{
		public partial class CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8> : Lua.IBindBase
		{
			/// <summary>
			/// Pushes the delegate's ToString text, which for a delegate is its type name, and
			/// returns 1 for the one value pushed.
			/// </summary>
			public int MetaToString(IntPtr luaState)
			{
				LuaDLL.lua_pushstring(luaState, m_fCall.ToString());
				return 1;
			}

			/// <summary>
			/// Function bindings hold no variable, so their C# value is null.
			/// </summary>
			public object GetVar()
			{
				return null;
			}
		}

		/// <summary>
		/// Nine-argument form of the binding; its arity must match the VoidCall it stores.
		/// </summary>
		public class CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9> : Lua.IBindBase
		{
			public Lua m_lua;
			public LuaCSFunction m_luaCs;
			public Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9> m_fCall;

			/// <summary>
			/// Wraps the supplied delegate in a new VoidCall of the same type and stores cs
			/// alongside it.
			/// </summary>
			public CVoidBind(Lua lua, Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9> call, LuaCSFunction cs)
			{
				m_lua = lua;
				m_fCall = new Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9>(call);
				m_luaCs = cs;
			}

			/// <summary>
			/// Reads all nine arguments before invoking, so if any conversion throws, the delegate
			/// is never called. Returns 0 because a void call pushes nothing back to Lua.
			/// </summary>
			public int GlueCall(IntPtr luaState)
			{
				try
				{
					// Lua argument positions start at 1, so slot k feeds parameter Pk.
					P1 arg1 = (P1)Lua.GetValueFromLuaStack<P1>(luaState, 1, m_lua);
					P2 arg2 = (P2)Lua.GetValueFromLuaStack<P2>(luaState, 2, m_lua);
					P3 arg3 = (P3)Lua.GetValueFromLuaStack<P3>(luaState, 3, m_lua);
					P4 arg4 = (P4)Lua.GetValueFromLuaStack<P4>(luaState, 4, m_lua);
					P5 arg5 = (P5)Lua.GetValueFromLuaStack<P5>(luaState, 5, m_lua);
					P6 arg6 = (P6)Lua.GetValueFromLuaStack<P6>(luaState, 6, m_lua);
					P7 arg7 = (P7)Lua.GetValueFromLuaStack<P7>(luaState, 7, m_lua);
					P8 arg8 = (P8)Lua.GetValueFromLuaStack<P8>(luaState, 8, m_lua);
					P9 arg9 = (P9)Lua.GetValueFromLuaStack<P9>(luaState, 9, m_lua);
					m_fCall(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				}
				catch (Exception e)
				{
					// The exception stops here, and Lua sees a normal call that returned nothing.
					Debug2.Log(e.ToString());
				}
				return 0;
			}

			/// <summary>
			/// Function bindings expose no fields, so indexing or assigning through them yields no
			/// values and changes nothing.
			/// </summary>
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
		/// Ten-argument form, identical to the nine-argument one except that slot 10 feeds P10.
		/// </summary>
		public class CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> : Lua.IBindBase
		{
			public Lua m_lua;
			public LuaCSFunction m_luaCs;
			public Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> m_fCall;

			public CVoidBind(Lua lua, Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> call, LuaCSFunction cs)
			{
				m_lua = lua;
				m_fCall = new Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(call);
				m_luaCs = cs;
			}

			public int GlueCall(IntPtr luaState)
			{
				try
				{
					P1 arg1 = (P1)Lua.GetValueFromLuaStack<P1>(luaState, 1, m_lua);
					P2 arg2 = (P2)Lua.GetValueFromLuaStack<P2>(luaState, 2, m_lua);
					P3 arg3 = (P3)Lua.GetValueFromLuaStack<P3>(luaState, 3, m_lua);
					P4 arg4 = (P4)Lua.GetValueFromLuaStack<P4>(luaState, 4, m_lua);
					P5 arg5 = (P5)Lua.GetValueFromLuaStack<P5>(luaState, 5, m_lua);
					P6 arg6 = (P6)Lua.GetValueFromLuaStack<P6>(luaState, 6, m_lua);
					P7 arg7 = (P7)Lua.GetValueFromLuaStack<P7>(luaState, 7, m_lua);
					P8 arg8 = (P8)Lua.GetValueFromLuaStack<P8>(luaState, 8, m_lua);
					P9 arg9 = (P9)Lua.GetValueFromLuaStack<P9>(luaState, 9, m_lua);
					P10 arg10 = (P10)Lua.GetValueFromLuaStack<P10>(luaState, 10, m_lua);
					m_fCall(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
				}
				catch (Exception e)
				{
					Debug2.Log(e.ToString());
				}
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

		public class CVarBind<I, M> : Lua.IBindBase
		{
			/// <summary>
			/// Matches instance or static fields of any visibility declared on I.
			/// </summary>
			private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

			public Lua m_lua;
			public int m_seq;
			public I m_instance;
			public string m_varname;

			/// <summary>
			/// For a static field, reflection ignores the instance, so it may be default.
			/// </summary>
			public CVarBind(Lua lua, I instance, string varname)
			{
				m_lua = lua;
				m_instance = instance;
				m_varname = varname;
			}

			public int GlueCall(IntPtr luaState)
			{
				return 0;
			}

			public int Index(IntPtr luaState)
			{
				try
				{
					object fieldValue = typeof(I).GetField(m_varname, FieldFlags).GetValue(m_instance);
					// When the value is an array and slot 3 holds a number, only that element is
					// pushed. The number is truncated to int and used as a zero-based .NET index:
					// Lua 1 reads the second element, and 2.9 reads index 2.
					if (fieldValue is Array && LuaDLL.lua_type(luaState, 3) == LuaTypes.LUA_TNUMBER)
					{
						int index = (int)LuaDLL.lua_tonumber(luaState, 3);
						Array array = (Array)fieldValue;
						object element = array.GetValue(index);
						// element.GetType() needs a non-null element; a null element throws and
						// falls to the catch, which pushes nothing.
						return Lua.PutValueFromLuaStack(luaState, element, m_lua, element.GetType(), true);
					}
					// Otherwise the whole value is cast to M and pushed; a field whose value isn't
					// an M throws InvalidCastException, which is logged.
					return Lua.PutValueFromLuaStack<M>(luaState, (M)fieldValue, m_lua, false);
				}
				catch (Exception e)
				{
					Debug2.Log(e.ToString() + " :: " + m_varname);
					return 0;
				}
			}

			/// <summary>
			/// Writes the field, or one array element when slot 3 is a number, using the same
			/// truncated zero-based index as Index.
			/// </summary>
			public int NewIndex(IntPtr luaState)
			{
				try
				{
					FieldInfo field = typeof(I).GetField(m_varname, FieldFlags);
					object fieldValue = field.GetValue(m_instance);
					if (fieldValue is Array && LuaDLL.lua_type(luaState, 3) == LuaTypes.LUA_TNUMBER)
					{
						int index = (int)LuaDLL.lua_tonumber(luaState, 3);
						Array array = (Array)fieldValue;
						// The target type comes from the current element's runtime type, so a null
						// element throws and nothing is written.
						Type elementType = array.GetValue(index).GetType();
						object newValue = Lua.GetValueFromLuaStack(luaState, 3, m_lua, elementType);
						// Convert.ChangeType coerces the Lua value to that type; for example, a
						// double 3.0 written into an int array becomes 3.
						array.SetValue(Convert.ChangeType(newValue, elementType), index);
						return 0;
					}
					field.SetValue(m_instance, (M)Lua.GetValueFromLuaStack<M>(luaState, 3, m_lua));
					return 0;
				}
				catch (Exception e)
				{
					Debug2.Log(e.ToString() + " :: " + m_varname);
					return 0;
				}
			}

			/// <summary>
			/// byte[] values go out as a length-counted Lua string so that embedded zero bytes
			/// survive. A null value prints as the type name plus "::null", for example
			/// System.String::null.
			/// </summary>
			public int MetaToString(IntPtr luaState)
			{
				try
				{
					FieldInfo field = typeof(I).GetField(m_varname, FieldFlags);
					object fieldValue = field.GetValue(m_instance);
					if (fieldValue != null && typeof(M) == typeof(byte[]))
					{
						byte[] bytes = (byte[])fieldValue;
						LuaDLL.lua_pushlstring(luaState, bytes, bytes.Length);
						return 1;
					}
					if (fieldValue == null)
					{
						LuaDLL.lua_pushstring(luaState, typeof(M).ToString() + "::null");
					}
					else
					{
						LuaDLL.lua_pushstring(luaState, fieldValue.ToString());
					}
				}
				catch (Exception e)
				{
					Debug2.Log(e.ToString() + " :: " + m_varname);
					return 0;
				}
				return 1;
			}

			/// <summary>
			/// Adds FlattenHierarchy so that public and protected static fields inherited from base
			/// types are also found. A failed lookup or cast is logged and returns null.
			/// </summary>
			public object GetVar()
			{
				try
				{
					FieldInfo field = typeof(I).GetField(m_varname, FieldFlags | BindingFlags.FlattenHierarchy);
					return (M)field.GetValue(m_instance);
				}
				catch (Exception e)
				{
					Debug2.Log(e.ToString());
					return null;
				}
			}
		}

		public class CVarBind<I> : Lua.IBindBase
		{
			public Lua m_lua;
			public int m_seq;
			public I m_instance;

			public CVarBind(Lua lua, I instance)
			{
				m_lua = lua;
				m_instance = instance;
			}

			public int GlueCall(IntPtr luaState)
			{
				return 0;
			}

			public int Index(IntPtr luaState)
			{
				try
				{
					if (m_instance is Array && LuaDLL.lua_type(luaState, 3) == LuaTypes.LUA_TNUMBER)
					{
						int index = (int)LuaDLL.lua_tonumber(luaState, 3);
						// Casting through object is needed because an unconstrained type parameter
						// cannot be cast straight to Array.
						Array array = (Array)(object)m_instance;
						object element = array.GetValue(index);
						return Lua.PutValueFromLuaStack(luaState, element, m_lua, element.GetType(), true);
					}
					return Lua.PutValueFromLuaStack<I>(luaState, m_instance, m_lua, false);
				}
				catch (Exception e)
				{
					Debug2.Log(e.ToString() + " :: ");
					return 0;
				}
			}

			public int NewIndex(IntPtr luaState)
			{
				try
				{
					if (m_instance is Array && LuaDLL.lua_type(luaState, 3) == LuaTypes.LUA_TNUMBER)
					{
						int index = (int)LuaDLL.lua_tonumber(luaState, 3);
						Array array = (Array)(object)m_instance;
						Type elementType = array.GetValue(index).GetType();
						object newValue = Lua.GetValueFromLuaStack(luaState, 3, m_lua, elementType);
						array.SetValue(Convert.ChangeType(newValue, elementType), index);
						return 0;
					}
					// A non-index write replaces only this binding's stored value; the variable
					// the value came from is not updated.
					m_instance = (I)Lua.GetValueFromLuaStack<I>(luaState, 3, m_lua);
					return 0;
				}
				catch (Exception e)
				{
					Debug2.Log(e.ToString() + " :: " + typeof(I).ToString());
					return 0;
				}
			}

			public int MetaToString(IntPtr luaState)
			{
				try
				{
					if (m_instance != null && typeof(I) == typeof(byte[]))
					{
						byte[] bytes = (byte[])(object)m_instance;
						LuaDLL.lua_pushlstring(luaState, bytes, bytes.Length);
						return 1;
					}
					if (m_instance == null)
					{
						LuaDLL.lua_pushstring(luaState, typeof(I).ToString() + "::null");
					}
					else
					{
						LuaDLL.lua_pushstring(luaState, m_instance.ToString());
					}
				}
				catch (Exception e)
				{
					Debug2.Log(e.ToString() + " :: " + typeof(I).ToString());
					return 0;
				}
				return 1;
			}

			/// <summary>
			/// Returns the currently stored value, including any replacement made by NewIndex.
			/// </summary>
			public object GetVar()
			{
				return m_instance;
			}
		}

		/// <summary>
		/// Delegate shapes returning R, with zero to ten parameters; R comes first in the type
		/// list.
		/// </summary>
		public delegate R Call<R>();
		public delegate R Call<R, P>(P p);
		public delegate R Call<R, P1, P2>(P1 p1, P2 p2);
		public delegate R Call<R, P1, P2, P3>(P1 p1, P2 p2, P3 p3);
		public delegate R Call<R, P1, P2, P3, P4>(P1 p1, P2 p2, P3 p3, P4 p4);
		public delegate R Call<R, P1, P2, P3, P4, P5>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5);
		public delegate R Call<R, P1, P2, P3, P4, P5, P6>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6);
		public delegate R Call<R, P1, P2, P3, P4, P5, P6, P7>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7);
		public delegate R Call<R, P1, P2, P3, P4, P5, P6, P7, P8>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8);
		public delegate R Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9);
		public delegate R Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9, P10 p10);

		/// <summary>
		/// Each method takes the raw Lua state pointer and returns how many values it pushed. The
		/// implementations here use GlueCall for calls, Index and NewIndex for reads and writes,
		/// MetaToString for text, and GetVar for the C# side value.
		/// </summary>
		public interface IBindBase
		{
			int GlueCall(IntPtr luaState);
			int Index(IntPtr luaState);
			int NewIndex(IntPtr luaState);
			int MetaToString(IntPtr luaState);
			object GetVar();
		}

		/// <summary>
		/// Private key holders: this one carries only a 64-bit key, and the next adds an int m_ref,
		/// a Type and the object itself.
		/// </summary>
		private struct TemporaryIntPtrTable
		{
			public long m_varkey;
		}

		private struct TemporaryObjectTable
		{
			public int m_ref;
			public long m_varkey;
			public Type m_type;
			public object m_object;
		}

		/// <summary>
		/// Void delegate shapes with zero to ten parameters; CVoidBind's type parameters match
		/// these one for one.
		/// </summary>
		public delegate void VoidCall();
		public delegate void VoidCall<P>(P p);
		public delegate void VoidCall<P1, P2>(P1 p1, P2 p2);
		public delegate void VoidCall<P1, P2, P3>(P1 p1, P2 p2, P3 p3);
		public delegate void VoidCall<P1, P2, P3, P4>(P1 p1, P2 p2, P3 p3, P4 p4);
		public delegate void VoidCall<P1, P2, P3, P4, P5>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5);
		public delegate void VoidCall<P1, P2, P3, P4, P5, P6>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6);
		public delegate void VoidCall<P1, P2, P3, P4, P5, P6, P7>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7);
		public delegate void VoidCall<P1, P2, P3, P4, P5, P6, P7, P8>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8);
		public delegate void VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9);
		public delegate void VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9, P10 p10);
	}
}
