/*
 * Turns one knife config node into an immutable definition: id, rarity, allowed speed modes,
 * prefab and scale, an optional price, and a skill with its icons, tooltip and ads multiplier.
 * Optional keys fall back to defaults, so a minimal node needs only id, rarity, modes and prefab.
 */
using System;
using System.Linq;
using Assets.game.logic.playground;
using Assets.game.model.shared.price;
using OEPFramework;

namespace Assets.game.model.knife
{
    public class KnifeDef
    {
        public readonly string id;
        public readonly string rarity;
        public readonly KnifeMode[] modes;
        public readonly string prefab;
        public readonly float scale;
        public readonly PriceDef price;
        public readonly SkillType skill;
        public readonly string skillIcon;
        public readonly string skillAdsIcon;
        public readonly string skillTooltip;
        public readonly float? skillAdsMultiplier;

        public KnifeDef(RawNode node)
        {
            id = node.GetString("id");
            rarity = node.GetString("rarity");
            // Each mode string must match a KnifeMode name exactly, e.g. "Fast"; Enum.Parse throws
            // on any other spelling.
            modes = node.GetStringArray("modes").Select(m => (KnifeMode)Enum.Parse(typeof(KnifeMode), m)).ToArray();
            prefab = node.GetString("prefab");
            // A knife without a scale key is drawn at scale 1.
            scale = node.GetFloat("scale", 1f);
            // price stays null when the node has no price key.
            price = node.CheckKey("price") ? new PriceDef(node.GetNode("price")) : null;
            // Several skills are listed comma-separated, e.g. "PerfectGold, SuccessDeflection".
            skill = (SkillType)Enum.Parse(typeof(SkillType), node.GetString("skill", "None"));
            skillIcon = node.GetString("skill_icon", null);
            skillAdsIcon = node.GetString("skill_ads_icon", null);
            skillTooltip = node.GetString("skill_tooltip", null);
            // Kept nullable so a missing multiplier stays null and is not read as 0.
            if (node.CheckKey("skill_ads_multiplier"))
                skillAdsMultiplier = node.GetFloat("skill_ads_multiplier");
        }
    }
}
