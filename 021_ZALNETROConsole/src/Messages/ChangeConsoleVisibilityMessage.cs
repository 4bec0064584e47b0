/*
 * An immutable message that carries one visibility flag, set once in the constructor.
 */
using System;

namespace ZALNETRO.Console.Messages
{
    class ChangeConsoleVisibilityMessage
    {
        public bool IsVisible { get; private set; }

        public ChangeConsoleVisibilityMessage(bool isVisible)
        {
            this.IsVisible = isVisible;
        }
    }
}
