/*
 * Simulates a knife tossed straight up. The throw speed and the mode's gravity give height over
 * time while the knife turns at a fixed rate, and on landing the total angle is judged against
 * whole turns. Restart puts it in BornStatic, the next Update moves it to Freeze, and a throw
 * makes it Flying. A good landing returns it to Freeze; a miss passes through Falling to Free,
 * where only Restart makes it throwable again. The view transform moves only once SetCC has
 * supplied components.
 */
using System;
using Assets.game.model.knife;
using OEPFramework;
using UnityEngine;

namespace Assets.game.logic.playground
{
    public class Knife
    {
        public enum State
        {
            Freeze,
            BornStatic,
            Flying,
            Falling,
            Free
        }

        public event Action<State> stateChanged;
        public event Action onReset;
        public event Action throwing;
        public event Action onFlip;
        public event KnifeThrowFail throwFail;
        public event KnifeThrowSuccess throwSuccess;

        private readonly RawNode m_settings;
        private CachedComponents m_cc;
        /// <summary>
        /// Resting local position. Every height is applied as an offset from it.
        /// </summary>
        private Vector3 m_start;
        private float m_gravity;
        private float m_turnRate;
        private float m_velocity;
        private float m_flightTime;
        private float m_time;
        /// <summary>
        /// Turn in degrees since the throw; 0 is upright.
        /// </summary>
        private float m_angle;
        private float m_fallFrom;
        private float m_fallTo;
        /// <summary>
        /// Full turns already reported through onFlip during this throw.
        /// </summary>
        private int m_flips;

        public KnifeDef def { get; private set; }
        public State state { get; private set; }
        public Vector2 lastCollisionPoint { get; private set; }

        internal Knife(RawNode settings)
        {
            m_settings = settings;
        }

        public void SetCC(CachedComponents cc)
        {
            m_cc = cc;
            m_start = cc.transform.localPosition;
            // Places the knife at its rest position with its current angle.
            Apply(0f);
        }

        internal void Setup(KnifeDef knifeDef, float gravity, float turnRate)
        {
            def = knifeDef;
            m_gravity = gravity;
            m_turnRate = turnRate;
        }

        internal void Restart()
        {
            state = State.BornStatic;
            m_angle = 0f;
            Apply(0f);
            if (onReset != null)
                onReset();
        }

        internal void Throw(float velocity)
        {
            // Ignored unless waiting in Freeze or BornStatic, with a positive speed and a gravity
            // above 0. Gravity is 0 until Setup runs.
            if ((state != State.Freeze && state != State.BornStatic) || velocity <= 0f || m_gravity <= 0f)
                return;

            m_velocity = velocity;
            // Height v·t − g·t²/2 returns to 0 at t = 2v/g, so speed 10 with gravity 20 flies for
            // 1 second.
            m_flightTime = 2f * velocity / m_gravity;
            m_time = 0f;
            m_flips = 0;
            // The scene marks the round as playing on throwing, before it handles Flying.
            if (throwing != null)
                throwing();
            SetState(State.Flying);
        }

        internal void Update(float dt)
        {
            switch (state)
            {
                case State.BornStatic:
                    // BornStatic lasts a single Update before the knife waits in Freeze.
                    SetState(State.Freeze);
                    break;

                case State.Flying:
                    // Time is clamped to the flight time, so the last frame lands exactly at
                    // height 0 and the final angle is turn rate times flight time.
                    m_time = Mathf.Min(m_time + dt, m_flightTime);
                    m_angle = m_turnRate * m_time;
                    // A loop, because one long frame can pass several turns. At turn rate 720 and
                    // t 0.6 the angle is 432, which makes one flip.
                    while (m_flips < (int)(m_angle / 360f))
                        Flip();
                    Apply(m_velocity * m_time - m_gravity * m_time * m_time / 2f);
                    if (m_time >= m_flightTime)
                        Land();
                    break;

                case State.Falling:
                    // fall_time defaults to 0.5 seconds. A value of 0 or less jumps straight to
                    // the end angle.
                    float fallTime = m_settings.GetFloat("fall_time", 0.5f);
                    m_time += dt;
                    m_angle = Mathf.Lerp(m_fallFrom, m_fallTo, fallTime > 0f ? m_time / fallTime : 1f);
                    Apply(0f);
                    if (m_time >= fallTime)
                        SetState(State.Free);
                    break;
            }
        }

        private void Land()
        {
            // At least one full turn is aimed for, so a throw that barely turns misses by the rest
            // of the turn.
            int flips = Mathf.Max(1, Mathf.RoundToInt(m_angle / 360f));
            float deltaAngle = Mathf.Abs(m_angle - flips * 360f);
            float successAngle = m_settings.GetFloat("success_angle");
            float perfectAngle = m_settings.GetFloat("perfect_angle");
            SkillType skill = def.skill;
            // Each deflection skill widens its limit by a settings amount on top of the base
            // angle.
            float successLimit = successAngle + ((skill & SkillType.SuccessDeflection) != 0 ? m_settings.GetFloat("skill_success_deflection") : 0f);
            float perfectLimit = perfectAngle + ((skill & SkillType.PerfectDeflection) != 0 ? m_settings.GetFloat("skill_perfect_deflection") : 0f);

            // Set on both outcomes, from the rest position.
            lastCollisionPoint = new Vector2(m_start.x, m_start.y);

            if (deltaAngle > successLimit)
            {
                float rest = m_angle % 360f;
                m_fallFrom = m_angle;
                // The knife tips onto its side from the start of its current turn: 460 (rest 100)
                // falls to 450, and 560 (rest 200) falls to 630.
                m_fallTo = m_angle - rest + (rest < 180f ? 90f : 270f);
                // Falling reuses the timer to run from 0 to fall_time.
                m_time = 0f;
                SetState(State.Falling);
                if (throwFail != null)
                    throwFail(deltaAngle);
                return;
            }

            // The knife straightens up as it lands, finishing the last turn.
            while (m_flips < flips)
                Flip();

            bool isPerfect = deltaAngle <= perfectLimit;
            SkillType used = SkillType.None;
            // The flags record which skill was needed. With success_angle 10 plus 5, a miss of 12
            // lands only thanks to SuccessDeflection. With perfect_angle 2 plus 3, a miss of 4 is
            // perfect only thanks to PerfectDeflection.
            if (deltaAngle > successAngle)
                used |= SkillType.SuccessDeflection;
            if (isPerfect && deltaAngle > perfectAngle)
                used |= SkillType.PerfectDeflection;

            // A good landing snaps the knife back upright at its rest position.
            m_angle = 0f;
            Apply(0f);
            SetState(State.Freeze);
            if (throwSuccess != null)
                throwSuccess(flips, isPerfect, used);
        }

        private void Flip()
        {
            m_flips++;
            if (onFlip != null)
                onFlip();
        }

        private void Apply(float height)
        {
            // Without components the simulation still runs; only the transform update is skipped.
            if (m_cc == null)
                return;
            m_cc.transform.localPosition = m_start + new Vector3(0f, height, 0f);
            m_cc.transform.localEulerAngles = new Vector3(0f, 0f, -m_angle);
        }

        private void SetState(State value)
        {
            state = value;
            if (stateChanged != null)
                stateChanged(value);
        }
    }
}
