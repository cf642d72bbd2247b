// Stand-in for the game's own code (namespace RoR2), which no registry serves: only the members that src/ uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace RoR2
{
    public enum ConVarFlags
    {
        None
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ConCommandAttribute : Attribute
    {
        public string commandName;
        public ConVarFlags flags;
        public string helpText;
    }

    public struct ConCommandArgs
    {
        public List<string> userArgs;

        public string this[int index] => userArgs[index];

        public void CheckArgumentCount(int count)
        {
            if (userArgs.Count < count)
            {
                throw new ArgumentException(count + " argument(s) expected, " + userArgs.Count + " given.");
            }
        }
    }

    public class LocalUser
    {
    }

    public static class LocalUserManager
    {
        static readonly LocalUser firstLocalUser = new LocalUser();

        public static LocalUser GetFirstLocalUser()
        {
            return firstLocalUser;
        }
    }

    public class Console
    {
        public static readonly Console instance = new Console();

        internal readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>();

        public struct CmdSender
        {
            public LocalUser localUser;

            public static explicit operator CmdSender(LocalUser localUser)
            {
                return new CmdSender { localUser = localUser };
            }
        }

        // Words are split at spaces; a double-quoted part is one word without its quotes.
        public void SubmitCmd(CmdSender sender, string cmd, bool recordSubmit)
        {
            List<string> words = Regex.Matches(cmd, "\"([^\"]*)\"|[^ ]+").Cast<Match>()
                .Select(match => match.Groups[1].Success ? match.Groups[1].Value : match.Value).ToList();
            MethodInfo method;
            if (words.Count == 0)
            {
                return;
            }
            if (!commands.TryGetValue(words[0], out method))
            {
                Debug.Log("Unknown command: " + words[0]);
                return;
            }
            try
            {
                method.Invoke(null, new object[] { new ConCommandArgs { userArgs = words.Skip(1).ToList() } });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.Message);
            }
        }
    }
}
