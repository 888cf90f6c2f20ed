namespace DraneTro.Social
{
    public class SocialAchievement
    {
        public string id;
        public bool completed;
    }
}
