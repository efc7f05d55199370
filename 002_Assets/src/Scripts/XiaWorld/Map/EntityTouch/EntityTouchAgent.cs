/*
 * Forwards trigger contacts on the character's collider to the entity touched. Entering sends
 * OnTouch and leaving sends OnTouchEnd, each passing the owning character's MyEntity, and then
 * MapControlManager is notified. Colliders with no MyEntity above them are ignored.
 */
using UnityEngine;

public class EntityTouchAgent : MonoBehaviour
{
    public MyMapCharacter myCharacter;

    private void Awake()
    {
        myCharacter = GetComponentInParent<MyMapCharacter>();
    }

    private void OnTriggerEnter(Collider other)
    {
        var ent = other.GetComponentInParent<MyEntity>();
        if (ent == null) return;
        ent.SendMessage("OnTouch", myCharacter.myEntity, SendMessageOptions.DontRequireReceiver);
        MapControlManager.Instance.FireEntityTouch(ent);
    }

    private void OnTriggerExit(Collider other)
    {
        var ent = other.GetComponentInParent<MyEntity>();
        if (ent == null) return;
        ent.SendMessage("OnTouchEnd", myCharacter.myEntity, SendMessageOptions.DontRequireReceiver);
        MapControlManager.Instance.FireEntityLeave(ent);
    }
}
