namespace DraneTro.Tweening
{
    /// <summary>
    /// The tween starts within the call and then advances every frame on unscaled time.
    /// </summary>
    public enum TweenStartMode
    {
    }
}
