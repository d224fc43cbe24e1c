// Stand-in for Unity's Android bridge (namespace UnityEngine): AndroidJavaClass and AndroidJavaObject
// find the C# stand-in whose full name is the Java class name (in this assembly) and call its members
// by name; AndroidJavaProxy.Invoke calls the proxy's own methods by name, as Unity does for Java calls.
using System;
using System.Linq;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly Type type;
		internal readonly object target;

		internal AndroidJavaObject(Type type, object target) { this.type = type; this.target = target; }

		public AndroidJavaObject(string className, params object[] args)
		{
			type = Find(className);
			target = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
		}

		protected static Type Find(string className) =>
			typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);

		static object Unwrap(object arg) => arg is AndroidJavaObject o ? o.target : arg;

		static object Wrap(object value) => value == null || value is AndroidJavaObject ? value : new AndroidJavaObject(value.GetType(), value);

		object Invoke(string name, object[] args)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
			MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length)
				?? throw new Exception("java.lang.NoSuchMethodError: " + name);
			return m.Invoke(m.IsStatic ? null : target, args.Select(Unwrap).ToArray());
		}

		static T As<T>(object value) => typeof(T) == typeof(AndroidJavaObject) ? (T)Wrap(value) : (T)value;

		public void Call(string methodName, params object[] args) => Invoke(methodName, args);
		public T Call<T>(string methodName, params object[] args) => As<T>(Invoke(methodName, args));
		public T CallStatic<T>(string methodName, params object[] args) => As<T>(Invoke(methodName, args));
		public T GetStatic<T>(string fieldName) => As<T>(type.GetField(fieldName).GetValue(null));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Find(className), null) { }
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface) { }

		/// <summary>Called from the Java side: runs the proxy's method of that name.</summary>
		public virtual object Invoke(string methodName, object[] args) => Host.Send(this, methodName, args);
	}
}
