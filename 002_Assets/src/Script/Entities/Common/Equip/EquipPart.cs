/*
 * Base for equipment parts: Wear stores the agent, and the other hooks do nothing unless a
 * subclass overrides them.
 */
using Common;
using UnityEngine;

public class EquipPart : MonoBehaviour
{
    public PlayerViewPart ViewPart;
    protected MyEquipAgent myEquipAgent;

    public virtual void Wear(MyEquipAgent equipAgent)
    {
        myEquipAgent = equipAgent;
    }

    public virtual void Takeoff()
    {
    }

    public virtual void Attach()
    {
    }

    public virtual void Detach()
    {
    }
}
