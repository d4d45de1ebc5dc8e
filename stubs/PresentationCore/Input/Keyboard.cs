// Stand-in for WPF's keyboard state (System.Windows.Input.Keyboard, PresentationCore): 012's key
// handlers ask it for the modifiers held (Shift+Tab goes back) and keys down (Ctrl+wheel zooms).
// Mono has no WPF input system: the state is what the host says is held (none at the start).
using System.Collections.Generic;

namespace System.Windows.Input
{
    public static class Keyboard
    {
        private static readonly HashSet<Key> Down = new HashSet<Key>();

        public static ModifierKeys Modifiers
        {
            get
            {
                var modifiers = ModifierKeys.None;
                if (IsKeyDown(Key.LeftShift) || IsKeyDown(Key.RightShift)) modifiers |= ModifierKeys.Shift;
                if (IsKeyDown(Key.LeftCtrl) || IsKeyDown(Key.RightCtrl)) modifiers |= ModifierKeys.Control;
                if (IsKeyDown(Key.LeftAlt) || IsKeyDown(Key.RightAlt)) modifiers |= ModifierKeys.Alt;
                return modifiers;
            }
        }

        public static bool IsKeyDown(Key key) => Down.Contains(key);

        public static bool IsKeyUp(Key key) => !Down.Contains(key);

        /// <summary>Not WPF's: the host presses (true) or lets go (false) a key.</summary>
        public static void SetKeyDown(Key key, bool down)
        {
            if (down) Down.Add(key); else Down.Remove(key);
        }
    }
}
