/*
 * Declares event visibility states and an events client that fetches all events or one event by id
 * from a chosen data source, and increments an event.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2,
    }

    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// The step count is unsigned, so a negative increment cannot be expressed.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
