/*
 * ScreenManager calls HandleInput only on the top screen, so only that menu reacts. Subclasses
 * fill MenuEntries and may override OnSelectEntry and OnCancel; selectedEntry is shared with them
 * as the highlighted index.
 */
using System.Collections.Generic;

namespace firefly
{
    /// <summary>
    /// A screen with a list of entries: up and down move the selection, wrapping at either end,
    /// A selects the entry and B cancels.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        private List<MenuEntry> menuEntries = new List<MenuEntry>();
        protected int selectedEntry = 0;

        protected List<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        public override void HandleInput()
        {
            if (InputManager.IsActionTriggered(InputManager.Action.CursorUp))
            {
                AudioManager.PlaySoundEffect(SoundEffectType.MenuMove);
                selectedEntry--;
                // Example: with three entries, up from 0 gives -1, which wraps to 2.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }
            if (InputManager.IsActionTriggered(InputManager.Action.CursorDown))
            {
                AudioManager.PlaySoundEffect(SoundEffectType.MenuMove);
                selectedEntry++;
                // Example: with three entries, down from 2 gives 3, which wraps to 0.
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
            // A is checked first, so when A and B trigger in the same update, only the selection
            // runs.
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
                OnSelectEntry(selectedEntry);
            else if (InputManager.IsGamePadBTriggered())
                OnCancel();
        }

        protected virtual void OnSelectEntry(int entryIndex)
        {
            menuEntries[entryIndex].OnSelectEntry();
        }

        /// <summary>
        /// Empty by default, so B does nothing unless a subclass overrides this.
        /// </summary>
        protected virtual void OnCancel()
        {
        }
    }
}
