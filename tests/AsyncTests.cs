/*
 * Tests the async library's futures, completers, timers and atoms by completing completers by hand
 * and advancing StandIn.Host with Frame and Run, then asserting the order in which callbacks ran.
 * StandIn.Host and Future.UnobservedError are both static. The assembly attribute therefore runs
 * the tests one at a time, and each test starts after a host Reset. A test that adds a static
 * handler removes it in finally, so it cannot collect errors raised by later tests.
 */
using System;
using System.Collections.Generic;
using DraneTro.Async;
using Xunit;

// Every test drives the one engine stand-in, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AsyncTests
{
    public AsyncTests()
    {
        // xUnit builds a new AsyncTests for every test, so this Reset runs before each one.
        StandIn.Host.Reset();
    }

    [Fact]
    public void ContinuationsWaitForTheFuturesTheyReturn()
    {
        var inner = new Completer<int>();
        var step = new Completer();
        var log = new List<string>();

        // The second and third steps return futures, so each following Then must wait for that
        // future and not for its own callback.
        Future.Run(() => step.future)
            .Then(() => inner.future)
            .Then(x => { log.Add("got " + x); return Future.Value(x * 2); })
            .Then(x => log.Add("then " + x));

        // Nothing runs until step completes, and even then nothing is logged while inner is
        // pending; inner.Complete(3) delivers "got 3" and then 3 * 2 = 6 within the same call.
        Assert.Empty(log);
        step.Complete();
        Assert.Empty(log);
        inner.Complete(3);
        Assert.Equal(new[] { "got 3", "then 6" }, log);
    }

    static void Throw(string message)
    {
        throw new InvalidOperationException(message);
    }

    [Fact]
    public void ErrorsSkipThenAndReachCatch()
    {
        var ran = false;
        Exception caught = null;
        // Future.Sync runs Throw at once; the error skips the Then, is not matched by the
        // ArgumentException Catch and is handled by the InvalidOperationException Catch.
        Future.Sync(() => Throw("x"))
            .Then(() => ran = true)
            .Catch<ArgumentException>(e => caught = e)
            .Catch<InvalidOperationException>(e => caught = e);
        Assert.False(ran);
        Assert.Equal("x", caught.Message);

        var c = new Completer<int>();
        var result = 0;
        // The filter lets CatchAsync handle only an InvalidOperationException whose message is
        // "handled", turning it into 7; any other error falls through to the general Catch and
        // becomes -1, as the second run with "other" checks.
        c.future.CatchAsync((InvalidOperationException e) => Future.Value(7), e => e.Message == "handled")
            .Catch((Exception e) => -1)
            .Then(x => result = x);
        c.CompleteException(new InvalidOperationException("handled"));
        Assert.Equal(7, result);

        c = new Completer<int>();
        c.future.CatchAsync((InvalidOperationException e) => Future.Value(7), e => e.Message == "handled")
            .Catch((Exception e) => -1)
            .Then(x => result = x);
        c.CompleteException(new InvalidOperationException("other"));
        Assert.Equal(-1, result);
    }

    [Fact]
    public void ForEachRunsInOrderOneAtATime()
    {
        var completers = new List<Completer>();
        var started = new List<int>();
        var done = false;
        // ForEach asks for the next element's future only after the previous one completes: after
        // i completions exactly i + 1 completers exist, and done turns true only after the third.
        Future.ForEach(new[] { 3, 1, 2 }, i => {
            var c = new Completer();
            completers.Add(c);
            started.Add(i);
            return c.future;
        }).Then(() => done = true);

        for (var i = 0; i < 3; i++) {
            Assert.Equal(i + 1, completers.Count);
            Assert.False(done);
            completers[i].Complete();
        }
        Assert.Equal(new[] { 3, 1, 2 }, started);
        Assert.True(done);
    }

    [Fact]
    public void UnobservedErrorIsRaisedForUnhandledFailuresAtTheEndOfTheFrame()
    {
        var reported = new List<string>();
        Action<Exception> handler = e => reported.Add(e.Message);
        Future.UnobservedError += handler;
        try {
            var handled = new Completer();
            // Catch<Exception>() with no handler still counts as observing the failure, so only
            // "lost" is reported.
            handled.future.Then(() => { }).Catch<Exception>();
            handled.CompleteException(new Exception("handled"));

            var unhandled = new Completer();
            unhandled.future.Then(() => { });
            unhandled.CompleteException(new Exception("lost"));

            // The failure is not reported when it happens, only once StandIn.Host.Frame has run.
            Assert.Empty(reported);
            StandIn.Host.Frame();
            Assert.Equal(new[] { "lost" }, reported);
        }
        finally {
            Future.UnobservedError -= handler;
        }
    }

    [Fact]
    public void DelayedAndTimersRunInFrames()
    {
        var delayed = false;
        var run = 0;
        var cancelled = false;
        // The 0.5 s delay, a next-frame Timer.Run and a 0.1 s timer that is disposed before it can
        // fire.
        Future.Delayed(0.5f).Then(() => delayed = true);
        Timer.Run(() => run++);
        Timer.Delayed(0.1f, () => cancelled = true).Dispose();

        Assert.Equal(0, run);
        StandIn.Host.Frame();
        // Timer.Run waits for the next frame and runs once: run is 0 before the frame, 1 after it
        // and still 1 at the end.
        Assert.Equal(1, run);
        for (var i = 1; i < 29; i++) StandIn.Host.Frame();
        Assert.False(delayed);
        // 29 frames do not reach 0.5 s, but a further 0.05 s of Run does; the disposed timer never
        // fires although far more than 0.1 s has passed.
        StandIn.Host.Run(0.05f);
        Assert.True(delayed);
        Assert.Equal(1, run);
        Assert.False(cancelled);
    }

    [Fact]
    public void AtomsRecomputeOnChangeAndStopWhenDeactivated()
    {
        // sum reads a through value and b through Get(), and both reads register as dependencies.
        var a = Atom.Value(1);
        var b = Atom.Value(10);
        var computed = 0;
        var sum = Atom.Func(() => { computed++; return a.value + b.Get(); });
        var seen = new List<int>();
        var action = Atom.Action(() => seen.Add(sum.value));

        // Trace: Update gives 1 + 10 = 11, a = 2 gives 12, b += 5 gives 17, and setting a to 2
        // again changes nothing, so sum is computed only 3 times.
        action.Update();
        a.value = 2;
        b.value += 5;
        a.value = 2;
        Assert.Equal(new[] { 11, 12, 17 }, seen);
        Assert.Equal(3, computed);

        // Assigning sum directly overrides its function and still notifies the action, which sees
        // 100.
        sum.value = 100;
        Assert.Equal(100, seen[3]);

        // After Deactivate the change of a reaches no one; Update(false) runs the action once more
        // and reads 3 + 15 = 18.
        action.Deactivate();
        a.value = 3;
        Assert.Equal(4, seen.Count);
        action.Update(false);
        Assert.Equal(18, seen[4]);
    }

    class Source
    {
        public int value;
        public event Action<int> changed;
        public void Set(int v) { value = v; changed(v); }
        public bool listened => changed != null;
    }

    class SourceAtom : EventAtomBase<int>
    {
        /// <summary>
        /// Builds the atom from a value getter plus subscribe and unsubscribe delegates over
        /// Source.changed.
        /// </summary>
        public SourceAtom(Source s) : base(getValue: () => s.value, subscribe: cb => s.changed += cb, unsubscribe: cb => s.changed -= cb) { }
    }

    [Fact]
    public void EventAtomFollowsItsEvent()
    {
        var source = new Source { value = 4 };
        var atom = new SourceAtom(source);
        var text = Atom.Func(() => "v" + atom.value);
        Assert.Equal("v4", text.value);
        source.Set(5);
        Assert.Equal("v5", text.value);
        atom.Deactivate();
        // Deactivate removes the atom's handler, so the event has no subscribers left.
        Assert.False(source.listened);
    }

    [Fact]
    public void TimerAtomTicksOnScaledTime()
    {
        var timer = new TimerAtom(1f);
        var ticks = 0;
        // The action runs once on Update and once more on each tick: over 2.05 s the 1 s timer
        // ticks twice, so value is 2 and ticks is 3.
        Atom.Action(() => { timer.Get(); ticks++; }).Update();
        StandIn.Host.Run(2.05f);
        Assert.Equal(2, timer.value);
        Assert.Equal(3, ticks);
    }
}
