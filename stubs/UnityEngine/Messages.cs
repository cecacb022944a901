// Stand-in for the Unity engine: finds and calls a script's messages (Update, OnTriggerEnter ...) by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        private static MethodInfo Find(Type type, string name, bool withArgument)
        {
            if (cache.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length == (withArgument ? 1 : 0) ? 0 : 1);
                found = candidates.FirstOrDefault();
            }
            return cache[(type, name, withArgument)] = found;
        }

        // Calls the named method (0 or 1 parameter) if the target has one.
        internal static void Send(object target, string name, object argument = null)
        {
            MethodInfo m = Find(target.GetType(), name, argument != null);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { ReportException(e.InnerException); }
        }

        // Like the engine, an exception in a script is logged and the loop goes on.
        internal static void ReportException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Engine.Report("Error: " + e.GetType().Name + ": " + e.Message + " " + at);
        }
    }
}
