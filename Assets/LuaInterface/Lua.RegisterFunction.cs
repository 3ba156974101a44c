/*
 * Exposes C# delegates to Lua as functions stored in a Lua table, with one overload per delegate
 * shape. Each method looks up a table among the globals, either the one named by m_luaGlueName or
 * one named by the caller, and returns false if that value is not a table. It wraps the delegate,
 * this instance and a LuaCSFunction for LuaRawBindFunction in a CBind or CVoidBind of matching
 * generic arity. AddFuncToLuaTbl then records the binder under a dotted name and hands back an
 * index, and a C closure carrying that index is stored in the table under the bare function name.
 * Apart from whatever AddFuncToLuaTbl does, each path pops everything it pushes.
 */
namespace LuaInterface
{
    using UnityEngine;
    public partial class Lua
    {
        /// <summary>
        /// Registers a five-argument delegate returning R in the table named by m_luaGlueName. It
        /// returns false when that global is not a table or when AddFuncToLuaTbl reports failure.
        /// It returns true once table[strFuncName] holds the new closure.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5>(
              string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5> type)
        {
            // Pushes the glue table onto the stack top at index -1. If the global holds a
            // non-table value, that value is pushed instead, and nil if the global is unset.
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            // The table must already exist, because nothing here creates it. Registering before
            // the glue table has been set up therefore returns false.
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                // Removes the non-table value, so a rejected call leaves the stack as it was
                // before the lookup.
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            // The binder keeps this Lua instance, the delegate and a LuaCSFunction wrapping
            // LuaRawBindFunction together. Its generic arguments must match the delegate's, so
            // values from Lua are handled as P1..P5 and the result as R.
            Lua.CBind<R, P1, P2, P3, P4, P5> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            // AddFuncToLuaTbl receives the full dotted name and fills refindx. For example, a glue
            // name "G" and strFuncName "Add" give "G.Add". The push sequence below needs refindx,
            // so this call must come before it.
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                // The glue table pushed at the start is still on the stack here. This single pop
                // matches that one push before failure is reported.
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            // The stack is now table, key. The key is the bare strFuncName, not the dotted name
            // passed to AddFuncToLuaTbl.
            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            // refindx is pushed as a Lua number, which holds any int exactly, so that it can
            // become the closure's upvalue.
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            // With an upvalue count of 1, the number just pushed is popped and captured by the
            // closure running cbind.m_luaCs. This leaves table, key, closure on the stack.
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            // Index -3 is the glue table. rawset stores table[key] = closure without invoking any
            // __newindex metamethod, pops the key and the closure, and replaces any earlier entry
            // with the same name.
            LuaDLL.lua_rawset(m_luaState, -3);
            // Pops the glue table, balancing the lua_getglobal at the start. The method then
            // reports success.
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Six-argument, R-returning variant of the glue-table registration. The stack sequence is
        /// identical, and CBind&lt;R, P1..P6&gt; handles the arguments.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6>(
              string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                // The value that is not a table is discarded here before returning false.
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5, P6> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            // On a false result refindx has not been used, and no closure is pushed or stored.
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Seven-argument, R-returning variant of the glue-table registration, following the same
        /// lookup, bind, record and store steps.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6, P7>(
              string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6, P7> type)
        {
            // m_luaGlueName is read at each call, so changing that field between calls sends later
            // registrations to whichever table it then names.
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);     
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            // The closure's single upvalue is refindx, captured when the closure is created, not
            // the binder object itself.
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Eight-argument, R-returning variant of the glue-table registration. Only the binder and
        /// delegate types differ from its neighbours.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6, P7, P8>(
              string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6, P7, P8> type)
        {

            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            // Only the binder type changes between these overloads. The closure pushed later runs
            // cbind.m_luaCs rather than the delegate directly.
            Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8>(this, type, new LuaCSFunction(LuaRawBindFunction));
            // refindx starts at 0 and only gets its meaning once AddFuncToLuaTbl returns true.
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Nine-argument, R-returning variant of the glue-table registration.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(
              string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8, P9> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            // The number pushed here is consumed by lua_pushcclosure on the next line. Inserting
            // any other push between them would make that value the upvalue instead.
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Ten-argument, R-returning variant of the glue-table registration, the widest returning
        /// shape among these glue-table overloads.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(
              string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            // After rawset pops the key and closure, only the glue table remains from this
            // method's pushes. The pop that follows clears it.
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Registers a parameterless delegate returning R into the global table named strTableName
        /// instead of the glue table. Lua code then reaches it as strTableName.strFuncName, for
        /// example "ui" and "Show" give ui.Show. It returns false if that global is not a table.
        /// </summary>
        public bool RegisterFunction<R>(string strTableName, string strFuncName, Lua.Call<R> type)
        {
            // strTableName is looked up as a global. The table must already exist, because this
            // method never creates one.
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            // CBind<R> has no parameter types, so only the return value R is tied to the delegate.
            Lua.CBind<R> cbind = new Lua.CBind<R>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            // The dotted name is built from strTableName here. Functions with the same bare name
            // in two different tables therefore get distinct dotted names.
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            // The entry lands in the caller-named table at -3, so a function of the same name in
            // the glue table is left alone.
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers a one-parameter delegate returning R into the caller-named global table
        /// strTableName, with the same failure rules as the parameterless version.
        /// </summary>
        public bool RegisterFunction<R, P>(string strTableName, string strFuncName, Lua.Call<R, P> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            // CBind<R, P> pairs the delegate's single parameter type P with its result type R.
            Lua.CBind<R, P> cbind = new Lua.CBind<R, P>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Two-parameter, R-returning registration into the caller-named table strTableName.
        /// </summary>
        public bool RegisterFunction<R, P1, P2>(
            string strTableName, string strFuncName, Lua.Call<R, P1, P2> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2> cbind = new Lua.CBind<R, P1, P2>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            // A false result here means strTableName.strFuncName was not recorded. The caller's
            // table, still on the stack, is popped next.
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Three-parameter, R-returning registration into the caller-named table.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3>(
            string strTableName, string strFuncName, Lua.Call<R, P1, P2, P3> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3> cbind = new Lua.CBind<R, P1, P2, P3>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Four-parameter, R-returning registration into the caller-named table.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4>(
            string strTableName, string strFuncName, Lua.Call<R, P1, P2, P3, P4> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4> cbind = new Lua.CBind<R, P1, P2, P3, P4>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            // rawset also overwrites a same-named entry in strTableName that was placed there by
            // Lua code, not only one from an earlier registration.
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Five-parameter, R-returning registration into a caller-named table. It shares its
        /// generic arity with the glue-table overload of five parameters. The extra leading string
        /// argument (string, string, delegate versus string, delegate) selects this one.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5>(
             string strTableName, string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Six-parameter, R-returning registration into a caller-named table. It is told apart from
        /// the six-parameter glue overload by the extra strTableName argument.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6>(
             string strTableName, string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5, P6> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Seven-parameter, R-returning registration into a caller-named table.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6, P7>(
            string strTableName, string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6, P7> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Eight-parameter, R-returning registration into a caller-named table.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6, P7, P8>(
           string strTableName, string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6, P7, P8> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Nine-parameter, R-returning registration into a caller-named table.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(
           string strTableName, string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8, P9> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Ten-parameter, R-returning registration into a caller-named table. The steps are the
        /// same as the smaller overloads, only spread over more lines.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(
         string strTableName, string strFuncName, Lua.Call<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4,
             P5, P6, P7, P8, P9, P10> cbind =
                        new Lua.CBind<R, P1, P2, P3, P4,
                                  P5, P6, P7, P8, P9, P10>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            // The name recorded is again the table name plus "." plus the function name, so
            // passing an already dotted strFuncName yields a name with more dots.
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            // Final pop of the caller's table. After it, the only lasting effects are the table
            // entry and whatever AddFuncToLuaTbl recorded.
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers a parameterless delegate with no return value into the glue table. It uses
        /// CVoidBind instead of CBind, while the stack handling matches the returning overloads.
        /// </summary>
        public bool RegisterVoidFunction(string strFuncName, Lua.VoidCall type)
        {
            // Like the returning glue overloads, this reads m_luaGlueName, so void and returning
            // functions registered through these methods share one table.
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            // CVoidBind is built from the same three pieces as CBind; only the delegate type,
            // which has no result, differs.
            Lua.CVoidBind cbind = new Lua.CVoidBind(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Registers a one-parameter void delegate into the glue table via CVoidBind&lt;P&gt;.
        /// </summary>
        public bool RegisterVoidFunction<P>(string strFuncName, Lua.VoidCall<P> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            // The binder's single type argument P must match the delegate's parameter.
            Lua.CVoidBind<P> cbind = new Lua.CVoidBind<P>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        /// <summary>
        /// Registers a two-parameter void delegate into the glue table.
        /// </summary>
        public bool RegisterVoidFunction<P1, P2>(string strFuncName, Lua.VoidCall<P1, P2> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CVoidBind<P1, P2> cbind = new Lua.CVoidBind<P1, P2>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers a three-parameter void delegate into the glue table.
        /// </summary>
        public bool RegisterVoidFunction<P1, P2, P3>(string strFuncName, Lua.VoidCall<P1, P2, P3> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CVoidBind<P1, P2, P3> cbind = new Lua.CVoidBind<P1, P2, P3>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            // Same store step as the returning overloads: table[strFuncName] = closure at index
            // -3, with no metamethods triggered.
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers a four-parameter void delegate into the glue table.
        /// </summary>
        public bool RegisterVoidFunction<P1, P2, P3, P4>(string strFuncName, Lua.VoidCall<P1, P2, P3, P4> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CVoidBind<P1, P2, P3, P4> cbind = new Lua.CVoidBind<P1, P2, P3, P4>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers a five-parameter void delegate into the glue table.
        /// </summary>
        public bool RegisterVoidFunction<P1, P2, P3, P4, P5>(string strFuncName, Lua.VoidCall<P1, P2, P3, P4, P5> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CVoidBind<P1, P2, P3, P4, P5> cbind = new Lua.CVoidBind<P1, P2, P3, P4, P5>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            // The dotted name uses the glue table's name, matching the table that lua_getglobal
            // fetched above.
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers a six-parameter void delegate into the glue table.
        /// </summary>
        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6>(string strFuncName, Lua.VoidCall<P1, P2, P3, P4, P5, P6> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CVoidBind<P1, P2, P3, P4, P5, P6> cbind = new Lua.CVoidBind<P1, P2, P3, P4, P5, P6>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers a seven-parameter void delegate into the glue table.
        /// </summary>
        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6, P7>(string strFuncName, Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CVoidBind<P1, P2, P3, P4, P5, P6, P7> cbind = new Lua.CVoidBind<P1, P2, P3, P4, P5, P6, P7>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers an eight-parameter void delegate into the glue table.
        /// </summary>
        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6, P7, P8>(string strFuncName, Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7, P8> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8> cbind = new Lua.CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }

        /// <summary>
        /// Registers a nine-parameter void delegate into the glue table, the widest void shape
        /// among these overloads.
        /// </summary>
        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6, P7, P8, P9>(string strFuncName, Lua.VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9> cbind = new Lua.CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9>(this, type, new LuaCSFunction(LuaRawBindFunction));
            int refindx = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, cbind, ref refindx))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, refindx);
            LuaDLL.lua_pushcclosure(m_luaState, cbind.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);
            // Pops the glue table, ending with the stack at its starting height.
            LuaDLL.lua_pop(m_luaState, 1);

            return true;
        }
    }
}
