/*
 * Checks the event types the game builds on: plain and typed events, a persistent event that
 * replays, and the static GameEvents hub with its Reset. The assembly attribute turns off parallel
 * test runs because these tests share static state such as GameEvents and Host.
 */
using System;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EventTests
{
	[Fact]
	public void EventInfoRejectsDuplicatesAndCallsNewestFirst()
	{
		var calls = new List<string>();
		var e = new EventInfo();
		Action a = () => calls.Add("a");
		Action b = () => calls.Add("b");
		Assert.True(e.Subscribe(a));
		Assert.False(e.Subscribe(a));
		e.Subscribe(b);
		e.Invoke();
		// Since b subscribed after a, hearing b first pins the newest-first order.
		Assert.Equal(new[] { "b", "a" }, calls);
		Assert.True(e.Unsubscribe(b));
		Assert.False(e.Unsubscribe(b));
		calls.Clear();
		e.Invoke();
		Assert.Equal(new[] { "a" }, calls);
	}

	[Fact]
	public void AFailingSubscriberDoesNotStopTheOthers()
	{
		int got = 0;
		var e = new EventInfo<int>();
		e.Subscribe(v => got += v);
		// Being newest, the throwing subscriber is called first, so got reaching 3 shows calling
		// goes on past the exception.
		e.Subscribe(v => throw new InvalidOperationException());
		e.Invoke(3);
		Assert.Equal(3, got);
	}

	[Fact]
	public void PersistentEventReplaysToLateSubscribersUntilCleared()
	{
		int early = 0, late = 0;
		var e = new PersistentEventInfo();
		e.Subscribe(() => early++);
		e.Invoke();
		e.Subscribe(() => late++);
		Assert.Equal(1, early);
		Assert.Equal(1, late);
		e.Clear();
		int after = 0;
		e.Subscribe(() => after++);
		Assert.Equal(0, after);
	}

	[Fact]
	public void GameEventsResetDropsTheSpecialMoveAndDamageSubscribers()
	{
		int calls = 0;
		GameEvents.onPlayerSpecialMoveStarted.Subscribe(m => calls++);
		GameEvents.onPlayerSpecialMoveRejected.Subscribe(m => calls++);
		GameEvents.onDamageDealt.Subscribe(d => calls++);
		GameEvents.Reset();
		GameEvents.OnPlayerSpecialMoveStarted(null);
		GameEvents.OnPlayerSpecialMoveRejected(null);
		GameEvents.onDamageDealt.Invoke(new DamageInfo());
		Assert.Equal(0, calls);
	}
}
