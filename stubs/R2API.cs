// Stand-in for the R2API modding library, which no registry serves: only the members that src/ uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using RoR2;

namespace R2API.Utils
{
    public enum CompatibilityLevel
    {
        EveryoneMustHaveMod
    }

    public enum VersionStrictness
    {
        DifferentModVersionsAreOk
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class R2APISubmoduleDependency : Attribute
    {
        public R2APISubmoduleDependency(params string[] submodules)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class NetworkCompatibility : Attribute
    {
        public NetworkCompatibility(CompatibilityLevel compatibility, VersionStrictness versionStrictness)
        {
        }
    }

    public static class CommandHelper
    {
        // Registers every static [ConCommand] method of the calling assembly with the game's console.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddToConsoleWhenReady()
        {
            BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (MethodInfo method in Assembly.GetCallingAssembly().GetTypes().SelectMany(type => type.GetMethods(flags)))
            {
                ConCommandAttribute attribute = method.GetCustomAttribute<ConCommandAttribute>();
                if (attribute != null)
                {
                    RoR2.Console.instance.commands[attribute.commandName] = method;
                }
            }
        }
    }

    public static class EnumerableExtensions
    {
        // Goes through a copy, so the action may change the sequence; one element's exception doesn't stop the others.
        public static void ForEachTry<T>(this IEnumerable<T> list, Action<T> action)
        {
            foreach (T item in list.ToList())
            {
                try
                {
                    action(item);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
