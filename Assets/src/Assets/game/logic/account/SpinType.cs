/*
 * Two-value enum distinguishing Gold spins from Tickets spins.
 */
using UnityEngine;
using Assets.game.model.shared.award;
using Assets.game.model.shared.store;
using DraneTro.Async;

namespace Assets.game.logic.account
{
    public enum SpinType
    {
        Gold,
        Tickets
    }
}
