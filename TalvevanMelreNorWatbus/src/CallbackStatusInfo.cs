using System;

namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// Value type, so a callback receives a copy. default(CallbackStatusInfo) has Status
    /// CompletedSuccessfully, because that enum member is 0.
    /// </summary>
    public struct CallbackStatusInfo
    {
        public CallbackStatus Status;
        public Exception CallbackException;
        public string Message;
        public object Connection;
        public int UniqueId;

        /// <summary>
        /// This constructor simply sets the members to the passsed in parameters.
        /// </summary>
        /// <param name="returnStatus">The status of the completed request.</param>
        /// <param name="returnException">The exception raised by the request, if any.</param>
        /// <param name="returnMessage">A message describing the result.</param>
        public CallbackStatusInfo(CallbackStatus returnStatus, Exception returnException,  string returnMessage)
        {
            Status = returnStatus;
            CallbackException = returnException;
            Message = returnMessage;
            // A struct constructor must assign every field, which is why null and 0 are set
            // explicitly.
            Connection = null;
            UniqueId = 0;
        }

        /// <summary>
        /// This constructor is used inside the library to be able to pass the connection to the user
        /// through the overall callbacks.
        /// </summary>
        /// <param name="Connection">This will contain the connection information used for incoming messages.</param>
        /// <param name="UniqueId">The unique id that was passed in by the user.</param>
        public CallbackStatusInfo(object Connection, int UniqueId)
        {
            // Starts as Incomplete with no exception or message, and stays that way until Status
            // is assigned.
            Status = CallbackStatus.Incomplete;
            CallbackException = null;
            Message = null;
            this.Connection = Connection;
            this.UniqueId = UniqueId;
        }
    }
}
