/*
 * Unity asset with the starting gold, tickets, knife and level of a new account and the gold fee
 * per spin.
 */
using UnityEngine;

namespace Assets.game.logic.account.local
{
    public class LocalAccountSettings : ScriptableObject
    {
        public int startGold;
        public int startTickets;
        public string startKnife;
        public string startLevel;
        public int spinGoldFee;
    }
}
