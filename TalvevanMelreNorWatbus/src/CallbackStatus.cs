namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This defines the different values for return statuses. There are three values
    /// a user can expect. They are complete successfully, complete with exception and
    /// incomplete. The first two we expect from the device, the last is used internally.
    /// </summary>
    public enum CallbackStatus
    {
        /// <summary>
        /// No explicit values are given, so CompletedSuccessfully is 0 and any default status reads
        /// as success.
        /// </summary>
        CompletedSuccessfully,
        CompletedException,
        Incomplete,
        // Other names for the same statuses, as the connection and the program use them.
        Success = CompletedSuccessfully,
        Completed = CompletedSuccessfully,
        Failure = CompletedException,
        Timeout = Incomplete
    }
}
