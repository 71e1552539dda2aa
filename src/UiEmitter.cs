using UnityEngine;

/// <summary>
/// A 2D particle emitter drawn over the interfaces; _Emitter._Position is in interface pixels.
/// </summary>
public class UiEmitter : MonoBehaviour
{
	[System.Serializable]
	public class EmitterInfo
	{
		public Vector2		_Position;
	}

	public EmitterInfo		_Emitter		= new EmitterInfo();
}
