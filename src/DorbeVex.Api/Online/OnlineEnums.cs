/*
 * Defines the session states, numbered zero through six, as an enum.
 */
namespace DorbeVex.Api.Online
{
    public enum SessionStatus
    {
        PAUSED = 0,
        RUNNING = 1,
        CANCELLING = 2,
        CANCELLED = 3,
        ERROR = 4,
        FINISHED = 5,
        EXIT = 6
    }
}
