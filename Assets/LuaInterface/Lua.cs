/*
 * Bridges a native Lua state and .NET objects. Each Lua instance creates its own state and records
 * it in static maps keyed by the state pointer. It then installs a global table named after the
 * instance, whose metatable routes __index, __newindex, __gc, __call, __tostring and __eq to C#
 * bindings looked up by "table.event" strings. CLR objects enter Lua as full userdata holding only
 * an integer key, which per-instance dictionaries map back to the object with a reference count:
 * AddTemporaryVar must come before PushTemporaryVar, and DelTemporaryVar releases one reference.
 * The GetValueFromLuaStack and PutValueFromLuaStack pairs convert between stack slots and CLR
 * values, and CompareTypeFromLuaStack tests whether a slot fits a type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;

namespace LuaInterface
{
	/*
	 * Class that wraps most of LuaDLL into a nice object oriented format
	*/
	public partial class Lua
	{
		private const string m_strTemporaryVarTblSurfix = ".meta.table";

		private LuaCSFunction m_luaTemporaryVarIndex = null;
		private LuaCSFunction m_luaTemporaryVarNewIndex = null;
		private LuaCSFunction m_luaTemporaryVarGC = null;

		/// <summary>
		/// Native state made by AddLuaTbl; it stays IntPtr.Zero when creation fails, and then every
		/// other readonly field stays null too.
		/// </summary>
		readonly IntPtr m_luaState = IntPtr.Zero;
		readonly String m_luaGlueName = null;
		readonly LuaCSFunction m_luaError = null;
		readonly LuaErrorReport m_luaErrorReport = null;
		
		/// <summary>
		/// Next key for a newly registered object; it starts at 1 and only grows, so a key is not
		/// handed out twice by one instance, even after removal.
		/// </summary>
		int m_luaTemporaryObjectSeq = 1;
		/// <summary>
		/// Maps an object (or, for a null value, its Type) to its entry: key, reference count,
		/// stored object and type. TemporaryObjectTable is a struct held by value, so any change to
		/// m_ref must be written back into this dictionary.
		/// </summary>
		Dictionary<Object, TemporaryObjectTable> m_luaTemporaryObjectTbl = new Dictionary<Object, TemporaryObjectTable>();
		/// <summary>
		/// Reverse map from key to the dictionary key used above, either the object itself or the
		/// Type for null. Userdata keys coming back from Lua are resolved through it.
		/// </summary>
		Dictionary<long, Object> m_luaReverseTemporaryObjectTbl = new Dictionary<long, Object>();

		/// <summary>
		/// The state and its global table are created first, because RegisterMetaTable looks up the
		/// global table named luaName. If luaL_newstate fails, the constructor returns early and
		/// registers no metatable.
		/// </summary>
		public Lua(String luaName, LuaErrorReport luaErrorReport = null)
		{
			m_luaState = AddLuaTbl(luaName, this);

			if (m_luaState == IntPtr.Zero)
				return;

			m_luaGlueName = luaName;
			RegisterMetaTable(m_luaGlueName);
			m_luaError = new LuaCSFunction(LuaErrorFunction);
			m_luaErrorReport = luaErrorReport;
		}

		/// <summary>
		/// These maps are static and keyed by state pointer because static callbacks from Lua
		/// receive only the state and must find their Lua object and bindings from it.
		/// </summary>
		static Dictionary<IntPtr, Lua> m_luaInstance = new Dictionary<IntPtr, Lua>();
		static Dictionary<string, IntPtr> m_luaGlTbl = new Dictionary<string, IntPtr>();
		/// <summary>
		/// Per state, a binding name such as "Game.__index" maps to the sequence number of its
		/// binding.
		/// </summary>
		static Dictionary<IntPtr, Dictionary<string, int>> m_luaLocalTbl = new Dictionary<IntPtr, Dictionary<string, int>>();
		/// <summary>
		/// Per state, a sequence number maps to the IBindBase that performs the call.
		/// </summary>
		static Dictionary<IntPtr, Dictionary<int, IBindBase>> m_luaLocalObjTbl = new Dictionary<IntPtr, Dictionary<int, IBindBase>>();

		/// <summary>
		/// Shared by every state, so sequence numbers are unique across the process, starting at 1.
		/// </summary>
		static int m_luaFuncSeq = 1;

		/// <summary>
		/// Converts the value at index to R, choosing the branch from R alone rather than from the
		/// Lua type of the slot. Numeric types go through lua_tonumber and Convert.ChangeType,
		/// which rounds to nearest-even: 3.7 read as int gives 4, and 2.5 gives 2.
		/// </summary>
		static object GetValueFromLuaStack<R>(IntPtr luaState, int index, Lua lua)
        {
			Type rtype = typeof(R);
			if (rtype == typeof(char) || rtype == typeof(sbyte) || rtype == typeof(byte) || rtype == typeof(short) || rtype == typeof(ushort) || 
				rtype == typeof(int) || rtype == typeof(uint) || rtype == typeof(float) || rtype == typeof(short) || 
				rtype == typeof(int) || rtype == typeof(ushort) || rtype == typeof(uint) || rtype == typeof(decimal) || rtype == typeof(double))
            {
				return Convert.ChangeType(LuaDLL.lua_tonumber(luaState, index), rtype);
			} 
			else if (rtype == typeof(long)) 
			{
				// A double cannot hold every long exactly, so the string form is parsed first;
				// "9007199254740993" keeps full precision this way. If parsing fails, the value is
				// read as a number instead.
				long l;
				if (long.TryParse(LuaDLL.lua_tostring(luaState, index), out l))
					return l;
				return Convert.ChangeType(LuaDLL.lua_tonumber(luaState, index), rtype);
			} 
			else if (rtype == typeof(ulong)) 
			{
				ulong ul;
				if (ulong.TryParse(LuaDLL.lua_tostring(luaState, index), out ul))
					return ul;
				return Convert.ChangeType(LuaDLL.lua_tonumber(luaState, index), rtype);
			} 
			else if (rtype == typeof(string))
            {
				return LuaDLL.lua_tostring(luaState, index);
			} 
			else if (rtype == typeof(bool))
            {
				return Convert.ChangeType(LuaDLL.lua_toboolean(luaState, index), rtype);
			} 
			else if (rtype == typeof(IntPtr)) 
			{
				return Convert.ChangeType(LuaDLL.lua_touserdata(luaState, index), rtype);
			} 
			else if (rtype == typeof(byte[]))
            {
				// The length comes from lua_tolstring rather than from a terminating zero, so
				// bytes with embedded zeros are copied whole. A zero pointer skips this branch and
				// null is returned.
				int size = 0;
				IntPtr inPtr = LuaDLL.lua_tolstring(luaState, index, out size);

				if(inPtr != IntPtr.Zero) 
				{
					byte[] array = new byte[size];
					Marshal.Copy(inPtr, array, 0, size);
					return array;
				}
			} 
			else if (rtype.IsEnum) 
			{
				// Enums are read through an int cast, which truncates toward zero: 2.9 becomes
				// member value 2.
				return Enum.ToObject(typeof(R), (int)LuaDLL.lua_tonumber(luaState, index));
			} 
			else if (rtype == typeof(LuaCallback))
            {
				// Only functions become callbacks. LuaCallback's constructor receives only the
				// state, so the function is copied onto the stack top just before it.
				if(LuaDLL.lua_type(luaState, index) != LuaTypes.LUA_TFUNCTION) 
				{
					return null;
				}

				LuaDLL.lua_pushvalue(luaState, index);
				return new LuaCallback(luaState);
			} 
			else if (rtype is Object) 
			{
				// Userdata made by PushTemporaryVar carries only the key, which is read back as a
				// TemporaryIntPtrTable and resolved through this instance's maps. A number is
				// treated as a binding sequence number, and that binding's GetVar result is
				// returned; an unknown number is logged and gives null.
				if(LuaDLL.lua_type(luaState, index) == LuaTypes.LUA_TUSERDATA) 
				{
					TemporaryIntPtrTable tb = (TemporaryIntPtrTable)Marshal.PtrToStructure(LuaDLL.lua_touserdata(luaState, index), typeof(TemporaryIntPtrTable));
					Object r = null;

					lua.GetTemporaryVar(tb.m_varkey, ref r);

					return (R)r;
				} 
			else if(LuaDLL.lua_type(luaState, index) == LuaTypes.LUA_TNUMBER)
				{
	
                        int seq = Convert.ToInt32(LuaDLL.lua_tonumber(luaState, index));
                        try
                         {
						return m_luaLocalObjTbl[luaState][seq].GetVar();
                        } 
						catch(Exception e)
                         {
                        	Debug2.Log(e.ToString());
                        }	
				}
			}
			
			return null;
		}

		/// <summary>
		/// Unlike the generic form, this picks the branch from the Lua type first and the requested
		/// type second. Pairs not listed return null, such as a string asked for as int, or nil.
		/// Conversion failures from ChangeType are not caught here and reach the caller.
		/// </summary>
		static object GetValueFromLuaStack(IntPtr luaState, int index, Lua lua, Type type)
		{
			LuaTypes ltype = LuaDLL.lua_type(luaState, index);

			if (LuaTypes.LUA_TNUMBER == ltype)
			{
				if (type.IsEnum)
					return Enum.ToObject(type, (int)LuaDLL.lua_tonumber(luaState, index));
				else
					return Convert.ChangeType(LuaDLL.lua_tonumber(luaState, index), type);
			}
			else if (LuaTypes.LUA_TSTRING == LuaDLL.lua_type(luaState, index))
			{
				if (type == typeof(byte[]))
				{
					int size = 0;
					IntPtr inPtr = LuaDLL.lua_tolstring(luaState, index, out size);

					if (inPtr != IntPtr.Zero)
					{
						byte[] array = new byte[size];
						Marshal.Copy(inPtr, array, 0, size);
						return array;
					}
				}
				else if (type == typeof(string))
				{
					return LuaDLL.lua_tostring(luaState, index);
				}
			}
			else if (LuaTypes.LUA_TFUNCTION == LuaDLL.lua_type(luaState, index))
			{
				if (type == typeof(LuaCallback))
				{
					LuaDLL.lua_pushvalue(luaState, index);
					return new LuaCallback(luaState);
				}
			}
			else if (LuaTypes.LUA_TBOOLEAN == LuaDLL.lua_type(luaState, index))
			{
				return Convert.ChangeType(LuaDLL.lua_toboolean(luaState, index), type);
			}
			else if (LuaTypes.LUA_TUSERDATA == LuaDLL.lua_type(luaState, index))
			{
				// The userdata is read as the key block written by PushTemporaryVar, and the
				// stored object is returned as is, without checking it against type.
				TemporaryIntPtrTable tb = (TemporaryIntPtrTable)Marshal.PtrToStructure(LuaDLL.lua_touserdata(luaState, index), typeof(TemporaryIntPtrTable));

				Object r = null;
				lua.GetTemporaryVar(tb.m_varkey, ref r);

				return r;
			}
			else if (LuaTypes.LUA_TLIGHTUSERDATA == LuaDLL.lua_type(luaState, index))
			{
				return Convert.ChangeType(LuaDLL.lua_touserdata(luaState, index), type);
			}

			return null;
		}

		/// <summary>
		/// Pushes r and returns how many values it pushed, 1 or 0, so a caller can return the count
		/// directly as a Lua C function result. Numbers and enums are pushed as doubles, and a null
		/// string becomes nil.
		/// </summary>
		static int PutValueFromLuaStack<R> (IntPtr luaState, R r, Lua lua, bool nullProcess = true)
        {
			Type type = typeof(R);
			if (type == typeof(char) || type == typeof(sbyte) || type == typeof(byte) ||
					type == typeof(short) || type == typeof(ushort) ||
					type == typeof(int) || type == typeof(uint) ||
					type == typeof(long) || type == typeof(ulong) ||
					type == typeof(float) || type == typeof(short) ||
					type == typeof(int) || type == typeof(ushort) ||
					type == typeof(uint) || type == typeof(double) ||
					type == typeof(decimal)) {
				LuaDLL.lua_pushnumber(luaState, Convert.ToDouble(r));
				return 1;
			} 
			else if(type == typeof(ulong) || type == typeof(long)) 
			{
				LuaDLL.lua_pushstring(luaState, Convert.ToString(r));
				return 1;
			} 
			else if (type == typeof(string)) 
			{
				if (r == null) {
					LuaDLL.lua_pushnil(luaState);
					return 1;
				}
				LuaDLL.lua_pushstring(luaState, Convert.ToString(r));
				return 1;
			} 
			else if (type == typeof(bool)) 
			{
				LuaDLL.lua_pushboolean(luaState, Convert.ToBoolean(r));
				return 1;
			} 
			else if (type == typeof(IntPtr)) 
			{
				LuaDLL.lua_pushlightuserdata(luaState, (IntPtr)(object)r);
				return 1;
			} 
			else if (type.IsEnum) 
			{
				LuaDLL.lua_pushnumber(luaState, Convert.ToDouble(r));
				return 1;
			} 
			else if (type is Object) 
			{
				// The r.Equals(null) test also treats as nil any object that reports itself equal
				// to null. With nullProcess false, a null is registered under typeof(R) instead,
				// so Lua still receives typed userdata.
				if (r == null || r.Equals(null)) 
				{
					if (nullProcess)
					{
						LuaDLL.lua_pushnil(luaState);
						return 1;
					}
				}

				// Registers r, adding a reference if it is already present, and then pushes its
				// userdata. If the push fails, the reference just taken is released and 0 is
				// returned, with nothing left on the stack.
				long seq = 0;

				if (lua.AddTemporaryVar(r, ref seq)) 
				{
					if (lua.PushTemporaryVar(seq)) 
					{
						return 1;
					} 
					else 
					{
						lua.DelTemporaryVar(seq);
					}
				}
			}

            return 0;
        }

		/// <summary>
		/// Same mapping driven by a runtime Type, for values whose static type is object, such as
		/// members read by reflection in __Index. A null string becomes an empty Lua string here,
		/// because Convert.ToString(null) returns empty, while a null bool becomes nil.
		/// </summary>
		static int PutValueFromLuaStack(IntPtr luaState, object r, Lua lua, Type type, bool nullProcess = true)
        {
			if (type == typeof(char) 	|| type == typeof(sbyte) || type == typeof(byte) ||
					type == typeof(short) 	|| type == typeof(ushort) ||
					type == typeof(int) 	|| type == typeof(uint) ||
					type == typeof(long) 	|| type == typeof(ulong) ||
					type == typeof(float) 	|| type == typeof(short) ||
					type == typeof(int) 	|| type == typeof(ushort) ||
					type == typeof(uint) 	|| type == typeof(double) ||
					type == typeof(decimal))
			{
				LuaDLL.lua_pushnumber(luaState, Convert.ToDouble(r));
				return 1;
			}
			else if (type == typeof(ulong) || type == typeof(long))
			{
				LuaDLL.lua_pushstring(luaState, Convert.ToString(r));
				return 1;
			}
			else if (type == typeof(string))
			{
				LuaDLL.lua_pushstring(luaState, Convert.ToString(r));
				return 1;
			}
			else if (type == typeof(bool))
			{
				if (r == null)
				{
					LuaDLL.lua_pushnil(luaState);
					return 1;
				}

				LuaDLL.lua_pushboolean(luaState, Convert.ToBoolean(r));
				return 1;
			}
			else if (type == typeof(IntPtr))
			{
				LuaDLL.lua_pushlightuserdata(luaState, (IntPtr)r);
				return 1;
			}
			else if (type.IsEnum)
			{
				LuaDLL.lua_pushnumber(luaState, Convert.ToDouble(r));
				return 1;
			}
			else if (type is Object)
			{
				if (r == null || r.Equals(null))
				{
					if (nullProcess)
					{
						LuaDLL.lua_pushnil(luaState);
						return 1;
					}
				}

				long seq = 0;

				// The runtime type is passed along so that a null value can be registered under
				// it.
				if (lua.AddTemporaryVar(r, type, ref seq))
				{
					if (lua.PushTemporaryVar(seq))
					{
						return 1;
					}
					else
					{
						lua.DelTemporaryVar(seq);
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Accepts the same pairs the converters handle: numbers for numeric or enum types, strings
		/// for string or byte[], functions for LuaCallback, booleans for bool, and light userdata
		/// for IntPtr.
		/// </summary>
		static bool CompareTypeFromLuaStack(IntPtr luaState, Lua lua, int index, Type type)
		{
			LuaTypes ltype = LuaDLL.lua_type(luaState, index);

			if (LuaTypes.LUA_TNUMBER == ltype)
			{
				if (type == typeof(char) 	|| type == typeof(sbyte) || type == typeof(byte) ||
					type == typeof(short) 	|| type == typeof(ushort) ||
					type == typeof(int) 	|| type == typeof(uint) ||
					type == typeof(long) 	|| type == typeof(ulong) ||
					type == typeof(float) 	|| type == typeof(short) ||
					type == typeof(int) 	|| type == typeof(ushort) ||
					type == typeof(uint) 	|| type == typeof(double) ||
					type == typeof(decimal) || type.IsEnum)
				{
					return true;
				}
			}
			else if (LuaTypes.LUA_TSTRING == LuaDLL.lua_type(luaState, index))
			{
				if (type == typeof(string) || type == typeof(byte[]))
				{
					return true;
				}
			}
			else if (LuaTypes.LUA_TFUNCTION == LuaDLL.lua_type(luaState, index))
			{
				if (type == typeof(LuaCallback))
				{
					return true;
				}
			}
			else if (LuaTypes.LUA_TBOOLEAN == LuaDLL.lua_type(luaState, index))
			{
				if (type == typeof(bool))
				{
					return true;
				}
			}
			else if (LuaTypes.LUA_TUSERDATA == LuaDLL.lua_type(luaState, index))
			{
				// Userdata matches when its registered type is type or derives from it. An unknown
				// key gives false.
				TemporaryIntPtrTable tb = (TemporaryIntPtrTable)Marshal.PtrToStructure(LuaDLL.lua_touserdata(luaState, index), typeof(TemporaryIntPtrTable));

				Object r = null;
				Type t = null;

				if (lua.GetTemporaryVar(tb.m_varkey, ref r, ref t) == false)
				{
					return false;
				}

				return type.IsAssignableFrom(t);
			}
			else if (LuaTypes.LUA_TLIGHTUSERDATA == LuaDLL.lua_type(luaState, index))
			{
				if (type == typeof(IntPtr))
				{
					return true;
				}
			}
			else if (LuaTypes.LUA_TNIL == LuaDLL.lua_type(luaState, index))
			{
				// nil is accepted for every type.
				if (type is object)
                {
					return true;
                }
			}

			return false;
		}

		/// <summary>
		/// Throws KeyNotFoundException for a state that was not made by this class or is already
		/// closed.
		/// </summary>
		public static Lua GetLuaInstance(IntPtr luaState)
		{
			return m_luaInstance[luaState];
		}

		/// <summary>
		/// Returns the object's key in seq. An object equal to one already present keeps that key
		/// and gets its count raised: A gives key 1, count 1, and A again gives key 1, count 2. A
		/// null cannot be a dictionary key, so it is filed under typeof(T), and all nulls of one T
		/// share one entry. Dictionary failures are logged and give false.
		/// </summary>
		public bool AddTemporaryVar<T>(T r, ref long seq)
        {
			try
			{
				if (r != null ? m_luaTemporaryObjectTbl.ContainsKey(r) : m_luaTemporaryObjectTbl.ContainsKey(typeof(T)))
				{
					if (r == null)
					{
						TemporaryObjectTable t = m_luaTemporaryObjectTbl[typeof(T)];
						++t.m_ref;
						seq = t.m_varkey;
						m_luaTemporaryObjectTbl[t.m_type] = t;
					}
					else
					{
						TemporaryObjectTable t = m_luaTemporaryObjectTbl[r];
						++t.m_ref;
						seq = t.m_varkey;
						m_luaTemporaryObjectTbl[r] = t;
					}
				}
				else
				{
					TemporaryObjectTable t;
					t.m_ref = 1;
					t.m_varkey = m_luaTemporaryObjectSeq++;
					t.m_object = r;

					if (r == null)
					{
						t.m_type = typeof(T);
						m_luaTemporaryObjectTbl[t.m_type] = t;
						m_luaReverseTemporaryObjectTbl[t.m_varkey] = t.m_type;
					}
					else
					{
						// For a non-null object, the stored type is its runtime type, not T.
						t.m_type = r.GetType();
						m_luaTemporaryObjectTbl[r] = t;
						m_luaReverseTemporaryObjectTbl[t.m_varkey] = r;
					}

					seq = t.m_varkey;
				}

				return true;
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return false;
		}

		/// <summary>
		/// Same as the generic form, but the type used for a null is supplied at run time.
		/// </summary>
		public bool AddTemporaryVar(object r, Type type, ref long seq)
		{
			try
			{
				if (r != null ? m_luaTemporaryObjectTbl.ContainsKey(r) : m_luaTemporaryObjectTbl.ContainsKey(type))
				{
					if (r == null)
					{
						TemporaryObjectTable t = m_luaTemporaryObjectTbl[type];
						++t.m_ref;
						seq = t.m_varkey;
						m_luaTemporaryObjectTbl[t.m_type] = t;
					}
					else
					{
						TemporaryObjectTable t = m_luaTemporaryObjectTbl[r];
						++t.m_ref;
						seq = t.m_varkey;
						m_luaTemporaryObjectTbl[r] = t;
					}
				}
				else
				{
					TemporaryObjectTable t;
					t.m_ref = 1;
					t.m_varkey = m_luaTemporaryObjectSeq++;
					t.m_object = r;

					if (r == null)
					{
						t.m_type = type;
						m_luaTemporaryObjectTbl[t.m_type] = t;
						m_luaReverseTemporaryObjectTbl[t.m_varkey] = t.m_type;
					}
					else
					{
						t.m_type = r.GetType();
						m_luaTemporaryObjectTbl[r] = t;
						m_luaReverseTemporaryObjectTbl[t.m_varkey] = r;
					}

					seq = t.m_varkey;
				}

				return true;
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return false;
		}

		/// <summary>
		/// Drops one reference. A count of 2 becomes 1 and is stored back into the copy-by-value
		/// struct; a count of 1 becomes 0 and removes the entry from both maps, so later lookups of
		/// this key fail. An unknown key is logged and ignored.
		/// </summary>
		public void DelTemporaryVar(long seq)
        {
			try
			{

				object r = m_luaReverseTemporaryObjectTbl[seq];
				TemporaryObjectTable t = m_luaTemporaryObjectTbl[r];

				if (0 >= --t.m_ref)
				{
					m_luaTemporaryObjectTbl.Remove(r);
					m_luaReverseTemporaryObjectTbl.Remove(seq);
				}
				else
				{
					m_luaTemporaryObjectTbl[r] = t;
				}

			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}
		}

		/// <summary>
		/// Resolves a key in two steps: key to dictionary key, then to the entry holding the
		/// object. A null registered under its type yields null with true. An unknown key is logged
		/// and returns false, leaving r unchanged.
		/// </summary>
		public bool GetTemporaryVar(long seq, ref object r)
        {
			try
			{
				object tr = m_luaReverseTemporaryObjectTbl[seq];
				TemporaryObjectTable t = m_luaTemporaryObjectTbl[tr];

				r = t.m_object;
				return true;
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return false;
		}

		/// <summary>
		/// Also returns the registered type, which is the only type information for a null value.
		/// On failure t is reset to null, but r is not.
		/// </summary>
		public bool GetTemporaryVar(long seq, ref object r, ref Type t)
		{
			try
			{
				object tr = m_luaReverseTemporaryObjectTbl[seq];
				TemporaryObjectTable tb = m_luaTemporaryObjectTbl[tr];

				r = tb.m_object;
				t = tb.m_type;

				return true;
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
				t = null;
			}

			return false;
		}

		/// <summary>
		/// Tests membership with the same key rule as AddTemporaryVar: the object itself, or type
		/// when r is null.
		/// </summary>
		public bool IsTemporaryVar (object r, Type type)
        {
			try
			{
				if (r != null ? m_luaTemporaryObjectTbl.ContainsKey(r) : m_luaTemporaryObjectTbl.ContainsKey(type)) 
				{
					return true;
				}
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return false;
		}

		/// <summary>
		/// Records the new state in all four static maps before anything can call back, then opens
		/// the standard libraries. The global table it creates stores name under __name, and
		/// __Index reads that field to build lookup strings such as "name.member". Reusing a name
		/// repoints the name map, but the older state stays in the other maps.
		/// </summary>
		static IntPtr AddLuaTbl(String name, Lua lua) 
		{
			IntPtr luaState = LuaDLL.luaL_newstate();

			if (luaState == IntPtr.Zero)
				return IntPtr.Zero;

			m_luaGlTbl[name] = luaState;
			m_luaLocalTbl[luaState] = new Dictionary<string, int>();
			m_luaLocalObjTbl[luaState] = new Dictionary<int, IBindBase>();
			m_luaInstance[luaState] = lua;

			LuaDLL.luaL_openlibs(luaState);

			LuaDLL.lua_newtable(luaState);
			LuaDLL.lua_pushstring(luaState, "__name");
			LuaDLL.lua_pushstring(luaState, name);
			LuaDLL.lua_rawset(luaState, -3);
			LuaDLL.lua_setglobal(luaState, name);

			return luaState;
		}

		/// <summary>
		/// Undoes AddLuaTbl and closes the state. A null or unknown name returns false and closes
		/// nothing.
		/// </summary>
		static bool DelLuaTbl(String name) {
			if (name == null || !m_luaGlTbl.ContainsKey(name)) {
				return false;
			}

			IntPtr luaState = m_luaGlTbl[name];
			m_luaGlTbl.Remove(name);
			m_luaLocalTbl.Remove(luaState);
			m_luaLocalObjTbl.Remove(luaState);
			m_luaInstance.Remove(luaState);

			LuaDLL.lua_close(luaState);

			return true;
		}

		/// <summary>
		/// Binds name to a fresh process-wide sequence number and stores the binding under it for
		/// this state. Reusing a name points it to the new number, and the old binding stays in the
		/// object map. A state without maps throws, which is logged and gives false.
		/// </summary>
		static bool AddFuncToLuaTbl(IntPtr luaState, String name, IBindBase bindBase, ref int seq) 
		{
			seq = 0;

			try 
			{
				seq = m_luaFuncSeq++;
				m_luaLocalTbl[luaState][name] = seq;
				m_luaLocalObjTbl[luaState][seq] = bindBase;

				return true;
			} 
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return false;
		}

		/// <summary>
		/// Removes name and its binding; an unknown name or state is only logged.
		/// </summary>
		static void DelFuncToLuaTbl(IntPtr luaState, String name)
        {
			try {
				int seq = m_luaLocalTbl[luaState][name];
				m_luaLocalTbl[luaState].Remove(name);
				m_luaLocalObjTbl[luaState].Remove(seq);
			}
			catch (Exception e) {
				Debug2.Log(e.ToString());
			}
		}

		/// <summary>
		/// Forwards to the binding's GlueCall and returns its count of pushed results. Any
		/// exception, including an unknown number, is logged and reported to Lua as zero results.
		/// </summary>
		static int CallFromLuaTbl(IntPtr luaState, int seq)
		{
			try
			{
				return m_luaLocalObjTbl[luaState][seq].GlueCall(luaState);
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return 0;
		}

		/// <summary>
		/// Resolves a "table.member" name to its binding and forwards the read. Any failure gives 0
		/// results, which Lua adjusts to nil.
		/// </summary>
		static int AccessMetaIndexFromLuaTbl(IntPtr luaState, String name) 
		{
			try
			{
				int seq = m_luaLocalTbl[luaState][name];
				return m_luaLocalObjTbl[luaState][seq].Index(luaState);
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return 0;
		}

		/// <summary>
		/// Same lookup as AccessMetaIndexFromLuaTbl, forwarded to the binding's NewIndex.
		/// </summary>
		static int AccessMetaNewIndexFromLuaTbl (IntPtr luaState, String name)
        {
			try
			{
				int seq = m_luaLocalTbl[luaState][name];
				return m_luaLocalObjTbl[luaState][seq].NewIndex(luaState);
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return 0;
		}

		/// <summary>
		/// Same lookup again, forwarded to the binding's MetaToString.
		/// </summary>
		static int AccessMetaToStringFromLuaTbl (IntPtr luaState, String name)
        {
			try
			{
				int seq = m_luaLocalTbl[luaState][name];
				return m_luaLocalObjTbl[luaState][seq].MetaToString(luaState);
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString());
			}

			return 0;
		}

		/// <summary>
		/// Runs during garbage collection. If this instance's name is still registered, DelLuaTbl
		/// unregisters and closes the state; otherwise the state is closed directly, unless
		/// creation had failed.
		/// </summary>
		~Lua()
		{
			if (!DelLuaTbl(m_luaGlueName) && m_luaState != IntPtr.Zero)
			{
				LuaDLL.lua_close(m_luaState);
			}
		}

		public IntPtr luaState
        {
			get { return m_luaState; }
        }

		void LuaErrorFunction(string errorString)
        {
        }

		/// <summary>
		/// Builds a metatable for the global table strTableName and fills in six metamethods. Each
		/// one follows the same order: register a CBind under "name.__event", push the event name
		/// and a closure made from the binding's m_luaCs, and rawset them into the new metatable at
		/// -3. On failure, the table and metatable are both popped, restoring the stack.
		/// </summary>
		bool RegisterMetaTable(String strTableName)
		{
			LuaDLL.lua_getglobal(m_luaState, strTableName);
			if (!LuaDLL.lua_istable(m_luaState, -1)) {
				LuaDLL.lua_pop(m_luaState, 1);
				return false;
			}

			LuaDLL.lua_newtable(m_luaState);

			// Keeping the binding in m_luaLocalObjTbl keeps it reachable for as long as the
			// state's maps exist.
			CBind luaBind_Index = new CBind(this, __Index);
			int index__IndexSeq = 0;

			if (!AddFuncToLuaTbl(m_luaState, strTableName + ".__index", luaBind_Index, ref index__IndexSeq))
			{
				LuaDLL.lua_pop(m_luaState, 2);
				return false;
			}

			LuaDLL.lua_pushstring(m_luaState, "__index");
			LuaDLL.lua_pushcclosure(m_luaState, luaBind_Index.m_luaCs, 0);
			LuaDLL.lua_rawset(m_luaState, -3);
			//__index//////////////////////////////////////////////////////////////////////////////////////////

			CBind luaBind_NewIndex = new CBind(this, __NewIndex);
			int index__NewIndexSeq = 0;

			if (!AddFuncToLuaTbl(m_luaState, strTableName + ".__newindex", luaBind_NewIndex, ref index__NewIndexSeq))
			{
				LuaDLL.lua_pop(m_luaState, 2);
				return false;
			}

			LuaDLL.lua_pushstring(m_luaState, "__newindex");
			LuaDLL.lua_pushcclosure(m_luaState, luaBind_NewIndex.m_luaCs, 0);
			LuaDLL.lua_rawset(m_luaState, -3);
			//__newindex//////////////////////////////////////////////////////////////////////////////////////////

			CBind luaBind_GC = new CBind(this, __GC);
			int index__GCSeq = 0;

			if (!AddFuncToLuaTbl(m_luaState, strTableName + ".__gc", luaBind_GC, ref index__GCSeq)) {
				LuaDLL.lua_pop(m_luaState, 2);
				return false;
			}

			LuaDLL.lua_pushstring(m_luaState, "__gc");
			LuaDLL.lua_pushcclosure(m_luaState, luaBind_GC.m_luaCs, 0);
			LuaDLL.lua_rawset(m_luaState, -3);
			//__gc//////////////////////////////////////////////////////////////////////////////////////////

			CBind luaBind_CALL = new CBind(this, __CALL);
			int index__CALLSeq = 0;

			if (!AddFuncToLuaTbl(m_luaState, strTableName + ".__call", luaBind_CALL, ref index__CALLSeq)) {
				LuaDLL.lua_pop(m_luaState, 2);
				return false;
			}

			LuaDLL.lua_pushstring(m_luaState, "__call");
			LuaDLL.lua_pushcclosure(m_luaState, luaBind_CALL.m_luaCs, 0);
			LuaDLL.lua_rawset(m_luaState, -3);
			//__call//////////////////////////////////////////////////////////////////////////////////////////

			CBind luaBind_ToString = new CBind(this, __TOSTRING);
			int index__ToString = 0;

			if (!AddFuncToLuaTbl(m_luaState, strTableName + ".__tostring", luaBind_ToString, ref index__ToString))
			{
				LuaDLL.lua_pop(m_luaState, 2);
				return false;
			}

			LuaDLL.lua_pushstring(m_luaState, "__tostring");
			LuaDLL.lua_pushcclosure(m_luaState, luaBind_ToString.m_luaCs, 0);
			LuaDLL.lua_rawset(m_luaState, -3);
			//__tostring//////////////////////////////////////////////////////////////////////////////////////////

			CBind luaBind_Eq = new CBind(this, __EQ);
			int index__EqSeq = 0;

			if (!AddFuncToLuaTbl(m_luaState, strTableName + ".__eq", luaBind_Eq, ref index__EqSeq))
			{
				LuaDLL.lua_pop(m_luaState, 2);
				return false;
			}

			LuaDLL.lua_pushstring(m_luaState, "__eq");
			LuaDLL.lua_pushcclosure(m_luaState, luaBind_Eq.m_luaCs, 0);
			LuaDLL.lua_rawset(m_luaState, -3);
			//__eq//////////////////////////////////////////////////////////////////////////////////////////

			LuaDLL.lua_setmetatable(m_luaState, -2);
			LuaDLL.lua_pop(m_luaState, 1);

			return true;
		}

		/// <summary>
		/// Gives the global table strTableName the glue table's metatable, so its events reach the
		/// same callbacks. Returns false without changes when either global is not a table.
		/// </summary>
		bool SetMetaTable(String strTableName)
		{
			//全局テーブルからメタテーブル名で本体をプッシュ
			LuaDLL.lua_getglobal(m_luaState, strTableName);
			if (!LuaDLL.lua_istable(m_luaState, -1)) {
				LuaDLL.lua_pop(m_luaState, 1);
				return false;
			}

			LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
			//作成したテーブルをプッシュ
			if (!LuaDLL.lua_istable(m_luaState, -1)) {
				LuaDLL.lua_pop(m_luaState, 2);
				return false;
			}

			//全局テーブルからメタテーブル名でメタテーブルをプッシュ
			LuaDLL.lua_getmetatable(m_luaState, -1);
			//作成したテーブルをメタテーブルに指定
			LuaDLL.lua_setmetatable(m_luaState, -3);
			// Only the target table and the glue table remain, and both are popped.
			LuaDLL.lua_pop(m_luaState, 2);

			return true;
		}

		/// <summary>
		/// Creates userdata just large enough for the key, writes the key into it, and attaches the
		/// glue table's metatable. Indexing, calls, comparison and collection of the userdata then
		/// reach the bindings from RegisterMetaTable. On success only the userdata is left on the
		/// stack; on failure both pushed values are removed.
		/// </summary>
		bool PushTemporaryVar(long seq)
        {
			TemporaryIntPtrTable tb;
			tb.m_varkey = seq;

			IntPtr intPtr = LuaDLL.lua_newuserdata(m_luaState, Marshal.SizeOf(tb));
			Marshal.StructureToPtr(tb, intPtr, true);

			LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
			if (!LuaDLL.lua_istable(m_luaState, -1)) {
				LuaDLL.lua_pop(m_luaState, 2);
				return false;
			}

			LuaDLL.lua_getmetatable(m_luaState, -1);
			LuaDLL.lua_setmetatable(m_luaState, -3);
			LuaDLL.lua_pop(m_luaState, 1);

			return true;
        }

		/// <summary>
		/// Handles reads on both the glue table and object userdata. For a table, the key is joined
		/// to its __name, as in "Game.score", and forwarded to the binding registered under that
		/// string. For userdata, the key is resolved to the CLR object, and any failure is logged
		/// with the key and returns 0 results.
		/// </summary>
		static int __Index(IntPtr luaState)
		{
			if (LuaDLL.lua_type(luaState, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.lua_pushstring(luaState, "__name");
				LuaDLL.lua_rawget(luaState, 1);
				return AccessMetaIndexFromLuaTbl(luaState, LuaDLL.lua_tostring(luaState, -1) + "." + LuaDLL.lua_tostring(luaState, 2));
			}

			bool isNumberKey = LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(luaState, 2);

			try
			{
				Lua lua = m_luaInstance[luaState];
				IntPtr userData = LuaDLL.lua_touserdata(luaState, 1);
				TemporaryIntPtrTable tb = (TemporaryIntPtrTable)Marshal.PtrToStructure(userData, typeof(TemporaryIntPtrTable));

				Object target = null;
				Type targetType = null;

				if (!lua.GetTemporaryVar(tb.m_varkey, ref target, ref targetType))
				{
					throw new ArgumentException("Object is invalid", LuaDLL.lua_tostring(luaState, 2));
				}

				// Array indexes are zero-based as in .NET: key 2 on an int[] pushes element 2, the
				// third one, as a number. The element is pushed by its runtime type.
				if (target is Array && isNumberKey)
				{
					int arrayIndex = (int)LuaDLL.lua_tonumber(luaState, 2);
					Array array = (Array)target;
					object element = array.GetValue(arrayIndex);
					return PutValueFromLuaStack(luaState, element, lua, element.GetType(), true);
				}

				string memberName = LuaDLL.lua_tostring(luaState, 2);
				object value = null;
				Type valueType = null;

				// A field is tried first, then a property. Static members are included, and
				// GetField returns no private field declared in a base class, whatever the flags.
				FieldInfo field = targetType.GetField(memberName,
					BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);

				if (field == null)
				{
					PropertyInfo property = targetType.GetProperty(memberName,
						BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
					valueType = property.PropertyType;
					value = property.GetValue(target, null);
				}
				else
				{
					valueType = field.FieldType;
					value = field.GetValue(target);
				}

				return PutValueFromLuaStack(luaState, value, lua, valueType, true);
			}
			catch (Exception e)
			{
				Debug2.Log(e.ToString() + "::get field name::" + LuaDLL.lua_tostring(luaState, 2));
			}

			return 0;
		}
    }
}
