/*
 * Provides multicast events with zero to four arguments, used by MeManager for its change
 * notifications. Listeners live in a HashSet, so adding the same delegate twice keeps one copy,
 * and calls run in no promised order. Fire copies the set into a list taken from a per-instance
 * pool before calling, so listeners may add or remove listeners, or fire the same event again,
 * while it runs. Each listener's exception is caught and logged, and the rest still run. The
 * generic classes repeat the plain one with more parameters.
 */
using Common;
using System;
using System.Collections.Generic;

public class MulAction
{
    public HashSet<Action> myActionSet = new HashSet<Action>();
    /// <summary>
    /// Pool of spare snapshot lists. A nested Fire gets its own list, so an inner call never
    /// overwrites the list an outer call is walking.
    /// </summary>
    private Stack<List<Action>> myStack = new Stack<List<Action>>();
    private List<Action> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        // A new list is made only when every pooled list is in use by an active Fire.
        return new List<Action>();
    }
    /// <summary>
    /// Lists return to the pool only at the end of Fire, in last-in-first-out order matching the
    /// nesting.
    /// </summary>
    private void PushList(List<Action> list)
    {
        myStack.Push(list);
    }
    public void AddListener(Action action)
    {
        // Adding a delegate that is already present does nothing, because the set keeps one copy.
        myActionSet.Add(action);
    }

    public void RemoveListener(Action action)
    {
        // Delegates compare by target and method, so an equal delegate must be passed for the
        // removal to take effect.
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        // Removes every listener; a Fire already running still calls the ones in its snapshot.
        myActionSet.Clear();
    }

    public void Fire()
    {
        // With no listeners, this returns before touching the pool.
        if (myActionSet.Count == 0)
        {
            return;
        }
        var list = PopList();
        list.Clear();
        // The snapshot means listeners added or removed from inside a callback take effect on the
        // next Fire, not this one.
        list.AddRange(myActionSet);
        foreach (var action in list)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Logging instead of rethrowing lets later listeners run; the failing listener
                // stays registered.
                LogUtils.Error("MulAction exception: " + e);
            }
        }
        // Cleared before going back to the pool so the pooled list holds no delegate references.
        list.Clear();
        PushList(list);
    }

    public static MulAction operator +(MulAction mulAction, Action action)
    {
        // Changes and returns the same instance, so evt += handler on a field keeps the original
        // object, and every holder of that object sees the new listener.
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction operator -(MulAction mulAction, Action action)
    {
        // As with +, the instance is changed in place; removing a delegate that is not present
        // does nothing.
        mulAction.RemoveListener(action);
        return mulAction;
    }
}

/// <summary>
/// Same pooled-snapshot design as MulAction, passing one argument to every listener.
/// </summary>
public class MulAction<T>
{
    public HashSet<Action<T>> myActionSet = new HashSet<Action<T>>();
    private Stack<List<Action<T>>> myStack = new Stack<List<Action<T>>>();
    private List<Action<T>> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        return new List<Action<T>>();
    }
    private void PushList(List<Action<T>> list)
    {
        myStack.Push(list);
    }
    public void AddListener(Action<T> action)
    {
        myActionSet.Add(action);
    }

    public void RemoveListener(Action<T> action)
    {
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire(T para)
    {
        if (myActionSet.Count == 0)
        {
            return;
        }
        // The pool belongs to this instance, so different events never share snapshot lists.
        var list = PopList();
        list.Clear();
        list.AddRange(myActionSet);
        foreach (var action in list)
        {
            try
            {
                action(para);
            }
            catch (Exception e)
            {
                LogUtils.Error("MulAction exception: " + e);
            }
        }
        list.Clear();
        PushList(list);
    }

    public static MulAction<T> operator +(MulAction<T> mulAction, Action<T> action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction<T> operator -(MulAction<T> mulAction, Action<T> action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}

/// <summary>
/// Two-argument form of the same design.
/// </summary>
public class MulAction<T1, T2>
{
    public HashSet<Action<T1, T2>> myActionSet = new HashSet<Action<T1, T2>>();
    private Stack<List<Action<T1, T2>>> myStack = new Stack<List<Action<T1, T2>>>();
    private List<Action<T1, T2>> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        return new List<Action<T1, T2>>();
    }
    private void PushList(List<Action<T1, T2>> list)
    {
        myStack.Push(list);
    }
    public void AddListener(Action<T1, T2> action)
    {
        myActionSet.Add(action);
    }

    public void RemoveListener(Action<T1, T2> action)
    {
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire(T1 para1, T2 para2)
    {
        if (myActionSet.Count == 0)
        {
            return;
        }
        var list = PopList();
        list.Clear();
        list.AddRange(myActionSet);
        foreach (var action in list)
        {
            try
            {
                action(para1, para2);
            }
            catch (Exception e)
            {
                LogUtils.Error("MulAction exception: " + e);
            }
        }
        list.Clear();
        PushList(list);
    }

    public static MulAction<T1, T2> operator +(MulAction<T1, T2> mulAction, Action<T1, T2> action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction<T1, T2> operator -(MulAction<T1, T2> mulAction, Action<T1, T2> action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}

/// <summary>
/// Three-argument form of the same design.
/// </summary>
public class MulAction<T1, T2, T3>
{
    public HashSet<Action<T1, T2, T3>> myActionSet = new HashSet<Action<T1, T2, T3>>();
    private Stack<List<Action<T1, T2, T3>>> myStack = new Stack<List<Action<T1, T2, T3>>>();
    private List<Action<T1, T2, T3>> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        return new List<Action<T1, T2, T3>>();
    }
    private void PushList(List<Action<T1, T2, T3>> list)
    {
        myStack.Push(list);
    }
    public void AddListener(Action<T1, T2, T3> action)
    {
        myActionSet.Add(action);
    }

    public void RemoveListener(Action<T1, T2, T3> action)
    {
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire(T1 para1, T2 para2, T3 para3)
    {
        if (myActionSet.Count == 0)
        {
            return;
        }
        var list = PopList();
        list.Clear();
        list.AddRange(myActionSet);
        foreach (var action in list)
        {
            try
            {
                action(para1, para2, para3);
            }
            catch (Exception e)
            {
                LogUtils.Error("MulAction exception: " + e);
            }
        }
        list.Clear();
        PushList(list);
    }

    public static MulAction<T1, T2, T3> operator +(MulAction<T1, T2, T3> mulAction, Action<T1, T2, T3> action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction<T1, T2, T3> operator -(MulAction<T1, T2, T3> mulAction, Action<T1, T2, T3> action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}

/// <summary>
/// Four-argument form of the same design.
/// </summary>
public class MulAction<T1, T2, T3, T4>
{
    public HashSet<Action<T1, T2, T3, T4>> myActionSet = new HashSet<Action<T1, T2, T3, T4>>();
    private Stack<List<Action<T1, T2, T3, T4>>> myStack = new Stack<List<Action<T1, T2, T3, T4>>>();
    private List<Action<T1, T2, T3, T4>> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        return new List<Action<T1, T2, T3, T4>>();
    }
    private void PushList(List<Action<T1, T2, T3, T4>> list)
    {
        myStack.Push(list);
    }
    public void AddListener(Action<T1, T2, T3, T4> action)
    {
        myActionSet.Add(action);
    }

    public void RemoveListener(Action<T1, T2, T3, T4> action)
    {
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire(T1 para1, T2 para2, T3 para3, T4 para4)
    {
        if (myActionSet.Count == 0)
        {
            return;
        }
        var list = PopList();
        list.Clear();
        list.AddRange(myActionSet);
        foreach (var action in list)
        {
            try
            {
                action(para1, para2, para3, para4);
            }
            catch (Exception e)
            {
                LogUtils.Error("MulAction exception: " + e);
            }
        }
        list.Clear();
        PushList(list);
    }

    public static MulAction<T1, T2, T3, T4> operator +(MulAction<T1, T2, T3, T4> mulAction, Action<T1, T2, T3, T4> action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction<T1, T2, T3, T4> operator -(MulAction<T1, T2, T3, T4> mulAction, Action<T1, T2, T3, T4> action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}
