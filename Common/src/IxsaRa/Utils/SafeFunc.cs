/*
 * Wraps a multicast Func delegate of two, three or four arguments in a struct that converts
 * implicitly to and from the bare delegate and routes calls through EventExtension.SafeInvoke.
 * Adding a handler keeps at most one copy of it in the list. Because each operator returns a new
 * struct, the caller must assign the result, as in f = f + g, or the change is lost.
 */
using System;
using UnityEngine;

namespace IxsaRa.Utils {
    public struct SafeFunc<T, T2, T3> {
        private Func<T, T2, T3> act;
        /// <summary>
        /// Hands back the inner delegate, which is null when nothing was attached or after Dispose.
        /// </summary>
        public static implicit operator Func<T, T2, T3>(SafeFunc<T, T2, T3> a) => a.act;
        public static implicit operator SafeFunc<T, T2, T3>(Func<T, T2, T3> a) {
            return new SafeFunc<T, T2, T3>() { act = a };
        }

        /// <summary>
        /// Removing b before adding it stops a handler from being added twice. For example, if act
        /// holds f, then a + f removes f, leaving null, and adds it back, so act still holds f
        /// once. Here a is a copy, so removing from it does not touch the caller's variable.
        /// </summary>
        public static SafeFunc<T, T2, T3> operator +(SafeFunc<T, T2, T3> a, Func<T, T2, T3> b) {
            a.act -= b;
            return new SafeFunc<T, T2, T3>() { act = a.act + b };
        }

        /// <summary>
        /// Removing the last handler leaves act null, so IsNull becomes true.
        /// </summary>
        public static SafeFunc<T, T2, T3> operator -(SafeFunc<T, T2, T3> a, Func<T, T2, T3> b) =>
            new SafeFunc<T, T2, T3>() { act = a.act - b };

        public T3 SafeInvoke(T param, T2 param2) => EventExtension.SafeInvoke(act, param, param2);
        public bool IsNull => act == null;

        /// <summary>
        /// Clears only the struct instance this is called on; other copies of the struct keep their
        /// delegate.
        /// </summary>
        public void Dispose() {
            act = null;
        }
    }

    public struct SafeFunc<T, T2, T3, T4> {
        private Func<T, T2, T3, T4> act;
        public static implicit operator Func<T, T2, T3, T4>(SafeFunc<T, T2, T3, T4> a) => a.act;

        public static implicit operator SafeFunc<T, T2, T3, T4>(Func<T, T2, T3, T4> a) {
            return new SafeFunc<T, T2, T3, T4>() { act = a };
        }

        /// <summary>
        /// Removes b before adding it, as in the two-argument version, so a handler is never listed
        /// twice.
        /// </summary>
        public static SafeFunc<T, T2, T3, T4> operator +(SafeFunc<T, T2, T3, T4> a, Func<T, T2, T3, T4> b) {
            a.act -= b;
            return new SafeFunc<T, T2, T3, T4>() { act = a.act + b };
        }

        public static SafeFunc<T, T2, T3, T4> operator -(SafeFunc<T, T2, T3, T4> a, Func<T, T2, T3, T4> b) =>
            new SafeFunc<T, T2, T3, T4>() { act = a.act - b };

        public T4 SafeInvoke(T param, T2 param2, T3 param3) => EventExtension.SafeInvoke(act, param, param2, param3);
        public bool IsNull => act == null;

        public void Dispose() {
            act = null;
        }
    }

    public struct SafeFunc<T, T2, T3, T4, T5> {
        private Func<T, T2, T3, T4, T5> act;
        public static implicit operator Func<T, T2, T3, T4, T5>(SafeFunc<T, T2, T3, T4, T5> a) => a.act;

        public static implicit operator SafeFunc<T, T2, T3, T4, T5>(Func<T, T2, T3, T4, T5> a) {
            return new SafeFunc<T, T2, T3, T4, T5>() { act = a };
        }

        /// <summary>
        /// Removes b before adding it, as in the two-argument version, so a handler is never listed
        /// twice.
        /// </summary>
        public static SafeFunc<T, T2, T3, T4, T5> operator +(SafeFunc<T, T2, T3, T4, T5> a, Func<T, T2, T3, T4, T5> b) {
            a.act -= b;
            return new SafeFunc<T, T2, T3, T4, T5>() { act = a.act + b };
        }

        public static SafeFunc<T, T2, T3, T4, T5> operator -(SafeFunc<T, T2, T3, T4, T5> a, Func<T, T2, T3, T4, T5> b) =>
            new SafeFunc<T, T2, T3, T4, T5>() { act = a.act - b };

        public T5 SafeInvoke(T param, T2 param2, T3 param3, T4 param4) => EventExtension.SafeInvoke(act, param, param2, param3, param4);
        public bool IsNull => act == null;

        public void Dispose() {
            act = null;
        }
    }
}
