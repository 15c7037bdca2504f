// Stand-in for the Unity engine (a host program, not rebuilt): UnityEvent and UnityAction, and the editor's wiring of listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();
        // The listeners wired in the editor, with their argument if any; RemoveAllListeners keeps them, as in Unity.
        List<(Delegate call, object argument)> persistentCalls = new List<(Delegate, object)>();

        public void RemoveAllListeners() { calls.Clear(); }
        public int GetPersistentEventCount() { return persistentCalls.Count; }
        public Object GetPersistentTarget(int index) { return persistentCalls[index].call.Target as Object; }
        public string GetPersistentMethodName(int index) { return persistentCalls[index].call.Method.Name; }
        /// <summary>The host's side: the argument the editor stored with the call, or null.</summary>
        public object GetPersistentArgument(int index) { return persistentCalls[index].argument; }
        internal void AddPersistentCall(Delegate call, object argument) { persistentCalls.Add((call, argument)); }

        protected void InvokePersistentCalls()
        {
            foreach (var (call, argument) in persistentCalls.ToArray())
                if (call is UnityAction action) action(); else ((UnityAction<int>)call)((int)argument);
        }

        /// <summary>A copy for Instantiate: listeners bound to a component's method are bound to the mapped one.</summary>
        internal UnityEventBase Copy(Func<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            copy.calls = calls.Select(d => Rebind(d, map)).ToList();
            copy.persistentCalls = persistentCalls.Select(p => (Rebind(p.call, map), p.argument)).ToList();
            return copy;
        }

        static Delegate Rebind(Delegate d, Func<object, object> map)
        {
            var target = map(d.Target);
            return ReferenceEquals(target, d.Target) ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { InvokePersistentCalls(); foreach (UnityAction call in calls.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>How the editor wires a listener into a scene's event (a persistent call).</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { unityEvent.AddPersistentCall(call, null); }
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument) { unityEvent.AddPersistentCall(call, argument); }
    }
}
