// Stand-in for UnityScript.Lang's runtime services, which UnityScript's compiled scripts call for
// late-bound calls and loops: calls go through Boo's real RuntimeServices.
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        /// <summary>A late-bound call; an IEnumerator result starts as a coroutine on a script target.</summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            var result = RuntimeServices.Invoke(target, name, args);
            if (result is IEnumerator routine && scriptBaseType.IsInstanceOfType(target) && target is MonoBehaviour script)
                return script.StartCoroutine(routine);
            return result;
        }

        public static IEnumerator GetEnumerator(object obj) => obj is IList list ? new ListEnumerator(list) : RuntimeServices.GetEnumerable(obj).GetEnumerator();

        /// <summary>Writes a changed value-type item back into the list being looped over.</summary>
        public static void Update(IEnumerator e, object newValue)
        {
            if (e is ListEnumerator le && newValue != null && newValue.GetType().IsValueType) le.list[le.index] = newValue;
        }

        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (var change in changes)
                if (!change.Propagate()) break;
        }

        class ListEnumerator : IEnumerator
        {
            internal readonly IList list;
            internal int index = -1;
            public ListEnumerator(IList list) { this.list = list; }
            public object Current => list[index];
            public bool MoveNext() => ++index < list.Count;
            public void Reset() => index = -1;
        }

        public abstract class ValueTypeChange
        {
            public object Target, Value;
            protected ValueTypeChange(object target, object value) { Target = target; Value = value; }
            /// <summary>False once the chain reaches a reference, which needs no writing back.</summary>
            public abstract bool Propagate();
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            public string Member;
            public MemberValueTypeChange(object target, string member, object value) : base(target, value) { Member = member; }

            public override bool Propagate()
            {
                if (Value == null || !Value.GetType().IsValueType) return false;
                RuntimeServices.SetProperty(Target, Member, Value);
                return true;
            }
        }
    }
}
