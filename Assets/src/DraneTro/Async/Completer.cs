/*
 * Lets outside code finish its Future once, with success or an exception; finishing twice throws
 * InvalidOperationException.
 */
using System;

namespace DraneTro.Async
{
    public class Completer
    {
        public Future future { get; } = new Future();

        public void Complete() => future.Finish(null);
        public void CompleteException(Exception e) => future.Finish(e);
    }
}
