/*
 * Contract for throw input: raw and normalized force atoms, the current gesture state and its
 * change event, a mode setter, activation, and a per-frame Update the owner must call.
 */
using System;
using Assets.game.model.knife;
using DraneTro.Async;

namespace Assets.game.scenes.game.inputModules
{
    public interface IInputModule
    {
        IAtom<float> force { get; }
        IAtom<float> force01 { get; }
        InputModuleState state { get; }
        event Action<InputModuleState> stateChanged;
        void SetKnifeMode(KnifeMode mode);
        void Activate();
        void Deactivate();
        void Update();
    }
}
