/*
 * Routes incoming named actions with parameter dictionaries to methods found by reflection, and
 * keeps lock-guarded registries of rooms and loads. HandleRequest first checks whether the action
 * is one of the manager's own commands or a member of the IAlexaRoom interface. ValidateCommand
 * then matches the supplied parameters against the method signature and converts them. Next,
 * either the static manager method runs directly, or the target room is found by its "room" or
 * "id" parameter and the method runs on that room. Outcomes are reported through
 * MessageManager.GenerateResponse with the transaction ID so the caller can pair each reply with
 * its request. The room registry and the load registry each have their own critical section, and
 * the load registry and load device list are always changed together under one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Crestron.SimplSharp;
using Crestron.SimplSharp.Reflection;
using MiriVia.Message_Management.Extensions;
using MiriVia.Connection_Manager;
using MiriVia.MessageManagement;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiriVia.Room
{
    /// <summary>
    /// Manager for all of the rooms registered with the system
    /// </summary>
    public static class AlexaRoomManager
    {
        private const string classname = "AlexaRoomManager";

        /// <summary>
        /// Adds or replaces the room stored under roomName, and a null or empty name is ignored.
        /// Keys are compared case-sensitively, so later lookups by the "room" parameter must match
        /// the registered spelling exactly.
        /// </summary>
        internal static void RegisterRoom(string roomName, AlexaRoom instance)
        {
            try
            {
                _RoomRegistryLock.Enter();
                if (!string.IsNullOrEmpty(roomName))
                    _RoomRegistry[roomName] = instance;
            }
            finally
            {
                _RoomRegistryLock.Leave();
            }
        }

        /// <summary>
        /// Removing an unknown name does nothing, and null or empty names are ignored.
        /// </summary>
        internal static void UnregisterRoom(string roomName)
        {
            try
            {
                _RoomRegistryLock.Enter();
                if (!string.IsNullOrEmpty(roomName))
                    _RoomRegistry.Remove(roomName);
            }
            finally
            {
                _RoomRegistryLock.Leave();
            }
        }

        /// <summary>
        /// Records which room owns a load and that load's device description under the same loadID,
        /// so the two dictionaries stay keyed alike. Nothing is stored when the ID is null or empty
        /// or the device is null, and an existing ID is overwritten.
        /// </summary>
        internal static void RegisterLoad(string loadID, AlexaRoom instance, Device loadDevice)
        {
            try
            {
                _LoadRegistryLock.Enter();
                if (!string.IsNullOrEmpty(loadID) && loadDevice != null)
                {
                    _LoadRegistry[loadID] = instance;
                    _LoadDeviceList[loadID] = loadDevice;
                }
            }
            finally
            {
                _LoadRegistryLock.Leave();
            }
        }

        /// <summary>
        /// Drops the load from both dictionaries together, keeping them in step with RegisterLoad.
        /// </summary>
        internal static void UnregisterLoad(string loadID)
        {
            try
            {
                _LoadRegistryLock.Enter();
                if (!string.IsNullOrEmpty(loadID))
                {
                    _LoadRegistry.Remove(loadID);
                    _LoadDeviceList.Remove(loadID);
                }
            }
            finally
            {
                _LoadRegistryLock.Leave();
            }
        }

        /// <summary>
        /// Entry point for a request. Manager commands are looked up on this class and run as
        /// static methods, and every other action is looked up on the IAlexaRoom interface and run
        /// on a room instance. Nothing is sent back for a null or empty action.
        /// </summary>
        internal static void HandleRequest(string action, Dictionary<string, object> parameters, long transactionID)
        {
            if (string.IsNullOrEmpty(action)) return; // Ignore messages with no request (Action))
            // Flattens parameters for the log, e.g. room=Kitchen and level=50 give "room:Kitchen,
            // level:50", and a null dictionary logs as empty.
            string paramStr = parameters != null ? string.Join(", ", parameters.Select(m => m.Key + ":" + m.Value).ToArray()) : string.Empty;
            ConnectionManager.WriteToLog(classname, "HandleRequest is processing request - Action: " + action + ", Parameters: " + paramStr);
            MethodInfo methodInfo;
            List<object> paramsToSend;
            Dictionary<string, object> validParameters;
            MemberInfo member;
            if (_RoomManagerCommands.Contains(action))
            {
                // If several members share the name, only the first one returned is used.
                member = _RoomManagerType.GetMember(action).FirstOrDefault();
                if (ValidateCommand(action, parameters, transactionID, member, out methodInfo, out paramsToSend, out validParameters))
                {
                    InvokeRoomManagerAction(action, transactionID, member, methodInfo, paramsToSend, validParameters);
                }
            }
            else
            {
                member = _AlexaRoomType.GetMember(action).FirstOrDefault();
                if (ValidateCommand(action, parameters, transactionID, member, out methodInfo, out paramsToSend, out validParameters))
                {
                    InvokeRoomAction(action, transactionID, member, methodInfo, paramsToSend, validParameters);
                }
            }
        }

        /// <summary>
        /// Returns false only after the error response has already been sent, so callers need to
        /// act only on true. Builds paramsToSend in the method's declared parameter order for
        /// Invoke. Builds validParameters from the same converted values keyed by name, which
        /// InvokeRoomAction uses to find the target room. Received parameters that the method does
        /// not name are ignored.
        /// </summary>
        private static bool ValidateCommand(string action, Dictionary<string, object> parameters, long transactionID, MemberInfo member, out MethodInfo methodInfo, out List<object> paramsToSend, out Dictionary<string, object> validParameters)
        {
            if (member == null)
            {
                // The NotSupported reply lists every interface member name plus the manager
                // commands, so the caller can see which actions are accepted.
                var availableActions = _AlexaRoomType.GetMembers().Select(x => x.Name).ToList();
                availableActions.AddRange(_RoomManagerCommands);
                ErrorLog.Notice("{0}: HandleRequest received an invalid action. Action:{1}", classname, action);
                ConnectionManager.WriteToLog(classname, "HandleRequest received an invalid action. Action:" + action);
                MessageManager.GenerateResponse(action, ResponseResultCode.NotSupported, availableActions, transactionID);
                methodInfo = null;
                paramsToSend = null;
                validParameters = null;
                return false;
            }

            methodInfo = member as MethodInfo;

            var methodParams = methodInfo.GetParameters();

            paramsToSend = new List<object>();
            validParameters = new Dictionary<string, object>();

            try
            {
                // Each declared parameter must be present under its exact name, and the first
                // missing or incompatible one ends validation.
                foreach (var param in methodParams)
                {
                    object parameter;
                    if (parameters.TryGetValue(param.Name, out parameter))
                    {
                        CType paramType = param.ParameterType;
                        var paramTypeReceived = parameter.GetType();
                        // A numeric value for an enum parameter is turned into that enum value,
                        // e.g. 2 becomes the enum value whose underlying number is 2.
                        if (paramType.IsAnEnum() && paramTypeReceived.IsANumber())
                        {
                            paramsToSend.Add(Enum.ToObject(paramType, parameter));
                            validParameters[param.Name] = Enum.ToObject(paramType, parameter);
                        }
                        else if (paramType.IsANumber() && paramTypeReceived.IsANumber())
                        {
                            // Numbers are converted to the declared numeric type, e.g. a received
                            // long 50 for an int parameter becomes int 50. A value too large for
                            // the target type makes ChangeType throw, and the catch below turns
                            // that into an InvalidParameter reply.
                            paramsToSend.Add(Convert.ChangeType(parameter, paramType, null));
                            validParameters[param.Name] = Convert.ChangeType(parameter, paramType, null);
                        }
                            // Check to make sure the parameter received is the same as the one required
                        else if (paramType.IsAssignableFrom(paramTypeReceived))
                        {
                            paramsToSend.Add(parameter);
                            validParameters[param.Name] = parameter;
                        }
                        else
                        {
                            // The InvalidParameter reply carries the names the method requires,
                            // while the log also shows the names that were received.
                            var requiredParameters = methodParams.Select(x => x.Name).ToArray();
                            var message = string.Format("{0}: HandleRequest received invalid parameters. Action:{1}, RequiredParams:{2}, ReceivedParams:{3}", classname, action, string.Join(", ", requiredParameters), string.Join(", ", parameters.Keys.ToArray()));
                            ErrorLog.Notice(message);
                            ConnectionManager.WriteToLog(classname, message);
                            MessageManager.GenerateResponse(action, ResponseResultCode.InvalidParameter, requiredParameters, transactionID);
                            return false;
                        }
                    }
                    else
                    {
                        // A missing parameter gets the same reply as a type mismatch, with the
                        // full list of required names.
                        var requiredParameters = methodParams.Select(x => x.Name).ToArray();
                        var message = string.Format("{0}: HandleRequest received invalid parameters. Action:{1}, RequiredParams:{2}, ReceivedParams:{3}", classname, action, string.Join(", ", requiredParameters), string.Join(", ", parameters.Keys.ToArray()));
                        ErrorLog.Notice(message);
                        ConnectionManager.WriteToLog(classname, message);
                        MessageManager.GenerateResponse(action, ResponseResultCode.InvalidParameter, requiredParameters, transactionID);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during conversion, such as an overflow or a null value, is logged
                // and answered as InvalidParameter instead of propagating to the caller.
                ErrorLog.Error("{0}: HandleRequest caught an exception while validating the request.  Exception {1}", classname, e.ToString());
                MessageManager.GenerateResponse(action, ResponseResultCode.InvalidParameter, methodParams.Select(x => x.Name).ToArray(), transactionID);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the room to act on. A non-empty "room" parameter is looked up in the room
        /// registry; otherwise an "id" parameter is looked up in the load registry. The matching
        /// AlexaRoom then runs the method. These keys exist in validParameters only when the method
        /// declares a parameter with that name.
        /// </summary>
        private static void InvokeRoomAction(string action, long transactionID, MemberInfo member, MethodInfo methodInfo, List<object> paramsToSend, Dictionary<string, object> validParameters)
        {
            AlexaRoom currentRoom = null;
            object room;
            if (validParameters.TryGetValue("room", out room))
            {
                string roomStr = (string)room;
                // An empty room name falls through to the id lookup below instead of being
                // reported as unknown.
                if (!string.IsNullOrEmpty(roomStr))
                {
                    try
                    {
                        // The lock is held across the method call, so other threads block on
                        // registering or removing rooms while the room handles the request.
                        _RoomRegistryLock.Enter();
                        if (_RoomRegistry.TryGetValue(roomStr, out currentRoom))
                        {
                            var result = (Result)methodInfo.Invoke(currentRoom, paramsToSend.ToArray());
                            // A null Result sends no reply here.
                            if (result != null) MessageManager.GenerateResponse(member.Name, result.ResultCode, result.Data, transactionID);
                        }
                        else
                        {
                            // An unknown room is answered as ParameterOutOfRange with the
                            // registered room names. Min and max are 0 because the accepted range
                            // is a set of strings.
                            var validValues = _RoomRegistry.Keys.ToArray();
                            var rangeValueType = new RangeValueTypes();
                            var rangeValueResult = CreateParameterOutOfRangeResult("room", rangeValueType.StringType, 0, 0, validValues);
                            MessageManager.GenerateResponse(member.Name, rangeValueResult.ResultCode, rangeValueResult.Data, transactionID);
                        }
                    }
                    finally
                    {
                        _RoomRegistryLock.Leave();
                    }

                    return;
                }
            }

            object id;
            if (validParameters.TryGetValue("id", out id))
            {
                string loadStr = (string)id;
                try
                {
                    // The load lock is held across the call for the same reason as the room lock
                    // above.
                    _LoadRegistryLock.Enter();
                    if (_LoadRegistry.TryGetValue(loadStr, out currentRoom))
                    {
                        var result = (Result)methodInfo.Invoke(currentRoom, paramsToSend.ToArray());
                        if (result != null) MessageManager.GenerateResponse(member.Name, result.ResultCode, result.Data, transactionID);
                    }
                    else
                    {
                        // As for rooms, but the reply lists the registered load IDs.
                        var validValues = _LoadRegistry.Keys.ToArray();
                        var rangeValueType = new RangeValueTypes();
                        var rangeValueResult = CreateParameterOutOfRangeResult("id", rangeValueType.StringType, 0, 0, validValues);
                        MessageManager.GenerateResponse(member.Name, rangeValueResult.ResultCode, rangeValueResult.Data, transactionID);
                    }
                }
                finally
                {
                    _LoadRegistryLock.Leave();
                }

                return;
            }

            // We never picked a valid id or room, so report a generic failure.
            MessageManager.GenerateResponse(action, ResponseResultCode.Fail, null, transactionID);
        }

        private static void InvokeRoomManagerAction(string action, long transactionID, MemberInfo member, MethodInfo methodInfo, List<object> paramsToSend, Dictionary<string, object> validParameters)
        {
            // Manager commands are static, so the invoke target is null. Unlike room actions, a
            // null Result here is answered with Fail.
            var result = (Result)methodInfo.Invoke(null, paramsToSend.ToArray());
            if (result != null) MessageManager.GenerateResponse(member.Name, result.ResultCode, result.Data, transactionID);
            else MessageManager.GenerateResponse(action, ResponseResultCode.Fail, null, transactionID);
        }

        /// <summary>
        /// Returns every registered load device, or only those whose Room matches the given name
        /// ignoring case (so "kitchen" matches "Kitchen"), under the "DeviceList" key.
        /// </summary>
        public static Result GetDeviceList(string room)
        {
            var dictionary = new Dictionary<string, object>();
            var result = new Result();
            try
            {
                _LoadRegistryLock.Enter();
                if (string.IsNullOrEmpty(room))
                {
                    dictionary["DeviceList"] = _LoadDeviceList.Values.ToList();
                }
                else
                {
                    dictionary["DeviceList"] = _LoadDeviceList.Values.Where(x => x.Room.ToLower() == room.ToLower()).ToList();
                }
                result.Data = dictionary;
                result.ResultCode = ResponseResultCode.Success;
            }
            finally
            {
                _LoadRegistryLock.Leave();
            }
            return result;
        }

        /// <summary>
        /// Returns the registered room names under "RoomList" as an array copied while the lock is
        /// held.
        /// </summary>
        public static Result GetRoomList()
        {
            var dictionary = new Dictionary<string, object>();
            var result = new Result();
            try
            {
                _RoomRegistryLock.Enter();
                dictionary["RoomList"] = _RoomRegistry.Keys.ToArray();
                result.Data = dictionary;
                result.ResultCode = ResponseResultCode.Success;
            }
            finally
            {
                _RoomRegistryLock.Leave();
            }
            return result;
        }

        /// <summary>
        /// Lists the four manager commands followed by the IAlexaRoom member names under
        /// "AvailableActions".
        /// </summary>
        public static Result GetCurrentlyAvailableActions()
        {
            var dictionary = new Dictionary<string, object>();
            var allValues = new List<string>();
            allValues.AddRange(_RoomManagerCommands);
            allValues.AddRange(_AlexaRoomType.GetMembers().Select(x => x.Name).ToArray());
            dictionary["AvailableActions"] = allValues;
            var result = new Result { Data = dictionary, ResultCode = ResponseResultCode.Success };
            return result;
        }

        /// <summary>
        /// Builds the same list as GetCurrentlyAvailableActions, but under the "SupportedActions"
        /// key.
        /// </summary>
        public static Result GetSupportedActions(long transactionID)
        {
            var dictionary = new Dictionary<string, object>();
            var allValues = new List<string>();
            allValues.AddRange(_RoomManagerCommands);
            allValues.AddRange(_AlexaRoomType.GetMembers().Select(x => x.Name).ToArray());
            dictionary["SupportedActions"] = allValues;
            var result = new Result { Data = dictionary, ResultCode = ResponseResultCode.Success };
            return result;
        }

        static void CreateAlias(string methodName, string parameterName, string oldValue, string newValue)
        {
        }

        /// <summary>
        /// Builds the ParameterOutOfRange payload used for unknown room or load keys, holding the
        /// parameter's name, range type, bounds and accepted values.
        /// </summary>
        static Result CreateParameterOutOfRangeResult(string parameterName, string rangeType, int minValue, int maxValue, string[] availableValues)
        {
            var dictionary = new Dictionary<string, object>();
            dictionary["ParameterName"] = parameterName;
            dictionary["RangeType"] = rangeType;
            dictionary["MinValue"] = minValue;
            dictionary["MaxValue"] = maxValue;
            dictionary["AvailableValues"] = availableValues;
            return new Result { ResultCode = ResponseResultCode.ParameterOutOfRange, Data = dictionary };
        }

        /// <summary>
        /// Guards _RoomRegistry, and is taken both by registration and by room lookups.
        /// </summary>
        private static CCriticalSection _RoomRegistryLock = new CCriticalSection();
        private static Dictionary<string, AlexaRoom> _RoomRegistry = new Dictionary<string, AlexaRoom>();

        /// <summary>
        /// One lock covers both load dictionaries, so a load's owner and its device are added and
        /// removed together.
        /// </summary>
        private static CCriticalSection _LoadRegistryLock = new CCriticalSection();
        private static Dictionary<string, AlexaRoom> _LoadRegistry = new Dictionary<string, AlexaRoom>();
        private static Dictionary<string, Device> _LoadDeviceList = new Dictionary<string, Device>();

        /// <summary>
        /// Room actions are resolved against the interface, so only its members can be requested on
        /// a room.
        /// </summary>
        private static CType _AlexaRoomType = typeof(IAlexaRoom);
        private static CType _RoomManagerType = typeof(AlexaRoomManager);
        /// <summary>
        /// Actions handled by this class itself. Each name must match a public static method here
        /// that returns Result, since HandleRequest finds it by name and invokes it with no
        /// instance.
        /// </summary>
        private static string[] _RoomManagerCommands = new[] { "GetDeviceList", "GetRoomList", "GetCurrentlyAvailableActions", "GetSupportedActions" };
    }
}
