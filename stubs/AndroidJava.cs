// Stand-in for Unity's bridge to Java: AndroidJavaClass reaches, by reflection, the static members
// of the stand-in class in this assembly whose full name is the Java class name (see Android.cs).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose()
        {
            // the stand-in holds no Java reference to free
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type mClass;

        public AndroidJavaClass(string className)
        {
            this.mClass = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            this.mClass.GetMethod(methodName).Invoke(null, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)this.mClass.GetMethod(methodName).Invoke(null, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)this.mClass.GetField(fieldName).GetValue(null);
        }
    }
}
