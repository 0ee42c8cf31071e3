// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass, the bridge to the phone's Java
// plug-ins. A call goes to the plug-in stand-in registered for that Java class (stubs/Phone);
// the plug-ins answer the game as Android's UnitySendMessage does: a message to a named object,
// delivered at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly Func<string, object[], object> handler;

		public string className { get; private set; }

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			handler = AndroidJavaRuntime.create(className, args);
		}

		internal AndroidJavaObject(string className, Func<string, object[], object> handler)
		{
			this.className = className;
			this.handler = handler;
		}

		public void Call(string methodName, params object[] args)
		{
			handler(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)handler(methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			handler(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)handler(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)handler(fieldName, new object[0]);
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

	/// <summary>The Java classes the plug-in stand-ins provide, and the way back into the game.</summary>
	public static class AndroidJavaRuntime
	{
		static Dictionary<string, Func<object[], Func<string, object[], object>>> classes = new Dictionary<string, Func<object[], Func<string, object[], object>>>();

		/// <summary>Registers a Java class: make builds the handler of a new object from the constructor's arguments.</summary>
		public static void Register(string className, Func<object[], Func<string, object[], object>> make)
		{
			classes[className] = make;
		}

		/// <summary>A Java object made by a plug-in stand-in, to be returned from its calls.</summary>
		public static AndroidJavaObject Wrap(string className, Func<string, object[], object> handler)
		{
			return new AndroidJavaObject(className, handler);
		}

		internal static Func<string, object[], object> create(string className, object[] args)
		{
			Func<object[], Func<string, object[], object>> make;
			if (classes.TryGetValue(className, out make))
				return make(args);
			return (method, a) =>
			{
				Debug.LogError("AndroidJavaException: java.lang.ClassNotFoundException: " + className + " (" + method + ")");
				return null;
			};
		}

		/// <summary>Android's UnitySendMessage: the message reaches the object at the start of the next frame.</summary>
		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			Engine.Post(() =>
			{
				GameObject go = GameObject.Find(gameObjectName);
				if (go == null)
					Debug.LogError("UnitySendMessage: object " + gameObjectName + " not found");
				else
					go.SendMessage(methodName, message);
			});
		}
	}
}
