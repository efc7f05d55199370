/*
 * HandleCallback passes its int straight to the callback given at construction; once that is null,
 * from the constructor or from Clear, the call does nothing.
 */
using System;

/// <summary>包住一个回调；持有者销毁时 Clear，之后才到的结果就丢掉</summary>
public class CallbackWrapper
{
    private Action<int> myCallback;

    public CallbackWrapper(Action<int> callback)
    {
        myCallback = callback;
    }

    public void HandleCallback(int errCode)
    {
        if (myCallback != null)
        {
            myCallback(errCode);
        }
    }

    public void Clear()
    {
        myCallback = null;
    }
}
