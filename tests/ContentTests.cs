/*
 * Starts missions at set indexes through the Play helpers and checks scripted content at set times
 * after clicks, by reading the Animator flags and positions of named objects and the shared kill
 * count.
 */
using System.Linq;
using GlobalInfo;
using UnityEngine;
using Xunit;

public class ContentTests : Play {

	/// <summary>
	/// Reads the Animator on whatever Find returns: the active object of that name, or the last one
	/// made.
	/// </summary>
	static Animator Animator (string name) {
		return Find(name).GetComponent<Animator>();
	}

	[Fact]
	public void TheFirstShotTriggersTheSquadOnceAndTheCourierTakesTheBomb () {
		StartPlay(1);
		string[] alive = { "Enemy3", "Enemy4", "Enemy5", "Courier" };
		GameObject bomb = Find("BombTrigger");
		Click("OnShotButtonPressed");
		Wait(0.02f);
		// The first shot sets IsTriggered on all four survivors within 0.02 s; after a second shot
		// 2.12 s later the flag is cleared on all of them, so the trigger fires only once.
		Assert.All(alive, name => Assert.True(Animator(name).GetBool("IsTriggered")));
		Wait(2.1f);
		Click("OnShotButtonPressed");
		Wait(0.02f);
		Assert.All(alive, name => Assert.False(Animator(name).GetBool("IsTriggered")));
		// About 5.6 s after the first shot the bomb object is inactive, the courier is picking it
		// up and two kills are counted.
		Wait(3.5f);
		Assert.False(bomb.activeSelf);
		Assert.True(Animator("Courier").GetBool("IsPickup"));
		Assert.Equal(2, MainGameInfo.killedNumber);
	}

	[Fact]
	public void TheMarinesArrivalMakesTheSquadRun () {
		StartPlay(2);
		Click("OnShotButtonPressed");
		Wait(4.5f);
		// The squad of mission index 2 starts running between 4.5 and 5.5 s after the shot.
		Assert.False(Animator("Enemy2").GetBool("IsRunFromWalk"));
		Wait(1f);
		Assert.True(Animator("Enemy2").GetBool("IsRunFromWalk"));
		Assert.True(Animator("Enemy8").GetBool("IsRunFromWalk"));
		Assert.Equal(1, MainGameInfo.killedNumber);
	}

	[Fact]
	public void TheVehicleDrivesItsRouteStopsForAPauseAndForAClear () {
		StartMission(4);
		Transform vehicle = Find("MilitaryVehicle").transform;
		NavMeshAgent agent = vehicle.GetComponent<NavMeshAgent>();
		AudioSource engine = vehicle.GetComponent<AudioSource>();
		Transform wheel = Find("Wheel1").transform;
		Vector3 parked = vehicle.position;
		Wait(1f);
		// Before the briefing is skipped the vehicle neither moves nor runs its engine.
		Assert.Equal(parked, vehicle.position);
		Assert.False(engine.enabled);

		Click("OnSkip");
		Wait(0.2f);
		Assert.True(engine.enabled);
		Click("OnPauseButtonPressed");
		Wait(0.1f);
		Vector3 paused = vehicle.position;
		// Pausing sets the agent speed to 0 and disables the engine, and the position holds for a
		// second.
		Assert.Equal(0f, agent.speed);
		Assert.False(engine.enabled);
		Wait(1f);
		Assert.Equal(paused, vehicle.position);
		Click("OnResumeButtonPressed");

		Wait(2.2f);
		// 2.2 s after resuming, the vehicle sits exactly on Waypoint2 with its wheel turned; the
		// wheel holds still for 3 s and has turned again by 3.6 s as the vehicle drives on.
		Assert.Equal(Find("Waypoint2").transform.position, vehicle.position);
		Quaternion turned = wheel.rotation;
		Assert.NotEqual(Quaternion.identity, turned);
		Wait(3f);
		Assert.Equal(turned, wheel.rotation);
		Wait(0.6f);
		Assert.NotEqual(turned, wheel.rotation);
		Vector3 driving = vehicle.position;
		Assert.NotEqual(Find("Waypoint2").transform.position, driving);

		// A shot stops the vehicle short of VehicleTarget.
		Click("OnShotButtonPressed");
		Wait(0.1f);
		Vector3 stopped = vehicle.position;
		Wait(1f);
		Assert.Equal(stopped, vehicle.position);
		Assert.NotEqual(Find("VehicleTarget").transform.position, stopped);
	}
}
