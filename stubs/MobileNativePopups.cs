// A plain stand-in for the native dialog plug-in TheNextFlow.UnityPlugins.MobileNativePopups, not
// the plug-in: it prints the dialog, and the host presses its buttons.
using System;

namespace TheNextFlow.UnityPlugins
{
    public static class MobileNativePopups
    {
        static string acceptButton, cancelButton;
        static Action acceptAction, cancelAction;

        /// <summary>
        /// Prints the title, the message and the two buttons; the dialog stays open until the host
        /// presses one of them.
        /// </summary>
        public static void OpenAlertDialog(string title, string message, string accept, string cancel, Action onAccept, Action onCancel)
        {
            Console.WriteLine("[dialog] " + title);
            Console.WriteLine(message);
            Console.WriteLine("[" + accept + "] [" + cancel + "]");
            acceptButton = accept;
            cancelButton = cancel;
            acceptAction = onAccept;
            cancelAction = onCancel;
        }

        /// <summary>
        /// Presses the open dialog's button of that name, which closes it and runs that button's
        /// action; false when no open dialog has it.
        /// </summary>
        public static bool Press(string button)
        {
            Action action = button == acceptButton ? acceptAction : button == cancelButton ? cancelAction : null;
            if (action == null) return false;
            acceptButton = cancelButton = null;
            acceptAction = cancelAction = null;
            action();
            return true;
        }
    }
}
