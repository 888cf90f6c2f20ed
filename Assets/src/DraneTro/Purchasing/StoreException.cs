/*
 * Purchase failure carrying a StoreError; its message is the enum name, such as "UserError".
 */
using System;

namespace DraneTro.Purchasing
{
    public class StoreException : Exception
    {
        public StoreError error { get; private set; }

        public StoreException(StoreError error) : base(error.ToString())
        {
            this.error = error;
        }
    }
}
