/*
 * Wraps delegate invocation so a null delegate is a no-op. Exceptions thrown by the Action
 * overloads are logged instead of propagating. EventExtension supplies SafeInvoke extension
 * methods for Action with zero to six arguments and Func with zero to four. The SafeAction and
 * SafeFunc structs each hold one delegate, convert implicitly to and from it, and route their
 * SafeInvoke through those extensions. Because they are value types, += and -= return a new struct
 * that must be assigned back, which the compound operators do for a variable or field.
 */
using System;

namespace IxsaRa.Utils
{
    /// <summary>
    /// For a multicast delegate, invocation stops at the first subscriber that throws, so later
    /// subscribers are skipped even though the exception is caught here.
    /// </summary>
    public static class EventExtension
    {
        /// <summary>
        /// Only the exception message is logged here, not its stack trace.
        /// </summary>
        public static void SafeInvoke(this Action evt)
        {
            if (evt == null) return;
            try
            {
                evt();
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }
        }
        /// <summary>
        /// The one-argument overload additionally passes the exception itself to
        /// Debugger.LogException.
        /// </summary>
        public static void SafeInvoke<T>(this Action<T> evt, T arg)
        {
            if (evt == null) return;
            try
            {
                evt(arg);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
                Debugger.LogException(e);
            }
        }
        public static void SafeInvoke<T, T2>(this Action<T, T2> evt, T arg, T2 arg2)
        {
            if (evt == null) return;
            try
            {
                evt(arg, arg2);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }
        }
        public static void SafeInvoke<T, T2, T3>(this Action<T, T2, T3> evt, T arg, T2 arg2, T3 arg3)
        {
            if (evt == null) return;
            try
            {
                evt(arg, arg2, arg3);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }
        }
        public static void SafeInvoke<T, T2, T3, T4>(this Action<T, T2, T3, T4> evt, T arg, T2 arg2, T3 arg3, T4 arg4)
        {
            if (evt == null) return;
            try
            {
                evt(arg, arg2, arg3, arg4);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }
        }
        public static void SafeInvoke<T, T2, T3, T4, T5>(this Action<T, T2, T3, T4, T5> evt, T arg, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            if (evt == null) return;
            try
            {
                evt(arg, arg2, arg3, arg4, arg5);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }
        }


        public static void SafeInvoke<T, T2, T3, T4, T5, T6>(this Action<T, T2, T3, T4, T5, T6> evt, T arg, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
        {
            if (evt == null) return;
            try
            {
                evt(arg, arg2, arg3, arg4, arg5, arg6);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }
        }

        /// <summary>
        /// The Func overloads only guard against null and do not catch, so an exception from the
        /// function reaches the caller. A null delegate returns default(T), for example 0 or null,
        /// and a multicast Func returns the last subscriber's result.
        /// </summary>
        public static T SafeInvoke<T>(this Func<T> evt)
        {
            if (evt != null)
            {
                return evt();
            }
            return default;
        }
        public static T2 SafeInvoke<T, T2>(this Func<T, T2> evt, T arg)
        {
            if (evt != null)
            {
                return evt(arg);
            }
            return default;
        }
        public static T3 SafeInvoke<T, T2, T3>(this Func<T, T2, T3> evt, T arg, T2 arg2)
        {
            if (evt != null)
            {
                return evt(arg, arg2);
            }
            return default;
        }
        public static T4 SafeInvoke<T, T2, T3, T4>(this Func<T, T2, T3, T4> evt, T arg, T2 arg2, T3 arg3)
        {
            if (evt != null)
            {
                return evt(arg, arg2, arg3);
            }
            return default;
        }
        public static T5 SafeInvoke<T, T2, T3, T4, T5>(this Func<T, T2, T3, T4, T5> evt, T arg, T2 arg2, T3 arg3, T4 arg4)
        {
            if (evt != null)
            {
                return evt(arg, arg2, arg3, arg4);
            }
            return default;
        }
    }

    /// <summary>
    /// The wrapped delegate starts as null, so a default SafeAction invokes nothing and IsNull is
    /// true until a handler is added.
    /// </summary>
    public struct SafeAction
    {
        Action act;
        /// <summary>
        /// Converting back yields the raw delegate, which may be null, and calling it directly
        /// skips the exception guard.
        /// </summary>
        public static implicit operator Action(SafeAction a) => a.act;
        public static implicit operator SafeAction(Action a) => new SafeAction { act = a };

        /// <summary>
        /// This non-generic += does not remove b first, so adding the same handler twice makes it
        /// run twice per invoke.
        /// </summary>
        public static SafeAction operator +(SafeAction a, Action b) => new SafeAction { act = a.act + b };
        /// <summary>
        /// Delegate subtraction removes the last matching occurrence; removing a handler that was
        /// never added leaves the list unchanged.
        /// </summary>
        public static SafeAction operator -(SafeAction a, Action b) => new SafeAction { act = a.act - b };

        public void SafeInvoke()
        {
            act.SafeInvoke();
        }

        public bool IsNull => act == null;
        /// <summary>
        /// Clears only this copy; another struct copied from it earlier keeps its own reference to
        /// the handlers.
        /// </summary>
        public void Dispose()
        {
            act = null;
        }
    }
    /// <summary>
    /// One-argument version; its operators and members mirror the other SafeAction structs except
    /// for the duplicate check in +=.
    /// </summary>
    public struct SafeAction<T>
    {
        Action<T> act;
        public static implicit operator Action<T>(SafeAction<T> a) => a.act;
        public static implicit operator SafeAction<T>(Action<T> a) => new SafeAction<T> { act = a };

        /// <summary>
        /// Removes b before appending it, so adding a handler twice keeps one copy moved to the
        /// end: with [h1, h2], adding h1 gives [h2] and then [h2, h1]. Parameter a is a copy, so
        /// the removal does not touch the caller's value until the result is assigned back.
        /// </summary>
        public static SafeAction<T> operator +(SafeAction<T> a, Action<T> b)
        {
            a.act -= b;
            return new SafeAction<T> { act = a.act + b };
        }
        public static SafeAction<T> operator -(SafeAction<T> a, Action<T> b) => new SafeAction<T> { act = a.act - b };
        public void SafeInvoke(T param)
        {
            act.SafeInvoke(param);
        }

        public bool IsNull => act == null;
        public void Dispose()
        {
            act = null;
        }
    }
    /// <summary>
    /// Same add-once rule as the one-argument version, with two arguments.
    /// </summary>
    public struct SafeAction<T, T2>
    {
        Action<T, T2> act;
        public static implicit operator Action<T, T2>(SafeAction<T, T2> a) => a.act;
        public static implicit operator SafeAction<T, T2>(Action<T, T2> a) => new SafeAction<T, T2> { act = a };

        public static SafeAction<T, T2> operator +(SafeAction<T, T2> a, Action<T, T2> b)
        {
            a.act -= b;
            return new SafeAction<T, T2> { act = a.act + b };
        }
        public static SafeAction<T, T2> operator -(SafeAction<T, T2> a, Action<T, T2> b) => new SafeAction<T, T2> { act = a.act - b };
        public void SafeInvoke(T param, T2 param2)
        {
            act.SafeInvoke(param, param2);
        }

        public bool IsNull => act == null;
        public void Dispose()
        {
            act = null;
        }
    }
    /// <summary>
    /// Same add-once rule, with three arguments.
    /// </summary>
    public struct SafeAction<T, T2, T3>
    {
        Action<T, T2, T3> act;
        public static implicit operator Action<T, T2, T3>(SafeAction<T, T2, T3> a) => a.act;
        public static implicit operator SafeAction<T, T2, T3>(Action<T, T2, T3> a) => new SafeAction<T, T2, T3> { act = a };

        public static SafeAction<T, T2, T3> operator +(SafeAction<T, T2, T3> a, Action<T, T2, T3> b)
        {
            a.act -= b;
            return new SafeAction<T, T2, T3> { act = a.act + b };
        }
        public static SafeAction<T, T2, T3> operator -(SafeAction<T, T2, T3> a, Action<T, T2, T3> b) => new SafeAction<T, T2, T3> { act = a.act - b };
        public void SafeInvoke(T param, T2 param2, T3 param3)
        {
            act.SafeInvoke(param, param2, param3);
        }

        public bool IsNull => act == null;
        public void Dispose()
        {
            act = null;
        }
    }
    /// <summary>
    /// Same add-once rule, with four arguments.
    /// </summary>
    public struct SafeAction<T, T2, T3, T4>
    {
        Action<T, T2, T3, T4> act;
        public static implicit operator Action<T, T2, T3, T4>(SafeAction<T, T2, T3, T4> a) => a.act;
        public static implicit operator SafeAction<T, T2, T3, T4>(Action<T, T2, T3, T4> a) => new SafeAction<T, T2, T3, T4> { act = a };

        public static SafeAction<T, T2, T3, T4> operator +(SafeAction<T, T2, T3, T4> a, Action<T, T2, T3, T4> b)
        {
            a.act -= b;
            return new SafeAction<T, T2, T3, T4> { act = a.act + b };
        }
        public static SafeAction<T, T2, T3, T4> operator -(SafeAction<T, T2, T3, T4> a, Action<T, T2, T3, T4> b) => new SafeAction<T, T2, T3, T4> { act = a.act - b };
        public void SafeInvoke(T param, T2 param2, T3 param3, T4 param4)
        {
            act.SafeInvoke(param, param2, param3, param4);
        }

        public bool IsNull => act == null;
        public void Dispose()
        {
            act = null;
        }
    }

    /// <summary>
    /// Same add-once rule, with five arguments.
    /// </summary>
    public struct SafeAction<T, T2, T3, T4, T5>
    {
        Action<T, T2, T3, T4, T5> act;
        public static implicit operator Action<T, T2, T3, T4, T5>(SafeAction<T, T2, T3, T4, T5> a) => a.act;
        public static implicit operator SafeAction<T, T2, T3, T4, T5>(Action<T, T2, T3, T4, T5> a) => new SafeAction<T, T2, T3, T4, T5> { act = a };

        public static SafeAction<T, T2, T3, T4, T5> operator +(SafeAction<T, T2, T3, T4, T5> a, Action<T, T2, T3, T4, T5> b)
        {
            a.act -= b;
            return new SafeAction<T, T2, T3, T4, T5> { act = a.act + b };
        }
        public static SafeAction<T, T2, T3, T4, T5> operator -(SafeAction<T, T2, T3, T4, T5> a, Action<T, T2, T3, T4, T5> b) => new SafeAction<T, T2, T3, T4, T5> { act = a.act - b };
        public void SafeInvoke(T param, T2 param2, T3 param3, T4 param4, T5 param5)
        {
            act.SafeInvoke(param, param2, param3, param4, param5);
        }

        public bool IsNull => act == null;
        public void Dispose()
        {
            act = null;
        }
    }

    /// <summary>
    /// Same add-once rule, with six arguments; its SafeInvoke uses the six-argument extension, the
    /// largest Action overload.
    /// </summary>
    public struct SafeAction<T, T2, T3, T4, T5, T6>
    {
        Action<T, T2, T3, T4, T5, T6> act;
        public static implicit operator Action<T, T2, T3, T4, T5, T6>(SafeAction<T, T2, T3, T4, T5, T6> a) => a.act;
        public static implicit operator SafeAction<T, T2, T3, T4, T5, T6>(Action<T, T2, T3, T4, T5, T6> a) => new SafeAction<T, T2, T3, T4, T5, T6> { act = a };

        public static SafeAction<T, T2, T3, T4, T5, T6> operator +(SafeAction<T, T2, T3, T4, T5, T6> a, Action<T, T2, T3, T4, T5, T6> b)
        {
            a.act -= b;
            return new SafeAction<T, T2, T3, T4, T5, T6> { act = a.act + b };
        }
        public static SafeAction<T, T2, T3, T4, T5, T6> operator -(SafeAction<T, T2, T3, T4, T5, T6> a, Action<T, T2, T3, T4, T5, T6> b) => new SafeAction<T, T2, T3, T4, T5, T6> { act = a.act - b };
        public void SafeInvoke(T param, T2 param2, T3 param3, T4 param4, T5 param5, T6 param6)
        {
            act.SafeInvoke(param, param2, param3, param4, param5, param6);
        }

        public bool IsNull => act == null;
        public void Dispose()
        {
            act = null;
        }
    }

    /// <summary>
    /// Function holder with the same add-once rule. Invoking a multicast function returns only the
    /// last subscriber's value, and exceptions are not caught.
    /// </summary>
    public struct SafeFunc<T>
    {
        Func<T> act;
        public static implicit operator Func<T>(SafeFunc<T> a) => a.act;
        public static implicit operator SafeFunc<T>(Func<T> a) => new SafeFunc<T> { act = a };

        public static SafeFunc<T> operator +(SafeFunc<T> a, Func<T> b)
        {
            a.act -= b;
            return new SafeFunc<T> { act = a.act + b };
        }
        public static SafeFunc<T> operator -(SafeFunc<T> a, Func<T> b) => new SafeFunc<T> { act = a.act - b };
        /// <summary>
        /// Returns default(T) when no function is set.
        /// </summary>
        public T SafeInvoke()
        {
            return act.SafeInvoke();
        }

        public bool IsNull => act == null;
        public void Dispose()
        {
            act = null;
        }
    }
    /// <summary>
    /// One-argument function holder; returns default(T2) when empty, and exceptions propagate.
    /// </summary>
    public struct SafeFunc<T, T2>
    {
        Func<T, T2> act;
        public static implicit operator Func<T, T2>(SafeFunc<T, T2> a) => a.act;
        public static implicit operator SafeFunc<T, T2>(Func<T, T2> a) => new SafeFunc<T, T2> { act = a };

        public static SafeFunc<T, T2> operator +(SafeFunc<T, T2> a, Func<T, T2> b)
        {
            a.act -= b;
            return new SafeFunc<T, T2> { act = a.act + b };
        }
        public static SafeFunc<T, T2> operator -(SafeFunc<T, T2> a, Func<T, T2> b) => new SafeFunc<T, T2> { act = a.act - b };
        public T2 SafeInvoke(T param)
        {
            return act.SafeInvoke(param);
        }

        public bool IsNull => act == null;
        public void Dispose()
        {
            act = null;
        }
    }
}
