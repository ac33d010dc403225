// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): there is no
// Java VM here. A Java class name "a.b.C" resolves to the C# class of that full name in the loaded assemblies
// (the Java side lives as C# in stubs/Android); Call/CallStatic/GetStatic reach its members by name.
// C# objects handed in stay C# objects (an AndroidJavaObject argument is unwrapped to the object it holds);
// an object result asked for as AndroidJavaObject comes back wrapped. An AndroidJavaProxy is called back by
// method name through Invoke, private methods included, as Unity does.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		internal Type type;

		public AndroidJavaObject(string className, params object[] args)
		{
			type = AndroidJavaBridge.FindClass(className);
			target = AndroidJavaBridge.Construct(type, args);
		}

		internal AndroidJavaObject(Type type, object target)
		{
			this.type = type;
			this.target = target;
		}

		public void Call(string methodName, params object[] args)
		{
			AndroidJavaBridge.Invoke(type, target, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return AndroidJavaBridge.Convert<T>(AndroidJavaBridge.Invoke(type, target, methodName, args));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return AndroidJavaBridge.Convert<T>(AndroidJavaBridge.Invoke(type, null, methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			FieldInfo field = type.GetField(fieldName, flags);
			if (field != null)
			{
				return AndroidJavaBridge.Convert<T>(field.GetValue(null));
			}
			PropertyInfo property = type.GetProperty(fieldName, flags);
			if (property == null)
			{
				throw new AndroidJavaBridgeException("java.lang.NoSuchFieldError: " + type.FullName + "." + fieldName);
			}
			return AndroidJavaBridge.Convert<T>(property.GetValue(null));
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(AndroidJavaBridge.FindClass(className), null)
		{
		}
	}

	public class AndroidJavaProxy
	{
		internal string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}

		// Called by the Java side (stubs/Android) when it calls the interface method methodName.
		public virtual object Invoke(string methodName, object[] args)
		{
			return AndroidJavaBridge.Invoke(GetType(), this, methodName, args);
		}
	}

	// What the bridge throws where Java would throw (no such class, method or field).
	internal class AndroidJavaBridgeException : Exception
	{
		public AndroidJavaBridgeException(string message, Exception inner = null) : base(message, inner)
		{
		}
	}

	internal static class AndroidJavaBridge
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;

		internal static Type FindClass(string className)
		{
			string name = className.Replace('/', '.');
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type found = assembly.GetType(name, false);
				if (found != null)
				{
					return found;
				}
			}
			try
			{
				Type found = Assembly.Load(new AssemblyName("Android")).GetType(name, false);
				if (found != null)
				{
					return found;
				}
			}
			catch (Exception)
			{
			}
			throw new AndroidJavaBridgeException("java.lang.ClassNotFoundException: " + className);
		}

		internal static object Construct(Type type, object[] args)
		{
			args = Unwrap(args);
			foreach (ConstructorInfo ctor in type.GetConstructors(BindingFlags.Instance | Any))
			{
				object[] converted;
				if (TryBind(ctor.GetParameters(), args, out converted))
				{
					return ctor.Invoke(converted);
				}
			}
			throw new AndroidJavaBridgeException("java.lang.NoSuchMethodError: " + type.FullName + ".<init>");
		}

		// Finds methodName on type (static when target is null), most derived first, and calls it.
		internal static object Invoke(Type type, object target, string methodName, object[] args)
		{
			args = Unwrap(args ?? new object[0]);
			BindingFlags flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(flags | BindingFlags.DeclaredOnly).Where(m => m.Name == methodName))
				{
					object[] converted;
					if (TryBind(method.GetParameters(), args, out converted))
					{
						try
						{
							return method.Invoke(target, converted);
						}
						catch (TargetInvocationException e)
						{
							throw new AndroidJavaBridgeException(type.FullName + "." + methodName + ": " + e.InnerException.Message, e.InnerException);
						}
					}
				}
			}
			throw new AndroidJavaBridgeException("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName + " with " + args.Length + " argument(s)");
		}

		static object[] Unwrap(object[] args)
		{
			return args.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray();
		}

		static bool TryBind(ParameterInfo[] parameters, object[] args, out object[] converted)
		{
			converted = null;
			if (parameters.Length != args.Length)
			{
				return false;
			}
			object[] result = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				Type p = parameters[i].ParameterType;
				object a = args[i];
				if (p == typeof(AndroidJavaObject))
				{
					result[i] = Wrap(a);
				}
				else if (a == null)
				{
					if (p.IsValueType)
					{
						return false;
					}
				}
				else if (p.IsInstanceOfType(a))
				{
					result[i] = a;
				}
				else if (p.IsPrimitive && a.GetType().IsPrimitive)
				{
					result[i] = System.Convert.ChangeType(a, p, System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return false;
				}
			}
			converted = result;
			return true;
		}

		static AndroidJavaObject Wrap(object value)
		{
			if (value == null || value is AndroidJavaObject)
			{
				return (AndroidJavaObject)value;
			}
			return new AndroidJavaObject(value.GetType(), value);
		}

		internal static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)Wrap(value);
			}
			if (value == null)
			{
				return default(T);
			}
			if (value is T t)
			{
				return t;
			}
			return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
