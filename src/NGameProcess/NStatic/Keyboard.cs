/*
 * Runs text entry through either Unity's TouchScreenKeyboard or AndroidKeyboard, and passes typed
 * text to a caller-supplied callback. Open resets the shared keyboard state object (enable flag,
 * callback, text, two buffers) and opens one of the two keyboards. PushText has to be called
 * repeatedly to poll that keyboard: it reports each text change with false, and on completion
 * reports the final text with true and then calls Close. Close decides which keyboard path to shut
 * down from whether iosKeyboard is null, so that field records which path Open took.
 */
using UnityEngine;
using ObjectKeyboard = NGameObject.NObject.NStatic.Keyboard;
using NKeyboard = NGameProcess.NStatic.NKeyboard;

namespace NGameProcess.NStatic
{
    public static class Keyboard
    {
        /// <summary>
        /// Non-null only while the Unity keyboard path is open; PushText and Close branch on this
        /// field to pick the Unity or Android path.
        /// </summary>
        public static TouchScreenKeyboard iosKeyboard = null;
        public static void Open(ObjectKeyboard.InputCallback inputCallback, bool defaultKeyboard = true)
        {
                NGameObject.NObject.NStatic.Keyboard keyboard = NGameObject.NObject.NStatic.Static.Instance.Keyboard;
                keyboard.IsEnable = true;
                keyboard.CallbackInput = inputCallback;
                // InputText is the baseline PushText compares polled text against, so the callback
                // fires only once the typed text differs from it.
                keyboard.InputText = string.Empty;
                keyboard.Buffer0 = string.Empty;
                keyboard.Buffer1 = string.Empty;

                // The default of true takes the Unity keyboard; false leaves iosKeyboard
                // unchanged, so it must already be null for the Android path to be polled.
                if (defaultKeyboard)
                {iosKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, true, false, false);}
                else
                {NKeyboard.AndroidKeyboard.Open();}
        }
        public static void Open(ObjectKeyboard.InputCallback inputCallback, string text, bool defaultKeyboard = true)
        {
                NGameObject.NObject.NStatic.Keyboard keyboard = NGameObject.NObject.NStatic.Static.Instance.Keyboard;
                keyboard.IsEnable = true;
                keyboard.CallbackInput = inputCallback;
                // The initial text seeds only the comparison baseline; the Unity keyboard itself
                // opens empty, so the first poll that reads a different value reports it as a
                // change.
                keyboard.InputText = text;
                keyboard.Buffer0 = string.Empty;
                keyboard.Buffer1 = string.Empty;

                if (defaultKeyboard)
                {iosKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, true, false, false);}
                else
                {NKeyboard.AndroidKeyboard.Open();}
        }
        public static void Close()
        {
                NGameObject.NObject.NStatic.Keyboard keyboard = NGameObject.NObject.NStatic.Static.Instance.Keyboard;
                keyboard.IsEnable = false;
                keyboard.CallbackInput = null;
                // A null field means Open took the Android path, so only that keyboard gets an
                // explicit close call.
                if (iosKeyboard == null)
                {NKeyboard.AndroidKeyboard.Close();}
                else
                {iosKeyboard = null;}
        }
        public static void PushText()
        {
                NGameObject.NObject.NStatic.Keyboard keyboard = NGameObject.NObject.NStatic.Static.Instance.Keyboard;
                // After Close, IsEnable is false and CallbackInput is null, so this early return
                // keeps polling from invoking a cleared callback.
                if(!keyboard.IsEnable){return;}
                if (iosKeyboard == null)
                {
                    if (NKeyboard.AndroidKeyboard._IsVisible())
                    {
                        string text = NKeyboard.AndroidKeyboard._GetText();
                        if (keyboard.InputText != text)
                        {keyboard.CallbackInput(text, false);}
                        keyboard.InputText = text;
                    }
                    // This is checked after the visibility check, so one poll can deliver the same
                    // text twice: first as a change (false), then as the final value (true).
                    if (NKeyboard.AndroidKeyboard._IsDone())
                    {
                        string text = NKeyboard.AndroidKeyboard._GetText();
                        keyboard.CallbackInput(text, true);
                        // Close disables the state and clears the callback, so later PushText
                        // calls do nothing until Open runs again.
                        Close();
                    }
                }
                else
                {
                    if (iosKeyboard.active)
                    {
                        string text = iosKeyboard.text;
                        if (keyboard.InputText != text)
                        {keyboard.CallbackInput(text, false);}
                        keyboard.InputText = text;
                    }
                    if (iosKeyboard.done)
                    {
                        string text = iosKeyboard.text;
                        keyboard.CallbackInput(text, true);
                        Close();
                    }
                }
        }
    }
}
