/*
 * Lets C# call Lua functions in two ways: a global function, or a function stored as a raw field
 * of a global table, with up to ten typed arguments and one typed result. It also installs C#
 * delegates as closures in a global glue table so Lua can call them. Every call method follows the
 * same stack discipline: remember the stack top, push the error handler m_luaError, fetch the
 * target, push arguments through PutValueFromLuaStack, run lua_pcall with the handler's index,
 * read the top slot through GetValueFromLuaStack, then pop back to the remembered top. Failed
 * lookups are reported through LuaErrorFunction and yield default(R). Registration wraps the
 * delegate in a CBind, lets AddFuncToLuaTbl fill in an ID, and stores a native closure carrying
 * that ID under the function's name in the table named by m_luaGlueName.
 */
using UnityEngine;
using System;
using System.Reflection;
using AOT;
using LuaState = System.IntPtr;

namespace LuaInterface
{
    public partial class Lua
    {
        // Now Lua 1.0 Support lua funtion call c#
        #region  LuaFuction Caller ( return V,  parameter P)

        //// Lua Function Call ////////////////////
        public R CallFunction<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9)
        {
            // Calls the global Lua function strFuncName with nine arguments and converts its first
            // result to R. Traced from an empty stack: top is 0, the handler lands at index 1 so
            // nTop is 1, the function goes to 2 and p1..p9 to 3..11. lua_pcall consumes 2..11 and
            // leaves one result at 2, so the cleanup pops 2 slots and the stack is back to 0.
            // retValue starts at default(R), and the caller gets that value when the name does not
            // resolve to a function.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strFuncName);
            
            // 루아 함수가 있는지 체크
            if (LuaDLL.lua_isfunction(m_luaState, LuaDLL.lua_gettop(m_luaState)))
            {
                // lua_pcall adjusts the result count to exactly this number, padding with nil or
                // dropping extras, so with 1 the value read at -1 afterwards is the first value
                // the function returned.
                int returnCount = 0;

                //펑션 리턴값 있는지 체크
                if (typeof(R) != typeof(void))
                {
                    returnCount = 1;
                }

                // c#에서 루아로 매개변수 전달
                PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                // Arguments are pushed in declaration order, so p1 becomes the first Lua
                // parameter; the number pushed here must match the 9 passed to lua_pcall, because
                // lua_pcall takes the function from just below that many slots.
                PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
                PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
                PutValueFromLuaStack<P7>(m_luaState, p7, this, true);
                PutValueFromLuaStack<P8>(m_luaState, p8, this, true);
                // The ninth push; nothing may be pushed between here and lua_pcall, or the callee
                // would receive a shifted argument list.
                PutValueFromLuaStack<P9>(m_luaState, p9, this, true);
                
                //펑션 호출
                LuaDLL.lua_pcall(m_luaState, 9, returnCount, nTop);
                
                // 펑션에서 리턴값이 있다면 가져오기
                retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
            }
            else
            {
                // Reached when the global is nil or any non-function value; that value and the
                // handler are still on the stack and are removed by the cleanup below, and
                // retValue stays default(R).
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            // The current height is compared with the saved top, so everything pushed since then
            // is popped: the handler, plus either the result or the non-function value. The
            // caller's stack is left at its starting height whichever branch ran.
            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunction<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9, P10 p10)
        {
            // Same sequence as the nine-argument overload with a tenth argument; the number of
            // pushes and the 10 given to lua_pcall have to change together.
            R retValue = default(R);

            int top = LuaDLL.lua_gettop(m_luaState);
            // The handler is pushed before the function so that nTop, read right after, is its
            // absolute index and stays valid while arguments are pushed above it.
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);
            int nTop = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_getglobal(m_luaState, strFuncName);
            
            // Tests the slot lua_getglobal just filled, which decides between calling the function
            // and reporting an error.
            if (LuaDLL.lua_isfunction(m_luaState, LuaDLL.lua_gettop(m_luaState)))
            {
                int returnCount = 0;
                if (typeof(R) != typeof(void))
                {
                    returnCount = 1;
                }

                PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
                PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
                PutValueFromLuaStack<P7>(m_luaState, p7, this, true);
                PutValueFromLuaStack<P8>(m_luaState, p8, this, true);
                PutValueFromLuaStack<P9>(m_luaState, p9, this, true);
                PutValueFromLuaStack<P10>(m_luaState, p10, this, true);

                // The last argument is the handler's absolute index; if the callee raises an
                // error, Lua calls that handler with the error message.
                LuaDLL.lua_pcall(m_luaState, 10, returnCount, nTop);

                // Reads the top slot, which after the call holds the single requested result.
                retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            // After a successful call this pops 2 slots, the handler and the result.
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R>(string strTable, string strFuncName)
        {
            // Looks up the global table strTable, reads strFuncName from it, calls that function
            // with no arguments and converts its first result to R. The table itself is not
            // passed, so a function written as table:method sees nil as self. Traced with top 3:
            // handler at 4 (nTop 4), table at 5, function at 6; after lua_pcall the result
            // replaces the function at 6, so the cleanup pops 3 slots and the stack returns to 3.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                // The key is pushed above the table so the table sits at -2 for lua_rawget, which
                // pops the key and pushes the field in its place.
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                // A raw read ignores metatables, so a function reachable only through __index is
                // not found and takes the error branch.
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    // One result is requested, so after the call the table stays below and the
                    // value at -1 is the returned value or nil.
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 0, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    // The table exists but the field is missing or not a function; the handler,
                    // the table and that field stay on the stack until the cleanup.
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                // The global is not a table; the message still names strFuncName rather than
                // strTable, so the log text does not tell which lookup failed.
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            // Pops the handler, the table and either the result or the failed lookup in one step,
            // measured against the saved top.
            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P>(string strTable, string strFuncName, P p)
        {
            // One-argument form of the table call: p is pushed above the fetched function and
            // lua_pcall is told 1 argument, so the two must stay in step. The table is not passed
            // as self.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                // lua_rawget replaces the key at -1 with table[strFuncName] without consulting
                // metatables.
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    // Pushed after the lookup so the function lies directly below its single
                    // argument, where lua_pcall expects it.
                    PutValueFromLuaStack<P>(m_luaState, p, this, true);

                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 1, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                // Covers a missing or non-table global; retValue is still default(R) when this
                // branch runs.
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            // After a successful call the count popped here is 3: the handler, the table and the
            // result.
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2>(string strTable, string strFuncName, P1 p1, P2 p2)
        {
            // Two-argument table call; p1 and p2 are pushed in order so p1 is the first Lua
            // parameter, and the 2 given to lua_pcall must match.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    // Both arguments now sit above the function, with p2 on top.
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);

                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 2, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2, P3>(string strTable, string strFuncName, P1 p1, P2 p2, P3 p3)
        {
            // Three-argument table call using the same lookup, push, call and cleanup steps as the
            // smaller overloads.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                    PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                    
                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 3, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            // lua_pcall has consumed the function and p1..p3, so nLen - top is 3 when the call
            // succeeded.
            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2, P3, P4>(string strTable, string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4)
        {
            // Four-argument table call. Traced with top 0: handler at 1, table at 2, function at
            // 3, arguments at 4..7; one result is left at 3 after the call, so 3 slots are popped.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                    PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                    PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                    
                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 4, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2, P3, P4, P5>(string strTable, string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5)
        {
            // Five-argument table call; once all five arguments are pushed the function sits at
            // -6, which is where lua_pcall looks when told 5 arguments.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                    PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                    PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                    PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
                    
                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 5, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2, P3, P4, P5, P6>(string strTable, string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6)
        {
            // Six-argument table call; nTop is fixed before the table is fetched, so it still
            // points at the handler however many arguments follow.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                    PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                    PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                    PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
                    PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
                    
                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 6, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2, P3, P4, P5, P6, P7>(string strTable, string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7)
        {
            // Seven-argument table call; when the table or field lookup fails, no argument is
            // pushed and default(R) is returned after the error report.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                    PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                    PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                    PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
                    PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
                    PutValueFromLuaStack<P7>(m_luaState, p7, this, true);
                    
                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 7, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2, P3, P4, P5, P6, P7, P8>(string strTable, string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8)
        {
            // Eight-argument table call; each argument is converted and pushed on its own by
            // PutValueFromLuaStack, with the same flag as every other overload.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                    PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                    PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                    PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
                    PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
                    PutValueFromLuaStack<P7>(m_luaState, p7, this, true);
                    PutValueFromLuaStack<P8>(m_luaState, p8, this, true);
                    
                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 8, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2, P3, P4, P5, P6, P7, P8, P9>(string strTable, string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9)
        {
            // Nine-argument table call; it differs from the global CallFunction of the same arity
            // only by the extra table slot, so its cleanup pops one more value.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                // The function name is used as a plain string key, so it need not be a valid Lua
                // identifier.
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                    PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                    PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                    PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
                    PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
                    PutValueFromLuaStack<P7>(m_luaState, p7, this, true);
                    PutValueFromLuaStack<P8>(m_luaState, p8, this, true);
                    PutValueFromLuaStack<P9>(m_luaState, p9, this, true);

                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 9, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }

        //// Lua Function Call ////////////////////
        public R CallFunctionFromTbl<R, P1, P2, P3, P4, P5, P6, P7, P8, P9, P10>(string strTable, string strFuncName, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8, P9 p9, P10 p10)
        {
            // Ten-argument table call, the largest arity in this group; a longer call needs a new
            // overload with a matching push count and lua_pcall argument count.
            R retValue = default(R);

            // 펑션 호출전에 루아스택 카운트 체크용
            int top = LuaDLL.lua_gettop(m_luaState);

            // Error 핸들러 등록
            LuaDLL.lua_pushcclosure(m_luaState, m_luaError, 0);

            //리턴값 카운트 체크용
            int nTop = LuaDLL.lua_gettop(m_luaState);

            // 루아 원하는 함수 호출 시작
            LuaDLL.lua_getglobal(m_luaState, strTable);

            // 변수가 존재하는지 확인
            if (LuaDLL.lua_istable(m_luaState, -1))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);
                LuaDLL.lua_rawget(m_luaState, -2);

                // 루아 함수가 있는지 체크
                if (LuaDLL.lua_isfunction(m_luaState, -1))
                {
                    int returnCount = 0;

                    //펑션 리턴값 있는지 체크
                    if (typeof(R) != typeof(void))
                    {
                        returnCount = 1;
                    }

                    PutValueFromLuaStack<P1>(m_luaState, p1, this, true);
                    PutValueFromLuaStack<P2>(m_luaState, p2, this, true);
                    PutValueFromLuaStack<P3>(m_luaState, p3, this, true);
                    PutValueFromLuaStack<P4>(m_luaState, p4, this, true);
                    PutValueFromLuaStack<P5>(m_luaState, p5, this, true);
                    PutValueFromLuaStack<P6>(m_luaState, p6, this, true);
                    PutValueFromLuaStack<P7>(m_luaState, p7, this, true);
                    PutValueFromLuaStack<P8>(m_luaState, p8, this, true);
                    PutValueFromLuaStack<P9>(m_luaState, p9, this, true);
                    // Ten values now sit above the function, matching the 10 passed to lua_pcall.
                    PutValueFromLuaStack<P10>(m_luaState, p10, this, true);

                    //펑션 호출
                    LuaDLL.lua_pcall(m_luaState, 10, returnCount, nTop);

                    // 펑션에서 리턴값이 있다면 가져오기
                    retValue = (R)GetValueFromLuaStack<R>(m_luaState, -1, this);
                }
                else
                {
                    LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                LuaErrorFunction("FunctionCall Error :: " + strFuncName + " :: " + MethodBase.GetCurrentMethod().Name);
            }

            int nLen = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_pop(m_luaState, nLen - top);

            return retValue;
        }
        #endregion


        #region c# -> lua Register

        /// <summary>
        /// Installs a C# delegate as a function Lua can call as glueTable.strFuncName, where
        /// glueTable is the global named by m_luaGlueName. If that global is not a table, the
        /// method returns false with the stack unchanged. Otherwise the delegate and this Lua
        /// instance are wrapped in a CBind, and AddFuncToLuaTbl receives the dotted name and the
        /// bind and fills in registerID. The native closure is stored only when AddFuncToLuaTbl
        /// reports success.
        /// </summary>
        public bool RegisterFunction<R>(string strFuncName, Lua.Call<R> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            // The glue table must exist before any registration; a nil or non-table value is
            // popped so the stack stays balanced.
            if (LuaDLL.lua_istable(m_luaState, -1) == false)
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R> bind = new Lua.CBind<R>(this, type, new LuaCSFunction(LuaRawBindFunction));

            int registerID = 0;
            // registerID starts at 0 and is written by AddFuncToLuaTbl through ref; the name
            // passed joins m_luaGlueName, a dot and strFuncName, so "G" and "Foo" give "G.Foo".
            if (AddFuncToLuaTbl(m_luaState, (m_luaGlueName + "." + strFuncName), bind, ref registerID))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);

                //ID를 Function이 갖고있게 한다.
                LuaDLL.lua_pushnumber(m_luaState, registerID);
                // The closure is built from bind.m_luaCs with one upvalue: lua_pushcclosure pops
                // the ID pushed just before and binds it, so the closure carries that ID.
                LuaDLL.lua_pushcclosure(m_luaState, bind.m_luaCs, 1);

                // The stack is now glue table, key, closure. rawset at -3 stores
                // table[strFuncName] = closure without metamethods and pops the key and value.
                // This requires AddFuncToLuaTbl to have left the glue table on top.
                LuaDLL.lua_rawset(m_luaState, -3);
                // Removes the glue table fetched at the start.
                LuaDLL.lua_pop(m_luaState, 1);
                return true;
            }

            // AddFuncToLuaTbl refused the registration: only the glue table is popped, and nothing
            // is stored.
            LuaDLL.lua_pop(m_luaState, 1);
            return false;
        }
        /// <summary>
        /// One-parameter variant: same checks and storage, with the delegate wrapped in CBind&lt;R,
        /// P&gt;.
        /// </summary>
        public bool RegisterFunction<R, P>(string strFuncName, Lua.Call<R, P> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (LuaDLL.lua_istable(m_luaState, -1) == false)
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P> bind = new Lua.CBind<R, P>(this, type, new LuaCSFunction(LuaRawBindFunction));

            int registerID = 0;
            if (AddFuncToLuaTbl(m_luaState, (m_luaGlueName + "." + strFuncName), bind, ref registerID))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);

                //ID를 Function이 갖고있게 한다.
                LuaDLL.lua_pushnumber(m_luaState, registerID);
                // Same one-upvalue closure as the zero-parameter form; the ID is the only value
                // the closure holds.
                LuaDLL.lua_pushcclosure(m_luaState, bind.m_luaCs, 1);

                LuaDLL.lua_rawset(m_luaState, -3);
                LuaDLL.lua_pop(m_luaState, 1);
                return true;
            }

            LuaDLL.lua_pop(m_luaState, 1);
            return false;
        }
        /// <summary>
        /// Two-parameter variant of the same registration; only the CBind and Call types change.
        /// </summary>
        public bool RegisterFunction<R, P1, P2>(string strFuncName, Lua.Call<R, P1, P2> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (LuaDLL.lua_istable(m_luaState, -1) == false)
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2> bind = new Lua.CBind<R, P1, P2>(this, type, new LuaCSFunction(LuaRawBindFunction));

            int registerID = 0;
            if (AddFuncToLuaTbl(m_luaState, (m_luaGlueName + "." + strFuncName), bind, ref registerID))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);

                //ID를 Function이 갖고있게 한다.
                LuaDLL.lua_pushnumber(m_luaState, registerID);
                LuaDLL.lua_pushcclosure(m_luaState, bind.m_luaCs, 1);

                LuaDLL.lua_rawset(m_luaState, -3);
                LuaDLL.lua_pop(m_luaState, 1);
                return true;
            }

            LuaDLL.lua_pop(m_luaState, 1);
            return false;
        }
        /// <summary>
        /// Three-parameter variant; returns false either when the glue table is missing or when
        /// AddFuncToLuaTbl declines.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3>(string strFuncName, Lua.Call<R, P1, P2, P3> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (LuaDLL.lua_istable(m_luaState, -1) == false)
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3> bind = new Lua.CBind<R, P1, P2, P3>(this, type, new LuaCSFunction(LuaRawBindFunction));

            int registerID = 0;
            if (AddFuncToLuaTbl(m_luaState, (m_luaGlueName + "." + strFuncName), bind, ref registerID))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);

                //ID를 Function이 갖고있게 한다.
                LuaDLL.lua_pushnumber(m_luaState, registerID);
                LuaDLL.lua_pushcclosure(m_luaState, bind.m_luaCs, 1);

                LuaDLL.lua_rawset(m_luaState, -3);
                LuaDLL.lua_pop(m_luaState, 1);
                return true;
            }

            LuaDLL.lua_pop(m_luaState, 1);
            return false;
        }
        /// <summary>
        /// Four-parameter variant, the largest registered arity here; the closure stored under
        /// strFuncName again carries registerID as its single upvalue.
        /// </summary>
        public bool RegisterFunction<R, P1, P2, P3, P4>(string strFuncName, Lua.Call<R, P1, P2, P3, P4> type)
        {
            LuaDLL.lua_getglobal(m_luaState, m_luaGlueName);
            if (LuaDLL.lua_istable(m_luaState, -1) == false)
            {
                LuaDLL.lua_pop(m_luaState, 1);
                return false;
            }

            Lua.CBind<R, P1, P2, P3, P4> bind = new Lua.CBind<R, P1, P2, P3, P4>(this, type, new LuaCSFunction(LuaRawBindFunction));

            int registerID = 0;
            if (AddFuncToLuaTbl(m_luaState, (m_luaGlueName + "." + strFuncName), bind, ref registerID))
            {
                LuaDLL.lua_pushstring(m_luaState, strFuncName);

                //ID를 Function이 갖고있게 한다.
                LuaDLL.lua_pushnumber(m_luaState, registerID);
                LuaDLL.lua_pushcclosure(m_luaState, bind.m_luaCs, 1);

                LuaDLL.lua_rawset(m_luaState, -3);
                // Pops the glue table so the stack height matches what it was on entry.
                LuaDLL.lua_pop(m_luaState, 1);
                return true;
            }

            LuaDLL.lua_pop(m_luaState, 1);
            return false;
        }
        #endregion
    }
}
