/*
 * View side of a game character. It starts invisible, becomes the local character when its player
 * id matches the main player's, registers with the current MyGame, and fades in or out on spawn
 * and removal.
 */
using Common;
using UnityEngine;

public class MyGameCharacter : MyComponent<GameCharacterComponent, GameCharacterComponentInfo>
{
    public SpriteRendererList mySpriteList;
    private MyBattle _myBattle;
    public MyBattle myBattle
    {
        get
        {
            if(_myBattle == null) { _myBattle = GetComponent<MyBattle>(); }
            return _myBattle;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        mySpriteList.Alpha = 0;
    }

    private void Start()
    {
        if (MeManager.MainPlayer != null && Component.Character != null &&
            Component.Character.PlayerId == MeManager.MainPlayer.Id)
        {
            GameRoot.Instance.myMeCharacter = this;
        }

        GameRoot.Instance.myGame.AddCharacter(this);
        // Newly created entities fade in; entities that already existed appear at full alpha at
        // once.
        if (myEntity.myNewEntity == true)
        {
            mySpriteList.FadeIn();
        }
        else
        {
            mySpriteList.Alpha = 1;
        }
    }

    private void OnRemove()
    {
        if(GameRoot.Instance != null && GameRoot.Instance.myGame != null)
        {
            GameRoot.Instance.myGame.RemoveCharacter(this);
        }
        mySpriteList.FadeOut();
    }
}
