// The main scene's objects with their serialized values, one builder per part.
using UnityEngine;

public static class MainScene
{
	public static void Build()
	{
		BuildLeakOverlay();
	}

	// The debug build's leak overlay.
	static void BuildLeakOverlay()
	{
		new GameObject("WsDetectLeaks").AddComponent<WsDetectLeaks>();
	}
}
