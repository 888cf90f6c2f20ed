/*
 * Builds an action's type name prefixed by each enclosing type but not the namespace, so an action
 * Add nested in Cart yields "Cart.Add".
 */
namespace DraneTro.Arch.Flux {
    public static class ActionHelpers {
        public static string GetFullType(IAction action) {
            var actionType = action.GetType();
            var type = actionType.Name;
            while ((actionType = actionType.DeclaringType) != null) {
                type = actionType.Name + "." + type;
            }
            return type;
        }
    }
}
