/*
 * Shared conversation contract: a name plus the first message date, as text and parsed.
 */
using System;

namespace ZALNETRO.RecoveryLib.Data.Interfaces
{
    public interface IConversationDataType
    {
        string Name { get; set; }
        string FirstMessageDateStr { get; set; }
        DateTime FirstMessageDate { get; set; }
    }
}
