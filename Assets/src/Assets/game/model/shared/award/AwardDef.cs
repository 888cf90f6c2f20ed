/*
 * An immutable award of a type, an optional key and an amount, built directly, from a config node
 * or through the gold and level helpers. Equality and hashing use all three fields, so two
 * separately parsed identical awards compare equal and hash alike.
 */
using System.Linq;
using OEPFramework;

namespace Assets.game.model.shared.award
{
    public class AwardDef
    {
        public readonly AwardType type;
        public readonly string awardKey;
        public readonly int amount;

        public AwardDef(AwardType type, string awardKey, int amount)
        {
            this.type = type;
            this.awardKey = awardKey;
            this.amount = amount;
        }

        /// <summary>
        /// A knife or level award's key is its id, which is also its store product id.
        /// </summary>
        public AwardDef(RawNode node)
            : this(AwardUtils.GetAwardType(node.GetString("type")), node.GetString("key", null), node.GetInt("amount", 1))
        {
        }

        /// <summary>
        /// Gold awards carry no key.
        /// </summary>
        public static AwardDef NewGoldAward(int amount)
        {
            return new AwardDef(AwardType.Gold, null, amount);
        }

        /// <summary>
        /// A level award always grants exactly one level, keyed by its id.
        /// </summary>
        public static AwardDef NewLevelAward(string levelId)
        {
            return new AwardDef(AwardType.Level, levelId, 1);
        }

        /// <summary>
        /// Parses each child of the collection as an award, keeping the order yielded.
        /// </summary>
        public static AwardDef[] ParseArray(RawNode node)
        {
            return node.GetUnsortedCollection().Select(n => new AwardDef(n)).ToArray();
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an AwardDef, null included, is unequal.
            var other = obj as AwardDef;
            return other != null && other.type == type && other.awardKey == awardKey && other.amount == amount;
        }

        public override int GetHashCode()
        {
            // A null key adds 0, so Gold (0) with no key and amount 5 hashes to (0 ^ 0) * 397 ^ 5
            // = 5.
            return ((int)type * 397 ^ (awardKey != null ? awardKey.GetHashCode() : 0)) * 397 ^ amount;
        }
    }
}
