/*
 * Service name strings: a local storage name and, nested under Switcher, three roulette names.
 */
namespace Defines
{
    public static class ServiceNames
    {
        public const string LocalStorage = "local_storage";

        public static class Switcher
        {
            public const string ROULETTE_CATEGORY = "roulette_category";
            public const string ROULETTE_ITEM = "roulette_item";
            public const string ROULETTE_KNIVES = "roulette_knives";
        }
    }
}
