/*
 * Runs as a BepInEx plugin that loads key bindings from bindings.json in its own config folder. It
 * adds bind, unbind and unbindall console commands that edit the shared static keybinds list and
 * rewrite the file after each change. Every frame it submits the commands of any bound key that
 * was pressed. The constructor creates the folder and reads the file before Awake registers the
 * commands.
 */
using System;
using System.IO;
using System.Collections.Generic;
using BepInEx;
using UnityEngine;
using R2API.Utils;
using RoR2;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obravan.KeybindsGalore
{
    [R2APISubmoduleDependency(new string[]
{
    "CommandHelper"
})]
    [NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.DifferentModVersionsAreOk)]
    [BepInDependency("com.bepis.r2api")]
    [BepInPlugin("com.obravan.keybindsgalore", "KeybindsGalore", "1.0.0")]
    public class KeybindsGalore : BaseUnityPlugin
    {
        // The console commands and Update share this list; readJson and unbindallCommand replace
        // the list object rather than clearing it.
        public static List<KeyBind> keybinds = new List<KeyBind>();

        public static string bepinexConfigPath = BepInEx.Paths.ConfigPath;

        public static string configPath = bepinexConfigPath + @"/KeybindsGalore/";

        public static string data_file_name = "bindings.json";

        public static List<KeyBind> keybindsOld = new List<KeyBind>();

        public KeybindsGalore()
        {
            createFolderIfNotAvailable();
            readJson();

            // This stores a reference, not a copy, so edits to keybinds show here until a new list
            // is assigned.
            keybindsOld = keybinds;
        }


        public void Awake()
        {
            CommandHelper.AddToConsoleWhenReady();
        }

        [ConCommand(commandName = "unbind", flags = ConVarFlags.None, helpText = "Unbind a key")]
        static void unbindCommand(ConCommandArgs args)
        {
            args.CheckArgumentCount(1);

            // This only checks that the argument is a valid KeyCode; the match below compares the
            // raw string, so only the exact stored spelling removes a bind.
            object keyCode = stringToKeyCode(args[0]);

            if (keyCode != null && keybinds.Any(bind => bind.keyEnum == args[0]))
            {

                // Only the first entry with this name is removed; bindCommand never adds a second
                // entry for a key.
                keybinds.Remove(keybinds.First(bind => bind.keyEnum == args[0]));

                storeJson();
            }
        }

        [ConCommand(commandName = "unbindall", flags = ConVarFlags.None, helpText = "Unbind all keys")]
        static void unbindallCommand(ConCommandArgs args)
        {
            keybinds = new List<KeyBind>();

            storeJson();
        }

        [ConCommand(commandName = "bind", flags = ConVarFlags.None, helpText = "Bind a key to execute a console command.")]
        static void bindCommand(ConCommandArgs args)
        {
            string keyEnum = null;

            object keyCode = null;

            List<string> bindArgs = new List<string>();

            // With fewer than two arguments, nothing is bound and nothing is printed.
            if (args.userArgs.Count > 1)
            {

                args.userArgs.ForEach((string arg) =>
                {
                    // The first argument becomes the key name, and each later argument becomes a
                    // separate command.
                    if (keyEnum == null)
                    {
                        keyCode = stringToKeyCode(arg);

                        keyEnum = arg;
                    }
                    else
                    {
                        bindArgs.Add(arg);
                    }
                });

                // The commands are joined only for the message. For example, the arguments F1, x
                // and y print "F1 => x; y" and store two commands.
                string command = string.Join("; ", bindArgs.ToArray());

                if (keyCode != null)
                {

                    if (bindArgs.Count() > 0)
                    {
                        Print("New bind created: " + keyEnum + " => " + command);

                        if (keybinds.Any(item => item.keyEnum == keyEnum))
                        {
                            KeyBind singleBind = keybinds.First(item => item.keyEnum == keyEnum);
                            // Rebinding a key replaces its whole command list rather than
                            // appending to it.
                            singleBind.commands = bindArgs.ToList();
                        }
                        else
                        {
                            KeyBind bind = new KeyBind(keyEnum, bindArgs.ToList());
                            keybinds.Add(bind);
                        }


                        storeJson();

                    }
                    else
                    {
                        Print("No command defined.");
                    }
                }
                else
                {
                    Print("Invalid keycode.");
                }

            }

        }


        public static object stringToKeyCode(string stringCode)
        {
            KeyCode keyCode;

            // The KeyCode is returned boxed so that null can signal failure; Enum.TryParse is
            // case-sensitive here and also accepts numeric strings such as "13".
            if (Enum.TryParse(stringCode, out keyCode))
            {
                return keyCode;
            }
            else
            {
                return null;
            }
        }

        public static string keyCodeToString(KeyCode keyCode)
        {
            return keyCode.ToString();
        }

        public static void storeJson()
        {

            string json = JsonConvert.SerializeObject(keybinds);

            // The whole file is overwritten with the list, written as a JSON array of objects with
            // keyEnum and commands fields.
            File.WriteAllText(configPath + data_file_name, json);
        }

        public static void readJson()
        {
            if (File.Exists(configPath + data_file_name))
            {
                // A missing file leaves the current list unchanged, and a file containing null
                // gives an empty list.
                keybinds = JsonConvert.DeserializeObject<List<KeyBind>>(File.ReadAllText(configPath + data_file_name)) ?? new List<KeyBind>();
            }
        }

        void createFolderIfNotAvailable()
        {
            if (!Directory.Exists(configPath))
            {
                Directory.CreateDirectory(configPath);
            }
        }

        public void Update()
        {
            keybinds.ForEachTry(bind =>
            {
                // Key names are parsed again on every frame, and a pressed key runs all of its
                // commands in list order.
                if (Input.GetKeyDown((KeyCode)stringToKeyCode(bind.keyEnum)))
                {
                    bind.commands.ForEach(command =>
                    {
                        Print("Executing command: " + command);
                        // Each command is submitted as coming from the first local user.
                        RoR2.Console.instance.SubmitCmd((RoR2.Console.CmdSender)LocalUserManager.GetFirstLocalUser(), command, false);
                    }
                    );
                }
            }
                );
        }

        public static void Print(object content)
        {
            Debug.Log("[Keybinds Galore] " + content.ToString());
        }

    }
}
