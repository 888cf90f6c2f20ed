/*
 * Shared throw-gesture state machine, advanced by one step per Update call from the owner. A press
 * calls Begin and starts charging, each held frame runs Charge on the normalized force, and a
 * release either throws or resets by comparing the raw force with the minimum. force01 stays in
 * 0..1 and force is always force01 times the maximum, since both are written only through
 * SetForce01. Subclasses supply Begin and Charge and can read the current knife mode and maximum
 * force.
 */
using System;
using Assets.game.model.knife;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes.game.inputModules
{
    public abstract class InputModuleBase : IInputModule
    {
        public event Action<InputModuleState> stateChanged;

        private readonly Atom<float> m_force = Atom.Value(0f);
        private readonly Atom<float> m_force01 = Atom.Value(0f);
        private readonly float m_minForce;
        protected readonly float m_maxForce;
        protected KnifeMode m_mode;
        /// <summary>
        /// While false, a finished Throw returns to None instead of WaitingForTouch.
        /// </summary>
        private bool m_active;

        protected InputModuleBase(float minForce, float maxForce)
        {
            m_minForce = minForce;
            m_maxForce = maxForce;
        }

        public IAtom<float> force { get { return m_force; } }
        public IAtom<float> force01 { get { return m_force01; } }
        public InputModuleState state { get; private set; }

        public void SetKnifeMode(KnifeMode mode)
        {
            // Only stored; subclasses read m_mode in Begin and Charge.
            m_mode = mode;
        }

        public void Activate()
        {
            m_active = true;
            // A module that is already charging keeps its state when activated again.
            if (state == InputModuleState.None)
                SetState(InputModuleState.WaitingForTouch);
        }

        public void Deactivate()
        {
            m_active = false;
            SetForce01(0f);
            // Force is zeroed before the state change, so stateChanged listeners see zero force
            // with None.
            SetState(InputModuleState.None);
        }

        public void Update()
        {
            switch (state)
            {
                // Throw lasts a single Update: force keeps the throw value through that frame for
                // readers, then resets here.
                case InputModuleState.Throw:
                    SetForce01(0f);
                    SetState(m_active ? InputModuleState.WaitingForTouch : InputModuleState.None);
                    break;

                case InputModuleState.WaitingForTouch:
                    // Reacts only in the frame the button goes down; Begin runs before the state
                    // becomes Accelerating.
                    if (Input.GetMouseButtonDown(0))
                    {
                        Begin();
                        SetState(InputModuleState.Accelerating);
                    }
                    break;

                case InputModuleState.Accelerating:
                    if (Input.GetMouseButton(0))
                    {
                        // Charge maps the current normalized force to the next one, and the result
                        // is clamped, so a Charge returning 1.3 stores 1.
                        SetForce01(Mathf.Clamp01(Charge(m_force01.value)));
                    }
                    // A release with too little force throws nothing and waits for a new touch.
                    else if (m_force.value > m_minForce)
                    {
                        SetState(InputModuleState.Throw);
                    }
                    else
                    {
                        SetForce01(0f);
                        SetState(InputModuleState.WaitingForTouch);
                    }
                    break;
            }
        }

        /// <summary>
        /// Called once per press, before charging starts.
        /// </summary>
        protected abstract void Begin();

        /// <summary>
        /// Receives the previous normalized force; the result may leave 0..1 since the caller
        /// clamps it.
        /// </summary>
        protected abstract float Charge(float force01);

        private void SetForce01(float value)
        {
            m_force01.value = value;
            m_force.value = value * m_maxForce;
        }

        private void SetState(InputModuleState value)
        {
            // Setting the same state twice fires no event.
            if (state == value)
                return;
            state = value;
            if (stateChanged != null)
                stateChanged(value);
        }
    }
}
