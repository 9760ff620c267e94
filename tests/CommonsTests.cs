/*
 * Checks four helpers from Commons, each in its own test that builds what it needs through the
 * Make helper of the Scene base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Commons;
using Commons.Events;
using UnityEngine;
using Xunit;

public class CommonsTests : Scene
{
    [Fact]
    public void EventsManagerCallsTheHandlersOfAnEventInOrder()
    {
        var events = Make("events").AddComponent<EventsManager>();
        var calls = new List<string>();
        events.AddListener(1, (s, e) => calls.Add("first"));
        events.AddListener(1, (s, e) => calls.Add("second"));
        events.AddListener(2, (s, e) => calls.Add("other"));
        // Event 3 has no listeners, so posting it must add nothing. The expected list also shows
        // that the handler for event 2 never runs for event 1, and that the handlers of one event
        // run in the order they were added.
        events.PostNotification(1, this, EventArgs.Empty);
        events.PostNotification(3, this, EventArgs.Empty);
        Assert.Equal(new[] { "first", "second" }, calls);
    }

    [Fact]
    public void ShareHandsTheBodyWithTheStoreAddressToNativeShare()
    {
        var share = Make("share").AddComponent<Share>();
        share.urlAndroid = "market://details?id=game";
        Frames(1);
        // Debug.Log writes to Console here, so swapping Console.Out captures what DoShare logs,
        // including the store address and the subject. The finally block restores the old writer
        // even when the assert fails.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            Assert.True(share.DoShare());
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("store at: market://details?id=game", log.ToString());
        Assert.Contains(share.subject, log.ToString());
    }

    [Fact]
    public void OnlyGoogleAndSlideMeAreRateableAndSellTheFullVersion()
    {
        // Every value of the Shop enum becomes a release, so adding a shop to the enum changes
        // what both queries must return.
        var releases = Enum.GetValues(typeof(ReleaseInfo.Shop)).Cast<ReleaseInfo.Shop>().Select(shop => new ReleaseInfo { ShopName = shop });
        var both = new[] { ReleaseInfo.Shop.Google, ReleaseInfo.Shop.SlideMe };
        Assert.Equal(both, releases.Where(release => release.IsRateable()).Select(release => release.ShopName));
        Assert.Equal(both, releases.Where(release => release.CanBuyFullVersion()).Select(release => release.ShopName));
    }

    [Fact]
    public void MultiKeyDictionaryAddsMissingKeysAndChecksTwoKeys()
    {
        var dictionary = new MultiKeyDictionary<string, int, bool>();
        // Reading dictionary["a"] is expected to create the inner map for "a", which is why no Add
        // is needed. "b" is never touched, so both checks on it are false.
        dictionary["a"][1] = true;
        Assert.True(dictionary.ContainsKey("a", 1));
        Assert.False(dictionary.ContainsKey("a", 2));
        Assert.False(dictionary.ContainsKey("b", 1));
        Assert.False(dictionary.ContainsKey("b"));
    }
}
