// The scene's store part: the in-app purchase manager.
using UnityEngine;

public static class StoreScene
{
	public static void Build(CycleGameManager gm)
	{
		new GameObject("IAPManager").AddComponent<IAPManager>();
	}
}
