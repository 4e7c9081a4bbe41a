namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This interface defines the event method calls that
    /// will be instantiated differently depending on platform
    /// (Native (Android and IOS) or stub for other cases).
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Callers choose cache or network through DataSource.
        /// </summary>
        void FetchAllEvents(
            DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(
            DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// The step count is unsigned, so an event can only be moved forward.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
