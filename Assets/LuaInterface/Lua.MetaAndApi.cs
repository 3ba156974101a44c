/*
 * Lets Lua scripts read and drive C# objects held in userdata, and gives the Lua instance C#
 * wrappers over the native Lua API. Each object userdata holds a TemporaryIntPtrTable block, and
 * its m_varkey is resolved through GetTemporaryVar to the wrapped object and its Type. The static
 * metamethod callbacks find the owning Lua instance through m_luaInstance, keyed by the raw state
 * pointer. They then assign fields, properties or array slots, pick a method overload and invoke
 * it, convert the object to a string, compare two objects, or release the key in __GC. The
 * instance wrappers forward to LuaDLL on m_luaState, and the generic lua_setvar/lua_getvar helpers
 * move values between C# and globals or one or two levels of global tables, restoring the stack
 * height afterwards.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace LuaInterface{
    public partial class Lua{

        /// <summary>
        /// Assignment handler. The target at index 1 is either a Lua table or an object userdata,
        /// the key is at index 2 and the new value at index 3. Failures are caught and logged, and
        /// nothing is returned to Lua.
        /// </summary>
        private static int __NewIndex(nint luaState){
            // For a table, its raw "__name" field is pushed and joined with the key, so a table
            // named "Player" assigned key "hp" is passed on as "Player.hp"; the pushed name is
            // left on the stack.
            if(LuaTypes.LUA_TTABLE == LuaDLL.lua_type(luaState,1)){
                LuaDLL.lua_pushstring(luaState,"__name");
                LuaDLL.lua_rawget(luaState,1);
                return AccessMetaNewIndexFromLuaTbl(luaState,LuaDLL.lua_tostring(luaState,-1)+"."+LuaDLL.lua_tostring(luaState,2));
            }
            // Checked before the try so the array branch below only runs for numeric keys; a
            // string key on an array falls through to the field/property lookup.
            bool isnumber = LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(luaState,2);
            try{
                Lua lua = m_luaInstance[luaState];
                nint intptr = LuaDLL.lua_touserdata(luaState,1);
                // The userdata memory is read as a TemporaryIntPtrTable to get m_varkey, the key
                // under which the wrapped object is registered.
                Lua.TemporaryIntPtrTable ptr = (Lua.TemporaryIntPtrTable)Marshal.PtrToStructure(intptr,typeof(Lua.TemporaryIntPtrTable));
                object org = null;
                Type type = null;
                // GetTemporaryVar fills org and type; an unknown key throws, and the catch below
                // only logs it.
                if(!lua.GetTemporaryVar(ptr.m_varkey,ref org,ref type))
                    throw new ArgumentException("Object is invalid",LuaDLL.lua_tostring(luaState,2));
                // For an array, the key is truncated to an int and the value is converted to the
                // runtime type of the element already at that index, or to the array's element
                // type when that slot is empty. An index outside the array
                // throws, and the error is logged.
                if(org is Array && isnumber){
                    // The cast truncates toward zero, so 2.7 becomes 2, and the Lua key is used
                    // directly as the .NET index: key 1 addresses the second element.
                    int index = (int)LuaDLL.lua_tonumber(luaState,2);
                    Array array = (Array)org;
                    object current = array.GetValue(index);
                    Type type1 = current != null ? current.GetType() : array.GetType().GetElementType();
                    object value = GetValueFromLuaStack(luaState,3,lua,type1);
                    // A value that is not already an instance of the target type goes through
                    // Convert.ChangeType, which throws for types without an IConvertible
                    // conversion.
                    array.SetValue(type1.IsInstanceOfType(value) ? value : Convert.ChangeType(value,type1),index);
                    return 0;
                }
                string fieldname = LuaDLL.lua_tostring(luaState,2);
                // Fields are tried first, including non-public and static ones; FlattenHierarchy
                // adds public and protected statics inherited from base classes.
                System.Reflection.FieldInfo fieldinfo = type.GetField(fieldname,System.Reflection.BindingFlags.Public
                    |System.Reflection.BindingFlags.NonPublic
                    |System.Reflection.BindingFlags.Static
                    |System.Reflection.BindingFlags.Instance
                    |System.Reflection.BindingFlags.FlattenHierarchy);
                // The property fallback omits FlattenHierarchy. If the name matches neither a
                // field nor a property, pinfo is null and the call below throws, which the catch
                // logs.
                if(fieldinfo == null){
                    System.Reflection.PropertyInfo pinfo = type.GetProperty(fieldname,System.Reflection.BindingFlags.Public
                        |System.Reflection.BindingFlags.NonPublic
                        |System.Reflection.BindingFlags.Static
                        |System.Reflection.BindingFlags.Instance);
                    // The null index argument sets a non-indexed property; a static property
                    // ignores org.
                    pinfo.SetValue(org,GetValueFromLuaStack(luaState,3,lua,pinfo.PropertyType),null);
                }else{
                    fieldinfo.SetValue(org,GetValueFromLuaStack(luaState,3,lua,fieldinfo.FieldType));
                }
            }catch(Exception ex){
                Debug2.Log(ex.ToString() + "::set fieldname::" + LuaDLL.lua_tostring(luaState,2));
            }
            // Zero results on every path, including errors, so Lua sees no return value from an
            // assignment.
            return 0;
        }
        /// <summary>
        /// Collection handler: removes the userdata's m_varkey entry from the temporary-variable
        /// store. Non-userdata values and failures are ignored.
        /// </summary>
        private static int __GC(nint luaState){
            if(LuaTypes.LUA_TUSERDATA != LuaDLL.lua_type(luaState,1))
                return 0;
            try{
                Lua lua = m_luaInstance[luaState];
                nint intptr = LuaDLL.lua_touserdata(luaState,1);
                Lua.TemporaryIntPtrTable ptr = (Lua.TemporaryIntPtrTable)Marshal.PtrToStructure(intptr,typeof(Lua.TemporaryIntPtrTable));
                lua.DelTemporaryVar(ptr.m_varkey);
            }catch(Exception ex){
                Debug2.Log(ex.ToString());
            }
            return 0;
        }
        /// <summary>
        /// Picks an overload of methodname whose parameter count equals the number of Lua values
        /// from startIndex to endIndex inclusive. Each parameter must pass CompareTypeFromLuaStack
        /// at the matching stack slot, and the first method in GetMethods order that passes
        /// everything wins; null means none fit.
        /// </summary>
        private static System.Reflection.MethodInfo GetMethod(nint luaState,Lua lua,string methodname,Type type,
            int startIndex,int endIndex, System.Reflection.BindingFlags bFlag){
            System.Reflection.MethodInfo[] m_ary = type.GetMethods(bFlag);
            if(m_ary == null)
                return null;
            // Inclusive range: startIndex 3 and endIndex 5 give 3 arguments, while endIndex 2
            // gives 0, so only parameterless overloads match.
            int parmsCount = endIndex - startIndex + 1; // +1 !!
            for(int i =0;i<m_ary.Length;i++){
                if(methodname != m_ary[i].Name)
                    continue;
                System.Reflection.ParameterInfo[] parminfo = m_ary[i].GetParameters();
                if(parmsCount != parminfo.Length)
                    continue;
                int j =0;
                for(; j < parmsCount; j ++){
                    if(false == CompareTypeFromLuaStack(luaState,lua,startIndex + j,parminfo[j].ParameterType))
                        break;
                }
                // j reaches parmsCount only when no parameter broke the loop, meaning every
                // argument was accepted.
                if(j == parmsCount){
                    return m_ary[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Method-call handler. Index 1 is the object userdata, index 2 the method name and indexes
        /// 3 to top the arguments. The return value is the number of results pushed, or 0 when the
        /// method is void or the call fails.
        /// </summary>
        private static int __CALL(nint luaState){
            if(LuaTypes.LUA_TUSERDATA != LuaDLL.lua_type(luaState,1))
                return 0;
            // Read before the try so the catch can name the method in its error text.
            string methodname = LuaDLL.lua_tostring(luaState,2);
            Lua lua = null;
            try{
                // Assigned inside the try; the catch tests it for null before using the error
                // reporter.
                lua = m_luaInstance[luaState];
                nint intptr = LuaDLL.lua_touserdata(luaState,1);
                Lua.TemporaryIntPtrTable ptr = (Lua.TemporaryIntPtrTable)Marshal.PtrToStructure(intptr,typeof(Lua.TemporaryIntPtrTable));
                object org = null;
                Type type = null;
                if(!lua.GetTemporaryVar(ptr.m_varkey,ref org,ref type))
                    throw new ArgumentException("Object is invalid",methodname);
                // Arguments run from index 3 to the current top, so GetMethod only accepts
                // overloads whose parameter count equals the number of Lua arguments.
                System.Reflection.MethodInfo minfo = GetMethod(luaState,lua,methodname,type,3,LuaDLL.lua_gettop(luaState),
                    System.Reflection.BindingFlags.Public
                    |System.Reflection.BindingFlags.NonPublic
                    |System.Reflection.BindingFlags.Static
                    |System.Reflection.BindingFlags.Instance
                    |System.Reflection.BindingFlags.FlattenHierarchy);
                if(minfo == null){ // method id not found
                    throw new ArgumentException("method id not :: " + methodname,methodname);
                }
                System.Reflection.ParameterInfo[] parms = minfo.GetParameters();
                if(0 < parms.Length){
                    // Top minus the object and name slots: a top of 5 gives 3 arguments, read from
                    // indexes 3, 4 and 5. The count is taken from this instance's own state
                    // through lua.lua_gettop().
                    int count = lua.lua_gettop() - 2;// for lua index start from 1, argv[0] == object
                    object[] argvs = new object[count];
                    for(int i = 0;i < count;i++){
                        // Each argument is converted to the declared type of the matching
                        // parameter of the chosen overload.
                        argvs[i] = GetValueFromLuaStack(luaState, 3 + i, lua, parms[i].ParameterType);
                    }
                    if(minfo.ReturnType != typeof(void)){
                        // PutValueFromLuaStack pushes the result, and its return value becomes the
                        // result count Lua receives.
                        return PutValueFromLuaStack(luaState,minfo.Invoke(org,argvs),lua,minfo.ReturnType,true);
                    }else{
                        minfo.Invoke(org,argvs);
                    }
                }else{
                    // Parameterless methods are invoked with a null argument array; static methods
                    // ignore org.
                    if(minfo.ReturnType != typeof(void)){
                        return PutValueFromLuaStack(luaState,minfo.Invoke(org,null),lua,minfo.ReturnType,true);
                    }else{
                        minfo.Invoke(org,null);
                    }
                }
            }catch(Exception ex){
                // Exceptions thrown inside the invoked method arrive wrapped in
                // TargetInvocationException, so ex.ToString() includes the inner exception.
                string error = ex.ToString() + "::call function name::" + methodname;
                if(lua != null && lua.m_luaErrorReport != null)
                    lua.m_luaErrorReport(error);
                Debug2.Log(error);
            }
            return 0;
        }
        /// <summary>
        /// Converts an object userdata to a Lua string and returns 1, or 0 with nothing pushed for
        /// non-userdata or on failure.
        /// </summary>
        private static int __TOSTRING(nint luaState){
            if(LuaTypes.LUA_TUSERDATA != LuaDLL.lua_type(luaState,1))
                return 0;
            try{
                Lua lua = m_luaInstance[luaState];
                nint intptr = LuaDLL.lua_touserdata(luaState,1);
                Lua.TemporaryIntPtrTable ptr = (Lua.TemporaryIntPtrTable)Marshal.PtrToStructure(intptr,typeof(Lua.TemporaryIntPtrTable));
                object org = null;
                Type type = null;
                if(!lua.GetTemporaryVar(ptr.m_varkey,ref org,ref type))
                    throw new ArgumentException("Object is invalid");
                // A byte[] is pushed with an explicit length so its raw bytes, including zero
                // bytes, become the Lua string unchanged.
                if(org != null && type == typeof(byte[])) // bytes
                {
                    byte[] tmpBytes = (byte[])org;
                  LuaDLL.lua_pushlstring(luaState,tmpBytes,tmpBytes.Length);
                    return 1;
                }
                // A registered null object prints as its Type followed by "::null"; any other
                // object uses its ToString.
                if(org == null)
                    LuaDLL.lua_pushstring(luaState,type.ToString()+"::null");
                else
                    LuaDLL.lua_pushstring(luaState,org.ToString());
                return 1;
            }catch(Exception ex){
                Debug2.Log(ex.ToString() + "::tostring");
            }
            return 0;
        }
        /// <summary>
        /// Equality handler: always pushes exactly one boolean and returns 1. It is false unless
        /// both operands are object userdata that resolve to the same C# instance.
        /// </summary>
        private static int __EQ(nint luaState){
            if(LuaTypes.LUA_TUSERDATA != LuaDLL.lua_type(luaState,1)
                || LuaTypes.LUA_TUSERDATA != LuaDLL.lua_type(luaState,2)){
                LuaDLL.lua_pushboolean(luaState,false);
                return 1;
            }
            try{
                Lua lua = m_luaInstance[luaState];
                nint intptr1 = LuaDLL.lua_touserdata(luaState,1);
                Lua.TemporaryIntPtrTable ptr1 = (Lua.TemporaryIntPtrTable)Marshal.PtrToStructure(intptr1,typeof(Lua.TemporaryIntPtrTable));
                nint intptr2 = LuaDLL.lua_touserdata(luaState,2);
                Lua.TemporaryIntPtrTable ptr2 = (Lua.TemporaryIntPtrTable)Marshal.PtrToStructure(intptr2,typeof(Lua.TemporaryIntPtrTable));
                object org1 = null;
                Type type1 = null;
                if(!lua.GetTemporaryVar(ptr1.m_varkey,ref org1,ref type1))
                    throw new ArgumentException("Object is invalid");
                object org2 = null;
                Type type2 = null;
                if(!lua.GetTemporaryVar(ptr2.m_varkey,ref org2,ref type2))
                    throw new ArgumentException("Object is invalid");
                // The operands are typed as object, so == compares references: two separate boxes
                // of the same value type compare unequal.
                LuaDLL.lua_pushboolean(luaState,org1 == org2);
            }catch(Exception ex){
                Debug2.Log(ex.ToString() + "::eq");
                // Lookup or read failures give false rather than raising a Lua error.
                LuaDLL.lua_pushboolean(luaState,false);
            }
            return 1;
        }
        /// <summary>
        /// Takes the error message at the stack top, prefixes it with "Lua Error :: ", logs it and
        /// passes it to m_luaErrorReport when one is set. Every exception is swallowed and nothing
        /// is returned to Lua.
        /// </summary>
        public static int LuaErrorFunction(nint luaState){
            try{
                string LuaError = "Lua Error :: " + LuaDLL.lua_tostring(luaState,-1);
                Debug2.Log(LuaError);
                Lua lua = m_luaInstance[luaState];
                if(lua.m_luaErrorReport != null)
                    lua.m_luaErrorReport(LuaError);
            }catch(Exception){
            }
            return 0;
        }
        public static int LuaRawBindFunction(nint luaState){  // to 1st is c# object,2nd is argv
            // Upvalue 1 of the bound closure holds a number, converted to int and passed to
            // CallFromLuaTbl as the identifier of the call to run.
            return CallFromLuaTbl(luaState,Convert.ToInt32(LuaDLL.lua_tonumber(luaState,LuaDLL.lua_upvalueindex(1))));
        }
        public int lua_gc(LuaGCOptions what,int data){
            // The wrappers below forward to LuaDLL with this instance's m_luaState and add no
            // checks of their own.
            return LuaDLL.lua_gc(m_luaState,what,data);
        }
        public string lua_typename(LuaTypes type){
            return LuaDLL.lua_typename(m_luaState,type);
        }
        public string luaL_typename(int stackPos){
            return LuaDLL.lua_typename(m_luaState,LuaDLL.lua_type(m_luaState,stackPos));
        }
        public void luaL_error(string message){
            LuaDLL.luaL_error(m_luaState,message);
        }
        public string luaL_gsub(string str, string pattern, string replacement){
            return LuaDLL.luaL_gsub(m_luaState,str,pattern,replacement);
        }
        public bool lua_isfunction(int stackPos){
            return LuaDLL.lua_isfunction(m_luaState,stackPos);
        }
        public bool lua_islightuserdata(int stackPos){
            return LuaDLL.lua_islightuserdata(m_luaState,stackPos);
        }
        public bool lua_istable(int stackPos){
            return LuaDLL.lua_istable(m_luaState,stackPos);
        }
        public int lua_isuserdata(int stackPos){
            return LuaDLL.lua_isuserdata(m_luaState,stackPos);
        }
        public int lua_lessthan(int stackPos1,int stackPos2){
            // Less-than and equality are both routed through lua_compare with the matching
            // LuaCompareOp.
            return LuaDLL.lua_compare(m_luaState,stackPos1,stackPos2,LuaCompareOp.LUA_OPLT);
        }
        public int lua_rawequal(int stackPos1,int stackPos2){
            return LuaDLL.lua_rawequal(m_luaState,stackPos1,stackPos2);
        }
        public void lua_setfield(int stackPos,string name){
            LuaDLL.lua_setfield(m_luaState,stackPos,name);
        }
        public int luaL_callmeta(int stackPos,string name){
            return LuaDLL.luaL_callmeta(m_luaState,stackPos,name);
        }
        public nint luaL_newstate(){
            // Unlike the other wrappers, this and lua_open create a new state and do not touch
            // m_luaState.
            return LuaDLL.luaL_newstate();
        }
        public nint lua_open(){
            return LuaDLL.lua_open();
        }
        public void lua_close(){
            LuaDLL.lua_close(m_luaState);
        }
        public void luaL_openlibs(){
            LuaDLL.luaL_openlibs(m_luaState);
        }
        public int lua_objlen(int stackPos){
            // Raw length: metamethods such as __len are bypassed.
            return LuaDLL.lua_rawlen(m_luaState,stackPos);
        }
        public int lua_strlen(int stackPos){
            return LuaDLL.lua_strlen(m_luaState,stackPos);
        }
        public int luaL_dostring(string chunk){
            return LuaDLL.luaL_dostring(m_luaState,chunk);
        }
        public int lua_dostring(string chunk){
            // Saves the stack height so any values the failed chunk leaves behind can be removed.
            int top = LuaDLL.lua_gettop(m_luaState);
            int err = LuaDLL.lua_dostring(m_luaState,chunk);
            if(0 != err){
                // On failure the message at the top goes to the string overload of
                // LuaErrorFunction. The stack is then popped back to the saved height; with a top
                // of 2 and the message at 3, one value is popped.
                LuaErrorFunction("Lua Error :: " + LuaDLL.lua_tostring(m_luaState,-1));
                int newtop = LuaDLL.lua_gettop(m_luaState);
                LuaDLL.lua_pop(m_luaState,newtop - top);
            }
            return err;
        }
        public int lua_dobuffer(byte[] chunk,string name){
            // Same error handling as lua_dostring, for a chunk given as bytes with a chunk name.
            int top = LuaDLL.lua_gettop(m_luaState);
            int err = LuaDLL.lua_dobuffer(m_luaState,chunk,name);
            if(0 != err){
                LuaErrorFunction("Lua Error :: " + LuaDLL.lua_tostring(m_luaState,-1));
                int newtop = LuaDLL.lua_gettop(m_luaState);
                LuaDLL.lua_pop(m_luaState,newtop - top);
            }
            return err;
        }
        public void lua_createtable(int narr,int nrec){
            LuaDLL.lua_createtable(m_luaState,narr,nrec);
        }
        public void lua_newtable(){
            LuaDLL.lua_newtable(m_luaState);
        }
        public int luaL_dofile(string fileName){
            return LuaDLL.luaL_dofile(m_luaState,fileName);
        }
        public void lua_getglobal(string name){
            LuaDLL.lua_getglobal(m_luaState,name);
        }
        public void lua_setglobal(string name){
            LuaDLL.lua_setglobal(m_luaState,name);
        }
        public void lua_settop(int newTop){
            LuaDLL.lua_settop(m_luaState,newTop);
        }
        public void lua_pop(int amount){
            LuaDLL.lua_pop(m_luaState,amount);
        }
        public void lua_insert(int newTop){
            LuaDLL.lua_insert(m_luaState,newTop);
        }
        public void lua_remove(int index){
            LuaDLL.lua_remove(m_luaState,index);
        }
        public void lua_gettable(int index){
            LuaDLL.lua_gettable(m_luaState,index);
        }
        public void lua_rawget(int index){
            LuaDLL.lua_rawget(m_luaState,index);
        }
        public void lua_settable(int index){
            LuaDLL.lua_settable(m_luaState,index);
        }
        public void lua_rawset(int index){
            LuaDLL.lua_rawset(m_luaState,index);
        }
        public void lua_setmetatable(int objIndex){
            LuaDLL.lua_setmetatable(m_luaState,objIndex);
        }
        public int lua_getmetatable(int objIndex){
            return LuaDLL.lua_getmetatable(m_luaState,objIndex);
        }
        public int lua_equal(int index1,int index2){
            return LuaDLL.lua_compare(m_luaState,index1,index2,LuaCompareOp.LUA_OPEQ);
        }
        public void lua_pushvalue(int index){
            LuaDLL.lua_pushvalue(m_luaState,index);
        }
        public void lua_replace(int index){
            LuaDLL.lua_replace(m_luaState,index);
        }
        public int lua_gettop(){
            return LuaDLL.lua_gettop(m_luaState);
        }
        public LuaTypes lua_type(int index){
            return LuaDLL.lua_type(m_luaState,index);
        }
        public bool lua_isnil(int index){
            return LuaDLL.lua_isnil(m_luaState,index);
        }
        public bool lua_isnumber(int index){
            return LuaDLL.lua_isnumber(m_luaState,index);
        }
        public bool lua_isboolean(int index){
            return LuaDLL.lua_isboolean(m_luaState,index);
        }
        public int luaL_ref(int registryIndex){
            return LuaDLL.luaL_ref(m_luaState,registryIndex);
        }
        public void lua_rawgeti(int tableIndex, int index){
            LuaDLL.lua_rawgeti(m_luaState,tableIndex,index);
        }
        public void lua_rawseti(int tableIndex, int index){
            LuaDLL.lua_rawseti(m_luaState,tableIndex,index);
        }
        public nint lua_newuserdata(int size){
            return LuaDLL.lua_newuserdata(m_luaState,size);
        }
        public nint lua_touserdata(int index){
            return LuaDLL.lua_touserdata(m_luaState,index);
        }
        public void luaL_unref(int registryIndex,int reference){
            LuaDLL.luaL_unref(m_luaState,registryIndex,reference);
        }
        public bool lua_isstring(int index){
            return LuaDLL.lua_isstring(m_luaState,index);
        }
        public bool lua_iscfunction(int index){
            return LuaDLL.lua_iscfunction(m_luaState,index);
        }
        public void lua_pushnil(){
            LuaDLL.lua_pushnil(m_luaState);
        }
        public int lua_call(int nArgs, int nResults){
            // Passing a zero context and no continuation function makes lua_callk behave as a
            // plain call.
            return LuaDLL.lua_callk(m_luaState,nArgs,nResults,0,IntPtr.Zero);
        }
        public int lua_pcall(int nArgs, int nResults, int errfunc){
            return LuaDLL.lua_pcall(m_luaState,nArgs,nResults,errfunc);
        }
        public nint lua_tocfunction(int index){
            return LuaDLL.lua_tocfunction(m_luaState,index);
        }
        public double lua_tonumber(int index){
            return LuaDLL.lua_tonumber(m_luaState,index);
        }
        public bool lua_toboolean(int index){
            return LuaDLL.lua_toboolean(m_luaState,index);
        }
        public nint lua_tolstring(int index,out int strLen){
            return LuaDLL.lua_tolstring(m_luaState,index,out strLen);
        }
        public string lua_tostring(int index){
            return LuaDLL.lua_tostring(m_luaState,index);
        }
        public void lua_atpanic(LuaFunctionCallback panicf){
            LuaDLL.lua_atpanic(m_luaState,panicf);
        }
        public void lua_pushnumber(double number){
            LuaDLL.lua_pushnumber(m_luaState,number);
        }
        public void lua_pushboolean(bool value){
            LuaDLL.lua_pushboolean(m_luaState,value);
        }
        public void lua_pushlstring(byte[] str, int size){
            LuaDLL.lua_pushlstring(m_luaState,str,size);
        }
        public void lua_pushstring(string str){
            LuaDLL.lua_pushstring(m_luaState,str);
        }
        public int luaL_newmetatable(string meta){
            return LuaDLL.luaL_newmetatable(m_luaState,meta);
        }
        public void lua_getfield(int stackPos,string meta){
            LuaDLL.lua_getfield(m_luaState,stackPos,meta);
        }
        public nint luaL_checkudata(int stackPos,string meta){
            return LuaDLL.luaL_checkudata(m_luaState,stackPos,meta);
        }
        public bool luaL_getmetafield(int stackPos,string field){
            return LuaDLL.luaL_getmetafield(m_luaState,stackPos,field);
        }
        public int lua_load(LuaChunkReader chunkReader, ref ReaderInfo data, string chunkName){
            return LuaDLL.lua_load(m_luaState,chunkReader,ref data, chunkName);
        }
        public int luaL_loadbuffer(byte[] buff, int size, string name){
            // A null mode lets luaL_loadbufferx accept both text and precompiled chunks; lua_load
            // and luaL_loadfile forward in the same way.
            return LuaDLL.luaL_loadbufferx(m_luaState,buff,size,name,null);
        }
        public int luaL_loadfile(string filename){
            return LuaDLL.luaL_loadfilex(m_luaState,filename,null);
        }
        public void lua_error(){
            LuaDLL.lua_error(m_luaState);
        }
        public bool lua_checkstack(int extra){
            return LuaDLL.lua_checkstack(m_luaState,extra);
        }
        public int lua_next(int index){
            return LuaDLL.lua_next(m_luaState,index);
        }
        public void lua_pushlightuserdata(nint udata){
            LuaDLL.lua_pushlightuserdata(m_luaState,udata);
        }
        public void lua_register(string strName, LuaCSFunction fn){
            LuaDLL.lua_register(m_luaState,strName,fn);
        }
        public void lua_setvar<R>(string strName,R r){
            // Pushes r and sets it as global strName. A zero return means nothing was pushed, so
            // the global is left untouched instead of being assigned from whatever value is on the
            // stack.
            int top = PutValueFromLuaStack(m_luaState,r,this,true);
            if(top == 0)
                return;
            LuaDLL.lua_setglobal(m_luaState, strName);
        }
        public void lua_getvar<R>(string strName,ref R r){
            // Pushes the global, converts it to R and pops it again so the stack height is
            // unchanged.
            LuaDLL.lua_getglobal(m_luaState,strName);
            r = (R)GetValueFromLuaStack<R>(m_luaState,-1,this);
            LuaDLL.lua_pop(m_luaState,1);
        }
        /// <summary>
        /// Sets strTable[p] = r with raw access, bypassing metamethods. It returns false, with the
        /// stack restored to its starting height, when the global is not a table, the key type is
        /// not supported, or r could not be pushed.
        /// </summary>
        public bool lua_setvar<P,R>(string strTable, P p, R r){
            int top = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_getglobal(m_luaState,strTable);
            if(false == LuaDLL.lua_istable(m_luaState,-1)){
                LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                return false;
            }
            // Kept as an absolute index so the key and value pushed later do not shift it.
            int tableidx = LuaDLL.lua_gettop(m_luaState);
            if(typeof(P) == typeof(string)){
                LuaDLL.lua_pushstring(m_luaState,Convert.ToString(p));
                if(0 == PutValueFromLuaStack(m_luaState,r,this,true)){
                    LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                    return false;
                }
                LuaDLL.lua_rawset(m_luaState,tableidx);
            }else if(typeof(P) == typeof(char)
                   || typeof(P) == typeof(sbyte)
                   || typeof(P) == typeof(byte)
                   || typeof(P) == typeof(short)
                   || typeof(P) == typeof(ushort)
                   || typeof(P) == typeof(int)
                   || typeof(P) == typeof(uint)
                   || typeof(P) == typeof(long)
                   || typeof(P) == typeof(float)
                   || typeof(P) == typeof(ulong)
                   || typeof(P) == typeof(Int16)     //short
                   || typeof(P) == typeof(Int32)     //int
                   || typeof(P) == typeof(UInt16)     //ushort
                   || typeof(P) == typeof(UInt32)     //uint
                   || typeof(P) == typeof(Decimal)
                   || typeof(P) == typeof(double))
            {
                // Numeric keys become int through Convert.ToInt32, which rounds floats to the
                // nearest even integer (2.5 gives 2, 3.5 gives 4) and throws OverflowException
                // when out of range. A char key uses its code point.
                int val = Convert.ToInt32(p);
                if(0 == PutValueFromLuaStack(m_luaState,r,this,true)){
                    LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                    return false;
                }
                // lua_rawseti pops the value pushed above; the final pop then removes the table.
                LuaDLL.lua_rawseti(m_luaState,tableidx,val);
            }else{
                LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                return false;
            }
            LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
            return true;
        }
        /// <summary>
        /// Sets strTable[p1][p2] = r, for example ("cfg", "audio", 3, 0.5) writes cfg.audio[3] =
        /// 0.5. Both levels use raw access, the first level must already hold a table, and every
        /// exit pops back to the starting height.
        /// </summary>
        public bool lua_setvar<P1,P2,R>(string strTable, P1 p1, P2 p2, R r){
            int top = LuaDLL.lua_gettop(m_luaState);
            LuaDLL.lua_getglobal(m_luaState,strTable);
            if(LuaDLL.lua_istable(m_luaState,-1) == false){
                LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                return false;
            }
            int tableidx = LuaDLL.lua_gettop(m_luaState);
            if(typeof(P1) == typeof(string)){
                LuaDLL.lua_pushstring(m_luaState,Convert.ToString(p1));
                // The inner value is fetched raw and tableidx moves to it, so the outer table
                // stays below it on the stack until the final pop.
                LuaDLL.lua_rawget(m_luaState,tableidx);
                tableidx = LuaDLL.lua_gettop(m_luaState);
            }else if(typeof(P1) == typeof(char)
                     || typeof(P1) == typeof(sbyte)
                     || typeof(P1) == typeof(byte)
                     || typeof(P1) == typeof(short)
                     || typeof(P1) == typeof(ushort)
                     || typeof(P1) == typeof(int)
                     || typeof(P1) == typeof(uint)
                     || typeof(P1) == typeof(long)
                     || typeof(P1) == typeof(float)
                     || typeof(P1) == typeof(ulong)
                     || typeof(P1) == typeof(Int16)     //short
                     || typeof(P1) == typeof(Int32)     //int
                     || typeof(P1) == typeof(UInt16)     //ushort
                     || typeof(P1) == typeof(UInt32)     //uint
                     || typeof(P1) == typeof(Decimal)
                     || typeof(P1) == typeof(double))
            {
                // Same int conversion as the single-level version: rounding to even for
                // floating-point keys and OverflowException when out of range.
                int val = Convert.ToInt32(p1);
                LuaDLL.lua_rawgeti(m_luaState,tableidx,val);
                tableidx = LuaDLL.lua_gettop(m_luaState);
            }else{
                LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                return false;
            }
            // The first-level entry may be nil or a non-table; in that case nothing is written.
            if(LuaDLL.lua_istable(m_luaState,tableidx) == false){
                LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                return false;
            }
            if(typeof(P2) == typeof(string)){
                LuaDLL.lua_pushstring(m_luaState,Convert.ToString(p2));
                if(0 == PutValueFromLuaStack(m_luaState,r,this,true)){
                    LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                    return false;
                }
                LuaDLL.lua_rawset(m_luaState,tableidx);
            }else if(typeof(P2) == typeof(char)
                     || typeof(P2) == typeof(sbyte)
                     || typeof(P2) == typeof(byte)
                     || typeof(P2) == typeof(short)
                     || typeof(P2) == typeof(ushort)
                     || typeof(P2) == typeof(int)
                     || typeof(P2) == typeof(uint)
                     || typeof(P2) == typeof(long)
                     || typeof(P2) == typeof(float)
                     || typeof(P2) == typeof(ulong)
                     || typeof(P2) == typeof(Int16)     //short
                     || typeof(P2) == typeof(Int32)     //int
                     || typeof(P2) == typeof(UInt16)     //ushort
                     || typeof(P2) == typeof(UInt32)     //uint
                     || typeof(P2) == typeof(Decimal)
                     || typeof(P2) == typeof(double))
            {
                int val = Convert.ToInt32(p2);
                if(0 == PutValueFromLuaStack(m_luaState,r,this,true)){
                    LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                    return false;
                }
                LuaDLL.lua_rawseti(m_luaState,tableidx,val);
            }else{
                LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
                return false;
            }
            // Pops both the outer and inner tables left on the stack.
            LuaDLL.lua_pop(m_luaState,LuaDLL.lua_gettop(m_luaState) - top);
            return true;
        }
    }
}
