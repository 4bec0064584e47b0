/*
 * Call types, each pinned to an explicit value from 0 to 8, so reordering members leaves their
 * numbers unchanged.
 */
namespace ZALNETRO.Enums
{
    /// <summary>
    ///     Call types
    /// </summary>
    public enum CallType
    {
        Incoming = 0,
        IncomingNotAnswered = 1,
        Outgoing = 2,
        OutgoingNotAnswered = 3,
        Missed = 4,
        Blocked = 5,
        FaceTime = 6,
        OutgoingFaceTime = 7,
        IncomingFaceTime = 8,
    }
}
