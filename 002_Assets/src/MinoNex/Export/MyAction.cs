/*
 * Plays effects for an action on the entity it applies to. Start plays myEffect on that entity,
 * and OnRemove plays myEndEffect on it. OnDestroy runs the base cleanup and then stops whichever
 * playables were started. The applied entity is looked up through the container by ApplyId each
 * time it is read.
 */
using Common;
using UnityEngine;
namespace Common {
}

public class MyAction : MyComponent<ActionComponent, ActionComponentInfo> {
    public GameObject myEffect;
    public GameObject myEndEffect;
    private MyPlayable myPlayable;
    private MyPlayable myEndPlayable;
    public MyEntity myApplyEntity { get { return myContainer.GetEntity(Component.ApplyId); } }

    private void Start()
    {
        if (myEffect != null) {
            this.myPlayable = MyPlayableUtility.PlayPlayable(myEffect, this.myApplyEntity.gameObject, null, 1, null, null);
        }
    }

    private void OnRemove()
    {
        if (myEndEffect != null) {
            this.myEndPlayable = MyPlayableUtility.PlayPlayable(myEndEffect, this.myApplyEntity.gameObject, null, 1, null, null);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (this.myPlayable != null) {
            this.myPlayable.Stop(false);
        }
        if (this.myEndPlayable != null) {
            this.myEndPlayable.Stop(false);
        }
    }
}
