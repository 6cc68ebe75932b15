// Stand-in for the Unity engine: UnityEngine.ScriptableObject.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.Wake();
			return so;
		}

		internal void Wake()
		{
			Engine.Send(this, "Awake", null);
			Engine.Send(this, "OnEnable", null);
		}
	}
}
