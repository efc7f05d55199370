/*
 * Base for action parts that sit on the same object as a MyAction. myAction looks that component
 * up and caches it, and myApplyEntity returns its applied entity, or null when there is none.
 */
using UnityEngine;
using Common;
namespace Common {
}

/// <summary>
/// The one-parameter form uses EcComponentInfo as its info type.
/// </summary>
public class MyActionBase<T> : MyActionBase<T, EcComponentInfo> where T : EcComponent {
}

public class MyActionBase<T, TInfo> : MyComponent<T, TInfo> where T : EcComponent where TInfo : EcComponentInfo {
    private MyAction _Action;
    public MyAction myAction {
        get {
            // The lookup repeats while nothing is found, because a missing component leaves the
            // field null.
            if (this._Action == null) {
                this._Action = this.GetComponent<MyAction>();
            }
            return this._Action;
        }
    }
    public MyEntity myApplyEntity {
        get {
            if (myAction == null) {
                return null;
            }
            return myAction.myApplyEntity;
        }
    }
}
