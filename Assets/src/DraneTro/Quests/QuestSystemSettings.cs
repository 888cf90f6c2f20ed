/*
 * A ScriptableObject settings asset with one string field, storagePrefix, whose default is
 * "quest.".
 */
using UnityEngine;

namespace DraneTro.Quests
{
    public class QuestSystemSettings : ScriptableObject
    {
        public string storagePrefix = "quest.";
    }
}
