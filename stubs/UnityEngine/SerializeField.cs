// Stand-in for the engine's SerializeField attribute: a non-public field that the engine still serializes.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class SerializeField : Attribute
	{
	}
}
