/*
 * Internal callback type that reports numeric progress for an id and takes a boolean completion
 * callback.
 */
namespace GooglePlayGames {
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
