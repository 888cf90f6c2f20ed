/*
 * Declares knife-throw failure and success callback types plus a bitwise skill enum.
 */
using UnityEngine;



namespace Assets.game.logic.playground
{
    public delegate void KnifeThrowFail(float deltaAngle);
    public delegate void KnifeThrowSuccess(int flips, bool isPerfect, SkillType skill);

    [System.Flags]
    public enum SkillType
    {
        /// <summary>
        /// Zero means none; other values are single bits, so 1 | 4 = 5 holds two skills.
        /// </summary>
        None = 0,
        PerfectDeflection = 1,
        SuccessDeflection = 2,
        PerfectGold = 4
    }
}
