using System;
using UnityEngine;
using System.Reflection;

#if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_ANDROID || UNITY_XIPHONE
using AOT;
#endif

namespace LuaInterface
{
    public partial class Lua
    {
        #region Register Function

        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(string strFuncName, VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> luaCsFunction = new CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction(string strTableName, string strFuncName, VoidCall type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind luaCsFunction = new CVoidBind(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P>(string strTableName, string strFuncName, VoidCall<P> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P> luaCsFunction = new CVoidBind<P>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P1, P2>(string strTableName, string strFuncName, VoidCall<P1, P2> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2> luaCsFunction = new CVoidBind<P1, P2>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P1, P2, P3>(string strTableName, string strFuncName, VoidCall<P1, P2, P3> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3> luaCsFunction = new CVoidBind<P1, P2, P3>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P1, P2, P3, P4>(string strTableName, string strFuncName, VoidCall<P1, P2, P3, P4> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3, P4> luaCsFunction = new CVoidBind<P1, P2, P3, P4>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P1, P2, P3, P4, P5>(string strTableName, string strFuncName, VoidCall<P1, P2, P3, P4, P5> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3, P4, P5> luaCsFunction = new CVoidBind<P1, P2, P3, P4, P5>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6>(string strTableName, string strFuncName, VoidCall<P1, P2, P3, P4, P5, P6> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3, P4, P5, P6> luaCsFunction = new CVoidBind<P1, P2, P3, P4, P5, P6>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6, P7>(string strTableName, string strFuncName, VoidCall<P1, P2, P3, P4, P5, P6, P7> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3, P4, P5, P6, P7> luaCsFunction = new CVoidBind<P1, P2, P3, P4, P5, P6, P7>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }
        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6, P7, P8>(string strTableName, string strFuncName, VoidCall<P1, P2, P3, P4, P5, P6, P7, P8> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8> luaCsFunction = new CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6, P7, P8, P9>(string strTableName, string strFuncName, VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9> luaCsFunction = new CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVoidFunction<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(string strTableName, string strFuncName, VoidCall<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> type)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10> luaCsFunction = new CVoidBind<P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(this, type, LuaRawBindFunction);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            LuaDLL.lua_pushstring(m_luaState, strFuncName);
            LuaDLL.lua_pushnumber(m_luaState, iFuncRef);
            LuaDLL.lua_pushcclosure(m_luaState, luaCsFunction.m_luaCs, 1);
            LuaDLL.lua_rawset(m_luaState, -3);

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }


        #endregion

        #region Register Variable


        public bool RegisterVariable<I, M>(string strVariable, I instance)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVarBind<I, M> luaCsFunction = new CVarBind<I, M>(this, instance, strVariable);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strVariable, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            luaCsFunction.m_seq = iFuncRef;

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVariable<I, M>(string strTableName, string strVariable, I instance)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVarBind<I, M> luaCsFunction = new CVarBind<I, M>(this, instance, strVariable);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strVariable, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            luaCsFunction.m_seq = iFuncRef;

            LuaDLL.lua_pop(m_luaState, 1);
            return true; 
        }

        public bool RegisterVariable<I>(string strVariable, I instance)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVarBind<I> luaCsFunction = new CVarBind<I>(this, instance);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strVariable, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            luaCsFunction.m_seq = iFuncRef;

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        public bool RegisterVariable<I>(string strTableName, string strVariable, I instance)
        {
            LuaDLL.lua_getglobal(m_luaState, strTableName);
            if (!LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            CVarBind<I> luaCsFunction = new CVarBind<I>(this, instance);

            int iFuncRef = 0;
            if (!AddFuncToLuaTbl(m_luaState, strTableName + "." + strVariable, luaCsFunction, ref iFuncRef))
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            luaCsFunction.m_seq = iFuncRef;

            LuaDLL.lua_pop(m_luaState, 1);
            return true;
        }

        #endregion

        #region Unregister Function

        public void UnregisterFunction(string strTableName, string strFuncName)
        {
            DelFuncToLuaTbl(m_luaState, strTableName + "." + strFuncName);
        }

        public void UnregisterFunction(string strFuncName)
        {
            DelFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strFuncName);
        }

        #endregion

        #region Unregister Variable

        public void UnregisterVariable(string strTableName, string strVariable)
        {
            DelFuncToLuaTbl(m_luaState, strTableName + "." + strVariable);
        }

        public void UnregisterVariable(string strVariable)
        {
            DelFuncToLuaTbl(m_luaState, m_luaGlueName + "." + strVariable);
        }

        #endregion

        #region CallFunctionFromStack

        public R CallFunctionFromStack<R>(int refvalue)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);
            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                LuaDLL.lua_pcall(m_luaState, 0, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1>(int refvalue, P1 p1)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);

                LuaDLL.lua_pcall(m_luaState, 1, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1, P2>(int refvalue, P1 p1, P2 p2)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);
                PutValueFromLuaStack(m_luaState, p2, this, true);

                LuaDLL.lua_pcall(m_luaState, 2, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1, P2, P3>(int refvalue, P1 p1, P2 p2, P3 p3)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);
                PutValueFromLuaStack(m_luaState, p2, this, true);
                PutValueFromLuaStack(m_luaState, p3, this, true);

                LuaDLL.lua_pcall(m_luaState, 3, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1, P2, P3, P4>(int refvalue, P1 p1, P2 p2, P3 p3, P4 p4)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);
                PutValueFromLuaStack(m_luaState, p2, this, true);
                PutValueFromLuaStack(m_luaState, p3, this, true);
                PutValueFromLuaStack(m_luaState, p4, this, true);

                LuaDLL.lua_pcall(m_luaState, 4, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1, P2, P3, P4, P5>(int refvalue, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);
                PutValueFromLuaStack(m_luaState, p2, this, true);
                PutValueFromLuaStack(m_luaState, p3, this, true);
                PutValueFromLuaStack(m_luaState, p4, this, true);
                PutValueFromLuaStack(m_luaState, p5, this, true);

                LuaDLL.lua_pcall(m_luaState, 5, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6>(int refvalue, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);
                PutValueFromLuaStack(m_luaState, p2, this, true);
                PutValueFromLuaStack(m_luaState, p3, this, true);
                PutValueFromLuaStack(m_luaState, p4, this, true);
                PutValueFromLuaStack(m_luaState, p5, this, true);
                PutValueFromLuaStack(m_luaState, p6, this, true);

                LuaDLL.lua_pcall(m_luaState, 6, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7>(int refvalue, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);
                PutValueFromLuaStack(m_luaState, p2, this, true);
                PutValueFromLuaStack(m_luaState, p3, this, true);
                PutValueFromLuaStack(m_luaState, p4, this, true);
                PutValueFromLuaStack(m_luaState, p5, this, true);
                PutValueFromLuaStack(m_luaState, p6, this, true);
                PutValueFromLuaStack(m_luaState, p7, this, true);

                LuaDLL.lua_pcall(m_luaState, 7, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8>(int refvalue, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);
                PutValueFromLuaStack(m_luaState, p2, this, true);
                PutValueFromLuaStack(m_luaState, p3, this, true);
                PutValueFromLuaStack(m_luaState, p4, this, true);
                PutValueFromLuaStack(m_luaState, p5, this, true);
                PutValueFromLuaStack(m_luaState, p6, this, true);
                PutValueFromLuaStack(m_luaState, p7, this, true);
                PutValueFromLuaStack(m_luaState, p8, this, true);

                LuaDLL.lua_pcall(m_luaState, 8, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }

        public R CallFunctionFromStack<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(int refvalue, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9)
        {
            int nStackPos = LuaDLL.lua_gettop(m_luaState);

            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int ErrorIndex = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_rawgeti(m_luaState, LuaIndexes.LUA_REGISTRYINDEX, refvalue);

            if (LuaDLL.lua_isfunction(m_luaState, -1))
            {
                PutValueFromLuaStack(m_luaState, p1, this, true);
                PutValueFromLuaStack(m_luaState, p2, this, true);
                PutValueFromLuaStack(m_luaState, p3, this, true);
                PutValueFromLuaStack(m_luaState, p4, this, true);
                PutValueFromLuaStack(m_luaState, p5, this, true);
                PutValueFromLuaStack(m_luaState, p6, this, true);
                PutValueFromLuaStack(m_luaState, p7, this, true);
                PutValueFromLuaStack(m_luaState, p8, this, true);
                PutValueFromLuaStack(m_luaState, p9, this, true);

                LuaDLL.lua_pcall(m_luaState, 9, 1, ErrorIndex);
            }
            else
            {
                LuaErrorFunction(String.Concat("FunctionCall Error :: ", MethodBase.GetCurrentMethod().Name));
            }

            R rst = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);

            int nCurPos = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nCurPos - nStackPos);

            return rst;
        }
        #endregion
    }
}
