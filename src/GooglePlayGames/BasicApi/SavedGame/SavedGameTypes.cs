/*
 * Declares the saved-game API. A save is opened by file name either with automatic conflict
 * handling, driven by a strategy, or with manual handling through a conflict callback. The
 * callback receives a resolver and both conflicting versions. The other client calls read, commit,
 * list, select and delete saves through their metadata. Results come back through status enums in
 * which errors are negative.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Gets both conflicting versions, each as metadata plus its bytes, and the resolver used to
    /// settle the conflict.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime = 0,
        UseOriginal = 1,
        UseUnmerged = 2,
        UseManual = 3,
        UseLastKnownGood = 4,
        UseMostRecentlySaved = 5,
    }

    public interface IConflictResolver
    {
        /// <summary>
        /// Picks one of the two versions as it stands.
        /// </summary>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);

        /// <summary>
        /// Settles the conflict with chosen metadata, a metadata update and replacement bytes,
        /// instead of keeping one version unchanged.
        /// </summary>
        void ResolveConflict(ISavedGameMetadata chosenMetadata, SavedGameMetadataUpdate metadataUpdate, byte[] updatedData);
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Unlike the automatic variant, conflicts go to the caller's callback; the prefetch flag
        /// controls whether the conflicting data is loaded before that callback runs.
        /// </summary>
        void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Both the metadata update and the new bytes are written in one call, and the resulting
        /// metadata is passed to the callback.
        /// </summary>
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        void Delete(ISavedGameMetadata metadata);
    }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }

        string Filename { get; }

        string Description { get; }

        string CoverImageURL { get; }

        TimeSpan TotalTimePlayed { get; }

        DateTime LastModifiedTimestamp { get; }
    }

    /// <summary>
    /// Success is the only positive value and every error is negative, so a sign check separates
    /// success from failure.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        Success = 1,
        TimeoutError = -1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4,
    }

    /// <summary>
    /// Both non-error outcomes are positive and the errors are negative, but the numbering differs
    /// from SavedGameRequestStatus: InternalError is -1 here and -2 there.
    /// </summary>
    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2,
        InternalError = -1,
        TimeoutError = -2,
        AuthenticationError = -3,
        BadInputError = -4,
    }
}
