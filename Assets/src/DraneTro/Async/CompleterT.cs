/*
 * Lets outside code resolve its Future<T> with a value or fail it; completing twice throws.
 */
using System;

namespace DraneTro.Async
{
    public class Completer<T>
    {
        public Future<T> future { get; } = new Future<T>();

        public void Complete(T value) => future.Resolve(value);
        public void CompleteException(Exception e) => future.Finish(e);
    }
}
