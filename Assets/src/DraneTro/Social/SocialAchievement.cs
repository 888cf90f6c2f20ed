/*
 * Declares an empty class with no fields or methods.
 */
namespace DraneTro.Social
{
    public class SocialAchievement
    {
    }
}
