/*
 * A non-generic helper that wraps a switcher in SwitcherOverride<T>, so that T is inferred.
 */
namespace DraneTro.Switchers
{
    public static class SwitcherOverride
    {
        public static SwitcherOverride<T> From<T>(ISwitcher<T> inner)
        {
            return new SwitcherOverride<T>(inner);
        }
    }
}
