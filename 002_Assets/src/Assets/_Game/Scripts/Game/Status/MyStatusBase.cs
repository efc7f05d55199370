/*
 * Base for status view components. The one-argument form uses the default info type, and both
 * forms expose the sibling MyStatus, looked up once and cached.
 */
using Common;
using UnityEngine;

public class MyStatusBase<T> : MyStatusBase<T, EcComponentInfo> where T : EcComponent
{
}

public class MyStatusBase<T, TInfo> : MyComponent<T, TInfo> where T : EcComponent where TInfo : EcComponentInfo
{
    private MyStatus _myStatus;
    public MyStatus myStatus
    {
        get
        {
            if(_myStatus == null)
            {
                _myStatus = GetComponent<MyStatus>();
            }
            return _myStatus;
        }
    }
}
