/*
 * Holds the single knife id passed as knife details properties.
 */
namespace Assets.game.scenes.knifeDetails
{
    internal class KnifeDetailsProps
    {
        public string knifeId { get; set; }
    }
}
