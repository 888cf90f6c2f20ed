/*
 * Speed modes a knife can be thrown in, named in config.
 */
namespace Assets.game.model.knife
{
    public enum KnifeMode
    {
        Slow,
        Medium,
        Fast,
        VeryFast
    }
}
