/*
 * Builds a two-point path, Start at the origin and End 200 ahead, from bare GameObjects, puts the
 * cycle on it at 180, and checks the game manager's distance to points on that piece and on a
 * following one.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuildTests
{
	// The distance to a point ahead runs on from the player's piece into the next one.
	[Fact]
	public void DistanceFromPlayerRunsIntoTheNextTrackPiece()
	{
		PlayerLoop.Reset();
		PlayerLoop.BeginLoad();
		CycleGameManager gm = new GameObject("Game").AddComponent<CycleGameManager>();
		CycleController cycle = new GameObject("Cycle").AddComponent<CycleController>();
		gm._CycleController = cycle;
		Transform path = new GameObject("Path").transform;
		new GameObject("Start").transform.parent = path;
		GameObject end = new GameObject("End");
		end.transform.position = new Vector3(0, 0, 200);
		end.transform.parent = path;
		Spline current = new Spline(path);
		cycle.SetSpline(current);
		cycle.CurrentPos = 180;

		// A point on another spline is counted from the end of the player's piece: 200 - 180 = 20
		// left, plus 30 into the next, gives 50; on the player's own piece it is just 190 - 180 =
		// 10.
		Assert.Equal(50f, gm.GetDistanceFromPlayer(new Spline(path), 30));
		Assert.Equal(10f, gm.GetDistanceFromPlayer(current, 190));
		PlayerLoop.Reset();
	}
}
