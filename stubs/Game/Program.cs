// Stand-in for the game and BepInEx: loads the plug-in as BepInEx's loader would, then plays one frame
// for each line of standard input. `press KEY` puts a key down for that frame; any other line is typed
// into the game's console.
using System;
using Obravan.KeybindsGalore;
using RoR2;
using UnityEngine;

KeybindsGalore plugin = new KeybindsGalore();
plugin.Awake();
string line;
while ((line = System.Console.ReadLine()) != null)
{
    KeyCode key;
    if (line.StartsWith("press "))
    {
        if (Enum.TryParse(line.Substring(6), out key))
        {
            Input.keysDownThisFrame.Add(key);
        }
    }
    else
    {
        RoR2.Console.instance.SubmitCmd((RoR2.Console.CmdSender)LocalUserManager.GetFirstLocalUser(), line, true);
    }
    plugin.Update();
    Input.keysDownThisFrame.Clear();
}
