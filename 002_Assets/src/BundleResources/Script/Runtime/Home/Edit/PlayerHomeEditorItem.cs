/*
 * One row in the furniture list of the edit panel: it shows a furniture name, a put button and a
 * set/unset label. Init links the row to a class id and panel and takes a default position from
 * the map's entity prefabs. Put adds the furniture through the panel's home editor, and a click on
 * the row selects it. Refresh mirrors whether that class id is already in the edited layout.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHomeEditorItem : MonoBehaviour
{
    public Button myItemBn;
    public Button myPutBtn;
    public Text myFurnitureNameText;
    public Text mySetText;

    private EcEntity entity;
    private PlayerHomeEditorPanel editorPanel;

    private int entityClassId;
    private Vector3 defPosition;
    protected CSLeaker __leaker;

    public void Awake()
    {
        __leaker = CSLeaker.Create(this);
        myItemBn.onClick.AddListener(onItemBtnClick);
        myPutBtn.onClick.AddListener(onPutBtnClick);
    }

    private void onPutBtnClick()
    {
        // Refresh runs right after adding so that the put button is disabled, which stops a second
        // add of the same class id.
        editorPanel.myHomeEditor.AddHomeFurniture(entityClassId, defPosition);
        Refresh();
    }
    
    public void Init(int classId, PlayerHomeEditorPanel panel)
    {
        editorPanel = panel;
        entityClassId = classId;
        ItemInfo info = ItemManager.Instance.GetInfo(classId);
        myFurnitureNameText.text = info.Name;

        //记录家具的默认位置
        foreach (int instanceClassId in MyMap.Instance.myContainer.Info.Entitys)
        {
            EcEntity prefab = EntityManager.Instance.GetPrefab(instanceClassId);
            if (entityClassId == prefab.GetComponent<LoEntityComponent>().Info.ClassId)
            {
                defPosition = prefab.GetComponent<LoTransformComponent>().Info.Position;
                break;
            }
        }
        
        Refresh();
    }

    public void Refresh()
    {
        // The put button is only enabled while this class id is absent from the edited layout. The
        // label changes to "已设置" once it is present.
        bool isExit = editorPanel.myHomeEditor.EditorSceneHomeFurnitureDict.ContainsKey(entityClassId);

        myPutBtn.interactable = !isExit;
        mySetText.text = !isExit ? "设置" : "已设置";
    }

    private void onItemBtnClick()
    {
        editorPanel.myHomeEditor.SelectFurniture(entityClassId);
    }
}
