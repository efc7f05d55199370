/*
 * Applies each award message to the main player, then offers it to registered handlers in
 * registration order until one returns true. A message no handler claims waits in MsgList and is
 * replayed to each handler as that handler registers.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class AwardManager
{
    public static AwardManager Instance = new AwardManager();
    public delegate bool AwardDel(PlayerAwardMsg msg);
    public List<AwardDel> AwardHandlerList = new List<AwardDel>();
    public List<PlayerAwardMsg> MsgList = new List<PlayerAwardMsg>();

    public void Award(PlayerAwardMsg msg)
    {
        MeManager.MainPlayer.Award(msg.DataList, msg.SourceData);

        foreach (var handler in AwardHandlerList)
        {
            if (handler(msg))
            {
                return;
            }
        }

        MsgList.Add(msg);
    }

    public void RegisterHandler(AwardDel handler)
    {
        AwardHandlerList.Add(handler);
        for (int i = 0; i < MsgList.Count; i++)
        {
            if (handler(MsgList[i]))
            {
                // Stepping i back keeps the next message from being skipped, since RemoveAt
                // shifted it into slot i.
                MsgList.RemoveAt(i);
                i--;
            }
        }
    }

    public void RemoveHandler(AwardDel handler)
    {
        AwardHandlerList.Remove(handler);
    }
}
