namespace DraneTro.Tweening
{
    public enum TweenStartMode
    {
        // The tween starts within the call and then advances every frame on unscaled time.
        Immediate
    }
}
