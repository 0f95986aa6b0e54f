// Stand-in for Unity's bridge to Java (AndroidJavaObject, AndroidJavaClass): the class is found
// by its full Java name among the Java stand-ins compiled into this project, and its public
// members are called by reflection. An unknown class or member, or a failure inside Java, throws
// AndroidJavaException as Unity does.
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Ошибка на стороне Java
    /// </summary>
    public class AndroidJavaException : Exception
    {
        /// <summary>
        /// Ошибка с сообщением Java
        /// </summary>
        public AndroidJavaException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Объект Java
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// Java-класс
        /// </summary>
        protected readonly Type type;
        readonly object instance;

        /// <summary>
        /// Создание объекта Java-класса
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) : this(FindClass(className))
        {
            instance = Activator.CreateInstance(type, args);
        }

        /// <summary>
        /// Обёртка Java-класса без объекта
        /// </summary>
        protected AndroidJavaObject(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// Вызвать метод объекта
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.Instance, args);
        }

        /// <summary>
        /// Освободить ссылку на Java
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Java-класс по полному имени
        /// </summary>
        protected static Type FindClass(string className)
        {
            return typeof(AndroidJavaObject).Assembly.GetType(className)
                ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        /// <summary>
        /// Вызвать открытый метод (статические - и базовых классов)
        /// </summary>
        protected object Invoke(string methodName, BindingFlags flags, object[] args)
        {
            var method = type.GetMethod(methodName, flags | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            try
            {
                return method.Invoke(instance, args);
            }
            catch (TargetInvocationException ex)
            {
                throw new AndroidJavaException(ex.InnerException.Message, ex.InnerException);
            }
        }
    }

    /// <summary>
    /// Java-класс со статическими членами
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// Java-класс по полному имени
        /// </summary>
        public AndroidJavaClass(string className) : base(FindClass(className))
        {
        }

        /// <summary>
        /// Вызвать статический метод
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.Static, args);
        }

        /// <summary>
        /// Вызвать статический метод с результатом
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, BindingFlags.Static, args);
        }

        /// <summary>
        /// Значение статического поля
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            var field = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                ?? throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            return (T)field.GetValue(null);
        }
    }
}
