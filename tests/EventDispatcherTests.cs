/*
 * Exercises the static event dispatcher: listeners for an event ID get the posted parameter in
 * registration order, removal drops only the delegate given, posts and removals that nothing hears
 * do not throw, and EngineHost.ResetScene clears every listener. The dispatcher is shared static
 * state, so all tests run one at a time and each starts from a reset scene.
 */
using System.Collections.Generic;
using LormeTo;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EventDispatcherTests
{
    public EventDispatcherTests()
    {
        EngineHost.ResetScene();
    }

    [Fact]
    public void ListenersGetTheParameterInOrderUntilRemoved()
    {
        var heard = new List<string>();
        System.Action<object> first = param => heard.Add("first " + param);
        EventDispatcherExtension.RegisterListener(EventID.AddTime, first);
        EventDispatcherExtension.RegisterListener(EventID.AddTime, param => heard.Add("second " + param));

        EventDispatcherExtension.PostEvent(EventID.AddTime, 10);
        // Removal matches the delegate instance, which is why the first listener is kept in a
        // variable.
        EventDispatcherExtension.RemoveListener(EventID.AddTime, first);
        EventDispatcherExtension.PostEvent(EventID.AddTime, 20);

        Assert.Equal(new[] { "first 10", "second 10", "second 20" }, heard);
    }

    [Fact]
    public void PostingAnEventNobodyHearsIsHarmless()
    {
        EventDispatcherExtension.PostEvent(EventID.FullInventory);
        EventDispatcherExtension.RemoveListener(EventID.FullInventory, param => { });
    }

    [Fact]
    public void ANewSceneStartsWithNoListeners()
    {
        int heard = 0;
        EventDispatcherExtension.RegisterListener(EventID.AddTime, param => heard++);
        EngineHost.ResetScene();
        EventDispatcherExtension.PostEvent(EventID.AddTime);
        Assert.Equal(0, heard);
    }
}
