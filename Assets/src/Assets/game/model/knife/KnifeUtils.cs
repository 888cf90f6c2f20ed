/*
 * Lists every KnifeMode value in declaration order, Slow to VeryFast.
 */
namespace Assets.game.model.knife
{
    public static class KnifeUtils
    {
        public static readonly KnifeMode[] AllKnifeModes = { KnifeMode.Slow, KnifeMode.Medium, KnifeMode.Fast, KnifeMode.VeryFast };
    }
}
