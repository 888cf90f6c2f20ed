/*
 * Runs thunk actions with the dispatcher and returns their result; other actions go to the next
 * stage.
 */
namespace DraneTro.Arch.Flux {
    public class ThunkMiddleware : IMiddleware {
        Middleware IMiddleware.Apply(IMiddlewareContext context, Middleware next) {
            return action => action is IThunkAction thunkAction ? thunkAction.Invoke(context.dispatcher) : next(action);
        }
    }
}
