/*
 * Checks collecting, the arc and its preview spheres, the moving scripts, the heading limit, timed
 * removal and the random helpers, each on objects built in an empty scene and stepped by fixed
 * frames. Most checks compare positions or angles after a known time, so each expected value
 * follows from speed times elapsed seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Collecting, the arc, the movers, lifetimes and random picks.
/// </summary>
public class WorldTests : SceneTest
{
	[Fact]
	public void CollectionerCountsTaggedHits_ShowsThem_WinsWhenAllAreIn ()
	{
		UserInterface ui = Add<UserInterface>("Interface");
		GameObject explosion = new GameObject("Explosion") { tag = "Explosion", isPrefab = true };
		GameObject first = new GameObject("Coin") { tag = "Coin" };
		GameObject second = new GameObject("Coin") { tag = "Coin" };
		GameObject stone = new GameObject("Stone");
		Collectioner basket = Add<Collectioner>("Basket");
		basket.Explosion = explosion;
		basket.ObjectTag = "Coin";
		basket.ShowInfo = true;
		Frames(1, 0.1f);
		// Two Coin-tagged objects exist at the first frame, which sets the total to 2.
		Assert.Equal("0/2", ui.LeftUpText);

		basket.gameObject.SendMessage("OnCollisionEnter", new Collision(stone));
		basket.gameObject.SendMessage("OnCollisionEnter", new Collision(first));
		Frames(1, 0.1f);
		// The untagged stone is ignored. The coin is destroyed, one explosion is spawned, and the
		// counter updates on the next frame.
		Assert.Equal("1/2", ui.LeftUpText);
		Assert.False(first);
		Assert.True(stone);
		Assert.Single(Tagged("Explosion"));
		Assert.Equal(InterfaceMode.Game, ui.Mode);

		basket.gameObject.SendMessage("OnCollisionEnter", new Collision(second));
		Frames(1, 0.1f);
		Assert.Equal(InterfaceMode.Win, ui.Mode);
	}

	[Fact]
	public void ArcRunsFromStartToAMovingTarget_PreviewSpheresLaidAlongIt ()
	{
		GameObject sphere = new GameObject("Sphere") { tag = "Sphere", isPrefab = true };
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(10, 0, 0);
		SplineMove arc = Add<SplineMove>("Arc");
		arc.target = target;
		arc.spherePrefab = sphere;
		arc.SpheresCount = 5;
		Frames(1, 0.1f);
		Near(Vector3.zero, arc.curve.GetPoint(0));
		// From the arc at the origin to a target 10 away, the midpoint rises by 2.5.
		Near(new Vector3(5, 2.5f, 0), arc.curve.GetPoint(0.5f));
		Near(target.position, arc.curve.GetPoint(1));

		arc.ShowPreview();
		target.position = new Vector3(20, 0, 0);
		Frames(1, 0.1f);
		Near(target.position, arc.curve.GetPoint(1));
		GameObject[] spheres = Tagged("Sphere");
		Assert.Equal(5, spheres.Length);
		// The third of the five spheres sits at t 0.4.
		Near(arc.curve.GetPoint(0.4f), spheres[2].transform.position);

		arc.HidePreview();
		// Hiding parks every sphere at -9999 on each axis, and the spheres are still found
		// afterwards.
		Assert.All(spheres, shown => Near(new Vector3(-9999, -9999, -9999), shown.transform.position));
		// Shown again while the target stays still.
		arc.ShowPreview();
		Frames(1, 0.1f);
		Near(arc.curve.GetPoint(0.4f), spheres[2].transform.position);

		Application.loadedLevel = 5;
		SplineMove later = Add<SplineMove>("Arc");
		later.spherePrefab = sphere;
		later.displayPreview = true;
		Frames(1, 0.1f);
		// A new arc with the preview on in level 5 adds 40 spheres to the 5 already there.
		Assert.Equal(45, Tagged("Sphere").Length);
	}

	[Fact]
	public void MoversOrbitSpinAndScroll ()
	{
		RotateAroundScript orbit = Add<RotateAroundScript>("Moon");
		orbit.transform.position = new Vector3(1, 0, 0);
		orbit.RotatePoint = new GameObject("Planet").transform;
		orbit.Speed = 90;
		RotatorScript spinner = Add<RotatorScript>("Top");
		spinner.Speed = 90;
		RotatorScript offCentre = Add<RotatorScript>("Crate");
		offCentre.gameObject.AddComponent<Renderer>().boundsOffset = new Vector3(1, 0, 0);
		offCentre.BoundsCenterMode = true;
		offCentre.Speed = 180;
		WaterSimpleScript water = Add<WaterSimpleScript>("Water");
		water.gameObject.AddComponent<Renderer>();
		water.offestValue = new Vector2(0.1f, 0);
		Frames(1, 1);

		// One second at 90 degrees per second carries the moon a quarter turn around the origin,
		// from +x to -z.
		Near(new Vector3(0, 0, -1), orbit.transform.position);
		Near(Vector3.zero, spinner.transform.position);
		Assert.Equal(90, spinner.transform.eulerAngles.y, 2);
		// Turning 180 degrees about its bounds centre at 1, 0, 0 moves the crate from the origin
		// to 2, 0, 0 and leaves the centre where it was.
		Near(new Vector3(2, 0, 0), offCentre.transform.position);
		Near(new Vector3(1, 0, 0), offCentre.renderer.bounds.center);
		Frames(2, 1);
		// The offset moves 0.1 per second over three one-second frames.
		Assert.Equal(0.3f, water.renderer.material.mainTextureOffset.x, 4);
	}

	[Fact]
	public void DiffAngle_HoldsTheHeadingWithinAngleOnBothSides ()
	{
		DiffAngle head = Add<DiffAngle>("Head");
		head.transform.eulerAngles = new Vector3(0, 100, 0);
		Frames(1, 0.1f);
		head.transform.eulerAngles = new Vector3(0, 180, 0);
		Frames(1, 0.1f);
		// The first frame records 100 as the heading. A turn to 180 is held at 160 and a turn to
		// 30 at 40, 60 degrees to each side.
		Assert.Equal(160, head.transform.eulerAngles.y, 2);
		head.transform.eulerAngles = new Vector3(0, 30, 0);
		Frames(1, 0.1f);
		Assert.Equal(40, head.transform.eulerAngles.y, 2);
		head.transform.eulerAngles = new Vector3(0, 120, 0);
		Frames(1, 0.1f);
		Assert.Equal(120, head.transform.eulerAngles.y, 2);

		// Turning a little past 0 from a heading of 10 stays free.
		head = Add<DiffAngle>("Head");
		head.transform.eulerAngles = new Vector3(0, 10, 0);
		Frames(1, 0.1f);
		head.transform.eulerAngles = new Vector3(0, 355, 0);
		Frames(1, 0.1f);
		// Across the wrap, 355 is only 15 degrees below 10.
		Assert.Equal(355, head.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void LifetimeDestroyerRemovesItsObjectAfterLifeTime ()
	{
		LifetimeDestroyer timed = Add<LifetimeDestroyer>();
		timed.LifeTime = 0.25f;
		Frames(3, 0.1f);
		Assert.True(timed.gameObject);
		Frames(1, 0.1f);
		// The object survives 0.3 s of frames against a LifeTime of 0.25 and is gone after the
		// fourth frame.
		Assert.False(timed.gameObject);
	}

	[Fact]
	public void RandomPicksFromArraysSequencesAndFactories ()
	{
		int[] numbers = { 4, 5, 6 };
		Assert.Contains(numbers.Rnd(), numbers);
		// Range(7, 3) yields 7, 8 and 9.
		Assert.InRange(Enumerable.Range(7, 3).Rnd(), 7, 9);

		RandomFactory factory = new RandomFactory { Objects = new[] { new GameObject("A"), new GameObject("B") } };
		Assert.Same(factory.Objects[1], factory.Get(1));
		Assert.Null(factory.Get(2));
		// An index past either end returns null, as does GetRandom on an empty array.
		Assert.Null(factory.Get(-1));
		Assert.Contains(factory.GetRandom(), factory.Objects);
		Assert.Null(new RandomFactory { Objects = new GameObject[0] }.GetRandom());
	}
}
