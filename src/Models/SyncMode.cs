/*
 * Declares five enums for sync direction, per-item action, indicator state, activity severity and
 * progress stage; none holds logic.
 */
namespace Core.Desktop.Models;

public enum SyncMode
{
    /// <summary>
    /// As the first member, Bidirectional is the enum's default zero value.
    /// </summary>
    Bidirectional,
    UploadOnly,
    DownloadOnly
}

public enum SyncAction
{
    Upload,
    Download,
    Conflict,
    Skip,
    Error
}

public enum SyncIndicatorState
{
    Idle,
    Syncing,
    Error
}

public enum SyncActivityType
{
    Info,
    Warning,
    Error
}

public enum SyncProgressStage
{
    Pending,
    Started,
    Completed,
    Skipped,
    Failed
}
