/*
 * Shared message contract: timestamp, owning conversation id and text, implemented by both message
 * types.
 */
using System;

namespace ZALNETRO.RecoveryLib.Data.Interfaces
{
    public interface IMessageDataType
    {
        DateTime DateStamp { get; set; }
        long ConversationId { get; set; }
        string Text { get; set; }
    }
}
