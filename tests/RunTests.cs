/*
 * Drives scripted runs and checks what they leave behind. Each test starts a run and feeds Play
 * newline-separated commands such as swipes, waits, touches and hits, then asserts on the runner's
 * height, heading, life and animation, and on the laid road. Segment fetches a named road so a
 * test can change its probabilities or counts. A later touch of RoadLoader lays that road anew
 * with those settings.
 */
using UnityEngine;
using Xunit;

// The run: jumps, glides, barriers, power-ups, turns, corners, nurses, guides and the road.
public class RunTests : GameTest
{
	/// <summary>
	/// GameObject.Find returns null for an unknown name, so a misspelt segment fails here with a
	/// null reference.
	/// </summary>
	static Road Segment(string name) { return GameObject.Find(name).GetComponent<Road>(); }

	/// <summary>
	/// Turning forward by the runner's rotation gives its facing. A runner heading down +z yields
	/// exactly Vector3.forward, which the asserts compare without tolerance.
	/// </summary>
	static Vector3 Heading { get { return Runner.transform.rotation * Vector3.forward; } }

	[Fact]
	public void ASwipeUpJumpsAndLands()
	{
		StartRun();
		Play("swipe up\nwait 0.3");
		Assert.InRange(Runner.transform.position.y, 1f, 2f);
		Assert.True(Manager.GameAudioManager.JumpAudio.isPlaying);
		Play("wait 1");
		// After the extra second the jump is over, and the height has returned exactly to the
		// ground level of 0.
		Assert.Equal(0, Runner.transform.position.y);
		Assert.True(Control.IsGrounded());
	}

	[Fact]
	public void AGlidePassesUnderGlideBarriersWhileItLasts()
	{
		StartRun();
		Play("swipe down\nwait 0.1\ntouch Barrier_Candy");
		Assert.True(Control.IsAlive());
		// The first touch came 0.1 s into the glide and the runner survived it. By now 1.3 s have
		// passed, and the same barrier kills.
		Play("wait 1.2\ntouch Barrier_Candy");
		Assert.False(Control.IsAlive());
		Assert.True(Runner.animation.IsPlaying("StandDead"));
	}

	[Fact]
	public void ABigPoleKillsARunnerWithoutRocketOrShield()
	{
		StartRun();
		// A glide alone does not pass under a BigPole.
		Play("swipe down\nwait 0.1\ntouch BigPole\nwait 2");
		Assert.False(Control.IsAlive());
		Assert.True(Gui.RoleGUIObject.active);
	}

	[Fact]
	public void PowerUpsOnTheRoadTakeEffectForTheirBoughtTime()
	{
		StartRun();
		for (int i = 0; i < 4; i++)
			Store(Manager.PropKey[i], 1);
		Road straight = Segment("StraightRoad");
		// A probability of 100 makes each of these four power-ups appear on the straight road.
		straight.MagnetProbability = straight.RockectProbability = straight.ProtectProbability = straight.TimeFunnelProbability = 100;
		straight.NurseProbability = straight.TeddyPandaProbability = -1;
		// no glide barriers, whose points power-ups avoid
		straight.MinCandyBarrierCount = straight.MaxCandyBarrierCount = straight.MinFishBarrierCount = straight.MaxFishBarrierCount = 0;
		RunTo(30);
		// The Shield is touched before the Barrier, so the runner survives the hit. The Hourglass
		// brings time scale to 0.5, and the Rocket doubles the acceleration rate.
		Play("touch RoadLoader\ntouch Shield\ntouch Barrier\ntouch Hourglass\ntouch Rocket\ntouch Magnet\nwait 0.5");
		Assert.True(Control.IsAlive());
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(2f, Manager.PlayerVarManager.AccelerVar.CurrentAccelerRate);
		Assert.True(Control.IsInMagnetTime());
		Play("wait 1");
		// Coins that came within 5 units follow the runner.
		bool pulled = false;
		foreach (Coin coin in InScene<Coin>())
			pulled |= Vector3.Distance(coin.transform.position, Runner.transform.position) < 2;
		Assert.True(pulled);
		// The pole is touched while power-ups still run. After 20 s their effects have ended and
		// every value is back at 1.
		Play("touch BigPole\nwait 20");
		Assert.True(Control.IsAlive());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, Manager.PlayerVarManager.AccelerVar.CurrentAccelerRate);
		Assert.False(Control.IsInMagnetTime());
		// Pulled coins laid again on recycled segments stay where they are laid.
		Play("touch RoadLoader\ntouch RoadLoader\ntouch RoadLoader\ntouch RoadLoader\ntouch RoadLoader");
		Coin[] coins = InScene<Coin>();
		Vector3[] laid = new Vector3[coins.Length];
		for (int i = 0; i < coins.Length; i++)
			laid[i] = coins[i].transform.position;
		// Once the magnet is over, nothing moves coins, so each laid position must be unchanged
		// 0.2 s later.
		Play("wait 0.2");
		for (int i = 0; i < coins.Length; i++)
			Assert.Equal(laid[i], coins[i].transform.position);
		// With the power-ups gone, a plain barrier kills again.
		Play("touch Barrier");
		Assert.False(Control.IsAlive());
	}

	[Fact]
	public void EnteringASegmentRecyclesTheOneLeftBehind()
	{
		StartRun();
		Road straight = Segment("StraightRoad");
		Road pole = Segment("PoleRoad");
		RunTo(30);
		// A barrier entering a loader's trigger advances nothing.
		Vector3 laid = straight.transform.position;
		// A barrier collider is sent straight into the loader trigger, so only the kind of
		// entering object differs from a real pass.
		InScene<RoadLoaerTrigger>()[0].gameObject.SendMessage("OnTriggerEnter", InScene<ColliderBarrier>()[0].GetComponent<Collider>());
		Assert.Equal(laid, straight.transform.position);
		Play("touch RoadLoader");
		// The straight road is laid 40 units along the pole road's facing. A pole road at z=40
		// that faces +z puts it at z=80.
		Assert.Equal(pole.transform.position + pole.transform.rotation * Vector3.forward * 40, straight.transform.position);
		int items = 0;
		foreach (Transform point in straight.gameObject.GetComponentsInChildren<Transform>())
			if (point.GetComponent<ColliderBarrier>() != null || point.GetComponent<Coin>() != null || point.GetComponent<ColliderNurse>() != null)
			{
				Assert.InRange(Vector3.Distance(point.position, straight.transform.position), 0f, 45f);
				items++;
			}
		// A count of zero would let the 45-unit range check pass without testing anything.
		Assert.True(items > 0);
	}

	[Fact]
	public void AtAJunctionASwipeLeftTurnsTheRunnerAlongItsTurnPoints()
	{
		StartRun();
		Road junction = Segment("JunctionRoad");
		RunTo(junction.transform.position.z + 24);
		// A swipe right at a junction that turns left is ignored.
		Play("hit Ground\ntouch TurnReady\nswipe right\nwait 0.1\ntouch TurnPoint\nwait 0.2");
		Assert.Equal(Vector3.forward, Heading);
		Play("swipe left\nwait 0.2");
		// The new heading is the unit direction from the first turn point to the second.
		Assert.Equal((junction.TurnRoadPoints[1].position - junction.TurnRoadPoints[0].position).normalized, Heading);
	}

	[Fact]
	public void ACornerIsFollowedPointByPointAndLeftAlongItsLastSegment()
	{
		StartRun();
		Road corner = Segment("CornerRoad");
		RunTo(corner.transform.position.z + 5);
		Play("hit Ground\ntouch CornerStart\nwait 1.5");
		// Partway through the corner, the runner has moved sideways to x between 1.5 and 3.5.
		Assert.InRange(Runner.transform.position.x, 1.5f, 3.5f);
		Play("touch CornerEnd\nwait 0.5");
		Assert.Equal(Vector3.forward, Heading);
		Assert.Equal(0, Camera.main.GetComponent<SmoothFollow>().rotateRight);
	}

	[Fact]
	public void ANurseTouchedIsAttacked()
	{
		StartRun();
		Segment("StraightRoad").NurseProbability = 100;
		RunTo(30);
		Play("touch RoadLoader");
		int nurses = InScene<ColliderNurse>().Length;
		Play("touch Nurse");
		Assert.Equal(nurses - 1, InScene<ColliderNurse>().Length);
		Assert.Equal(1, Control.CurrentAttacks);
		Assert.True(Control.IsAlive());
		Assert.True(Runner.animation.IsPlaying("Attack"));
	}

	[Fact]
	public void ABarriersGuideShowsTheFirstTimeOnly()
	{
		StartRun();
		NewPlayerGuide first = null;
		foreach (NewPlayerGuide guide in InScene<NewPlayerGuide>())
			if (guide.BarrierDirectType == BarrierDirectTypes.Jump && (first == null || guide.transform.position.z < first.transform.position.z))
				first = guide;
		BarrierNames kind = first.BarrierNamesKey;
		RunTo(first.transform.position.z - 10);
		Assert.True(Gui.GuiderJumpGUIObject.active);
		RunTo(first.transform.position.z + 1);
		Play("wait 0.1");
		Assert.False(Gui.GuiderJumpGUIObject.active);

		// Barriers of that kind on a new road get no guide.
		Program.Start();
		int barriers = 0;
		foreach (ColliderBarrier barrier in InScene<ColliderBarrier>())
			if (barrier.name == kind + "(Clone)")
			{
				Assert.Null(barrier.GetComponent<NewPlayerGuide>());
				barriers++;
			}
		Assert.True(barriers > 0);
	}
}
