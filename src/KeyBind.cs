/*
 * Holds one binding: a key name string, which is parsed as a Unity KeyCode elsewhere, plus the
 * console commands it runs.
 */
using System.Collections.Generic;
using BepInEx;
using UnityEngine;
using R2API.Utils;
using RoR2;

namespace Obravan.KeybindsGalore
{
    public class KeyBind
    {
        public string keyEnum;
        public List<string> commands;

        public KeyBind(string keyEnum, List<string> commands)
        {
            this.keyEnum = keyEnum;
            this.commands = commands;
        }

        public override string ToString()
        {
            // A null command list adds nothing after "commands:", because concatenating null gives
            // an empty string.
            return "keyEnum: " + keyEnum + "; commands:" + (commands != null ? string.Join("; ", commands) : null);
        }
    }
}
