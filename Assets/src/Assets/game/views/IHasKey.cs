/*
 * Contract for objects exposing a read-only string key.
 */
using UnityEngine;

namespace Assets.game.views
{
    public interface IHasKey
    {
        string key { get; }
    }
}
