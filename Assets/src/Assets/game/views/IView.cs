/*
 * View contract with Unity handles, model reset and Future-returning Show/Hide; the generic
 * variant adds a typed model.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views
{
    public interface IView
    {
        RectTransform rectTransform { get; }
        GameObject gameObject { get; }
        void ResetModel();
        Future Show();
        Future Hide();
    }

    public interface IView<TModel> : IView
    {
        TModel model { get; }
        void SetModel(TModel model);
    }
}
