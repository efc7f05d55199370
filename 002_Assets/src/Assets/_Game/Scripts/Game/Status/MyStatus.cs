/*
 * View side of a status. It plays its prefab on the entity the status applies to and registers
 * with that entity's status grid. On removal it stops the playable and unregisters.
 */
using Common;
using UnityEngine;

public class MyStatus : MyComponent<StatusComponent, StatusComponentInfo>
{
    public GameObject myPlayablePrefab;
    [Tooltip("图标")]
    public Sprite mySprite;

    private MyEntity _myApplyEntity;
    public MyEntity myApplyEntity
    {
        get
        {
            if (_myApplyEntity == null)
            {
                // The entity comes from the action component's ApplyId and is cached once found.
                _myApplyEntity = myContainer.GetEntity(Component.ActionComp.ApplyId);
            }
            return _myApplyEntity;
        }
    }

    private MyPlayable myPlayable;

    private void Start()
    {
        if (myPlayablePrefab != null)
        {
            myPlayable = MyPlayableUtility.PlayPlayable(myPlayablePrefab,
                myApplyEntity.gameObject, myApplyEntity.gameObject, 1, null);
        }
        myApplyEntity.GetComponent<MyBattle>().myStatusGrid.StatusStart(this);
    }

    private void OnRemove()
    {
        // 停止播放
        if (myPlayable != null)
        {
            myPlayable.Stop();
        }

        // The entity may already be gone at removal, so unregistering is skipped in that case.
        if (myApplyEntity != null)
        {
            myApplyEntity.GetComponent<MyBattle>().myStatusGrid.StatusEnd(this);
        }
    }
}
