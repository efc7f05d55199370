/*
 * Dialog part whose button requests exploration at the player's position in the current map
 * container, then closes its window.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldExploreBtn : StageUI
{
    public Button myExploreBtn;

    private void Awake()
    {
        myExploreBtn.onClick.AddListener(HandleExploreBtnClicked);
    }

    private void HandleExploreBtnClicked()
    {
        OperPlayerWorldExplore.DoOperation(MapRoot.Instance.myContainer.Id, MapRoot.Instance.myMeCharacter.myTransform.Position, null);

        WindowManager.Instance.Close(gameObject);
    }
}
