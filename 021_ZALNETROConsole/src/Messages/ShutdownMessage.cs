/*
 * Carries no data: sending an instance is itself the signal, as the exit-confirmation and update
 * popups do.
 */
using System;

namespace ZALNETRO.Console.Messages
{
    internal class ShutdownMessage
    {
    }
}
