namespace DraneTro.Arch.Flux {
    public static class MiddlewareUtil {

        /// <summary>
        /// Default middleware that do nothing.
        /// Can be used as seed for Combine method.
        /// </summary>
        public readonly static MiddlewareBuilder Default = (context, next) => next;

        /// <summary>
        /// Combine list of middlewares to single middleware.
        /// </summary>
        /// <param name="middlewares">Middlewares.</param>
        /// <returns>Combined middleware.</returns>
        public static MiddlewareBuilder Combine(params IMiddleware[] middlewares) {
            return (context, next) => {
                for (int i = middlewares.Length - 1; i >= 0; i--) {
                    next = middlewares[i].Apply(context, next);
                }
                return next;
            };
        }
    }
}
