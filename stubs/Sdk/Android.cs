// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass), headless; not the real
// engine. There is no Java VM: calls are logged and return default values (the game takes the editor branch).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[android] " + className + "." + methodName + " (no Java VM)");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("[android] " + className + "." + methodName + " (no Java VM)");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Debug.Log("[android] " + className + "." + methodName + " (no Java VM)");
            return default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Debug.Log("[android] " + className + "." + fieldName + " (no Java VM)");
            return default(FieldType);
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val)
        {
            Debug.Log("[android] " + className + "." + fieldName + " = " + val + " (no Java VM)");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
