// Stand-in for the Unity engine: UnityEngine.DisallowMultipleComponent.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute
	{
	}
}
