using System;
using System.Collections.Generic;
using System.IO;
using RoR2;
using UnityEngine;
using Xunit;

namespace Obravan.KeybindsGalore
{
    // The plug-in's state is static, so all its tests stay in this one class, which xunit runs serially.
    public class KeybindsGaloreTests
    {
        readonly StringWriter output = new StringWriter();

        KeybindsGalore Load(string json)
        {
            // A new GUID folder for each load keeps one test's saved file from reaching another;
            // the trailing "/" is needed because Saved() joins by plain concatenation.
            KeybindsGalore.configPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";
            // keybinds is static and outlives each test, so it is emptied before Awake runs.
            KeybindsGalore.keybinds = new List<KeyBind>();
            if (json != null)
            {
                Directory.CreateDirectory(KeybindsGalore.configPath);
                File.WriteAllText(Saved(), json);
            }
            KeybindsGalore plugin = new KeybindsGalore();
            plugin.Awake();
            // Output is redirected only after Awake, so messages logged while loading are not
            // captured.
            System.Console.SetOut(output);
            return plugin;
        }

        static string Saved()
        {
            return KeybindsGalore.configPath + KeybindsGalore.data_file_name;
        }

        string Type(string line)
        {
            // Clearing first makes the result hold only this command's output.
            output.GetStringBuilder().Clear();
            RoR2.Console.instance.SubmitCmd((RoR2.Console.CmdSender)LocalUserManager.GetFirstLocalUser(), line, false);
            return output.ToString();
        }

        [Fact]
        public void JsonHelperRoundTripsAnArray()
        {
            Assert.Equal(new[] { "a", "b" }, JsonHelper.FromJson<string>(JsonHelper.ToJson(new[] { "a", "b" })));
            // A JSON object without the wrapped array must give null, not an empty array.
            Assert.Null(JsonHelper.FromJson<string>("{}"));
        }

        [Fact]
        public void BindCreatesReplacesAndRejects()
        {
            Load(null);
            // Binding F2 first puts F1 at index 1, which shows that a new key is appended after
            // existing binds.
            Type("bind F2 x");
            Assert.Equal("[Keybinds Galore] New bind created: F1 => kill_all; noclip" + Environment.NewLine, Type("bind F1 kill_all noclip"));
            Assert.Equal(new[] { "kill_all", "noclip" }, KeybindsGalore.keybinds[1].commands);
            Assert.Equal("keyEnum: F1; commands:kill_all; noclip", KeybindsGalore.keybinds[1].ToString());
            // The saved file stores the key by name, as a string, not by number.
            Assert.Contains("\"F1\",\"commands\":[\"kill_all\",\"noclip\"]", File.ReadAllText(Saved()));
            // Rebinding a bound key replaces its command list in place, so the count stays 2.
            Type("bind F1 noclip");
            Assert.Equal(new[] { "noclip" }, KeybindsGalore.keybinds[1].commands);
            Assert.Equal("[Keybinds Galore] Invalid keycode." + Environment.NewLine, Type("bind Foo x"));
            // A key given with no commands prints nothing and adds no bind.
            Assert.Equal("", Type("bind F1"));
            Assert.Equal(2, KeybindsGalore.keybinds.Count);
        }

        [Fact]
        public void UnbindRemovesOnlyABoundKey()
        {
            Load("[{\"keyEnum\":\"F1\",\"commands\":[\"a\"]},{\"keyEnum\":\"F2\",\"commands\":[\"b\"]}]");
            // The stub console logs the message of the exception thrown by the argument count
            // check.
            Assert.Contains("expected", Type("unbind"));
            Type("unbind F5");
            Assert.Equal(2, KeybindsGalore.keybinds.Count);
            Type("unbind F1");
            Assert.Equal("F2", Assert.Single(KeybindsGalore.keybinds).keyEnum);
            Assert.DoesNotContain("F1", File.ReadAllText(Saved()));
        }

        [Fact]
        public void UnbindallRemovesEveryBind()
        {
            Load("[{\"keyEnum\":\"F1\",\"commands\":[\"a\"]}]");
            Type("unbindall");
            Assert.Empty(KeybindsGalore.keybinds);
            Assert.Equal("[]", File.ReadAllText(Saved()));
        }

        [Fact]
        public void PressedKeyRunsItsCommandsInOrder()
        {
            KeybindsGalore plugin = Load("[{\"keyEnum\":\"Nope\",\"commands\":[\"unbindall\"]}]");
            // The quoted part is one word, so F1 gets two commands: "bind F2 noclip" and
            // "unbindall".
            Type("bind F1 \"bind F2 noclip\" unbindall");
            output.GetStringBuilder().Clear();
            // The saved bind's key name "Nope" is no KeyCode, and with no key down nothing may run
            // or print.
            plugin.Update();
            Assert.Equal("", output.ToString());
            Input.keysDownThisFrame.Add(KeyCode.F1);
            plugin.Update();
            Input.keysDownThisFrame.Clear();
            // Each command is logged before it runs, so the nested bind's message falls between
            // the two; the final "" gives the trailing newline.
            Assert.Equal(string.Join(Environment.NewLine, "[Keybinds Galore] Executing command: bind F2 noclip",
                "[Keybinds Galore] New bind created: F2 => noclip", "[Keybinds Galore] Executing command: unbindall", ""), output.ToString());
            // The last command, unbindall, also removes F2, which was bound earlier during the
            // same press.
            Assert.Empty(KeybindsGalore.keybinds);
        }

        [Fact]
        public void ConstructionLoadsSavedBinds()
        {
            Load("[{\"keyEnum\":\"F1\",\"commands\":[\"a\"]}]");
            Assert.Equal("F1", Assert.Single(KeybindsGalore.keybinds).keyEnum);
            // A file holding JSON null loads no binds rather than failing.
            Load("null");
            Assert.Empty(KeybindsGalore.keybinds);
        }
    }
}
