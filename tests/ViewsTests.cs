/*
 * Tests the view layer against the StandIn host, which the constructor resets because xUnit
 * creates a new class instance for every test. Model pairs a key with a reactive text atom, and
 * TextView copies that text and counts its renders, so a test can tell when a change was not
 * rendered. The tests cover UIView model tracking, keyed lists that reconcile by key, delayed and
 * pooled lists, and show and hide on UIAnimatedView. They also cover StartTweenAsFuture. The
 * animated view's private fields are set by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.game.views;
using DraneTro.Async;
using DraneTro.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class ViewsTests
{
    public class Model : IHasKey
    {
        public string key { get; set; }
        public Atom<string> text = Atom.Value("");
    }

    public class TextView : UIView<Model>
    {
        public string shown;
        public int renders;

        protected override void Render()
        {
            // The counter shows whether a change was skipped while the view was disabled or
            // detached.
            renders++;
            shown = model.text.value;
        }
    }

    public class AnimView : UIAnimatedView<Model>
    {
    }

    public ViewsTests()
    {
        StandIn.Host.Reset();
    }

    static T NewView<T>() where T : Component
    {
        return new GameObject("view").AddComponent<T>();
    }

    static Model M(string key, string text = "")
    {
        return new Model { key = key, text = Atom.Value(text) };
    }

    [Fact]
    public void UIViewRendersItsModelAndTracksItWhileEnabled()
    {
        var view = NewView<TextView>();
        var model = M("k", "a");
        view.SetModel(model);
        // SetModel renders at once, with no frame needed.
        Assert.Equal("a", view.shown);

        model.text.value = "b";
        Assert.Equal("b", view.shown);
        // A model with a different key is refused while one is set.
        Assert.Throws<Exception>(() => view.SetModel(M("other")));

        view.gameObject.SetActive(false);
        model.text.value = "c";
        // Only two renders so far, "a" and "b": the change to "c" while inactive was not rendered.
        Assert.Equal(2, view.renders);
        view.gameObject.SetActive(true);
        // Re-enabling renders the current value, which is the third render.
        Assert.Equal("c", view.shown);

        view.ResetModel();
        model.text.value = "d";
        // After ResetModel, changes to the old model no longer render, so the count stays at 3.
        Assert.Equal(3, view.renders);
    }

    [Fact]
    public void ViewListKeepsViewsOfEqualKeysAndReleasesTheRest()
    {
        var removed = new List<TextView>();
        var list = new KeyedViewList<TextView, Model>(m => NewView<TextView>(), removed.Add);
        list.Render(new[] { M("a"), M("b") });
        var a = list.GetViewAt(0);
        var b = list.GetViewAt(1);

        list.Render(new[] { M("b"), M("c") });
        // "b" keeps its view and moves to index 0, while "c" gets a new view from the factory.
        Assert.Same(b, list.GetViewAt(0));
        Assert.Equal(new[] { a }, removed);
        // The released view also loses its model, so it no longer tracks "a".
        Assert.Null(a.model);
        Assert.Equal(2, list.Count);
    }

    [Fact]
    public void RenderDelayedAddsOneViewPerFrameUntilRemoveAll()
    {
        var added = 0;
        var done = false;
        var list = new KeyedViewList<TextView, Model>(m => { added++; return NewView<TextView>(); }, v => { });
        var models = new[] { M("a"), M("b"), M("c") };

        list.RenderDelayed(models, null, () => done = true);
        // Nothing is created during the call itself; views are added one per frame.
        Assert.Equal(0, added);
        StandIn.Host.Frame();
        StandIn.Host.Frame();
        Assert.Equal(2, added);
        list.RemoveAll();
        StandIn.Host.Run(0.1f);
        // RemoveAll also stops the pending addition of "c", and the completion callback is not
        // called.
        Assert.Equal(2, added);
        Assert.False(done);

        list.RenderDelayed(models, null, () => done = true);
        // About six frames at 1/60 s is enough for all three views, after which done is set.
        StandIn.Host.Run(0.1f);
        Assert.True(done);
        Assert.Equal(3, list.Count);
    }

    [Fact]
    public void PooledViewListReusesReleasedViews()
    {
        var prefab = NewView<TextView>();
        var list = new PooledKeyedViewList<TextView, Model>(m => prefab, null, false);
        list.Render(new[] { M("a") });
        var first = list.GetViewAt(0).gameObject;

        list.Render(new[] { M("b") });
        // A released view is deactivated and kept, not destroyed.
        Assert.False(first.activeSelf);
        list.Render(new[] { M("c") });
        Assert.Same(first, list.GetViewAt(0).gameObject);
        Assert.True(first.activeSelf);
    }

    static void Set(object view, string field, object value)
    {
        // Looks up a private instance field of the generic base by name; a misspelt name yields
        // null and SetValue then throws.
        typeof(UIAnimatedView<Model>).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(view, value);
    }

    static UIAnimation.UIAnimationAsset Anim(float from, float to, float y)
    {
        var asset = ScriptableObject.CreateInstance<UIAnimation.UIAnimationAsset>();
        // Half a second, so runs of 0.55 s finish a tween and 0.25 s stop midway.
        asset.duration = 0.5f;
        asset.fromAlpha = from;
        asset.toAlpha = to;
        asset.toOffset = new Vector2(0f, y);
        return asset;
    }

    [Fact]
    public void UIAnimatedViewShowsAndHidesThroughItsTweens()
    {
        var view = NewView<AnimView>();
        var group = view.gameObject.AddComponent<CanvasGroup>();
        var shown = new List<bool>();
        var onShown = new UnityBoolEvent();
        onShown.AddListener(shown.Add);
        Set(view, "m_rectTransform", view.rectTransform);
        Set(view, "m_canvasGroup", group);
        Set(view, "m_showAnimation", Anim(0f, 1f, 0f));
        Set(view, "m_hideAnimation", Anim(1f, 0f, 100f));
        Set(view, "m_onShown", onShown);
        // Deactivated before SetModel, so Show below has to activate it.
        view.gameObject.SetActive(false);
        view.SetModel(M("a"));

        var showDone = false;
        view.Show().Then(() => showDone = true);
        Assert.True(view.gameObject.activeSelf);
        // Show activates the object and starts at the from-alpha of 0 straight away.
        Assert.Equal(0f, group.alpha);
        StandIn.Host.Run(0.55f);
        Assert.True(showDone);
        Assert.Equal(1f, group.alpha);

        var hideDone = false;
        view.Hide().Then(() => hideDone = true);
        StandIn.Host.Run(0.25f);
        // Halfway through the hide tween the object is still active.
        Assert.True(view.gameObject.activeSelf);
        StandIn.Host.Run(0.3f);
        Assert.True(hideDone);
        Assert.False(view.gameObject.activeSelf);
        // At the end the object is deactivated and left at the hide offset of y = 100, compared to
        // three decimals.
        Assert.Equal(100f, view.rectTransform.anchoredPosition.y, 3);

        view.Show();
        // Show resets the offset to 0 at once; the listener got true, false, true, one entry per
        // show or hide.
        Assert.Equal(0f, view.rectTransform.anchoredPosition.y, 3);
        Assert.Equal(new[] { true, false, true }, shown);
    }

    [Fact]
    public void StartTweenAsFutureCompletesWhenCancelled()
    {
        var go = new GameObject("tween");
        TweenBase current = null;
        var first = false;
        var second = false;
        go.StartTweenAsFuture(Anim(0f, 1f, 0f).CreateTween(null, null), ref current).Then(() => first = true);
        Assert.False(first);
        go.StartTweenAsFuture(Anim(0f, 1f, 0f).CreateTween(null, null), ref current).Then(() => second = true);
        // Starting a second tween through the same ref cancels the first one, and cancelling
        // completes its future.
        Assert.True(first);
        Assert.False(second);
        StandIn.Host.Run(0.55f);
        // The second future completes only when its own half-second tween ends.
        Assert.True(second);
    }
}
