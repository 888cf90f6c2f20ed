namespace DraneTro.Tweening
{
    // The tween starts within the call and then advances every frame on unscaled time.
    public enum TweenStartMode
    {
    }
}
