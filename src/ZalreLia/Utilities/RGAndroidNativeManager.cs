/*
 * Implements AndroidNativeManager's call hooks with Unity's AndroidJavaClass and
 * AndroidJavaObject, creating a wrapper for each call and disposing it afterwards. Initilize makes
 * one instance and hands it to AndroidNativeManager.SetInstance. The CallMethod overloads let Java
 * exceptions propagate. The CallStaticMethod overloads and the static field helpers catch and log
 * them, then return default or null.
 */
using ZalreLia.Location;
using System;
using UnityEngine;

namespace ZalreLia.Utilities
{
    public class RGAndroidNativeManager : AndroidNativeManager
    {
        static RGAndroidNativeManager _instance;

        /// <summary>
        /// Private, so instances come only from Initilize.
        /// </summary>
        RGAndroidNativeManager() { }

        public static void Initilize()
        {
            if (_instance == null)
            {
                _instance = new RGAndroidNativeManager();
            }
            // SetInstance runs on every call and registers the same object again.
            AndroidNativeManager.SetInstance(_instance);
        }

        protected override ReturnType CallMethod<ReturnType>(string className, string methodName, object[] parameters)
        {
            AndroidJavaObject j = new AndroidJavaClass(className);
            // The result is read before Dispose, so only the class wrapper is released.
            var returnObj = j.CallStatic<ReturnType>(methodName, parameters);
            j.Dispose();
            return returnObj;
        }

        protected override void CallMethod(string className, string methodName, object[] parameters)
        {
            AndroidJavaObject j = new AndroidJavaClass(className);
            j.CallStatic(methodName, parameters);
            j.Dispose();
        }

        protected override void CallStaticMethod(string className, string methodName, object[] parameters)
        {
            try
            {
                AndroidJavaObject j = new AndroidJavaObject(className);
                j.CallStatic(methodName, parameters);
                j.Dispose();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        protected override ReturnType CallStaticMethod<ReturnType>(string className, string methodName, object[] parameters)
        {
            try
            {
                AndroidJavaObject j = new AndroidJavaClass(className);
                var returnObj = j.CallStatic<ReturnType>(methodName, parameters);
                j.Dispose();
                return returnObj;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            // Reached only after an exception; it gives null for reference types and zero or false
            // for value types.
            return default(ReturnType);
        }

        protected override object GetAndroidJavaObjectStatic(string className, string variableName)
        {
            try
            {
                AndroidJavaClass j = new AndroidJavaClass(className);

                if (j != null)
                {
                    // The returned AndroidJavaObject is not disposed here, so the caller holds it.
                    object value = j.GetStatic<AndroidJavaObject>(variableName);
                    j.Dispose();
                    return value;
                }

            }
            catch (Exception e)
            {
                ZalreLiaLogs.LogError(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Errors are logged by message only, and the write does not take place.
        /// </summary>
        protected override void SetAndroidVariableStatic<Type>(string className, string variableName, Type value)
        {
            try
            {
                AndroidJavaClass j = new AndroidJavaClass(className);

                if (j != null)
                {
                    j.SetStatic<Type>(variableName, value);
                    j.Dispose();
                }
            }
            catch (Exception e)
            {
                ZalreLiaLogs.LogError(e.Message);
            }
        }
    }
}
